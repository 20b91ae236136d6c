/*
 * Top-list responses that pair an int "status" with either a list of sounds or a list of albums
 * under "data".
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Common
{
    public class AudioObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        /// <summary>
        /// Each list stays null rather than empty when "data" is absent or null.
        /// </summary>
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<SoundDataObject> Data { get; set; }
    }

    public class AlbumsObject
    {
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int Status { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public List<DataAlbumsObject> Data { get; set; }
    }
}
