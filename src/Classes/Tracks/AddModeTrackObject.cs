/*
 * Holds the reply to a track mode change: an integer status and the mode text, which
 * Newtonsoft.Json fills from the "status" and "mode" keys.
 */
#pragma warning disable CS0219 // Variable is assigned but its value is never used
namespace DeepSoundClient.Classes.Tracks
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class AddModeTrackObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("mode", NullValueHandling = NullValueHandling.Ignore)]
        public string Mode { get; set; }
    }
}
