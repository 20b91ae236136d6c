/*
 * Posts form-encoded requests to the AddToWhitelist, CheckWhitelist and SearchStations endpoints
 * for the current user. Each method follows the same path: it throws if the connection is
 * unavailable or the raw config value under DE.Js is empty. It then builds a form from the current
 * access token, that config value and its own arguments, and posts it through
 * ApiHttp.SendWithRetryAsync. Each returns a tuple of a code and an object: 400 with an
 * ErrorObject when the server's status field does not match, and 404 with message text when
 * anything throws, because every exception is caught and logged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Global;
using static DeepSoundClient.InitializeDeepSound;
using DeepSoundClient.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

#nullable enable
namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Null arguments are sent as empty strings, so the form always carries all five
            /// fields. The response is passed unread to ReadAddToWhitelistResultAsync, which
            /// supplies the returned code and object.
            /// </summary>
            public static async Task<(int SendCode, dynamic? ResultObject)> AddToWhitelistAsync(
                string? email,
                string? username,
                string? countryCode)
            {
                try
                {
                    // Throwing here lands in the catch below, so an unavailable connection yields
                    // code 404 with the message text rather than an exception reaching the caller.
                    if (!Methods.Connection.IsAvailable)
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 62354)));

                    var accessToken = Current.AccessToken;

                    // The check reads the value with GetRaw, but the form sends Config.Get for the
                    // same key.
                    if (string.IsNullOrEmpty(Config.GetRaw(DE.Js)))
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 63705)));

                    var parameters = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 57390), accessToken),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 60937), Config.Get(DE.Js)),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 58768), email ?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 59021), username ?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 59439), countryCode ?? string.Empty)
                });

                    // The lambda posts the same form content object on every attempt the retry
                    // helper makes, and 4 is passed as the helper's second argument.
                    var response = await ApiHttp.SendWithRetryAsync(() => ApiHttp.Client.PostAsync(ApiUrls.AddToWhitelist, parameters), 4);

                    // Task.Run unwraps the task returned by the helper, so the awaited value is
                    // the helper's own tuple.
                    return await Task.Run(() => ReadAddToWhitelistResultAsync(response, parameters));
                }
                catch (Exception e)
                {
                    // The full exception goes to the log, while the caller only sees the 404 code
                    // and the message text.
                    Methods.LogException(e, EncryptedStrings.Get("", 62978), EncryptedStrings.Get("", 63167), 1424);
                    return (404, EncryptedStrings.Get("", 60662) + e.Message);
                }
            }

            /// <summary>
            /// Unlike the add call, this method reads and inspects the body itself. Only a body
            /// whose status field matches is handed to ReadCheckWhitelistResultAsync.
            /// </summary>
            public static async Task<(int SendCode, dynamic? ResultObject)> CheckWhitelistAsync(
                string? email,
                string? username)
            {
                try
                {
                    if (!Methods.Connection.IsAvailable)
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 57550)));

                    var accessToken = Current.AccessToken;

                    if (string.IsNullOrEmpty(Config.GetRaw(DE.Js)))
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 60499)));

                    var parameters = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 57692), email ?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 58622), username ?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 58524), accessToken),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 59797), Config.Get(DE.Js))
                });

                    var response = await ApiHttp.SendWithRetryAsync(() => ApiHttp.Client.PostAsync(ApiUrls.CheckWhitelist, parameters), 4);

                    var getJson = await response.Content.ReadAsStringAsync();
                    // An empty body returns 404 with the response's string form appended, and the
                    // error reporter is not called.
                    if (string.IsNullOrEmpty(getJson))
                        return (404, EncryptedStrings.Get("", 58126) + response?.ToString());

                    // A missing status field falls back to a default string instead of null, so
                    // the comparison below simply fails and the error branch runs. A body that is
                    // not JSON makes Parse throw into the catch.
                    var apiStatus = JObject.Parse(getJson)?[EncryptedStrings.Get("", 61360)]?.ToString() ?? EncryptedStrings.Get("", 61403);

                    if (apiStatus == EncryptedStrings.Get("", 60673))
                    {
                        return await Task.Run(() => ReadCheckWhitelistResultAsync(response, parameters));
                    }

                    // Error case - deserialize as error object
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(getJson);
                    // The form parameters and raw body are reported under the same tag this method
                    // uses when logging exceptions.
                    await Methods.ReportErrorAsync(parameters, getJson, EncryptedStrings.Get("", 58411));
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.LogException(e, EncryptedStrings.Get("", 58411), EncryptedStrings.Get("", 60014), 504);
                    return (404, EncryptedStrings.Get("", 60151) + e.Message);
                }
            }

            public static async Task<(int SendCode, dynamic? ResultObject)> SearchStationsAsync(
                string? query,
                string? countryCode,
                string? indicator)
            {
                try
                {
                    if (!Methods.Connection.IsAvailable)
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 57879)));

                    var accessToken = Current.AccessToken;

                    if (string.IsNullOrEmpty(Config.GetRaw(DE.Js)))
                        throw new Exception(Config.BinaryD(EncryptedStrings.Get("", 61297)));

                    var parameters = new FormUrlEncodedContent(new[]
                    {
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 58631), accessToken),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 63425), Config.Get(DE.Js)),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 62055), query?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 63538), countryCode ?? string.Empty),
                    new KeyValuePair<string,string>(EncryptedStrings.Get("", 61090), indicator ?? string.Empty)
                });

                    var response = await ApiHttp.SendWithRetryAsync(() => ApiHttp.Client.PostAsync(ApiUrls.SearchStations, parameters), 4);

                    var getJson = await response.Content.ReadAsStringAsync();
                    // There is no empty-body check here, so an empty or non-JSON body makes
                    // JObject.Parse throw, and the call returns 404 through the catch.
                    if ((JObject.Parse(getJson)?[EncryptedStrings.Get("", 59419)]?.ToString() ?? EncryptedStrings.Get("", 62770)) == EncryptedStrings.Get("", 60848))
                    {
                        // On a matching status, the whole body is deserialized into
                        // SearchStationsObject and returned with code 200.
                        var data = JsonConvert.DeserializeObject<Classes.Stations.SearchStationsObject>(getJson);
                        return (200, data);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(getJson);
                    await Methods.ReportErrorAsync(parameters, getJson, EncryptedStrings.Get("", 63052));
                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.LogException(e, EncryptedStrings.Get("", 63052), EncryptedStrings.Get("", 61658), 1626);
                    return (404, EncryptedStrings.Get("", 59811) + e.Message);
                }
            }
        }
    }
}
