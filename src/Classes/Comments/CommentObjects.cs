/*
 * Comment responses keyed on "api_status". Posting returns one comment and fetching returns a
 * list. The like and report toggles return an "action" string, and deletion returns a message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Comments;

public class SetCommentObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public CommentsDataObject Data { get; set; }
}

public class GetCommentObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    /// <summary>
    /// A null or absent "data" leaves this list null, not empty.
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<CommentsDataObject> Data { get; set; }
}

public class LikeUnLikeCommentObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    /// <summary>
    /// The action text is passed through as sent; this type checks no values.
    /// </summary>
    [JsonProperty("action", NullValueHandling = NullValueHandling.Ignore)]
    public string Action { get; set; }
}

public class ReportUnReportCommentObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("action", NullValueHandling = NullValueHandling.Ignore)]
    public string Action { get; set; }
}

/// <summary>
/// Shares its name with the Global DeleteCommentObject, which reads "status" instead of
/// "api_status". Importing both namespaces makes the name ambiguous.
/// </summary>
public class DeleteCommentObject
{
    [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
    public int ApiStatus { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }
}
