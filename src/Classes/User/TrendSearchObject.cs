/*
 * Holds a trending search reply: a nullable status and a list of keyword entries, each pairing a
 * nullable id with its keyword text.
 */
using Newtonsoft.Json;
#pragma warning disable CS0219 // Variable is assigned but its value is never used

namespace DeepSoundClient.Classes.User
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class TrendSearchObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long? Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<TrendSearchDataObject> Data { get; set; }
    }

    public class TrendSearchDataObject
    {
        /// <summary>
        /// Nullable like Status, so a missing or null id reads as null rather than 0.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("keyword", NullValueHandling = NullValueHandling.Ignore)]
        public string Keyword { get; set; }
    }
}
