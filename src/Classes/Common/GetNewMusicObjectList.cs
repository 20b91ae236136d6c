/*
 * Describes a new-music reply whose data object carries two separate track lists, new releases and
 * latest music, both built from the shared SoundDataObject type.
 */
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DeepSoundClient.Classes.Common
{
    public class GetNewMusicObjectList
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public Data DataNewMusic { get; set; }

        /// <summary>
        /// A missing or null list key leaves that list null rather than empty.
        /// </summary>
        public class Data
        {
            [JsonProperty("new_releases", NullValueHandling = NullValueHandling.Ignore)]
            public List<SoundDataObject> NewReleases { get; set; }

            [JsonProperty("latest_music", NullValueHandling = NullValueHandling.Ignore)]
            public List<SoundDataObject> LatestMusic { get; set; }
        } 
    }
}
