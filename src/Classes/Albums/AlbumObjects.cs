/*
 * Album response shapes keyed on "status". One carries a list of albums, one a list of album
 * songs, and the submit and update results each carry a single album under "data".
 */
using System.Collections.Generic;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Albums;

public class GetAlbumObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    /// <summary>
    /// Nulls are ignored, so a JSON null or a missing "data" leaves this list null rather than
    /// empty; check it before iterating.
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<DataAlbumsObject> Data { get; set; }
}

public class GetAlbumSongsObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public List<SoundDataObject> Data { get; set; }
}

/// <summary>
/// Same layout as UpdateAlbumObject: an int status and one album under "data".
/// </summary>
public class SubmitAlbumObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public DataAlbumsObject Data { get; set; }
}

public class UpdateAlbumObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public DataAlbumsObject Data { get; set; }
}
