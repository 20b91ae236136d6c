/*
 * Maps a trending reply whose album and song lists sit at the top level beside the numeric status,
 * not inside a data object. Albums reuse DataAlbumsObject and songs reuse SoundDataObject.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class GetTrendingObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("top_albums", NullValueHandling = NullValueHandling.Ignore)]
        public List<DataAlbumsObject> TopAlbums { get; set; }

        [JsonProperty("top_songs", NullValueHandling = NullValueHandling.Ignore)]
        public List<SoundDataObject> TopSongs { get; set; }
    }
}
