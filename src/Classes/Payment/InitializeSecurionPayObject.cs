/*
 * SecurionPay initialization result. Its status is a nullable long, so an absent or null "status"
 * stays null instead of becoming 0.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Payment
{
    public class InitializeSecurionPayObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; set; }
    }
}
