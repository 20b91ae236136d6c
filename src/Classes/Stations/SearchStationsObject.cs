/*
 * Station search response that keeps each "data" entry as a raw JObject, so fields are read by key
 * at the call site.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Classes.Stations;

public class SearchStationsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<JObject> Data { get; set; }
}
