/*
 * Sends authenticated form POSTs for a user search, pro-plan info and a feed page, and turns each
 * reply into a (Code, ResponseResult) pair. All three methods follow the same path: check
 * connectivity and the stored access token, build form fields with the token and server key, post
 * to an endpoint, then read the body's api_status. Code 200 carries the typed object, 400 carries
 * an ErrorObject after the request and reply are logged, and 404 carries a message string for any
 * exception. Callers must check Code before casting ResponseResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.User;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class User
    {
        /// <summary>
        /// The keyword and type are sent unchanged, and a successful reply is deserialized as
        /// GetFeedObject, the same type GetFeedsAsync uses.
        /// </summary>
        public static async Task<(int Code, object ResponseResult)> SearchForUsersAsync(string keyword, string type)
        {
            try
            {
                // These failed checks throw instead of returning, so they end in the catch below
                // as code 404 with the setting's text added to the message.
                if (!Methods.CheckConnectivity())
                    throw new Exception(AppSettings.NetworkUnavailable);
                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(AppSettings.AccessTokenNotAvailable);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", AppSettings.ServerKey),
                    new KeyValuePair<string, string>("keyword", keyword),
                    new KeyValuePair<string, string>("type", type)
                });

                var response = await Client.PostAsync(Endpoints.SEARCH_FOR_USERS, formContent);
                var result = await response.Content.ReadAsStringAsync();

                // Only the body decides the result, because the HTTP status code is never read. A
                // numeric 200 in the JSON becomes the string "200" here. A missing api_status
                // becomes "" and goes to the error branch. A body that is not a JSON object makes
                // Parse throw, which gives code 404.
                var jsonChecker = JObject.Parse(result)["api_status"]?.ToString() ?? "";

                if (jsonChecker == "200")
                {
                    var obj = JsonConvert.DeserializeObject<GetFeedObject>(result);
                    return (200, obj);
                }
                else
                {
                    // The error body is deserialized before logging, so a body that fits
                    // ErrorObject badly throws here and gives code 404, and the request is not
                    // logged.
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(result);

                    await AutoLogout.LogFormRequest(formContent, result, "/search_for_users");

                    return (400, errorObject);
                }
            }
            catch (Exception e)
            {
                // Every failure from the checks, the network, parsing or logging ends here with
                // the same message prefix. The caller can tell failures apart only by e.Message.
                AutoLogout.HandleException(e, "/search_for_users");
                return (404, "An error has occurred while trying to connect to the server. " + e.Message);
            }
        }

        /// <summary>
        /// Sends only the token and server key, and on success deserializes the reply as
        /// ProUserObject.
        /// </summary>
        public static async Task<(int Code, object ResponseResult)> GetProInfoAsync()
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(AppSettings.NetworkUnavailable);
                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(AppSettings.AccessTokenNotAvailable);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", AppSettings.ServerKey)
                });

                var response = await Client.PostAsync(Endpoints.GET_PRO_INFO, formContent);
                var result = await response.Content.ReadAsStringAsync();

                var jsonChecker = JObject.Parse(result)["api_status"]?.ToString() ?? "";

                if (jsonChecker == "200")
                {
                    var obj = JsonConvert.DeserializeObject<ProUserObject>(result);
                    return (200, obj);
                }
                else
                {
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(result);

                    await AutoLogout.LogFormRequest(formContent, result, "/get_pro_info");

                    return (400, errorObject);
                }
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "/get_pro_info");
                return (404, "An error has occurred while trying to connect to the server. " + e.Message);
            }
        }

        /// <summary>
        /// Limit and offset are taken as strings and posted as given. Paging depends entirely on
        /// the values the caller passes.
        /// </summary>
        public static async Task<(int Code, object ResponseResult)> GetFeedsAsync(string type, string limit, string offset)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(AppSettings.NetworkUnavailable);
                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(AppSettings.AccessTokenNotAvailable);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", AppSettings.ServerKey),
                    new KeyValuePair<string, string>("type", type),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset),
                });

                var response = await Client.PostAsync(Endpoints.GET_FEEDS, formContent);

                // Reading and parsing the body run on a thread-pool task, so large feed JSON is
                // not processed on the caller's context. Exceptions inside the lambda come back
                // through this await and are still caught below.
                return await Task.Run<(int, object)>(async () =>
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var jsonChecker = JObject.Parse(result)["api_status"]?.ToString() ?? "";

                    if (jsonChecker == "200")
                    {
                        var obj = JsonConvert.DeserializeObject<GetFeedObject>(result);
                        return (200, obj);
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(result);

                        await AutoLogout.LogFormRequest(formContent, result, "/get_feeds");

                        return (400, errorObject);
                    }
                });
            }
            catch (Exception e)
            {
                // This catch covers failures from the post and from the Task.Run body alike, and
                // both are reported under "/get_feeds".
                AutoLogout.HandleException(e, "/get_feeds");
                return (404, "An error has occurred while trying to connect to the server. " + e.Message);
            }
        }
    }
}
