/*
 * Sends comment actions for an audio item and replies to existing comments, each as a POST of
 * url-encoded form fields that carry the session's access token. Both methods run the same steps
 * in order: guard checks, form build, a POST to one of two URLs picked by the state flag, then a
 * test of the JSON "success" key that decides how the body is deserialized. Both return a status
 * with a dynamic result whose type depends on that status, so callers must branch on ApiStatus
 * before using ApiResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DeepSoundClient.InitializeDeepSound;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Comments
    {
        /// <summary>
        /// Returns (200, MessageObject) when the reply's "success" key equals "success", (400,
        /// ErrorObject) for any other parsed reply, and (404, message string) when anything inside
        /// the try throws, including the two guard checks below.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> AddCommentAsync(string audioId, bool state)
        {
            try
            {
                // The guard throws inside the try, so an invalid session never escapes to the
                // caller; it comes back as the 404 result carrying the exception text.
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("添加注释:ClassUtils/InitializeDeepSoundClient"));
                // A null or empty value from d.Q(DE.Js) stops the call before any form is built or
                // any request is sent.
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("song_id", audioId),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                // True posts to AddCommentStateOn and false to AddCommentStateOff; both branches
                // send the same form content with the same PostPollyAsync arguments, so only the
                // target URL differs.
                HttpResponseMessage response = state
                    ? await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.AddCommentStateOn, formContent), 4)
                    : await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.AddCommentStateOff, formContent), 4);
                string responseMessage = await response.Content.ReadAsStringAsync();
                // A reply without a "success" key yields "failed" and takes the error path; a body
                // that is not valid JSON makes Parse throw, which lands in the catch as a 404.
                var add_commentItem = JObject.Parse(responseMessage)["success"]?.ToString() ?? "failed";
                if (add_commentItem == "success")
                {
                    var test = JsonConvert.DeserializeObject<MessageObject>(responseMessage);
                    return (200, test);
                }


                // The form and raw reply are logged before returning; because the logging is
                // awaited inside the try, a failure there replaces the 400 result with a 404.
                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "添加注释:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "添加注释:ClassUtils/InitializeDeepSoundClient",
                    "添加注释:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }


        /// <summary>
        /// Same result contract as AddCommentAsync, but the form carries the target comment id and
        /// the reply text instead of a song id.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> AddReplyCommentAsync(string commentId,
            string text, bool state)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("添加回复注释:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("comment_id", commentId),
                    new KeyValuePair<string, string>("text", text),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                // The state flag picks between the two reply endpoints exactly as in
                // AddCommentAsync, with identical form content on either branch.
                HttpResponseMessage response = state
                    ? await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.AddReplyCommentStateOn, formContent), 4)
                    : await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.AddReplyCommentStateOff, formContent), 4);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                var add_comment_reply_Item = JObject.Parse(responseMessage)["success"]?.ToString() ?? "failed";
                if (add_comment_reply_Item == "success")
                {
                    var test = JsonConvert.DeserializeObject<MessageObject>(responseMessage);
                    return (200, test);
                }


                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "添加回复注释:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "添加回复注释:ClassUtils/InitializeDeepSoundClient",
                    "添加回复注释:ClassUtils/InitializeDeepSoundClient", 250);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }
    }
}
