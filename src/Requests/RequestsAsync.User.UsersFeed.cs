/*
 * Sends authenticated form posts for three user operations (fetching a feed, updating a user value
 * and registering a user) and turns each reply into a status code paired with a response object.
 * Each method follows the same path: it checks that the client is initialized and that a key is
 * present, then builds a form with the access token and a hashed id ahead of the call's own
 * fields. It posts the form through Http.Execute and branches on the reply's api_status. A status
 * of "200" gives code 200, any other status gives 400 with an ErrorObject, and any exception gives
 * 404 with a message string.
 */
using System;

using System.Collections.Generic;

using System.Net.Http;

using System.Threading.Tasks;

using DeepSoundClient.Classes.Global;

using DeepSoundClient.Classes.User;

using DeepSoundClient.Core;

using Newtonsoft.Json;

using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync {
    public static partial class User {
        /// <summary>
        /// Get Users Feed
        /// </summary>
        public static async Task<(int Code, object Response)> GetUsersFeed(string offset = null, string limit = null, string type = null) {
            // Every failure, including the two guard throws, a failed post and unparsable JSON,
            // ends in the catch below, so callers never see an exception and must check Code
            // instead.
            try {
                if (!Methods.Status.IsInitialized)
                    throw new Exception(Secret.BinaryD("NOT_INITIALIZED"));

                // The initialization check runs first, so an uninitialized client reports that
                // error even when the key is also missing.
                if (string.IsNullOrEmpty(Secret.Key(DE.Js)))
                    throw new Exception(Secret.BinaryD("MISSING_KEY"));

                // The access token and hashed id use field names taken from Current, while the
                // paging fields are sent as given, even when null.
                var _request = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>(Current.AccessToken_Post, Current.AccessToken),
                    new KeyValuePair<string, string>(Current.Hashed_id, Secret.HashId(DE.Js)),

                    new KeyValuePair<string, string>("offset", offset),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("type", type),
                });

                var response = await Http.Execute(() => Http.Client.PostAsync(EndPoints.GetUsersFeed, _request), 4);

                string _respond = await response.Content.ReadAsStringAsync();

                // JObject.Parse throws if the body is not a JSON object, for example an HTML error
                // page, which sends control to the 404 path.
                var obj = JObject.Parse(_respond);

                // api_status is compared as text, so both a numeric 200 and the string "200"
                // match. A missing field becomes "" and takes the failure branch.
                if ((obj["api_status"]?.ToString() ?? "") == "200")
                {
                    var result = JsonConvert.DeserializeObject<GetFeedObject>(_respond);

                    return (200, result);
                }
                else
                {
                    var error = JsonConvert.DeserializeObject<ErrorObject>(_respond);
                    // The failed request's form and raw reply go to HandleFailedRequest before 400
                    // is returned, so that handling finishes first.
                    await Methods.HandleFailedRequest(_request, _respond);
                    return (400, error);
                }

            } catch (Exception exception) {
                Methods.DisplayReportResult(exception);
                // Response holds a string here rather than a typed object, so callers must check
                // Code before casting Response.
                return (404, "Error: " + exception.Message);
            }
        }
        
        /// <summary>
        /// Sends the value argument under the form field update_privacy and the data argument under
        /// data. The reply is handled like the feed call, except that both branches deserialize
        /// into ErrorObject.
        /// </summary>
        public static async Task<(int Code, object Response)> UpdateUserData(string data , string value, string type ) {
            try {
                if (!Methods.Status.IsInitialized)
                    throw new Exception(Secret.BinaryD("NOT_INITIALIZED"));

                if (string.IsNullOrEmpty(Secret.Key(DE.Js)))
                    throw new Exception(Secret.BinaryD("MISSING_KEY"));

                var _request = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>(Current.AccessToken_Post, Current.AccessToken),
                    new KeyValuePair<string, string>(Current.Hashed_id, Secret.HashId(DE.Js)),
                    new KeyValuePair<string, string>("data", data),
                    new KeyValuePair<string, string>("update_privacy", value),
                    new KeyValuePair<string, string>("type", type),
                });

                var response = await Http.Execute(() => Http.Client.PostAsync(EndPoints.UpdateUserData, _request), 4);

                // Task.Run moves reading and parsing the body onto the thread pool. Exceptions
                // from inside it surface at this await and still reach the catch below.
                return await Task.Run(async () => {
                    string _respond = await response.Content.ReadAsStringAsync();

                    var obj = JObject.Parse(_respond);

                    if ((obj["api_status"]?.ToString() ?? "") == "200")
                    {
                        var result = JsonConvert.DeserializeObject<ErrorObject>(_respond);
                        return (200, result);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(_respond);
                        await Methods.HandleFailedRequest(_request, _respond);
                        return (400, error);
                    }
                });
            }
            catch (Exception exception) {
                Methods.DisplayReportResult(exception);
                return (404,  "Error: " + exception.Message);
            }
        }
          
        /// <summary>
        /// Posts the username, email and password together with the caller's access token. The
        /// result codes follow the same 200, 400 and 404 scheme as the other methods.
        /// </summary>
        public static async Task<(int Code, object Response)> AddNewUser(String username, String email, String password) {
            try {
                if (!Methods.Status.IsInitialized)
                    throw new Exception(Secret.BinaryD("NOT_INITIALIZED"));

                if (string.IsNullOrEmpty(Secret.Key(DE.Js)))
                    throw new Exception(Secret.BinaryD("MISSING_KEY"));

                var _request = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>(Current.AccessToken_Post, Current.AccessToken),
                    new KeyValuePair<string, string>(Current.Hashed_id, Secret.HashId(DE.Js)),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("email", email),
                    new KeyValuePair<string, string>("password", password),
                });

                var response = await Http.Execute(() => Http.Client.PostAsync(EndPoints.AddNewUser, _request), 4);

                return await Task.Run(async () => {
                    string _respond = await response.Content.ReadAsStringAsync();

                    var obj = JObject.Parse(_respond);

                    // The 200 and 400 cases both deserialize into ErrorObject, so callers can tell
                    // them apart only by Code.
                    if ((obj["api_status"]?.ToString() ?? "") == "200")
                    {
                        var result = JsonConvert.DeserializeObject<ErrorObject>(_respond);
                        return (200, result);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(_respond);
                        await Methods.HandleFailedRequest(_request, _respond);
                        return (400, error);
                    }
                });
            } catch (Exception exception) {
                Methods.DisplayReportResult(exception);
                return (404,  "Error: " + exception.Message);
            }
        }
        
    }
}
