using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Payment
{
    public class InitializeSecurionPayObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }
    }
}
