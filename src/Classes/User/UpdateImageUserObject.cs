/*
 * Carries the reply to a user image update: an integer status and the "img" string, which stays
 * null when that key is missing or null.
 */
#pragma warning disable CS0219 // Variable is assigned but its value is never used

namespace DeepSoundClient.Classes.User
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class UpdateImageUserObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("img", NullValueHandling = NullValueHandling.Ignore)]
        public string Img { get; set; }
    }
}
