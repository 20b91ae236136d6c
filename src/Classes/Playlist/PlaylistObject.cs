/*
 * Playlist list response and the playlist record, whose only mapped key is "id". The list stays
 * null when "data" is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Playlist;

public class PlaylistObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<PlaylistDataObject> Data { get; set; }
}

public class PlaylistDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
}
