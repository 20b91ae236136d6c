/*
 * Genre call result with only an int "status" and a "message" string; no genre data is mapped.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.User
{
    public class GenresObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }
    }
}
