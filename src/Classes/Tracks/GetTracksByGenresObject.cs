/*
 * Tracks-by-genre response: an int "status" and a list of sounds under "data", left null when that
 * key is missing or null.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
namespace DeepSoundClient.Classes.Tracks
{
    using Newtonsoft.Json;

    public class GetTracksByGenresObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<SoundDataObject> Data { get; set; }
    }
}
