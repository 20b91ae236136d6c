/*
 * JSON.NET target for a reply's id; a null or missing id leaves it at 0.
 */
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Comments;

public class ReplyDataObject
{
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }
}
