/*
 * Describes one purchase entry: identifiers for the buyer, event, order and track, the amounts,
 * timestamps, and optional song and event payloads. Each property maps to one JSON key. The song
 * payload goes through a custom converter, while the event nests an EventDataObject.
 */
namespace DeepSoundClient.Classes.User
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class PurchasesDataObject
    {
        /// <summary>
        /// Identifiers arrive as strings, so compare them as text rather than as numbers.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("user_id", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string EventId { get; set; }

        [JsonProperty("order_hash_id", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderHashId { get; set; }

        [JsonProperty("track_id", NullValueHandling = NullValueHandling.Ignore)]
        public string TrackId { get; set; }

        [JsonProperty("track_owner_id", NullValueHandling = NullValueHandling.Ignore)]
        public string TrackOwnerId { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        /// <summary>
        /// Amounts are kept as strings; parse them before doing any arithmetic.
        /// </summary>
        [JsonProperty("final_price", NullValueHandling = NullValueHandling.Ignore)]
        public string FinalPrice { get; set; }

        [JsonProperty("commission", NullValueHandling = NullValueHandling.Ignore)]
        public string Commission { get; set; }

        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public string Price { get; set; }

        [JsonProperty("timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public string Timestamp { get; set; }

        [JsonProperty("time", NullValueHandling = NullValueHandling.Ignore)]
        public string Time { get; set; }

        /// <summary>
        /// RelatedSongUnionConverter reads and writes this key. The property is a nullable value
        /// type, so it stays null when the key is absent.
        /// </summary>
        [JsonProperty("songData", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(Classes.Product.ProductDataObject.RelatedSongUnionConverter))]
        public Classes.Product.ProductDataObject.RelatedSongUnion? SongData { get; set; }

        /// <summary>
        /// Null when the entry has no "event" object.
        /// </summary>
        [JsonProperty("event", NullValueHandling = NullValueHandling.Ignore)]
        public Classes.Event.EventDataObject Event { get; set; }
    }
}
