/*
 * Plain data classes that Newtonsoft.Json fills from WoWonder API responses: a login message, a
 * login result with an access token, an error reply and a full user-data reply. Each public
 * property wraps a private field, and its JsonProperty attribute maps it to a snake_case JSON key.
 * NullValueHandling.Ignore makes the serializer skip null values in both directions, so a key that
 * is missing or null leaves the field at its default: null for strings, objects and lists, and 0
 * for ints. Callers should therefore check the status and null-check members before reading them.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
// ReSharper disable CommentTypo
// ReSharper disable ConvertConstructorToMemberInitializers
// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable ConvertToAutoPropertyWithPrivateSetter
// ReSharper disable ConvertToAutoProperty

namespace DeepSoundClient.Classes.WoWonder
{
    /// <summary>
    /// Login reply that carries a message and user id. Here the status is typed as string, while
    /// the other reply classes type it as int, so code testing it here compares text rather than
    /// numbers.
    /// </summary>
    public class WoWonderAuthMessageObject
    {
        private string api_status;
        private string message;
        private string user_id;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status
        {
            get { return api_status; }
            set { api_status = value; }
        }


        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId
        {
            get { return user_id; }
            set { user_id = value; }
        }
    }

    /// <summary>
    /// Successful login reply. AccessToken and UserId stay null when the server omits them, so a
    /// status check alone does not prove a token is present.
    /// </summary>
    public class WoWonderAuthObject
    {
        private int api_status;
        private string timezone;
        private string access_token;
        private string user_id;


        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status
        {
            get { return api_status; }
            set { api_status = value; }
        }

        [JsonProperty("timezone", NullValueHandling = NullValueHandling.Ignore)]
        public string Timezone
        {
            get { return timezone; }
            set { timezone = value; }
        }

        [JsonProperty("access_token", NullValueHandling = NullValueHandling.Ignore)]
        public string AccessToken
        {
            get { return access_token; }
            set { access_token = value; }
        }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId
        {
            get { return user_id; }
            set { user_id = value; }
        }
    }
    /// <summary>
    /// Error reply. The "errors" key holds one object rather than an array, so it maps to a single
    /// nested Errors instance.
    /// </summary>
    public class WoWonderErrorObject
    {
        /// <summary>
        /// Holds the id and text of the single error that the server reports.
        /// </summary>
        public class Errors
        {
            private string error_id;
            private string error_text;


            [JsonProperty("error_id", NullValueHandling = NullValueHandling.Ignore)]
            public string ErrorId
            {
                get { return error_id; }
                set { error_id = value; }
            }

            [JsonProperty("error_text", NullValueHandling = NullValueHandling.Ignore)]
            public string ErrorText
            {
                get { return error_text; }
                set { error_text = value; }
            }
        }

        private int api_status;
        private Errors errors;

        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status
        {
            get { return api_status; }
            set { api_status = value; }
        }

        /// <summary>
        /// This property is null when the reply has no "errors" object, so callers must null-check
        /// Error before reading ErrorText.
        /// </summary>
        [JsonProperty("errors", NullValueHandling = NullValueHandling.Ignore)]
        public Errors Error
        {
            get { return errors; }
            set { errors = value; }
        }
    }

    /// <summary>
    /// User profile reply, with the main profile and the related lists in one object. A list the
    /// server leaves out stays null rather than empty, so enumerate each list only after a null
    /// check.
    /// </summary>
    public class WoWonderUserDataObject
    {
        private int api_status;
        private UserDataObject user_data;
        private List<UserDataObject> followers;
        private List<UserDataObject> following;
        private List<PageClass> liked_pages;
        private List<GroupClass> joined_groups;
        private List<FamilyObject> family;


        /// <summary>
        /// Stays 0 when "api_status" is missing, and callers cannot tell that apart from a real 0
        /// status.
        /// </summary>
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status
        {
            get { return api_status; }
            set { api_status = value; }
        }

        [JsonProperty("user_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData
        {
            get { return user_data; }
            set { user_data = value; }
        }

        [JsonProperty("followers", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Followers
        {
            get { return followers; }
            set { followers = value; }
        }

        [JsonProperty("following", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Following
        {
            get { return following; }
            set { following = value; }
        }

        [JsonProperty("liked_pages", NullValueHandling = NullValueHandling.Ignore)]
        public List<PageClass> LikedPages
        {
            get { return liked_pages; }
            set { liked_pages = value; }
        }

        [JsonProperty("joined_groups", NullValueHandling = NullValueHandling.Ignore)]
        public List<GroupClass> JoinedGroups
        {
            get { return joined_groups; }
            set { joined_groups = value; }
        }

        [JsonProperty("family", NullValueHandling = NullValueHandling.Ignore)]
        public List<FamilyObject> Family
        {
            get { return family; }
            set { family = value; }
        }
    }
}
