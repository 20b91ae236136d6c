/*
 * Deserializes a notifications reply whose USER_DATA field can arrive either as a JSON boolean or
 * as a user object. Each Notifiation keeps that field in UserDataUnion, a struct with one slot per
 * shape. UserDataUnionConverter is attached through an attribute; it picks the slot from the
 * current token when reading and writes whichever slot is filled when writing. Converter bundles
 * settings that register the same converter instance together with an ISO date converter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Classes.Common
{
    public class NotificationsObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// The property is bound to the key exactly as spelled in the attribute; its C# name plays
        /// no part in matching.
        /// </summary>
        [JsonProperty("notifiations", NullValueHandling = NullValueHandling.Ignore)]
        public List<Notifiation> Notification { get; set; }
         
        public class Notifiation
        {
            /// <summary>
            /// The attribute applies the converter to this property even when Converter.Settings is
            /// not passed to the serializer.
            /// </summary>
            [JsonProperty("USER_DATA", NullValueHandling = NullValueHandling.Ignore)]
            [JsonConverter(typeof(UserDataUnionConverter))]
            public UserDataUnion? UserData { get; set; }
              
            [JsonProperty("n_id", NullValueHandling = NullValueHandling.Ignore)]
            public int NId { get; set; }
              
            [JsonProperty("n_time", NullValueHandling = NullValueHandling.Ignore)]
            public string NTime { get; set; }

            [JsonProperty("n_text", NullValueHandling = NullValueHandling.Ignore)]
            public string NText { get; set; }
             
            [JsonProperty("n_url", NullValueHandling = NullValueHandling.Ignore)]
            public string NUrl { get; set; }

            [JsonProperty("n_a_url", NullValueHandling = NullValueHandling.Ignore)]
            public string NaUrl { get; set; }

            [JsonProperty("n_type", NullValueHandling = NullValueHandling.Ignore)]
            public string NType { get; set; }
             
            /// <summary>
            /// The converter and the implicit operators each fill exactly one slot. For example,
            /// assigning true gives Bool = true with UserDataClass null.
            /// </summary>
            public struct UserDataUnion
            {
                public bool? Bool;
                public UserDataObject UserDataClass;
                 
                public static implicit operator UserDataUnion(bool @bool) => new UserDataUnion { Bool = @bool };

                public static implicit operator UserDataUnion(UserDataObject userDataClass) => new UserDataUnion { UserDataClass = userDataClass };
            } 

            internal static class Converter
            {
                /// <summary>
                /// DateParseHandling.None keeps date-like strings such as NTime as plain text.
                /// MetadataPropertyHandling.Ignore treats keys like $type as ordinary data, not as
                /// type hints.
                /// </summary>
                public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
                {
                    MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
                    DateParseHandling = DateParseHandling.None,
                    Converters =
                    {
                        UserDataUnionConverter.Singleton,
                        new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
                    }
                };
            } 

            internal class UserDataUnionConverter : JsonConverter
            {
                public override bool CanConvert(Type t) => t == typeof(UserDataUnion) || t == typeof(UserDataUnion?);

                public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
                {
                    // The shape of the union is chosen from the JSON token type alone, before
                    // anything is deserialized.
                    switch (reader.TokenType)
                    {
                        case JsonToken.Boolean:
                            var boolValue = serializer.Deserialize<bool>(reader);
                            return new UserDataUnion { Bool = boolValue };
                        case JsonToken.StartObject:
                            var objectValue = serializer.Deserialize<UserDataObject>(reader);
                            return new UserDataUnion { UserDataClass = objectValue }; 
                    }
                    // Reached for any other token, such as a string, number or array, and aborts
                    // deserialization of the whole reply.
                    throw new Exception("Cannot unmarshal type nUserDataUnion");
                }

                public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
                {
                    var union = (UserDataUnion)value;
                    // Bool is tested first, so a union with both slots set writes only the
                    // boolean, and one with neither slot set throws below.
                    if (union.Bool != null)
                    {
                        serializer.Serialize(writer, union.Bool.Value);
                        return;
                    }
                    if (union.UserDataClass != null)
                    {
                        serializer.Serialize(writer, union.UserDataClass);
                        return;
                    } 
                    throw new Exception("Cannot marshal type nUserDataUnion");
                }

                /// <summary>
                /// The converter holds no state, so this one shared instance can serve every use.
                /// </summary>
                public static readonly UserDataUnionConverter Singleton = new UserDataUnionConverter();
            }
        }    
    }
}
