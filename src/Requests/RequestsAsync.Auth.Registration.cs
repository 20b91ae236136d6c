/*
 * Sends account registration and logout requests to the server as form posts and turns each reply
 * into a (Code, Data) tuple. Both methods check client readiness and the server key first, then
 * post with retry and read the body. A status field in the JSON body, not the HTTP status, decides
 * success: 200 with a typed object. Otherwise the result is 400 with an ErrorObject, after a
 * reduced copy of the form and the reply are passed to AutoLogout.LogFormRequest. Any exception
 * becomes 404 with a message string, so callers must check Code before casting Data.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Auth;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// Data is a RegisterObject on 200, an ErrorObject on 400 and a string on 404.
            /// </summary>
            public static async Task<(int Code, object Data)> Registration(string username, string email, string emailCode, string password, string confirmPassword, string deviceId)
            {
                try
                {
                    // These throws land in the catch below, so a client that is not ready or has
                    // no server key gets a 404 tuple rather than an exception.
                    if (!Methods.ClientState.IsReady)
                        throw new Exception(InitializeDeepSound.d.BinaryD(Strings.Get("", 60191)));
                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(InitializeDeepSound.d.BinaryD(Strings.Get("", 61395)));
                    // Apart from the parameters, one field is filled with
                    // InitializeDeepSound.d.A(DE.Js).
                    var formContent = new FormUrlEncodedContent(new []
                    {
                        new KeyValuePair<string, string>(Strings.Get("", 61854), username),
                        new KeyValuePair<string, string>(Strings.Get("", 57684), email),
                        new KeyValuePair<string, string>(Strings.Get("", 58255), emailCode),
                        new KeyValuePair<string, string>(Strings.Get("", 61990), password),
                        new KeyValuePair<string, string>(Strings.Get("", 58165), confirmPassword),
                        new KeyValuePair<string, string>(Strings.Get("", 60748), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(Strings.Get("", 59312), deviceId)
                    });

                    // The lambda lets WithRetry call PostAsync again on each attempt; 4 is passed
                    // as its second argument.
                    var response = await HttpCli.WithRetry(() => HttpCli.Client.PostAsync(InitializeDeepSound.Api.Register, formContent), 4);

                    string responseContent = await response.Content.ReadAsStringAsync();

                    // If the status key is absent, the ?? fallback is compared instead, so the
                    // request counts as failed; a body that is not JSON makes JObject.Parse throw
                    // and yields 404.
                    if ((JObject.Parse(responseContent)[Strings.Get("", 61518)]?.ToString() ?? Strings.Get("", 58343)) == Strings.Get("", 62246))
                    {
                        var json = JsonConvert.DeserializeObject<RegisterObject>(responseContent);
                        return (200, json);
                    }

                    // The error object is built before logging, so the 400 result does not depend
                    // on what the log call returns.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                    // The log form repeats the request fields except the two password fields.
                    var logContent = new FormUrlEncodedContent(new []
                    {
                        new KeyValuePair<string, string>(Strings.Get("", 61854), username),
                        new KeyValuePair<string, string>(Strings.Get("", 57684), email),
                        new KeyValuePair<string, string>(Strings.Get("", 58255), emailCode),
                        new KeyValuePair<string, string>(Strings.Get("", 60748), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(Strings.Get("", 59312), deviceId)
                    });

                    // Logging is awaited, so an exception thrown here is caught and replaces the
                    // 400 result with 404.
                    await AutoLogout.LogFormRequest(logContent, responseContent, Strings.Get("", 58409));

                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // The same tag string as the log call above is passed here, with a numeric
                    // argument.
                    Methods.DisplayReportResultTrack(e, Strings.Get("", 58409), Strings.Get("", 60378), 271);
                    // Only the exception message is appended to a fixed prefix; the stack trace is
                    // not returned.
                    return (404, Strings.Get("", 62011) + e.Message);
                }
            }

            /// <summary>
            /// Follows the same tuple rules as Registration, but success is deserialized as a
            /// LoginObject.
            /// </summary>
            public static async Task<(int Code, object Data)> Logout(string tokenClient, string accessToken, string userId)
            {
                try
                {
                    // A null or empty tokenClient is swapped for a fixed default before the
                    // checks, so both the request and the log send that default.
                    if (string.IsNullOrEmpty(tokenClient))
                        tokenClient = Strings.Get("", 62284);

                    if (!Methods.ClientState.IsReady)
                        throw new Exception(InitializeDeepSound.d.BinaryD(Strings.Get("", 63405)));
                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(InitializeDeepSound.d.BinaryD(Strings.Get("", 58259)));

                    // The access token goes only into the request; the log form below leaves it
                    // out.
                    var formContent = new FormUrlEncodedContent(new []
                    {
                        new KeyValuePair<string, string>(Strings.Get("", 57643), accessToken),
                        new KeyValuePair<string, string>(Strings.Get("", 61295), userId),
                        new KeyValuePair<string, string>(Strings.Get("", 60375), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(Strings.Get("", 62324), tokenClient)
                    });
                    var response = await HttpCli.WithRetry(() => HttpCli.Client.PostAsync(InitializeDeepSound.Api.Logout, formContent), 4);

                    string responseContent = await response.Content.ReadAsStringAsync();

                    // The key and the expected value differ from those in Registration, so each
                    // endpoint's reply is checked against its own status value.
                    if ((JObject.Parse(responseContent)[Strings.Get("", 61585)]?.ToString() ?? Strings.Get("", 62833)) == Strings.Get("", 60670))
                    {
                        var json = JsonConvert.DeserializeObject<LoginObject>(responseContent);
                        return (200, json);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                    var logContent = new FormUrlEncodedContent(new []
                    {
                        new KeyValuePair<string, string>(Strings.Get("", 61295), userId),
                        new KeyValuePair<string, string>(Strings.Get("", 60375), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(Strings.Get("", 62324), tokenClient)
                    });

                    await AutoLogout.LogFormRequest(logContent, responseContent, Strings.Get("", 58242));

                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // The tag matches the one given to LogFormRequest, so the error report and the
                    // logged request share one label.
                    Methods.DisplayReportResultTrack(e, Strings.Get("", 58242), Strings.Get("", 58066), 127);
                    return (404, Strings.Get("", 61137) + e.Message);
                }
            }
        }
    }
}
