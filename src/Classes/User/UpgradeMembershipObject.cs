/*
 * Holds a membership upgrade reply, with an integer status and "data" read as a plain string.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.User
{
    public class UpgradeMembershipObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public string Data { get; set; }
    }
}
