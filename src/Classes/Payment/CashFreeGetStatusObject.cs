/*
 * Payment status response where "status" is read as a string, not a number.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Payment
{
    public class CashFreeGetStatusObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }
}
