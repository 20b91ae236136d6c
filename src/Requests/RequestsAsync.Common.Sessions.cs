/*
 * Three request methods share one flow: check connectivity and a configuration value, POST a form
 * with the user's access token, read the reply's api_status, and return a (Code, Data) tuple. Code
 * 200 carries a typed result object, 400 carries a deserialized ErrorObject after the form and
 * reply are logged, and 404 carries a message string built from any exception thrown along the
 * way. Callers must test Code before casting Data, since its runtime type differs per branch. All
 * three share Current.AccessToken and HttpClientClass.Client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DeepSoundClient.Core;
using Newtonsoft.Json;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Common
        {
            /// <summary>
            /// On success Data is a NotificationsObject. Otherwise it is an ErrorObject for 400 or
            /// a string for 404.
            /// </summary>
            public static async Task<(int Code, object Data)> FetchNotificationsAsync()
            {
                try
                {
                    // Failing guards throw inside the try, so an offline call returns 404 with the
                    // message text and sends no request.
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("This method is not available in the Version Library. Consider updating the app or using the Full version"));

                    // A null or empty value here also ends in the catch block and a 404 result.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("WoWonder API v4 Configurations is null or empty"));

                    // Two form fields are sent: access_token from Current.AccessToken, and "s"
                    // from the A call.
                    var request = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", InitializeDeepSound.d.A(DE.Js))
                    });

                    // The POST is passed as a delegate rather than a started task, so RunRequest
                    // decides when to invoke it.
                    var response = await HttpClientClass.RunRequest(() => HttpClientClass.Client.PostAsync(InitializeDeepSound.HttpEndpoints.FetchNotifications, request), 4);
                    var text = await response.Content.ReadAsStringAsync();
                    // A reply without api_status falls back to "400" and takes the error branch.
                    // Both a string "200" and the number 200 become "200" after ToString. A body
                    // that is not a JSON object makes Parse throw, which yields 404 instead.
                    var status = Newtonsoft.Json.Linq.JObject.Parse(text)["api_status"]?.ToString() ?? "400";
                    if (status == "200")
                    {
                        var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Common.NotificationsObject>(text);
                        return (200, data!);
                    }
                    else
                    {
                        var errorData = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(text);
                        // The log call is awaited inside the try, so if logging throws, the caller
                        // gets 404 rather than this 400.
                        await AutoLogout.LogFormRequest(request, text, "FetchNotificationsAsync");
                        return (400, errorData!);
                    }
                }
                catch (Exception e)
                {
                    // HandleException receives the method and class names. The returned text is
                    // HttpErrorReadMore.Text, a space, then the exception message.
                    AutoLogout.HandleException(e, "FetchNotificationsAsync", "RequestsAsync.Common", 106);
                    return (404, $"{HttpErrorReadMore.Text} {e.Message}");
                }
            }

            /// <summary>
            /// Uses the same flow as FetchNotificationsAsync. On 200, Data is a PricesObject.
            /// </summary>
            public static async Task<(int Code, object Data)> GetPricingPlansAsync()
            {
                try
                {
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("This method is not available in the Version Library. Consider updating the app or using the Full version"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("WoWonder API v4 Configurations is null or empty"));

                    var request = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", InitializeDeepSound.d.A(DE.Js))
                    });
                    var response = await HttpClientClass.RunRequest(() => HttpClientClass.Client.PostAsync(InitializeDeepSound.HttpEndpoints.GetPricingPlans, request), 4);
                    var text = await response.Content.ReadAsStringAsync();
                    // As above, a missing api_status counts as failure and unparsable text becomes
                    // a 404 through the catch block.
                    var status = Newtonsoft.Json.Linq.JObject.Parse(text)["api_status"]?.ToString() ?? "400";
                    if (status == "200")
                    {
                        var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Common.PricesObject>(text);
                        return (200, data!);
                    }
                    else
                    {
                        var errorData = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(text);
                        // The same form content that was posted is logged with the raw reply,
                        // tagged with this method's name.
                        await AutoLogout.LogFormRequest(request, text, "GetPricingPlansAsync");
                        return (400, errorData!);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "GetPricingPlansAsync", "RequestsAsync.Common", 191);
                    return (404, $"{HttpErrorReadMore.Text} {e.Message}");
                }
            }

            /// <summary>
            /// Uses the same flow again. On 200, Data is a FetchSessionsObject.
            /// </summary>
            public static async Task<(int Code, object Data)> FetchSessionsAsync()
            {
                try
                {
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("This method is not available in the Version Library. Consider updating the app or using the Full version"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("WoWonder API v4 Configurations is null or empty"));

                    var request = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", InitializeDeepSound.d.A(DE.Js))
                    });
                    var response = await HttpClientClass.RunRequest(() => HttpClientClass.Client.PostAsync(InitializeDeepSound.HttpEndpoints.FetchSessions, request), 4);
                    var text = await response.Content.ReadAsStringAsync();
                    // Only the exact string "200" counts as success. Any other status, such as
                    // "400" or "404", deserializes as an ErrorObject.
                    var status = Newtonsoft.Json.Linq.JObject.Parse(text)["api_status"]?.ToString() ?? "400";
                    if (status == "200")
                    {
                        var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Common.FetchSessionsObject>(text);
                        return (200, data!);
                    }
                    else
                    {
                        var errorData = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(text);
                        // Logging happens before the 400 return, so a failing log also turns this
                        // result into 404.
                        await AutoLogout.LogFormRequest(request, text, "FetchSessionsAsync");
                        return (400, errorData!);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from the guards, the request, parsing or logging reaches this
                    // block and is reported as 404.
                    AutoLogout.HandleException(e, "FetchSessionsAsync", "RequestsAsync.Common", 764);
                    return (404, $"{HttpErrorReadMore.Text} {e.Message}");
                }
            }
        }
    }
}
