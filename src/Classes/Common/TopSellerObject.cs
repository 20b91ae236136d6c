/*
 * Maps a top-seller response in which albums and songs sit directly beside status rather than
 * under a data block, and each stays null when its key is missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Classes.Common;

public class TopSellerObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("albums", NullValueHandling = NullValueHandling.Ignore)]
    public List<DataAlbumsObject> Albums { get; set; }

    [JsonProperty("songs", NullValueHandling = NullValueHandling.Ignore)]
    public List<SoundDataObject> Songs { get; set; }
}
