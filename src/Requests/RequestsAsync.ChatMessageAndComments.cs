/*
 * Sends a chat message and several comment actions (create, list, like or dislike, report or
 * unreport, delete) to the single API URL in InitializeDeepSound.Config.ApiUrl, and turns each
 * JSON reply into a (Code, Data) tuple. Every method builds a list of form fields that starts with
 * the access token and the SHA-256 of the server key, posts it through
 * GlobalClass.ExecuteWithPolicyAsync with 4 as its second argument, and reads the body as text.
 * When the body's "api_status" is "200" the result is (200, typed or trimmed object); otherwise
 * the reply is parsed as ErrorObject, passed to General.AddErrorAsync, and returned with 400. Any
 * exception goes to AutoLogout.HandleException and comes back as 404 with ERROR_ID followed by the
 * exception message. Only the chat method checks authentication and the server key first, and only
 * it can upload a file.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Polly.Wrap;
using System.Net.Http;
using System.IO;
using MimeTypes;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Chat
        {
            /// <summary>
            /// Posts sectionChat as "user_id" and checkArray as "timeline_chat_array". An empty
            /// filePath sends a URL-encoded form through the shared DataClient. A non-empty
            /// filePath sends a multipart form through a new HttpClient.
            /// </summary>
            public static async Task<(int Code, object Data)> SendMessageChatAsync(string sectionChat, string checkArray, string messageType = "", string filePath = "")
            {
                try
                {
                    // These guards throw rather than return. The catch block turns them into 404
                    // results whose data is ERROR_ID plus the ERROR_TYPE text.
                    if (!InitializeDeepSound.Config.IsAuthenticated)
                        throw new Exception(GlobalChat.Client.Authenticated.ERROR_TYPE);

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(GlobalChat.Client.ApiUrl.ERROR_TYPE);

                    //add arguments and post params
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("user_id", sectionChat),
                        new ("timeline_chat_array", checkArray),
                    };
                    // The "type" field is sent only when a value is given, so the empty default
                    // leaves it out of the request.
                    if (!string.IsNullOrEmpty(messageType))
                        remotePostData.Add(new KeyValuePair<string, string>("type", messageType));

                    // File.OpenRead throws if the path cannot be opened, and that also ends in the
                    // catch block as a 404.
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        //form post
                        var fileContent = new StreamContent(File.OpenRead(filePath));
                        // The MIME type comes from the text after the last dot. For
                        // "C:\\music\\song.mp3" that is "mp3". A name without a dot passes the
                        // whole path to GetMimeType.
                        fileContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(filePath.Split('.').LastOrDefault()));
                        // The file part is named "file". Its file name drops every folder, split
                        // on both separator styles, so "C:\\tmp/rec\\clip.m4a" becomes "clip.m4a".
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "file",
                            FileName = filePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                        };
                        // The boundary is a new GUID for each call. Disposing the multipart
                        // content at the end of the method also disposes the parts added to it,
                        // including the file part.
                        using var multipartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                        // Each text field becomes its own form part, named by its key, in the same
                        // order as the list.
                        foreach (var (key, value) in remotePostData)
                            multipartContent.Add(new StringContent(value), key);
                        // The file part is added after all the text fields.
                        multipartContent.Add(fileContent);
                        using HttpClient client = new() { Timeout = TimeSpan.FromMinutes(global::GlobalClass.RequestTimeOut) };
                        using HttpRequestMessage message = new()
                        {
                            RequestUri = new Uri(InitializeDeepSound.Config.ApiUrl),
                            Method = HttpMethod.Post,
                            Content = multipartContent,
                        };
                        // This header is set on the original message, so CopyRequest has to carry
                        // it across for it to be sent.
                        message.Headers.Add("cookie-translation", new[] { "Accept-Language" });
                        // HttpClient will not send the same HttpRequestMessage instance twice, so
                        // a new copy is made each time the lambda runs.
                        var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => client.SendAsync(ApiClient.CopyRequest(message)), 4);
                        var resultString = await response.Content.ReadAsStringAsync();
                        // An empty body is checked only in the multipart branch. The error is
                        // logged, and the data is ERROR_ID with nothing appended.
                        if (string.IsNullOrEmpty(resultString))
                        {
                            await General.AddErrorAsync(multipartContent, resultString);
                            return (404, GlobalChat.Client.Response.ERROR_ID + resultString);
                        }

                        // The status is compared as text, so a JSON 200 and "200" both match. A
                        // missing field becomes "" and falls through to the error path. A body
                        // that is not a JSON object makes Parse throw, which ends in a 404.
                        var jsonWonderCode = JObject.Parse(resultString)["api_status"]?.ToString() ?? "";
                        if (jsonWonderCode == "200")
                        {
                            var resultData = JsonConvert.DeserializeObject<Classes.Chat.SendMessageObject>(resultString);
                            return (200, resultData);
                        }

                        // Every status other than "200", including a missing one, is read as
                        // ErrorObject and returned with 400.
                        var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(resultString);

                        await General.AddErrorAsync(multipartContent, resultString);
                        return (400, resultDataError);

                    }
                    else
                    {
                        // This branch has no empty-body check. An empty reply reaches
                        // JObject.Parse, throws, and returns 404 rather than 400.
                        var content = new FormUrlEncodedContent(remotePostData);

                        var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                        var result = await response.Content.ReadAsStringAsync();

                        var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                        if (jsonWonderCode == "200")
                        {
                            var resultData = JsonConvert.DeserializeObject<Classes.Chat.SendMessageObject>(result);
                            return (200, resultData);
                        }

                        var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                        await General.AddErrorAsync(content, result);
                        return (400, resultDataError);

                    }

                }
                catch (Exception exception)
                {
                    // Every failure is handled here: the guards above, file and network errors,
                    // and JSON parse errors.
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }
        }
        public static partial class Comments
        {
            /// <summary>
            /// Posts id as "audio_id", timePercentage as "comment_least" and value as the comment
            /// text. Unlike the chat method, nothing checks authentication or the server key before
            /// the request.
            /// </summary>
            public static async Task<(int Code, object Data)> CreateCommentAsync(string id, string timePercentage, string value)
            {
                try
                {
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("audio_id", id),
                        new ("comment_least", timePercentage),
                        new ("value", value),
                    };

                    var content = new FormUrlEncodedContent(remotePostData);

                    var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                    var result = await response.Content.ReadAsStringAsync();

                    var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                    if (jsonWonderCode == "200")
                    {
                        var resultData = JsonConvert.DeserializeObject<Classes.Comments.SetCommentObject>(result);
                        return (200, resultData);
                    }

                    var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                    await General.AddErrorAsync(content, result);
                    return (400, resultDataError);

                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }

            /// <summary>
            /// limit and offset are sent as given, defaulting to "15" and "0", with no check that
            /// they hold numbers. On success the whole GetCommentObject is returned.
            /// </summary>
            public static async Task<(int Code, object Data)> GetCommentAsync(string id, string limit = "15", string offset = "0")
            {
                try
                {
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("audio_id", id),
                        new ("limit", limit),
                        new ("offset", offset),
                    };

                    var content = new FormUrlEncodedContent(remotePostData);

                    var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                    var result = await response.Content.ReadAsStringAsync();

                    var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                    if (jsonWonderCode == "200")
                    {
                        var resultData = JsonConvert.DeserializeObject<Classes.Comments.GetCommentObject>(result);
                        return (200, resultData);
                    }

                    var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                    await General.AddErrorAsync(content, result);
                    return (400, resultDataError);
                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }

            /// <summary>
            /// requestAction chooses the "type" field: true sends "like" and false sends "dislike",
            /// using the same comment_id either way.
            /// </summary>
            public static async Task<(int Code, object Data)> LikeUnLikeCommentAsync(string id, bool requestAction)
            {
                try
                {
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("comment_id", id),
                    };

                    if (requestAction)
                        remotePostData.Add(new KeyValuePair<string, string>("type", "like"));
                    else
                        remotePostData.Add(new KeyValuePair<string, string>("type", "dislike"));

                    var content = new FormUrlEncodedContent(remotePostData);

                    var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                    var result = await response.Content.ReadAsStringAsync();

                    var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                    if (jsonWonderCode == "200")
                    {
                        var resultData = JsonConvert.DeserializeObject<Classes.Comments.LikeUnLikeCommentObject>(result);
                        // Only ApiStatus and Action are returned, in an anonymous object. A caller
                        // holding the object data cannot cast it back to LikeUnLikeCommentObject.
                        var restData = new
                        {
                            resultData.ApiStatus,
                            resultData.Action,
                        };
                        return (200, restData);
                    }

                    var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                    await General.AddErrorAsync(content, result);
                    return (400, resultDataError);

                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }

            /// <summary>
            /// commentDescription is sent as "value" in both directions. true sends "report" and
            /// false sends "unReport", with that exact casing.
            /// </summary>
            public static async Task<(int Code, object Data)> ReportUnReportCommentAsync(string id, string commentDescription, bool requestAction)
            {
                try
                {
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("comment_id", id),
                        new ("value", commentDescription)
                    };

                    if (requestAction)
                        remotePostData.Add(new KeyValuePair<string, string>("type", "report"));
                    else
                        remotePostData.Add(new KeyValuePair<string, string>("type", "unReport"));

                    var content = new FormUrlEncodedContent(remotePostData);

                    var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                    var result = await response.Content.ReadAsStringAsync();

                    var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                    if (jsonWonderCode == "200")
                    {
                        var resultData = JsonConvert.DeserializeObject<Classes.Comments.ReportUnReportCommentObject>(result);
                        // As with likes, success returns an anonymous object with just ApiStatus
                        // and Action, not the full ReportUnReportCommentObject.
                        var restData = new
                        {
                            resultData.ApiStatus,
                            resultData.Action,
                        };
                        return (200, restData);
                    }

                    var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                    await General.AddErrorAsync(content, result);
                    return (400, resultDataError);

                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }

            /// <summary>
            /// Sends only the token, hash and "comment_id". On success the data is an anonymous
            /// object holding ApiStatus and the server's Message.
            /// </summary>
            public static async Task<(int Code, object Data)> DeleteCommentAsync(string id)
            {
                try
                {
                    var remotePostData = new List<KeyValuePair<string, string>>
                    {
                        new ("access_token", Current.AccessToken),
                        new ("deep_sound_hash_id", InitializeDeepSound.Encryption.Sha256(InitializeDeepSound.ServerKey)),
                        new ("comment_id", id)
                    };


                    var content = new FormUrlEncodedContent(remotePostData);

                    var response = await global::GlobalClass.ExecuteWithPolicyAsync(() => global::GlobalClass.DataClient.PostAsync(InitializeDeepSound.Config.ApiUrl, content), 4);
                    var result = await response.Content.ReadAsStringAsync();

                    var jsonWonderCode = JObject.Parse(result)["api_status"]?.ToString() ?? "";
                    if (jsonWonderCode == "200")
                    {
                        var resultData = JsonConvert.DeserializeObject<Classes.Comments.DeleteCommentObject>(result);
                        var restData = new
                        {
                            resultData.ApiStatus,
                            resultData.Message,
                        };
                        return (200, restData);
                    }

                    // A failed delete comes back as ErrorObject with 400, the same way as the
                    // other comment actions.
                    var resultDataError = JsonConvert.DeserializeObject<Classes.Global.ErrorObject>(result);

                    await General.AddErrorAsync(content, result);
                    return (400, resultDataError);

                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    return (404, GlobalChat.Client.Response.ERROR_ID + exception.Message);
                }
            }
        }
    }
}
