/*
 * Carries a counter reply: a status plus two integer counts, Count and Msgs, each left at 0 when
 * its key is absent or null.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class NotificationsCountObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
        public int Count { get; set; }

        [JsonProperty("msgs", NullValueHandling = NullValueHandling.Ignore)]
        public int Msgs { get; set; }
    }
}
