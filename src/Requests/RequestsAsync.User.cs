/*
 * Wraps three user endpoints of a form-encoded HTTP API as static async calls that each return a
 * status code paired with a payload. Every method follows the same path: it checks connectivity
 * and a non-empty UserDetails.AccessToken, builds form fields that include Current.AccessToken and
 * InitializeDeepSound.ServerKey, posts them with the shared Client, and reads api_status from the
 * JSON reply. A "200" status yields (200, MessageObject). Any other or absent status yields (400,
 * ErrorObject), after the request and reply are passed to AutoLogout.LogFormRequest. Any thrown
 * exception, including both precondition failures and unparsable replies, is handed to
 * AutoLogout.HandleException and becomes (404, message string).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;

// ReSharper disable RedundantTypeArgumentsOfMethod
// ReSharper disable FunctionNeverReturns

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Sends s, d, f and fg as user_id, username, limit and offset. Callers must inspect
            /// Code before casting Data, because Data is a MessageObject, an ErrorObject or a
            /// string depending on the outcome.
            /// </summary>
            public static async Task<(int Code, object Data)> FetchUserData(string s, string d, string f, string fg)
            {
                try
                {
                    // Check internet connection
                    if (!InternetConnectionClass.CheckConnection())
                        throw new Exception(ErrorText.TextNoInternetConnection);

                    // Throwing here instead of returning keeps every precondition failure on the
                    // single catch path, so callers see it as a 404 carrying the error text.
                    if (string.IsNullOrEmpty(UserDetails.AccessToken))
                        throw new Exception(ErrorText.TextIsEmpty);

                    // Each value is form-encoded as given; no null or range check is applied to s,
                    // d, f or fg here.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                         new KeyValuePair<string, string>("user_id", s),
                        new KeyValuePair<string, string>("username", d),
                        new KeyValuePair<string, string>("limit", f),
                        new KeyValuePair<string, string>("offset", fg),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.ServerKey),
                    });

                    var response = await Client.PostAsync(PostsUrls.FetchUserData, formContent);
                    var respond = await response.Content.ReadAsStringAsync();

                    // JObject.Parse throws on a non-JSON body, such as an HTML error page, so that
                    // case ends in the catch as 404. A missing api_status falls back to "400" and
                    // takes the default branch. A numeric 200 in the JSON also matches, because
                    // ToString renders it as "200".
                    var respondcode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";
                    switch (respondcode)
                    {
                        case "200":
                            var root = JsonConvert.DeserializeObject<MessageObject>(respond);
                            return (200, root);
                        default:
                            var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                            // The log call is awaited before returning, so a slow logger delays
                            // this result, and an exception from it turns the result into the 404
                            // path instead.
                            await AutoLogout.LogFormRequest(formContent, respond, PostsUrls.FetchUserData);

                            return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    // HandleException receives the endpoint so the failure can be tied to it; the
                    // method itself never rethrows.
                    AutoLogout.HandleException(e, PostsUrls.FetchUserData);
                    // Data is a plain string here: ErrorText.TextException followed by the
                    // exception message.
                    return (404, ErrorText.TextException + e.Message);
                }
            }

            /// <summary>
            /// Sends s as user_id and d as type to the follow endpoint; the reply is handled
            /// exactly as in FetchUserData.
            /// </summary>
            public static async Task<(int Code, object Data)> FollowUser(string s, string d)
            {
                try
                {
                    // Check internet connection
                    if (!InternetConnectionClass.CheckConnection())
                        throw new Exception(ErrorText.TextNoInternetConnection);

                    if (string.IsNullOrEmpty(UserDetails.AccessToken))
                        throw new Exception(ErrorText.TextIsEmpty);

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                           new KeyValuePair<string, string>("user_id", s),
                        new KeyValuePair<string, string>("type", d),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.ServerKey),
                    });

                    var response = await Client.PostAsync(PostsUrls.FollowUser, formContent);
                    var respond = await response.Content.ReadAsStringAsync();

                    var respondcode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";
                    switch (respondcode)
                    {
                        case "200":
                            var root = JsonConvert.DeserializeObject<MessageObject>(respond);
                            return (200, root);
                        default:
                            var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                            await AutoLogout.LogFormRequest(formContent, respond, PostsUrls.FollowUser);

                            return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, PostsUrls.FollowUser);
                    return (404, ErrorText.TextException + e.Message);
                }
            }

            /// <summary>
            /// To add the user to the blocking list, just enter the access_token plus recipient_id
            /// </summary>
            public static async Task<(int Code, object Data)> BlockUnblockUser(string s, string d, bool v)
            {
                // Posts only user_id, taken from s, plus the credentials. The flag v picks the
                // endpoint: true posts to PostsUrls.BlockUser and false posts to
                // PostsUrls.UnblockUser.
                try
                {
                    // Check internet connection
                    if (!InternetConnectionClass.CheckConnection())
                        throw new Exception(ErrorText.TextNoInternetConnection);

                    if (string.IsNullOrEmpty(UserDetails.AccessToken))
                        throw new Exception(ErrorText.TextIsEmpty);

                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("user_id", s),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.ServerKey),
                    });

                    var response = await Client.PostAsync(v ? PostsUrls.BlockUser : PostsUrls.UnblockUser, formContent);
                    var respond = await response.Content.ReadAsStringAsync();

                    var respondcode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";
                    switch (respondcode)
                    {
                        case "200":
                            var root = JsonConvert.DeserializeObject<MessageObject>(respond);
                            return (200, root);
                        default:
                            var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                            // The same v test is repeated here and in the catch, so logging and
                            // exception handling name the endpoint that was actually called.
                            await AutoLogout.LogFormRequest(formContent, respond, v ? PostsUrls.BlockUser : PostsUrls.UnblockUser);

                            return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, v ? PostsUrls.BlockUser : PostsUrls.UnblockUser);
                    return (404, ErrorText.TextException + e.Message);
                }
            }
        }
    }
}
