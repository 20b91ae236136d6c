/*
 * Track submission result that returns an int "status" and the submitted sound record under
 * "data".
 */
using DeepSoundClient.Classes.Global;
namespace DeepSoundClient.Classes.Tracks
{
    using Newtonsoft.Json;

    public class SubmitTrackObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public SoundDataObject Data { get; set; }
    }
}
