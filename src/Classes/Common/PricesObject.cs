/*
 * Maps a price list response into a status and a list of id and price entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Common;

public class PricesObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<DataPrice> Data { get; set; }

    public class DataPrice
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public string Price { get; set; }
        
        /// <summary>
        /// Has no JsonProperty attribute, so Json.NET binds it under its own name, and it stays
        /// false after reading when the payload lacks that key.
        /// </summary>
        public bool Checked { get; set; }
    }
}
