/*
 * Sound responses in two shapes beside an int "status". GetSoundObject holds a list of sounds
 * under "data", and GetSoundDataObject holds a single sound.
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.User;

public class GetSoundObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<SoundDataObject> Data { get; set; }
}

public class GetSoundDataObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    /// <summary>
    /// Null when "data" is absent or null.
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public SoundDataObject Data { get; set; }
}
