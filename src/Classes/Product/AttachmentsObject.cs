/*
 * Product attachment that maps the "file_url" key to FileUrl as a plain string.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Product;

public class AttachmentsObject
{
    [JsonProperty("file_url", NullValueHandling = NullValueHandling.Ignore)]
    public string FileUrl { get; set; }
}
