/*
 * Maps a search response whose data block holds lists of albums, artists, playlists, events and
 * products. It also holds a songs value that can arrive as a JSON array or as a JSON object keyed
 * by strings. SearchSongsDataUnionConverter reads that value into a SearchSongsDataUnion, filling
 * the field that matches the token and leaving the other null, and it writes the value back in the
 * same shape. Converter.Settings bundles that converter with date and metadata options for callers
 * that deserialize with explicit settings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Event;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.Product;

namespace DeepSoundClient.Classes.Common;

public class SearchObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public Data Data { get; set; }
}

public class Data
{
    [JsonProperty("songs", NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(SearchSongsDataUnionConverter))]
    public SearchSongsDataUnion? Songs { get; set; }

    [JsonProperty("albums", NullValueHandling = NullValueHandling.Ignore)]
    public List<DataAlbumsObject> Albums { get; set; }

    [JsonProperty("artist", NullValueHandling = NullValueHandling.Ignore)]
    public List<UserDataObject> Artist { get; set; }

    [JsonProperty("playlist", NullValueHandling = NullValueHandling.Ignore)]
    public List<PlaylistDataObject> Playlist { get; set; }

    [JsonProperty("events", NullValueHandling = NullValueHandling.Ignore)]
    public List<EventDataObject> Events { get; set; }

    [JsonProperty("products", NullValueHandling = NullValueHandling.Ignore)]
    public List<ProductDataObject> Products { get; set; }

    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new()
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                SearchSongsDataUnionConverter.Singleton,
                new Newtonsoft.Json.Converters.IsoDateTimeConverter
                {
                    DateTimeStyles = DateTimeStyles.AssumeUniversal
                }
            },
        };
    }

    internal class SearchSongsDataUnionConverter : JsonConverter
    {
        /// <summary>
        /// Accepting the nullable form as well lets the converter handle the Songs property when it
        /// is registered through Settings.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(SearchSongsDataUnion) || t == typeof(SearchSongsDataUnion?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                // Deserialize reads the whole object or array and leaves the reader on its end
                // token, which is where Json.NET expects it after ReadJson. For example,
                // {"k":{...}} becomes NewReleasesDataList with key k, and [{...}] becomes
                // AnythingArray with one item.
                case JsonToken.StartObject:
                {
                    var objectValue = serializer.Deserialize<Dictionary<string, SoundDataObject>>(reader);
                    return new SearchSongsDataUnion { NewReleasesDataList = objectValue };
                }
                case JsonToken.StartArray:
                {
                    var arrayValue = serializer.Deserialize<List<SoundDataObject>>(reader);
                    return new SearchSongsDataUnion { AnythingArray = arrayValue };
                }
            }
            // Any other token, such as a string or a number, throws and fails the whole
            // deserialization.
            throw new Exception("Cannot unmarshal type SearchSongsDataUnion");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var songsUnion = (SearchSongsDataUnion)value;
            // When both fields are set the array wins, and when neither is set serialization
            // throws.
            if (songsUnion.AnythingArray != null)
            {
                serializer.Serialize(writer, songsUnion.AnythingArray);
                return;
            }

            if (songsUnion.NewReleasesDataList != null)
            {
                serializer.Serialize(writer, songsUnion.NewReleasesDataList);
                return;
            }
            throw new Exception("Cannot serialize type SearchSongsDataUnion");
        }

        public static readonly SearchSongsDataUnionConverter Singleton = new SearchSongsDataUnionConverter();
    }

    public struct SearchSongsDataUnion
    {
        public List<SoundDataObject> AnythingArray;
        public Dictionary<string, SoundDataObject> NewReleasesDataList;

        /// <summary>
        /// These let a list or a dictionary be assigned straight to the union, leaving the other
        /// field null.
        /// </summary>
        public static implicit operator SearchSongsDataUnion(List<SoundDataObject> anythingArray) => new SearchSongsDataUnion { AnythingArray = anythingArray };
        public static implicit operator SearchSongsDataUnion(Dictionary<string, SoundDataObject> newReleasesDataList) => new SearchSongsDataUnion { NewReleasesDataList = newReleasesDataList };
    }
}
