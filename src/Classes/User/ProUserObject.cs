/*
 * Receives a list of users from a reply, pairing an integer status with UserDataObject entries
 * read from the "data" array; a missing array leaves Data null.
 */
using Newtonsoft.Json;
using DeepSoundClient.Classes.Global;

#pragma warning disable CS0219 // Variable is assigned but its value is never used

namespace DeepSoundClient.Classes.User
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class ProUserObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<UserDataObject> Data { get; set; }
    }
}
