/*
 * Login and registration responses. The login and register results carry a user under "data",
 * while the two-factor result carries a message and an "authStatus" value instead.
 */
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;

namespace DeepSoundClient.Classes.Auth;

public class LoginObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public UserDataObject Data { get; set; }
}

public class LoginTwoFactorObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
    public string Message { get; set; }

    /// <summary>
    /// Read as an int. An absent or null key leaves it 0, which looks the same as a 0 actually
    /// sent.
    /// </summary>
    [JsonProperty("authStatus", NullValueHandling = NullValueHandling.Ignore)]
    public int AuthStatus { get; set; }
}

public class RegisterObject
{
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public int Status { get; set; }

    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public UserDataObject Data { get; set; }
}
