/*
 * Holds one song record read from or written to JSON with Newtonsoft.Json, mapping its snake_case
 * keys onto properties; every property ignores nulls, so missing or null values leave defaults on
 * reading and null references are left out on writing.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Global
{
    public class SongArray
    {
        [JsonProperty("USER_DATA", NullValueHandling = NullValueHandling.Ignore)]
        public UserDataObject UserData { get; set; }

        [JsonProperty("s_time", NullValueHandling = NullValueHandling.Ignore)]
        public string STime { get; set; }

        [JsonProperty("s_name", NullValueHandling = NullValueHandling.Ignore)]
        public string SName { get; set; }

        [JsonProperty("s_duration", NullValueHandling = NullValueHandling.Ignore)]
        public string SDuration { get; set; }

        [JsonProperty("s_thumbnail", NullValueHandling = NullValueHandling.Ignore)]
        public string SThumbnail { get; set; }

        /// <summary>
        /// Because this is an int, a null "s_id" is skipped rather than failing conversion, leaving
        /// the id at 0.
        /// </summary>
        [JsonProperty("s_id", NullValueHandling = NullValueHandling.Ignore)]
        public int SId { get; set; }

        [JsonProperty("s_url", NullValueHandling = NullValueHandling.Ignore)]
        public string SUrl { get; set; }

        [JsonProperty("s_audio_id", NullValueHandling = NullValueHandling.Ignore)]
        public string SAudioId { get; set; }

        /// <summary>
        /// A null price likewise leaves 0.0, and being a value type it is always written out.
        /// </summary>
        [JsonProperty("s_price", NullValueHandling = NullValueHandling.Ignore)]
        public double SPrice { get; set; }

        [JsonProperty("s_category", NullValueHandling = NullValueHandling.Ignore)]
        public string SCategory { get; set; }
    }
}
