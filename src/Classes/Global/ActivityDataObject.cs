/*
 * Feed activity record that maps only the JSON "id" key to a long Id.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global;

public class ActivityDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
}
