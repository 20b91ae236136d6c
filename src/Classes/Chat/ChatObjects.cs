/*
 * Chat responses. The two conversation results use "status", while the send-message result uses
 * "api_status"; all three keep "data" untyped.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Chat;

public class GetChatConversationsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class GetConversationListObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class SendMessageObject
{
    /// <summary>
    /// Keyed "api_status", unlike its siblings, so a body that has only "status" leaves this at 0.
    /// </summary>
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
