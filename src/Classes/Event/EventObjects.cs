/*
 * Event responses keyed on "api_status". Creating and fetching an event both yield one event
 * record, while the ticket download keeps "data" untyped.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Event;

public class CreateEventObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public EventDataObject Data { get; set; }
}

public class GetEventDataObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public EventDataObject Data { get; set; }
}

public class DownloadTicketEventObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    /// <summary>
    /// Untyped, so whatever JSON arrives becomes a Json.NET token for the caller to interpret.
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
