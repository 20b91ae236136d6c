/*
 * Result of inserting an article comment: an int "status" plus "data" kept as an untyped object.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.BlogBlock.InsertCommentObject;

public class InsertCommentObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
