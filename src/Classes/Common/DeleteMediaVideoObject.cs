/*
 * The outer class has no members of its own. The fields live in the nested Status class, which
 * must be named as the deserialization target.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class DeleteMediaVideoObject
    {
        public class Status
        {
            [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
            public int ApiStatus { get; set; }

            [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
            public string Message { get; set; }
        }
    }
}
