/*
 * Image upload result carrying a "status" int, a "message" string and an untyped "data" value. Any
 * of these left out by the server keeps its default.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class UploadImageObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; set; }
    }
}
