/*
 * PayPal email calls. The getter returns the address as a plain string under "data", and the
 * setter returns only a status and a message.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.User;

public class GetMyPayPalEmailObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public string Data { get; set; }
}

public class SetMyPayPalEmailObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }
}
