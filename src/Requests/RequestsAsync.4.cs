using System.Net.Http;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
}
