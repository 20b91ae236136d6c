/*
 * Two identically shaped conversation responses, each an int "status" and an untyped "data"
 * object. A missing or null status deserializes as 0, since nulls are skipped.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Auth;

public class ConversationListObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class ConversationsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
