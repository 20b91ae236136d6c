/*
 * Single-product response that pairs an int "status" with one product record under "data".
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Product;

public class GetProductDataObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public ProductDataObject Data { get; set; }
}
