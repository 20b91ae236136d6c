using System.Net.Http;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using d = InitializeDeepSound.d;
using e = InitializeDeepSound.e;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
}
