/*
 * Receives the reply of a track conversion call, mapping the "status" key to an integer and
 * "audio_file" to the resulting audio file text.
 */
#pragma warning disable CS0219 // Variable is assigned but its value is never used
namespace DeepSoundClient.Classes.Tracks
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class ConvertTrackObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("audio_file", NullValueHandling = NullValueHandling.Ignore)]
        public string AudioFile { get; set; }
    }
}
