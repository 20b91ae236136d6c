/*
 * Event list response keyed on "status", together with the event record itself, whose only mapped
 * key is "id", read as a long.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Event;

public class GetEventObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<EventDataObject> Data { get; set; }
}

public class EventDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
}
