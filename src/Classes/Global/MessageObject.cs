/*
 * Generic status-and-message responses. MessageDataObject adds an untyped "data" value for calls
 * that also return a payload.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global;

public class MessageObject
{
    /// <summary>
    /// A null or missing "status" leaves 0, because nulls are skipped rather than converted.
    /// </summary>
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }
}

public class MessageDataObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
