/*
 * Maps one comment record from the server's JSON onto properties through Json.NET attributes, each
 * bound to a snake_case or camelCase key. Every property uses NullValueHandling.Ignore, so a JSON
 * null leaves the property at its default: 0 for the long fields, and null for the strings, the
 * lists and the nullable types. The record holds its replies as a nested list and carries its
 * author under one of two keys.
 */
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Comments;

public class CommentsDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }

    [JsonProperty("article_id", NullValueHandling = NullValueHandling.Ignore)]
    public string ArticleId { get; set; }

    [JsonProperty("track_id", NullValueHandling = NullValueHandling.Ignore)]
    public long TrackId { get; set; }

    [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
    public long UserId { get; set; }

    [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
    public string Value { get; set; }

    /// <summary>
    /// Nullable, so an absent or null position stays null instead of reading as second 0.
    /// </summary>
    [JsonProperty("songseconds", NullValueHandling = NullValueHandling.Ignore)]
    public double? Songseconds { get; set; }

    [JsonProperty("songpercentage", NullValueHandling = NullValueHandling.Ignore)]
    public double? Songpercentage { get; set; }

    [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
    public long Time { get; set; }

    [JsonProperty("org_posted", NullValueHandling = NullValueHandling.Ignore)]
    public long OrgPosted { get; set; }

    [JsonProperty("posted", NullValueHandling = NullValueHandling.Ignore)]
    public string Posted { get; set; }

    [JsonProperty("secondsFormated", NullValueHandling = NullValueHandling.Ignore)]
    public string SecondsFormated { get; set; }

    [JsonProperty("owner", NullValueHandling = NullValueHandling.Ignore)]
    public bool? Owner { get; set; }

    [JsonProperty("IsLikedComment", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsLikedComment { get; set; }

    [JsonProperty("countLiked", NullValueHandling = NullValueHandling.Ignore)]
    public long CountLiked { get; set; }

    /// <summary>
    /// Stays null when the key is missing, because the class never creates an empty list itself.
    /// </summary>
    [JsonProperty("replies", NullValueHandling = NullValueHandling.Ignore)]
    public List<ReplyDataObject> Replies { get; set; }

    [JsonProperty("is_reported", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsReported { get; set; }

    /// <summary>
    /// userData and user_data are separate keys bound to separate properties, and a payload may
    /// fill either, both or neither, so code that reads the author has to check both.
    /// </summary>
    [JsonProperty("userData", NullValueHandling = NullValueHandling.Ignore)]
    public UserDataObject UserData { get; set; }

    [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
    public UserDataObject UserDataBlog { get; set; }
}
