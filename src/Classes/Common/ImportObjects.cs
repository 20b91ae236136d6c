/*
 * Import results. A playlist import returns one playlist, a music import returns one sound, and a
 * track import returns only a status and a message.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Playlist;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class ImportPlaylistObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public PlaylistDataObject Data { get; set; }
    }

    public class ImportMusicObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public SoundDataObject Data { get; set; }
    }

    /// <summary>
    /// No data property is mapped here, so Json.NET by default drops any "data" key in the body.
    /// </summary>
    public class ImportTrackObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }
    }
}
