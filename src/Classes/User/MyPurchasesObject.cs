/*
 * Holds a purchase history reply: a status read as a 64-bit number and a list of
 * PurchasesDataObject entries from the "data" array.
 */
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS8073 // The result of the expression is always the same since a value of this type is never equal to 'null'
namespace DeepSoundClient.Classes.User
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class MyPurchasesObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public long Status { get; set; }

        /// <summary>
        /// Stays null when "data" is absent or null, so check it before iterating.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<PurchasesDataObject> Data { get; set; }
    }
}
