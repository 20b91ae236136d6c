/*
 * Maps the response to creating a comment: a status and one nested CommentsData record for the new
 * comment. The record uses its own key set, with comment_ prefixes and an upper-case USER_DATA
 * key, so its shape differs from CommentsDataObject. Its Id is a string, while
 * CommentsDataObject's Id is a long.
 */
using Newtonsoft.Json;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Classes.Comments;

public class CreateCommentObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public CommentsData Data { get; set; }

    public class CommentsData
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Both positions are ints here, unlike the double? fields in CommentsDataObject, and a
        /// JSON null leaves them at 0 because of NullValueHandling.Ignore.
        /// </summary>
        [JsonProperty("comment_seconds", NullValueHandling = NullValueHandling.Ignore)]
        public int CommentSeconds { get; set; }

        [JsonProperty("comment_percentage", NullValueHandling = NullValueHandling.Ignore)]
        public int CommentPercentage { get; set; }

        [JsonProperty("USER_DATA", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }

        [JsonProperty("comment_text", NullValueHandling = NullValueHandling.Ignore)]
        public string CommentText { get; set; }

        [JsonProperty("comment_posted_time", NullValueHandling = NullValueHandling.Ignore)]
        public string CommentPostedTime { get; set; }

        /// <summary>
        /// This is a separate key from comment_posted_time, and both are kept as text.
        /// </summary>
        [JsonProperty("tcomment_posted_time", NullValueHandling = NullValueHandling.Ignore)]
        public string TcommentPostedTime { get; set; }

        [JsonProperty("comment_seconds_formatted", NullValueHandling = NullValueHandling.Ignore)]
        public string CommentSecondsFormatted { get; set; }

        [JsonProperty("comment_song_id", NullValueHandling = NullValueHandling.Ignore)]
        public string CommentSongId { get; set; }

        [JsonProperty("comment_song_track_id", NullValueHandling = NullValueHandling.Ignore)]
        public int CommentSongTrackId { get; set; }
    }
}
