/*
 * Response shapes for advertise calls. Both read the "api_status" key rather than "status" and
 * keep "data" as an untyped object that callers must cast or convert themselves.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Advertise;

public class CreateAdvertiseObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class GetAdvertiseListObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
