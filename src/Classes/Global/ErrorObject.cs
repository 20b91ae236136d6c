/*
 * Error response body that reads an int "status" and an "error" message string.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global;

public class ErrorObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("error", NullValueHandling = NullValueHandling.Ignore)]
    public string Error { get; set; }
}
