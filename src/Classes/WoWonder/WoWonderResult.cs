/*
 * Generic envelope whose "data" is deserialized as the type argument T, beside an "api_status" int
 * and a "message" string.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.WoWonder
{
    public class WoWonderResult<T>
    {
        [JsonProperty("api_status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// The JSON key comes from the attribute, so the lowercase property name does not affect
        /// mapping.
        /// </summary>
        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string message { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public T Data { get; set; }
    }
}
