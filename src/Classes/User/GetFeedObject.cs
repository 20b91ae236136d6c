/*
 * Feed response: an int "status" and a list of activity records, each of which maps only an id.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.User;

public class GetFeedObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<ActivityDataObject> Data { get; set; }
}
