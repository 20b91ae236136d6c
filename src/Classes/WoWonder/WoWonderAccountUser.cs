/*
 * Defines plain data holders that Newtonsoft.Json fills from JSON objects and writes back out: a
 * page record, a group record, a family-link record that nests a user object, and a value type
 * that carries one of three alternative shapes. Each class keeps every value in a private field
 * behind a public property, and the JsonProperty attribute on each property ties it to a
 * snake_case key. Binding therefore follows the attribute text, not the C# property name. Every
 * attribute sets NullValueHandling.Ignore, so nulls are skipped in both directions. Most values,
 * flags and counts included, are kept as strings exactly as received.
 */
using System;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.WoWonder
{
    /// <summary>
    /// Holds one page as a flat record. Pairs of similar keys such as page_id and id, page_name and
    /// name, or page_category and category each bind to their own property. Filling one never fills
    /// the other, so a reader has to use whichever one the payload actually carried.
    /// </summary>
    public class PageClass
    {
        /// <summary>
        /// Newtonsoft does not serialize these private fields by default; it reads and writes
        /// through the attributed public properties. A new value therefore needs both a field here
        /// and a property with its own JsonProperty key below.
        /// </summary>
        private string _pageId;
        private string _userId;
        private string _pageName;
        private string _pageTitle;
        private string _pageDescription;
        private string _avatar;
        private string _cover;
        private string _pageCategory;
        private string _website;
        private string _facebook;
        private string _google;
        private string _vk;
        private string _twitter;
        private string _linkedin;
        private string _company;
        private string _phone;
        private string _address;
        private string _callActionType;
        private string _callActionTypeUrl;
        private string _backgroundImage;
        private string _backgroundImageStatus;
        private string _instgram;
        private string _youtube;
        private string _verified;
        private string _active;
        private string _registered;
        private string _boosted;
        private string _about;
        private string _id;
        private string _type;
        private string _url;
        private string _name;
        private string _rating;
        private string _category;
        /// <summary>
        /// Unlike the string flags around it, this is a nullable bool. A null or absent
        /// is_page_onwer leaves it null, which callers can tell apart from false.
        /// </summary>
        private bool? _isPageOnwer;
        private string _username;
        private string _isLiked;
        private string _postCount;
        private string _likesCount;
        private string _callActionTypeText;
        private string _isRating;

        /// <summary>
        /// With NullValueHandling.Ignore, reading "page_id": null leaves _pageId at its prior
        /// value, which is null on a fresh instance. Writing a null PageId omits the key instead of
        /// emitting page_id: null.
        /// </summary>
        [JsonProperty("page_id", NullValueHandling = NullValueHandling.Ignore)]
        public string PageId { get => _pageId; set => _pageId = value; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get => _userId; set => _userId = value; }

        [JsonProperty("page_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PageName { get => _pageName; set => _pageName = value; }

        [JsonProperty("page_title", NullValueHandling = NullValueHandling.Ignore)]
        public string PageTitle { get => _pageTitle; set => _pageTitle = value; }

        [JsonProperty("page_description", NullValueHandling = NullValueHandling.Ignore)]
        public string PageDescription { get => _pageDescription; set => _pageDescription = value; }

        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar { get => _avatar; set => _avatar = value; }

        [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
        public string Cover { get => _cover; set => _cover = value; }

        [JsonProperty("page_category", NullValueHandling = NullValueHandling.Ignore)]
        public string PageCategory { get => _pageCategory; set => _pageCategory = value; }

        [JsonProperty("website", NullValueHandling = NullValueHandling.Ignore)]
        public string Website { get => _website; set => _website = value; }

        [JsonProperty("facebook", NullValueHandling = NullValueHandling.Ignore)]
        public string Facebook { get => _facebook; set => _facebook = value; }

        [JsonProperty("google", NullValueHandling = NullValueHandling.Ignore)]
        public string Google { get => _google; set => _google = value; }

        [JsonProperty("vk", NullValueHandling = NullValueHandling.Ignore)]
        public string Vk { get => _vk; set => _vk = value; }

        [JsonProperty("twitter", NullValueHandling = NullValueHandling.Ignore)]
        public string Twitter { get => _twitter; set => _twitter = value; }

        [JsonProperty("linkedin", NullValueHandling = NullValueHandling.Ignore)]
        public string Linkedin { get => _linkedin; set => _linkedin = value; }

        [JsonProperty("company", NullValueHandling = NullValueHandling.Ignore)]
        public string Company { get => _company; set => _company = value; }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get => _phone; set => _phone = value; }

        [JsonProperty("address", NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get => _address; set => _address = value; }

        [JsonProperty("call_action_type", NullValueHandling = NullValueHandling.Ignore)]
        public string CallActionType { get => _callActionType; set => _callActionType = value; }

        [JsonProperty("call_action_type_url", NullValueHandling = NullValueHandling.Ignore)]
        public string CallActionTypeUrl { get => _callActionTypeUrl; set => _callActionTypeUrl = value; }

        [JsonProperty("background_image", NullValueHandling = NullValueHandling.Ignore)]
        public string BackgroundImage { get => _backgroundImage; set => _backgroundImage = value; }

        [JsonProperty("background_image_status", NullValueHandling = NullValueHandling.Ignore)]
        public string BackgroundImageStatus { get => _backgroundImageStatus; set => _backgroundImageStatus = value; }

        /// <summary>
        /// The key is matched against the attribute text instgram as written, not against the
        /// property name. It has to stay in this form for the value to bind, while the property
        /// itself can be renamed without affecting JSON.
        /// </summary>
        [JsonProperty("instgram", NullValueHandling = NullValueHandling.Ignore)]
        public string Instgram { get => _instgram; set => _instgram = value; }

        [JsonProperty("youtube", NullValueHandling = NullValueHandling.Ignore)]
        public string Youtube { get => _youtube; set => _youtube = value; }

        /// <summary>
        /// Flags such as verified, active and boosted are kept as strings. Checks on them must
        /// compare against the string form the server sends rather than use bool logic.
        /// </summary>
        [JsonProperty("verified", NullValueHandling = NullValueHandling.Ignore)]
        public string Verified { get => _verified; set => _verified = value; }

        [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
        public string Active { get => _active; set => _active = value; }

        [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
        public string Registered { get => _registered; set => _registered = value; }

        [JsonProperty("boosted", NullValueHandling = NullValueHandling.Ignore)]
        public string Boosted { get => _boosted; set => _boosted = value; }

        [JsonProperty("about", NullValueHandling = NullValueHandling.Ignore)]
        public string About { get => _about; set => _about = value; }

        /// <summary>
        /// Binds separately from page_id, so a payload that sends only one of the two leaves the
        /// other null.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get => _id; set => _id = value; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get => _type; set => _type = value; }

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get => _url; set => _url = value; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("rating", NullValueHandling = NullValueHandling.Ignore)]
        public string Rating { get => _rating; set => _rating = value; }

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get => _category; set => _category = value; }

        /// <summary>
        /// The attribute text is_page_onwer is the key actually matched. Changing its spelling
        /// would leave IsPageOnwer null for payloads that use this key.
        /// </summary>
        [JsonProperty("is_page_onwer", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsPageOnwer { get => _isPageOnwer; set => _isPageOnwer = value; }

        [JsonProperty("username", NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get => _username; set => _username = value; }

        [JsonProperty("is_liked", NullValueHandling = NullValueHandling.Ignore)]
        public string IsLiked { get => _isLiked; set => _isLiked = value; }

        [JsonProperty("post_count", NullValueHandling = NullValueHandling.Ignore)]
        public string PostCount { get => _postCount; set => _postCount = value; }

        [JsonProperty("likes_count", NullValueHandling = NullValueHandling.Ignore)]
        public string LikesCount { get => _likesCount; set => _likesCount = value; }

        [JsonProperty("call_action_type_text", NullValueHandling = NullValueHandling.Ignore)]
        public string CallActionTypeText { get => _callActionTypeText; set => _callActionTypeText = value; }

        [JsonProperty("is_rating", NullValueHandling = NullValueHandling.Ignore)]
        public string IsRating { get => _isRating; set => _isRating = value; }
    }

    /// <summary>
    /// Holds one group record in the same pattern as PageClass. The pairs id and group_id,
    /// group_name and name, and category and category_id each bind independently.
    /// </summary>
    public class GroupClass
    {
        private string _id;
        private string _userId;
        private string _groupName;
        private string _groupTitle;
        private string _avatar;
        private string _cover;
        private string _about;
        private string _category;
        private string _privacy;
        private string _joinPrivacy;
        private string _active;
        private string _registered;
        private string _groupId;
        private string _url;
        private string _name;
        private string _categoryId;
        private string _type;
        private string _username;
        private string _isJoined;
        /// <summary>
        /// These two are non-nullable value types, so they cannot record that a key was missing.
        /// They start at false and 0 on a new instance.
        /// </summary>
        private bool _isOwner;
        private int _members;
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get => _id; set => _id = value; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get => _userId; set => _userId = value; }

        [JsonProperty("group_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName { get => _groupName; set => _groupName = value; }

        [JsonProperty("group_title", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupTitle { get => _groupTitle; set => _groupTitle = value; }

        [JsonProperty("avatar", NullValueHandling = NullValueHandling.Ignore)]
        public string Avatar { get => _avatar; set => _avatar = value; }

        [JsonProperty("cover", NullValueHandling = NullValueHandling.Ignore)]
        public string Cover { get => _cover; set => _cover = value; }

        [JsonProperty("about", NullValueHandling = NullValueHandling.Ignore)]
        public string About { get => _about; set => _about = value; }

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get => _category; set => _category = value; }

        [JsonProperty("privacy", NullValueHandling = NullValueHandling.Ignore)]
        public string Privacy { get => _privacy; set => _privacy = value; }

        [JsonProperty("join_privacy", NullValueHandling = NullValueHandling.Ignore)]
        public string JoinPrivacy { get => _joinPrivacy; set => _joinPrivacy = value; }

        [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
        public string Active { get => _active; set => _active = value; }

        [JsonProperty("registered", NullValueHandling = NullValueHandling.Ignore)]
        public string Registered { get => _registered; set => _registered = value; }

        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get => _groupId; set => _groupId = value; }

        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get => _url; set => _url = value; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("category_id", NullValueHandling = NullValueHandling.Ignore)]
        public string CategoryId { get => _categoryId; set => _categoryId = value; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get => _type; set => _type = value; }

        [JsonProperty("username", NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get => _username; set => _username = value; }

        /// <summary>
        /// Like the other string flags, is_joined is stored as received, so its meaning depends on
        /// the string the server puts there.
        /// </summary>
        [JsonProperty("is_joined", NullValueHandling = NullValueHandling.Ignore)]
        public string IsJoined { get => _isJoined; set => _isJoined = value; }

        /// <summary>
        /// A null or absent is_owner is ignored on read and leaves IsOwner false, so false also
        /// covers "not sent". On write, a bool is never null, so is_owner is always emitted.
        /// </summary>
        [JsonProperty("is_owner", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsOwner { get => _isOwner; set => _isOwner = value; }

        /// <summary>
        /// Example: {"members": null} or a payload without members gives Members == 0, the same as
        /// a group reported with zero members. Because an int is never null, members is always
        /// written out.
        /// </summary>
        [JsonProperty("members", NullValueHandling = NullValueHandling.Ignore)]
        public int Members { get => _members; set => _members = value; }
    }

    /// <summary>
    /// Links a user to a member entry. The user_data key is read as a nested object into
    /// UserDataObject, so its inner keys follow that type's own mapping.
    /// </summary>
    public class FamilyObject
    {
        private string _id;
        private string _memberId;
        private string _member;
        private string _active;
        private string _userId;
        private string _requesting;
        private UserDataObject _userData;
        private string _type;
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get => _id; set => _id = value; }

        [JsonProperty("member_id", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberId { get => _memberId; set => _memberId = value; }

        [JsonProperty("member", NullValueHandling = NullValueHandling.Ignore)]
        public string Member { get => _member; set => _member = value; }

        [JsonProperty("active", NullValueHandling = NullValueHandling.Ignore)]
        public string Active { get => _active; set => _active = value; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get => _userId; set => _userId = value; }

        [JsonProperty("requesting", NullValueHandling = NullValueHandling.Ignore)]
        public string Requesting { get => _requesting; set => _requesting = value; }

        /// <summary>
        /// If user_data is null or absent, UserData stays null, so callers must check it before
        /// reading any of its members.
        /// </summary>
        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get => _userData; set => _userData = value; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get => _type; set => _type = value; }
    }

    /// <summary>
    /// Carries a value that may arrive as one of three JSON shapes: a boolean, an array, or an
    /// object bound to Details. Each implicit conversion below sets one field and leaves the other
    /// two null. Because Bool is nullable, default(DetailsUnion) has all three null, and a reader
    /// finds the shape by checking which field is non-null.
    /// </summary>
    public struct DetailsUnion
    {
        /// <summary>
        /// Nullable so that a sent false (Bool.HasValue true, Bool.Value false) can be told apart
        /// from "not the boolean shape" (Bool null).
        /// </summary>
        public bool? Bool;
        /// <summary>
        /// Elements are typed as object, so a reader must test or cast each item before use.
        /// </summary>
        public System.Collections.Generic.List<object> AnythingArray;
        public Details DetailsClass;

        /// <summary>
        /// Lets code assign a plain bool directly. For example, DetailsUnion d = false; gives Bool
        /// == false with AnythingArray and DetailsClass both null.
        /// </summary>
        public static implicit operator DetailsUnion(bool @bool)
        {
            return new DetailsUnion { Bool = @bool };
        }

        /// <summary>
        /// The list reference is stored as is, so later changes to the caller's list are visible
        /// through AnythingArray. Passing null yields an instance with all three fields null.
        /// </summary>
        public static implicit operator DetailsUnion(System.Collections.Generic.List<object> anythingArray)
        {
            return new DetailsUnion { AnythingArray = anythingArray };
        }

        /// <summary>
        /// Passing a null Details gives an instance indistinguishable from default(DetailsUnion),
        /// so the non-null check alone cannot tell it from an unset value.
        /// </summary>
        public static implicit operator DetailsUnion(Details detailsClass)
        {
            return new DetailsUnion { DetailsClass = detailsClass };
        }
    }
}
