/*
 * Playlist creation response with an int "status" and the created playlist under "data".
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Playlist;

public class CreatePlaylistObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public PlaylistDataObject Data { get; set; }
}
