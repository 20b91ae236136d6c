/*
 * Article comment response that reads an int "status" and an untyped "data" value, which callers
 * must convert.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.BlogBlock.CommentObject;

public class CommentObjectArticles
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
