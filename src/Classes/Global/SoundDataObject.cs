/*
 * Holds one sound record as read from or written to JSON by Newtonsoft.Json. Each public property
 * maps through a JsonProperty attribute to a snake_case or camelCase key and stores its value in a
 * private backing field, with no checks on the way in or out. Nested data arrives as a publisher
 * user object, a song array object and a list of comment objects, so one deserialization call
 * fills the whole tree in a single pass. Every mapped key uses NullValueHandling.Ignore, so nulls
 * are left out when writing and skipped when reading. IsPlay has no attribute and is matched by
 * its own property name instead.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Comments;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global
{
    /// <summary>
    /// Public setters and no declared constructor let Newtonsoft create the object through the
    /// implicit parameterless constructor and fill it property by property. Each member keeps its
    /// default until a matching key arrives, so a partial payload yields a partly filled object
    /// rather than an error.
    /// </summary>
    public class SoundDataObject
    {

        /// <summary>
        /// Unlike most fields below, _Id is a non-nullable long, so a payload without an id key
        /// leaves it at 0 and callers cannot tell a missing id from a real zero.
        /// </summary>
        private long _Id;

        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null for this key is skipped rather than rejected.
        /// For example, "id": null leaves Id at 0 (or at its earlier value when populating an
        /// existing instance) instead of failing on the non-nullable long.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id
        {
            // The getter and setter pass the field through untouched, with no validation, range
            // check or change notification, so a negative value is stored exactly as given.
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Follows the same non-nullable rule as _Id: an absent or null user_id reads back as 0.
        /// </summary>
        private long _UserId;

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public long UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// AudioId is text while Id is numeric, so it is stored verbatim and compared as a string;
        /// a value such as "007" keeps its leading zeros.
        /// </summary>
        private string _AudioId;

        [JsonProperty("audio_id", NullValueHandling = NullValueHandling.Ignore)]
        public string AudioId
        {
            get { return _AudioId; }
            set { _AudioId = value; }
        }

        private string _Title;

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Description;

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Tags holds a single string as received. TagsDefault, TagsArray and TagsFiltered further
        /// down hold other forms, and nothing in this class keeps them in step, so changing one
        /// leaves the others as they were.
        /// </summary>
        private string _Tags;

        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }

        private string _Thumbnail;

        [JsonProperty("thumbnail", NullValueHandling = NullValueHandling.Ignore)]
        public string Thumbnail
        {
            get { return _Thumbnail; }
            set { _Thumbnail = value; }
        }

        /// <summary>
        /// Availability and the other long? fields stay null when their key is absent, which keeps
        /// "not sent" apart from 0. Reading .Value without a HasValue check throws
        /// InvalidOperationException.
        /// </summary>
        private long? _Availability;

        [JsonProperty("availability", NullValueHandling = NullValueHandling.Ignore)]
        public long? Availability
        {
            get { return _Availability; }
            set { _Availability = value; }
        }

        private long? _AgeRestriction;

        [JsonProperty("age_restriction", NullValueHandling = NullValueHandling.Ignore)]
        public long? AgeRestriction
        {
            get { return _AgeRestriction; }
            set { _AgeRestriction = value; }
        }

        /// <summary>
        /// Time is a number while TimeFormatted holds ready-made text. Neither is derived from the
        /// other here, so setting Time alone leaves TimeFormatted unchanged.
        /// </summary>
        private long? _Time;

        [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
        public long? Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        private long? _Views;

        [JsonProperty("views", NullValueHandling = NullValueHandling.Ignore)]
        public long? Views
        {
            get { return _Views; }
            set { _Views = value; }
        }

        private long? _ArtistId;

        [JsonProperty("artist_id", NullValueHandling = NullValueHandling.Ignore)]
        public long? ArtistId
        {
            get { return _ArtistId; }
            set { _ArtistId = value; }
        }

        private long? _AlbumId;

        [JsonProperty("album_id", NullValueHandling = NullValueHandling.Ignore)]
        public long? AlbumId
        {
            get { return _AlbumId; }
            set { _AlbumId = value; }
        }

        /// <summary>
        /// Price is a whole-number type, so it cannot hold a fractional amount.
        /// </summary>
        private long? _Price;

        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public long? Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// Duration and DemoDuration are strings rather than numbers, so any arithmetic or ordering
        /// on them needs a parse step first.
        /// </summary>
        private string _Duration;

        [JsonProperty("duration", NullValueHandling = NullValueHandling.Ignore)]
        public string Duration
        {
            get { return _Duration; }
            set { _Duration = value; }
        }

        private string _DemoDuration;

        [JsonProperty("demo_duration", NullValueHandling = NullValueHandling.Ignore)]
        public string DemoDuration
        {
            get { return _DemoDuration; }
            set { _DemoDuration = value; }
        }

        /// <summary>
        /// AudioLocation and AudioLocationOriginal, like Thumbnail and ThumbnailOriginal, are
        /// separate fields with no link between them; updating one of a pair does not touch the
        /// other.
        /// </summary>
        private string _AudioLocation;

        [JsonProperty("audio_location", NullValueHandling = NullValueHandling.Ignore)]
        public string AudioLocation
        {
            get { return _AudioLocation; }
            set { _AudioLocation = value; }
        }

        private string _DemoTrack;

        [JsonProperty("demo_track", NullValueHandling = NullValueHandling.Ignore)]
        public string DemoTrack
        {
            get { return _DemoTrack; }
            set { _DemoTrack = value; }
        }

        private long? _CategoryId;

        [JsonProperty("category_id", NullValueHandling = NullValueHandling.Ignore)]
        public long? CategoryId
        {
            get { return _CategoryId; }
            set { _CategoryId = value; }
        }

        private string _Registered;

        [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
        public string Registered
        {
            get { return _Registered; }
            set { _Registered = value; }
        }

        private long? _Size;

        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public long? Size
        {
            get { return _Size; }
            set { _Size = value; }
        }

        /// <summary>
        /// The two wave fields are plain strings kept exactly as the payload supplied them, with no
        /// parsing or format check.
        /// </summary>
        private string _DarkWave;

        [JsonProperty("dark_wave", NullValueHandling = NullValueHandling.Ignore)]
        public string DarkWave
        {
            get { return _DarkWave; }
            set { _DarkWave = value; }
        }

        private string _LightWave;

        [JsonProperty("light_wave", NullValueHandling = NullValueHandling.Ignore)]
        public string LightWave
        {
            get { return _LightWave; }
            set { _LightWave = value; }
        }

        private long? _Shares;

        [JsonProperty("shares", NullValueHandling = NullValueHandling.Ignore)]
        public long? Shares
        {
            get { return _Shares; }
            set { _Shares = value; }
        }

        private long? _Spotlight;

        [JsonProperty("spotlight", NullValueHandling = NullValueHandling.Ignore)]
        public long? Spotlight
        {
            get { return _Spotlight; }
            set { _Spotlight = value; }
        }

        /// <summary>
        /// Ffmpeg, AllowDownloads, DisplayEmbed, Spotlight and IsReported are long? rather than
        /// bool?, so code testing them compares against numbers. A null here means the key was
        /// absent, not that the value is zero.
        /// </summary>
        private long? _Ffmpeg;

        [JsonProperty("ffmpeg", NullValueHandling = NullValueHandling.Ignore)]
        public long? Ffmpeg
        {
            get { return _Ffmpeg; }
            set { _Ffmpeg = value; }
        }

        private string _Lyrics;

        [JsonProperty("lyrics", NullValueHandling = NullValueHandling.Ignore)]
        public string Lyrics
        {
            get { return _Lyrics; }
            set { _Lyrics = value; }
        }

        private long? _AllowDownloads;

        [JsonProperty("allow_downloads", NullValueHandling = NullValueHandling.Ignore)]
        public long? AllowDownloads
        {
            get { return _AllowDownloads; }
            set { _AllowDownloads = value; }
        }

        private long? _DisplayEmbed;

        [JsonProperty("display_embed", NullValueHandling = NullValueHandling.Ignore)]
        public long? DisplayEmbed
        {
            get { return _DisplayEmbed; }
            set { _DisplayEmbed = value; }
        }

        private long? _SortOrder;

        [JsonProperty("sort_order", NullValueHandling = NullValueHandling.Ignore)]
        public long? SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        private string _Src;

        [JsonProperty("src", NullValueHandling = NullValueHandling.Ignore)]
        public string Src
        {
            get { return _Src; }
            set { _Src = value; }
        }

        private string _ItunesToken;

        [JsonProperty("itunes_token", NullValueHandling = NullValueHandling.Ignore)]
        public string ItunesToken
        {
            get { return _ItunesToken; }
            set { _ItunesToken = value; }
        }

        private string _ItunesAffiliateUrl;

        [JsonProperty("itunes_affiliate_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ItunesAffiliateUrl
        {
            get { return _ItunesAffiliateUrl; }
            set { _ItunesAffiliateUrl = value; }
        }

        private string _ThumbnailOriginal;

        [JsonProperty("thumbnail_original", NullValueHandling = NullValueHandling.Ignore)]
        public string ThumbnailOriginal
        {
            get { return _ThumbnailOriginal; }
            set { _ThumbnailOriginal = value; }
        }

        private string _AudioLocationOriginal;

        [JsonProperty("audio_location_original", NullValueHandling = NullValueHandling.Ignore)]
        public string AudioLocationOriginal
        {
            get { return _AudioLocationOriginal; }
            set { _AudioLocationOriginal = value; }
        }

        /// <summary>
        /// Publisher is filled recursively as a UserDataObject when the key is present and stays
        /// null otherwise. Code that reads the publisher's members needs a null check first.
        /// </summary>
        private UserDataObject _Publisher;

        [JsonProperty("publisher", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject Publisher
        {
            get { return _Publisher; }
            set { _Publisher = value; }
        }

        private string _OrgDescription;

        [JsonProperty("org_description", NullValueHandling = NullValueHandling.Ignore)]
        public string OrgDescription
        {
            get { return _OrgDescription; }
            set { _OrgDescription = value; }
        }

        private string _TimeFormatted;

        [JsonProperty("time_formatted", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeFormatted
        {
            get { return _TimeFormatted; }
            set { _TimeFormatted = value; }
        }

        private string _TagsDefault;

        [JsonProperty("tags_default", NullValueHandling = NullValueHandling.Ignore)]
        public string TagsDefault
        {
            get { return _TagsDefault; }
            set { _TagsDefault = value; }
        }

        /// <summary>
        /// Lists stay null, not empty, when their key is missing, so looping over TagsArray without
        /// a null check throws NullReferenceException. The setter stores the reference it receives,
        /// so a caller that later edits its own list also changes this object's list.
        /// </summary>
        private List<string> _TagsArray;

        [JsonProperty("tags_array", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> TagsArray
        {
            get { return _TagsArray; }
            set { _TagsArray = value; }
        }

        private List<string> _TagsFiltered;

        /// <summary>
        /// This key is camelCase ("tagsFiltered") while the keys around it are snake_case.
        /// Newtonsoft writes exactly this string and reads it by exact match first, then
        /// case-insensitively. Renaming the C# property therefore leaves the wire format alone, but
        /// editing the attribute string changes the key.
        /// </summary>
        [JsonProperty("tagsFiltered", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> TagsFiltered
        {
            get { return _TagsFiltered; }
            set { _TagsFiltered = value; }
        }

        private string _Url;

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        private string _CategoryName;

        [JsonProperty("category_name", NullValueHandling = NullValueHandling.Ignore)]
        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }

        private string _SecureUrl;

        [JsonProperty("secure_url", NullValueHandling = NullValueHandling.Ignore)]
        public string SecureUrl
        {
            get { return _SecureUrl; }
            set { _SecureUrl = value; }
        }

        /// <summary>
        /// The nested song object uses the camelCase key "songArray" and stays null when the
        /// payload omits it.
        /// </summary>
        private SongArray _SongArray;

        [JsonProperty("songArray", NullValueHandling = NullValueHandling.Ignore)]
        public SongArray SongArray
        {
            get { return _SongArray; }
            set { _SongArray = value; }
        }

        private long? _CountLikes;

        [JsonProperty("count_likes", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountLikes
        {
            get { return _CountLikes; }
            set { _CountLikes = value; }
        }

        private long? _CountDislikes;

        [JsonProperty("count_dislikes", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountDislikes
        {
            get { return _CountDislikes; }
            set { _CountDislikes = value; }
        }

        /// <summary>
        /// CountViews is a string while its sibling counts are long?, so sorting or summing by
        /// views needs a parse step. A value that is not numeric would only surface at that step.
        /// </summary>
        private string _CountViews;

        [JsonProperty("count_views", NullValueHandling = NullValueHandling.Ignore)]
        public string CountViews
        {
            get { return _CountViews; }
            set { _CountViews = value; }
        }

        private long? _CountShares;

        [JsonProperty("count_shares", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountShares
        {
            get { return _CountShares; }
            set { _CountShares = value; }
        }

        private long? _CountComment;

        [JsonProperty("count_comment", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountComment
        {
            get { return _CountComment; }
            set { _CountComment = value; }
        }

        private long? _CountFavorite;

        [JsonProperty("count_favorite", NullValueHandling = NullValueHandling.Ignore)]
        public long? CountFavorite
        {
            get { return _CountFavorite; }
            set { _CountFavorite = value; }
        }

        /// <summary>
        /// The bool? flags are three-state, and null means the payload did not say. Treating null
        /// as false has to be chosen at the call site, for example IsDisLiked ?? false.
        /// </summary>
        private bool? _IsDisLiked;

        [JsonProperty("isDisLiked", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDisLiked
        {
            get { return _IsDisLiked; }
            set { _IsDisLiked = value; }
        }

        private bool? _IsOwner;

        /// <summary>
        /// IsOwner and IsLiked use capitalised keys, unlike isDisLiked and is_favoriated. Each
        /// spelling is written out exactly as given here, so a consumer that matches keys
        /// case-sensitively sees them as written.
        /// </summary>
        [JsonProperty("IsOwner", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOwner
        {
            get { return _IsOwner; }
            set { _IsOwner = value; }
        }

        private bool? _IsLiked;

        [JsonProperty("IsLiked", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsLiked
        {
            get { return _IsLiked; }
            set { _IsLiked = value; }
        }

        private bool? _IsFavoriated;

        [JsonProperty("is_favoriated", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFavoriated
        {
            get { return _IsFavoriated; }
            set { _IsFavoriated = value; }
        }

        private bool? _CanListen;

        [JsonProperty("can_listen", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanListen
        {
            get { return _CanListen; }
            set { _CanListen = value; }
        }

        private string _AlbumName;

        [JsonProperty("album_name", NullValueHandling = NullValueHandling.Ignore)]
        public string AlbumName
        {
            get { return _AlbumName; }
            set { _AlbumName = value; }
        }

        private string _ItunesTokenUrl;

        [JsonProperty("itunes_token_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ItunesTokenUrl
        {
            get { return _ItunesTokenUrl; }
            set { _ItunesTokenUrl = value; }
        }

        private string _YoutubeUrl;

        [JsonProperty("youtube_url", NullValueHandling = NullValueHandling.Ignore)]
        public string YoutubeUrl
        {
            get { return _YoutubeUrl; }
            set { _YoutubeUrl = value; }
        }

        private string _DeezerUrl;

        [JsonProperty("deezer_url", NullValueHandling = NullValueHandling.Ignore)]
        public string DeezerUrl
        {
            get { return _DeezerUrl; }
            set { _DeezerUrl = value; }
        }

        /// <summary>
        /// IsReported is numeric, not boolean, even though its name reads like a yes/no flag;
        /// compare it as a number.
        /// </summary>
        private long? _IsReported;

        [JsonProperty("is_reported", NullValueHandling = NullValueHandling.Ignore)]
        public long? IsReported
        {
            get { return _IsReported; }
            set { _IsReported = value; }
        }

        /// <summary>
        /// Each element is a CommentsDataObject deserialized recursively. The list stays null when
        /// comments are absent and is empty only when the payload sends [].
        /// </summary>
        private List<CommentsDataObject> _Comments;

        [JsonProperty("comments", NullValueHandling = NullValueHandling.Ignore)]
        public List<CommentsDataObject> Comments
        {
            get { return _Comments; }
            set { _Comments = value; }
        }

        /// <summary>
        /// IsPurchased and CanListen share the three-state bool? rule: null means the key was
        /// missing, so check it separately from false.
        /// </summary>
        private bool? _IsPurchased;

        [JsonProperty("is_purchased", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPurchased
        {
            get { return _IsPurchased; }
            set { _IsPurchased = value; }
        }

        /// <summary>
        /// _IsPlay is a plain bool, so it starts false and, unlike the nullable flags above, can
        /// never be null.
        /// </summary>
        private bool _IsPlay;

        /// <summary>
        /// With no JsonProperty attribute, Newtonsoft still serializes IsPlay under the key
        /// "IsPlay" and reads it back by that name. Because a bool is never null, it is always
        /// written, even as false.
        /// </summary>
        public bool IsPlay
        {
            get { return _IsPlay; }
            set { _IsPlay = value; }
        }
    }
}
