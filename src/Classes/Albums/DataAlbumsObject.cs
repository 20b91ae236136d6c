/*
 * Album record from JSON that maps only the "id" key to a 64-bit Id.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Albums;

public class DataAlbumsObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
}
