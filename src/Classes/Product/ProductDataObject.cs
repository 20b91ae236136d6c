/*
 * Product and cart list responses, plus the product record. The record nests a union type for a
 * related-song value that may arrive as a JSON array or a JSON object. A Json.NET converter reads
 * whichever form appears and writes back whichever field is set.
 */
using System;
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Product;

public class GetProductObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<ProductDataObject> Data { get; set; }
}

public class GetCartsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<ProductDataObject> Data { get; set; }
}

public class ProductDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }

    /// <summary>
    /// One field is expected to be set: AnythingArray after an array token, RelatedSongClass after
    /// an object token. If both are null, nothing was assigned.
    /// </summary>
    public struct RelatedSongUnion
    {
        public List<object> AnythingArray;
        public SoundDataObject RelatedSongClass;

        /// <summary>
        /// Lets a list or a sound be assigned directly. For example, assigning a List&lt;object&gt;
        /// yields a union whose RelatedSongClass is null.
        /// </summary>
        public static implicit operator RelatedSongUnion(List<object> anythingArray) => new RelatedSongUnion { AnythingArray = anythingArray };
        public static implicit operator RelatedSongUnion(SoundDataObject relatedSongClass) => new RelatedSongUnion { RelatedSongClass = relatedSongClass };
    }

    internal class RelatedSongUnionConverter : JsonConverter
    {
        /// <summary>
        /// The converter holds no state, so this one shared instance can serve every call.
        /// </summary>
        public static readonly RelatedSongUnionConverter Singleton = new RelatedSongUnionConverter();

        /// <summary>
        /// Also matches the nullable form, so Nullable&lt;RelatedSongUnion&gt; members are routed
        /// here too.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(RelatedSongUnion) || t == typeof(RelatedSongUnion?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            // Dispatches on the current token. Any other token, including null, string or number,
            // falls through to the exception below.
            switch (reader.TokenType)
            {
                case JsonToken.StartArray:
                    var arrayValue = serializer.Deserialize<List<object>>(reader);
                    return new RelatedSongUnion { AnythingArray = arrayValue };
                case JsonToken.StartObject:
                    var objectValue = serializer.Deserialize<SoundDataObject>(reader);
                    return new RelatedSongUnion { RelatedSongClass = objectValue };
            }
            throw new Exception("Cannot unmarshal type RelatedSongUnion");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            var value = (RelatedSongUnion)untypedValue;
            // Checked first, so if both fields are set, only the array is written.
            if (value.AnythingArray != null)
            {
                serializer.Serialize(writer, value.AnythingArray);
                return;
            }
            if (value.RelatedSongClass != null)
            {
                serializer.Serialize(writer, value.RelatedSongClass);
                return;
            }
            // Reached when both fields are null, as in a default-constructed union.
            throw new Exception("Cannot serialize type RelatedSongUnion");
        }
    }
}
