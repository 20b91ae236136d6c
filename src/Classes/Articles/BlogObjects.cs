/*
 * Blog article responses for listing articles, fetching one by id, and reading or creating
 * comments. All are keyed on "api_status" and leave "data" as an untyped object.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Blog;

public class GetArticlesObject
{
    /// <summary>
    /// With NullValueHandling.Ignore, a JSON null here is skipped instead of failing the int
    /// conversion, so ApiStatus stays 0.
    /// </summary>
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    /// <summary>
    /// For an object-typed target, Json.NET produces a JObject, JArray or primitive, so callers
    /// convert it themselves.
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class GetArticleByIdObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class GetCommentsArticlesObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}

public class CreateCommentsArticlesObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public object Data { get; set; }
}
