/*
 * Describes a profile reply: an integer status, the user's UserDataObject under "data", and a
 * Details block of per-section counts under "details". Newtonsoft.Json fills each property from
 * its key. With NullValueHandling.Ignore a JSON null is skipped, so the property keeps its default
 * instead of failing on a value type; for example, "followers": null leaves Followers at 0.
 */
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
namespace DeepSoundClient.Classes.User
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class ProfileObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject Data { get; set; }

        /// <summary>
        /// Null when the reply has no "details" object, so check it before reading the counts.
        /// </summary>
        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public Details Details { get; set; }
    }

    /// <summary>
    /// Every count is a 64-bit integer; a key that is absent or null leaves 0, so a 0 here cannot
    /// tell an empty section from a missing key.
    /// </summary>
    public class Details
    {
        [JsonProperty("followers", NullValueHandling = NullValueHandling.Ignore)]
        public long Followers { get; set; }

        [JsonProperty("following", NullValueHandling = NullValueHandling.Ignore)]
        public long Following { get; set; }

        [JsonProperty("albums", NullValueHandling = NullValueHandling.Ignore)]
        public long Albums { get; set; }

        [JsonProperty("playlists", NullValueHandling = NullValueHandling.Ignore)]
        public long Playlists { get; set; }

        [JsonProperty("blocks", NullValueHandling = NullValueHandling.Ignore)]
        public long Blocks { get; set; }

        [JsonProperty("favourites", NullValueHandling = NullValueHandling.Ignore)]
        public long Favourites { get; set; }

        /// <summary>
        /// Maps the snake_case key "recently_played"; the other two-word keys below follow the same
        /// pattern.
        /// </summary>
        [JsonProperty("recently_played", NullValueHandling = NullValueHandling.Ignore)]
        public long RecentlyPlayed { get; set; }

        [JsonProperty("liked", NullValueHandling = NullValueHandling.Ignore)]
        public long Liked { get; set; }

        [JsonProperty("activities", NullValueHandling = NullValueHandling.Ignore)]
        public long Activities { get; set; }

        [JsonProperty("latest_songs", NullValueHandling = NullValueHandling.Ignore)]
        public long LatestSongs { get; set; }

        [JsonProperty("top_songs", NullValueHandling = NullValueHandling.Ignore)]
        public long TopSongs { get; set; }

        [JsonProperty("store", NullValueHandling = NullValueHandling.Ignore)]
        public long Store { get; set; }

        [JsonProperty("stations", NullValueHandling = NullValueHandling.Ignore)]
        public long Stations { get; set; }
    }

}
