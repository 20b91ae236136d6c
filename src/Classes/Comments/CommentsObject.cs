/*
 * Wraps a comment listing response: a status, plus a data block that holds a count and the comment
 * records.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Comments;

public class CommentsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public DataComments DataComments { get; set; }
}

public class DataComments
{
    /// <summary>
    /// Read from the payload rather than computed from Data, so it can differ from Data.Count.
    /// </summary>
    [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
    public int Count { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.List<CommentsDataObject> Data { get; set; }
}
