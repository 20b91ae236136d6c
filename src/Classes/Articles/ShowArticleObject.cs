/*
 * Single-article response with an int "status" and "data" left untyped, so the caller decides its
 * shape.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.BlogBlock.ShowArticleObject;

public class ShowArticleObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
