/*
 * Models a user list reply: an outer status, then a "data" object that holds a count and an inner
 * "data" array of UserDataObject entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS8073 // The result of the expression is always the same since a value of this type is never equal to 'null'
#pragma warning disable CS8981

namespace DeepSoundClient.Classes.User
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class GetUserObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public DataUser Data { get; set; }

        public class DataUser
        {
            /// <summary>
            /// Count is read from its own key; nothing here checks it against the number of entries
            /// in UserList.
            /// </summary>
            [JsonProperty("count", NullValueHandling = NullValueHandling.Ignore)]
            public int Count { get; set; }

            /// <summary>
            /// This inner "data" key is a JSON array, while the outer "data" key is an object.
            /// </summary>
            [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
            public List<DeepSoundClient.Classes.Global.UserDataObject> UserList { get; set; }
        }
    }
}
