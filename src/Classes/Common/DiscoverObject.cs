/*
 * Models a discovery response read with Newtonsoft.Json, in which several sections can arrive
 * either as a JSON array or as a JSON object. Each such section is held in a union struct with one
 * field per shape, and a paired converter fills the field that matches the first token of the
 * value. Writing goes the other way: the converter serializes whichever field is set. Converters
 * are bound to properties through attributes, and Converter.Settings registers the same singletons
 * for code that deserializes with those settings. Song, playlist and album entries reuse
 * SoundDataObject, PlaylistDataObject and DataAlbumsObject.
 */
namespace DeepSoundClient.Classes.Common
{
    using System;
    using System.Collections.Generic;
    using Classes.Global;
    using Classes.Albums;
    using System.Globalization;
    using Classes.Playlist;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Root of the response; each section is optional, and NullValueHandling.Ignore keeps a JSON
    /// null from being assigned over a property's current value.
    /// </summary>
    public class DiscoverObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Nullable so that a response without this key leaves it null; when the key is present,
        /// the attribute sends its value through MostPopularWeekUnionConverter instead of the
        /// default object reader.
        /// </summary>
        [JsonProperty("most_popular_week", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(MostPopularWeekUnionConverter))]
        public MostPopularWeekUnion? MostPopularWeek { get; set; }

        [JsonProperty("new_releases", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(NewReleasesUnionConverter))]
        public NewReleasesUnion? NewReleases { get; set; }

        [JsonProperty("recently_played", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(RecentlyPlayedUnionConverter))]
        public RecentlyPlayedUnion? RecentlyPlayed { get; set; }

        /// <summary>
        /// No converter is attached, so "randoms" must be a JSON object matching RandomsObject; an
        /// array here would fail the default reader.
        /// </summary>
        [JsonProperty("randoms", NullValueHandling = NullValueHandling.Ignore)]
        public RandomsObject Randoms { get; set; }

        /// <summary>
        /// Object shape of most_popular_week, a wrapper whose data list is read straight into
        /// SoundDataObject items.
        /// </summary>
        public class MostPopularWeekObject
        {
            [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
            public List<SoundDataObject> Data { get; set; }
        }

        /// <summary>
        /// Object shape of new_releases; its data is itself a union, so both the section and its
        /// inner list can vary in shape.
        /// </summary>
        public class NewReleasesObject
        {
            [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
            public int Count { get; set; }

            [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
            [JsonConverter(typeof(NewReleasesDataUnionConverter))]
            public NewReleasesDataUnion? Data { get; set; }
        }

        /// <summary>
        /// Object shape of recently_played, with a count beside a typed song list.
        /// </summary>
        public class RecentlyPlayedObject
        {
            [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
            public int Count { get; set; }

            [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
            public List<SoundDataObject> Data { get; set; }
        }

        /// <summary>
        /// Song is a single object while the other three members are lists, so a JSON array under
        /// "song" would not fit this type.
        /// </summary>
        public class RandomsObject
        {
            [JsonProperty("playlist", NullValueHandling = NullValueHandling.Ignore)]
            public List<PlaylistDataObject> Playlist { get; set; }

            [JsonProperty("song", NullValueHandling = NullValueHandling.Ignore)]
            public SoundDataObject Song { get; set; }

            [JsonProperty("album", NullValueHandling = NullValueHandling.Ignore)]
            public List<DataAlbumsObject> Album { get; set; }

            [JsonProperty("recommended", NullValueHandling = NullValueHandling.Ignore)]
            public List<SoundDataObject> Recommended { get; set; }
        }
        
        /// <summary>
        /// The converter sets at most one field and leaves the other null; the implicit operators
        /// let code assign a list or an object directly, e.g. RecentlyPlayedUnion u = new
        /// RecentlyPlayedObject().
        /// </summary>
        public struct RecentlyPlayedUnion
        {
            /// <summary>
            /// Array shape kept as untyped objects; its elements are not turned into
            /// SoundDataObject.
            /// </summary>
            public List<object> AnythingArray;
            public RecentlyPlayedObject RecentlyPlayedClass;

            public static implicit operator RecentlyPlayedUnion(List<object> anythingArray) => new RecentlyPlayedUnion { AnythingArray = anythingArray };
            public static implicit operator RecentlyPlayedUnion(RecentlyPlayedObject recentlyPlayedClass) => new RecentlyPlayedUnion { RecentlyPlayedClass = recentlyPlayedClass };
        }

        internal class RecentlyPlayedUnionConverter : JsonConverter
        {
            /// <summary>
            /// One shared stateless instance, also placed in Converter.Settings.
            /// </summary>
            public static readonly RecentlyPlayedUnionConverter Singleton = new RecentlyPlayedUnionConverter();

            /// <summary>
            /// Matching both the struct and its Nullable form lets the converter handle the
            /// nullable property when it is picked from a converters list.
            /// </summary>
            public override bool CanConvert(Type t) => t == typeof(RecentlyPlayedUnion) || t == typeof(RecentlyPlayedUnion?);

            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                // The reader sits on the first token of the value, so the token type alone picks
                // the shape: "[]" gives AnythingArray = empty list and a null RecentlyPlayedClass,
                // while {"count":2,"data":[...]} gives RecentlyPlayedClass with Count 2.
                switch (reader.TokenType)
                {
                    case JsonToken.StartArray:
                        var arrayValue = serializer.Deserialize<List<object>>(reader);
                        return new RecentlyPlayedUnion { AnythingArray = arrayValue };
                    case JsonToken.StartObject:
                        var objectValue = serializer.Deserialize<RecentlyPlayedObject>(reader);
                        return new RecentlyPlayedUnion { RecentlyPlayedClass = objectValue };
                }
                // Any other token, such as a string, number, boolean or JSON null, ends here with
                // an exception carrying an empty message.
                throw new Exception("");
            }

            /// <summary>
            /// The array field is checked first, so if code set both fields the array is written; a
            /// default struct with neither set throws.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                // Newtonsoft hands over the underlying struct value, not the Nullable wrapper, so
                // this cast is direct.
                var value = (RecentlyPlayedUnion)untypedValue;
                if (value.AnythingArray != null)
                {
                    serializer.Serialize(writer, value.AnythingArray);
                    return;
                }
                if (value.RecentlyPlayedClass != null)
                {
                    serializer.Serialize(writer, value.RecentlyPlayedClass);
                    return;
                }
                throw new Exception("");
            }
        }
        
        /// <summary>
        /// Same two-shape layout as RecentlyPlayedUnion, with NewReleasesObject as the object
        /// shape.
        /// </summary>
        public struct NewReleasesUnion
        {
            public List<object> AnythingArray;
            public NewReleasesObject NewReleasesClass;

            public static implicit operator NewReleasesUnion(List<object> anythingArray) => new NewReleasesUnion { AnythingArray = anythingArray };
            public static implicit operator NewReleasesUnion(NewReleasesObject newReleasesClass) => new NewReleasesUnion { NewReleasesClass = newReleasesClass };
        }

        internal class NewReleasesUnionConverter : JsonConverter
        {
            public static readonly NewReleasesUnionConverter Singleton = new NewReleasesUnionConverter();

            public override bool CanConvert(Type t) => t == typeof(NewReleasesUnion) || t == typeof(NewReleasesUnion?);

            /// <summary>
            /// Same token dispatch as the recently played converter: an array fills AnythingArray,
            /// an object fills NewReleasesClass, anything else throws.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                switch (reader.TokenType)
                {
                    case JsonToken.StartArray:
                        var arrayValue = serializer.Deserialize<List<object>>(reader);
                        return new NewReleasesUnion { AnythingArray = arrayValue };
                    case JsonToken.StartObject:
                        var objectValue = serializer.Deserialize<NewReleasesObject>(reader);
                        return new NewReleasesUnion { NewReleasesClass = objectValue };
                }
                throw new Exception("");
            }

            /// <summary>
            /// Writes the array if set, otherwise the object, otherwise throws.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (NewReleasesUnion)untypedValue;
                if (value.AnythingArray != null)
                {
                    serializer.Serialize(writer, value.AnythingArray);
                    return;
                }
                if (value.NewReleasesClass != null)
                {
                    serializer.Serialize(writer, value.NewReleasesClass);
                    return;
                }
                throw new Exception("");
            }
        }

        /// <summary>
        /// Two-shape holder for most_popular_week, filled by the converter below.
        /// </summary>
        public struct MostPopularWeekUnion
        {
            public List<object> AnythingArray;
            public MostPopularWeekObject MostPopularWeekClass;

            public static implicit operator MostPopularWeekUnion(List<object> anythingArray) => new MostPopularWeekUnion { AnythingArray = anythingArray };
            public static implicit operator MostPopularWeekUnion(MostPopularWeekObject mostPopularWeekClass) => new MostPopularWeekUnion { MostPopularWeekClass = mostPopularWeekClass };
        }

        internal class MostPopularWeekUnionConverter : JsonConverter
        {
            public static readonly MostPopularWeekUnionConverter Singleton = new MostPopularWeekUnionConverter();

            public override bool CanConvert(Type t) => t == typeof(MostPopularWeekUnion) || t == typeof(MostPopularWeekUnion?);

            /// <summary>
            /// StartArray gives an untyped list; StartObject gives a MostPopularWeekObject whose
            /// data is typed; other tokens throw.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                switch (reader.TokenType)
                {
                    case JsonToken.StartArray:
                        var arrayValue = serializer.Deserialize<List<object>>(reader);
                        return new MostPopularWeekUnion { AnythingArray = arrayValue };
                    case JsonToken.StartObject:
                        var objectValue = serializer.Deserialize<MostPopularWeekObject>(reader);
                        return new MostPopularWeekUnion { MostPopularWeekClass = objectValue };
                }
                throw new Exception("");
            }

            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (MostPopularWeekUnion)untypedValue;
                if (value.AnythingArray != null)
                {
                    serializer.Serialize(writer, value.AnythingArray);
                    return;
                }
                if (value.MostPopularWeekClass != null)
                {
                    serializer.Serialize(writer, value.MostPopularWeekClass);
                    return;
                }
                throw new Exception("");
            }
        }
        
        /// <summary>
        /// Unlike the other unions, both shapes hold songs: an array becomes a list, and an object
        /// becomes a dictionary keyed by its JSON property names, e.g. {"a":{...},"b":{...}} gives
        /// keys "a" and "b".
        /// </summary>
        public struct NewReleasesDataUnion
        {
            public List<SoundDataObject> AnythingArray;
            public Dictionary<string, SoundDataObject> NewReleasesDataList;

            public static implicit operator NewReleasesDataUnion(List<SoundDataObject> anythingArray) => new NewReleasesDataUnion { AnythingArray = anythingArray };
            public static implicit operator NewReleasesDataUnion(Dictionary<string, SoundDataObject> newReleasesDataList) => new NewReleasesDataUnion { NewReleasesDataList = newReleasesDataList };
        }

        internal class NewReleasesDataUnionConverter : JsonConverter
        {
            public static readonly NewReleasesDataUnionConverter Singleton = new NewReleasesDataUnionConverter();

            public override bool CanConvert(Type t) => t == typeof(NewReleasesDataUnion) || t == typeof(NewReleasesDataUnion?);

            /// <summary>
            /// Both branches produce SoundDataObject entries, so callers can read songs from either
            /// field after checking which one is non-null.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                switch (reader.TokenType)
                {
                    case JsonToken.StartArray:
                        var arrayValue = serializer.Deserialize<List<SoundDataObject>>(reader);
                        return new NewReleasesDataUnion { AnythingArray = arrayValue };
                    case JsonToken.StartObject:
                        var objectValue = serializer.Deserialize<Dictionary<string, SoundDataObject>>(reader);
                        return new NewReleasesDataUnion { NewReleasesDataList = objectValue };
                }
                throw new Exception("");
            }

            /// <summary>
            /// List first, then dictionary, then an exception when both are null.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (NewReleasesDataUnion)untypedValue;
                if (value.AnythingArray != null)
                {
                    serializer.Serialize(writer, value.AnythingArray);
                    return;
                }
                if (value.NewReleasesDataList != null)
                {
                    serializer.Serialize(writer, value.NewReleasesDataList);
                    return;
                }
                throw new Exception("");
            }
        }
        
        /// <summary>
        /// Holds either a boolean or a song object taken from the same JSON key.
        /// </summary>
        public struct RecommendedUnion
        {
            /// <summary>
            /// Nullable so that a missing boolean can be told apart from false.
            /// </summary>
            public bool? Bool;
            public SoundDataObject Song;

            public static implicit operator RecommendedUnion(bool @bool) => new RecommendedUnion { Bool = @bool };
            public static implicit operator RecommendedUnion(SoundDataObject song) => new RecommendedUnion { Song = song };
        }

        internal class RecommendedUnionConverter : JsonConverter
        {
            public static readonly RecommendedUnionConverter Singleton = new RecommendedUnionConverter();

            public override bool CanConvert(Type t) => t == typeof(RecommendedUnion) || t == typeof(RecommendedUnion?);

            /// <summary>
            /// Unlike the other converters, this one does not throw from reading: unknown tokens
            /// and failures both yield a union with neither field set.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type t, object existingValue,
                JsonSerializer serializer)
            {
                try
                {
                    switch (reader.TokenType)
                    {
                        case JsonToken.Boolean:
                            var boolValue = serializer.Deserialize<bool>(reader);
                            return new RecommendedUnion { Bool = boolValue };
                        // Only an object token is read as a song; the boolean case above keeps the
                        // literal true or false.
                        case JsonToken.StartObject:
                            var objectValue = serializer.Deserialize<SoundDataObject>(reader);
                            return new RecommendedUnion { Song = objectValue };
                    }

                    // Any other token, for example a string or number, gives a default union with
                    // Bool and Song both null.
                    return new RecommendedUnion();
                }
                catch (Exception e)
                {
                    // The failure is printed to the console and the same empty union is returned,
                    // so a bad song object does not stop the surrounding read.
                    Console.WriteLine(e);
                    return new RecommendedUnion { Song = null };
                }
            }

            /// <summary>
            /// Bool wins over Song when both are set; with neither set, a JSON null is written, so
            /// this writer never throws for an empty union.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (RecommendedUnion)untypedValue;
                if (value.Bool != null)
                {
                    serializer.Serialize(writer, value.Bool.Value);
                }
                else
                {
                    if (value.Song != null)
                        serializer.Serialize(writer, value.Song);
                    else
                        serializer.Serialize(writer, new RecommendedUnion{Song = null}.Song);
                }
            }
        }
        
        /// <summary>
        /// Settings for deserializing this model with the converters registered globally rather
        /// than through attributes.
        /// </summary>
        internal static class Converter
        {
            /// <summary>
            /// Metadata properties are not treated specially, and DateParseHandling.None keeps
            /// date-like strings as strings when read into loosely typed values. The ISO converter
            /// treats DateTime text without a zone as UTC. The union converters match disjoint
            /// types, so their order in the list does not change which one runs.
            /// </summary>
            public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                Converters =
                {
                    RecommendedUnionConverter.Singleton,
                    NewReleasesDataUnionConverter.Singleton,
                    NewReleasesUnionConverter.Singleton,
                    MostPopularWeekUnionConverter.Singleton,
                    RecentlyPlayedUnionConverter.Singleton,
                    new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
                },
            };
        }
    }
}
