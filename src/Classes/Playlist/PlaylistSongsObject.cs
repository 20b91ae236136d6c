/*
 * Songs of a playlist: an int "status" and a list of sounds under "data", null when that key is
 * absent.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Playlist;

public class PlaylistSongsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<SoundDataObject> Data { get; set; }
}
