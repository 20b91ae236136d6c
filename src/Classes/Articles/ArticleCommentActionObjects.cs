/*
 * Like/dislike and delete results for article comments, each pairing an int "status" with a
 * "message" string. They sit in the Global namespace, so this DeleteCommentObject is a different
 * type from the Comments one, which reads "api_status".
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global;

public class LikeDislikeCommentObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }
}

public class DeleteCommentObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }
}
