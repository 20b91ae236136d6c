/*
 * Wraps a track lookup reply: an integer status plus a nested SoundDataObject read from the "data"
 * key, which stays null when that key is absent or null.
 */
using Newtonsoft.Json;
using DeepSoundClient.Classes.Global;
#pragma warning disable CS0219 // Variable is assigned but its value is never used
namespace DeepSoundClient.Classes.Tracks
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class GetTrackInfoObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public SoundDataObject Data { get; set; }
    }


}
