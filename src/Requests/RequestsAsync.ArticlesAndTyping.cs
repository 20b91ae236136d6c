/*
 * Wraps three API calls as static async methods that share one pattern. Each checks connectivity
 * and a configured value, builds a URL-encoded form with the current access token, and posts it
 * through ApiClient.PostPollyAsync with a second argument of 4. The api_status field of the JSON
 * reply picks the outcome: "200" is deserialized into the call's own result type, and anything
 * else is deserialized into ErrorObject and passed with the form to HandlingErrors. Exceptions
 * raised inside the try come back as a tuple, so callers switch on 200, 400 or 404 and cast the
 * object to match.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Blog;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Articles
        {
            /// <summary>
            /// Loads comments for one article. after_comment_id and before_comment_id default to
            /// empty strings and are still sent as empty form fields, so the form always carries
            /// all five keys.
            /// </summary>
            public static async Task<(int, object)> GetArticlesCommentsAsync(string article_id, string after_comment_id = "", string before_comment_id = "")
            {
                // The guard throws below land in this method's own catch, so a missing connection
                // yields (404, "Error " + message) without any request being sent.
                try
                {
                    if (!DeepSoundClient.Core.Requests.GlobalVariables.CheckInternetConnection)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("SW50ZXJuZXQgSXMgRGVhZCAhIQ=="));
                    }

                    // Stops before the form is built when InitializeDeepSound.d.Q on DE.Js returns
                    // null or empty; the server_key field below comes from passing that same DE.Js
                    // through d.A.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("UGxlYXNlIGVudGVyIHRoZSBhY2Nlc3NfdG9rZW4="));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("article_id", article_id),
                        new KeyValuePair<string, string>("after_comment_id", after_comment_id),
                        new KeyValuePair<string, string>("before_comment_id", before_comment_id)
                    });

                    // Create a variable to store the API request
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetArticleComments, formContent), 4);

                    string respond = await response.Content.ReadAsStringAsync();

                    // The null-conditional and ?? "" make a missing api_status compare unequal, so
                    // the reply goes to the error branch instead of throwing. A numeric 200 also
                    // matches, because ToString gives "200". A body that is not a JSON object
                    // makes JObject.Parse throw, which ends in the 404 path.
                    if ((JObject.Parse(respond)["api_status"]?.ToString() ?? "") == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<GetCommentsArticlesObject>(respond);
                        return (200, dataObject);
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        // The 400 tuple carries the error payload parsed from the same body.
                        // HandlingErrors is handed both the sent form and the raw reply.
                        await HandlingErrors(formContent, respond);

                        return (400, dataObject);
                    }
                }
                catch (Exception e)
                {
                    // Reached by the guard throws, by request failures and by JSON parse errors
                    // alike. The second item is then a string prefixed with "Error ", not an
                    // ErrorObject, so callers must check the code before casting.
                    AutoLogout.HandleException(e);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Follows the same flow as the comments call but sends only article_id beyond the two
            /// keys. Success is read as GetArticleByIdObject.
            /// </summary>
            public static async Task<(int, object)> GetArticleByIdAsync(string article_id)
            {
                try
                {
                    if (!DeepSoundClient.Core.Requests.GlobalVariables.CheckInternetConnection)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("SW50ZXJuZXQgSXMgRGVhZCAhIQ=="));
                    }

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("UGxlYXNlIGVudGVyIHRoZSBhY2Nlc3NfdG9rZW4="));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("article_id", article_id),
                    });

                    // Create a variable to store the API request
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetArticleById, formContent), 4);

                    string respond = await response.Content.ReadAsStringAsync();

                    if ((JObject.Parse(respond)["api_status"]?.ToString() ?? "") == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<GetArticleByIdObject>(respond);
                        return (200, dataObject);
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await HandlingErrors(formContent, respond);

                        return (400, dataObject);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Sends a typing flag for the given id: set_remove true posts remove=1 and false posts
            /// remove=0. Here id is the first form field, which changes only the field order in the
            /// encoded body.
            /// </summary>
            public static async Task<(int, object)> SetTypingStatusAsync(string id, bool set_remove)
            {
                try
                {
                    if (!DeepSoundClient.Core.Requests.GlobalVariables.CheckInternetConnection)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("SW50ZXJuZXQgSXMgRGVhZCAhIQ=="));
                    }

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("UGxlYXNlIGVudGVyIHRoZSBhY2Nlc3NfdG9rZW4="));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                                        {
                        new KeyValuePair<string, string>("id", id),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),

                        new KeyValuePair<string, string>("remove", set_remove ? "1" : "0"),
                    });

                    // Create a variable to store the API request
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.SetTypingStatus, formContent), 4);

                    string respond = await response.Content.ReadAsStringAsync();

                    if ((JObject.Parse(respond)["api_status"]?.ToString() ?? "") == "200")
                    {
                        // Success is read as MessageDataObject, so callers of this method cast to
                        // that type rather than to an article type.
                        var dataObject = JsonConvert.DeserializeObject<MessageDataObject>(respond);
                        return (200, dataObject);
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await HandlingErrors(formContent, respond);

                        return (400, dataObject);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e);
                    return (404, "Error " + e.Message);
                }
            }
        }
    }
}
