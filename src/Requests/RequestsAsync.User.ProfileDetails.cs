/*
 * Sends a form-encoded POST that updates the current user's first name, last name and location,
 * and turns the reply into a (status code, payload) tuple. A connectivity check and a non-empty
 * key from InitializeDeepSound must pass before the request is built. The reply is read inside
 * Task.Run, where HTML pages, parsed JSON dictionaries with status 200 or 400, and any other
 * result each map to their own code. Exceptions inside that task become ResultApi.Exception, while
 * those thrown earlier, including the two checks and the POST itself, go to
 * AutoLogout.HandleException and return 404.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// The int is either a raw API status or a ResultApi value cast to int, so callers must
            /// compare against both kinds.
            /// </summary>
            public static async Task<(int, object)> UpdateProfileDetailsAsync(string First_name, string Last_name,string LocationVal)
            {
                try
                {
                    // Throwing here skips the request entirely and lands in the outer catch,
                    // giving the 404 result.
                    if (!Methods.CheckConnectivity())
                    {
                        throw new Exception("No internet connection.");
                    }

                    if (string.IsNullOrEmpty(InitializeDeepSound.Method.Get_key(DE.Time)))
                    {
                        throw new Exception("ImportantData error !!!");
                    }
                    // The "s" field carries a signature computed from the same DE.Time value whose
                    // key was checked just above.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                         new KeyValuePair<string, string>("access_token", Current.AccessToken),
                         new KeyValuePair<string, string>("s", InitializeDeepSound.Method.GetSignature(DE.Time)),
                         new KeyValuePair<string, string>("first_name", First_name),
                         new KeyValuePair<string, string>("last_name", Last_name),
                         new KeyValuePair<string, string>("location", LocationVal),
                     });

                    var response = await HttpHelper.WithPolicy(() => HttpHelper.Client.PostAsync(InitializeDeepSound.EndPoints.UpdateProfileDetails, formContent), 4);
                  
                    var respond = await Task.Run(async () =>
                    {
                        try
                        {
                            // A null response maps to ServerError with the plain string "Error!"
                            // as payload.
                            if (response == null)
                            {
                                return ((int)ResultApi.ServerError, "Error!");
                            }
                            else if (response is HttpResponseMessage response1)
                            {
                                var responseBody = await response1.Content.ReadAsStringAsync();
                                // A body containing "body {" is treated as an HTML page rather
                                // than JSON, so it is never passed to the JSON parser.
                                if (responseBody.Contains("body {"))
                                {
                                    // An HTML page mentioning "background-color" or
                                    // "Authorization" is reported as AuthorizationFailed, and any
                                    // other HTML page is returned whole as HtmlDocument.
                                    if (responseBody.Contains("background-color") || responseBody.Contains("Authorization"))
                                    {
                                        return ((int)ResultApi.AuthorizationFailed, "AuthorizationFailed");
                                    }
                                    else
                                    {
                                        return ((int)ResultApi.HtmlDocument, responseBody);
                                    }
                                }

                                var responseData = await HttpHelper.ResultApi(responseBody);
                                var (apiStatus, respond) = responseData;
                                if (respond is Dictionary<string, object> data)
                                {
                                    if (apiStatus == 200)
                                    { 
                                        return (200, data);
                                    }
                                    else if (apiStatus == 400)
                                    {
                                        // On 400, only the "errors" entry is passed to Hybrid_Data
                                        // when present, otherwise the whole dictionary is.
                                        if (data.ContainsKey("errors"))
                                        {
                                            object data2 = HttpHelper.Hybrid_Data(data["errors"]);
                                            return ((int)ResultApi.InvalidStructureException, data2);
                                        }
                                        else
                                        {
                                            object data2 = HttpHelper.Hybrid_Data(data);
                                            return ((int)ResultApi.InvalidStructureException, data2);
                                        }
                                    }
                                }

                                // Non-dictionary payloads, and dictionary statuses other than 200
                                // or 400, are returned unchanged.
                                return (apiStatus, respond);
                            }

                            // Reached only when the response is non-null but not an
                            // HttpResponseMessage.
                            return ((int)ResultApi.SettingsException, "SettingsException");
                        }
                        catch (Exception e)
                        {
                            return ((int)ResultApi.Exception, "Error: " + e.Message);
                        }
                    });

                    return respond;
                }
                catch (Exception e)
                {
                    // The literal 1372 is passed through as given.
                    AutoLogout.HandleException(e, nameof(UpdateProfileDetailsAsync), nameof(User), 1372);
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
