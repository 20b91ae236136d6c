/*
 * Sends comment requests to the server: create a comment on a post, reply to a comment, fetch a
 * post's comments or a comment's replies, and delete a comment, each as a form-encoded POST. Every
 * method runs the same sequence: check connectivity and the configured website URL, build form
 * fields that include the current access token and the key from SiteConfig.GetSecretKeySite, send
 * through HttpService.Execute, then read the body and inspect its "status" field. Results come
 * back as a tuple: 200 carries a typed object, 400 carries an ErrorObject after
 * ClientMethods.DisplayErrorAsync has been called, and 404 carries a string built from any thrown
 * exception. Callers must check StatusCode before casting message, because its type differs per
 * code.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Comments
    {
        //###############################//
        //### Class Comments RequestsAsync ####//
        //##############################//

        #region Post | Get


        public static async Task<(int StatusCode, object message)> CreateComment(string post_id, string text, string giphy_image_comment)
        {
            // The precondition checks sit inside the try as well, so every failure reaches the
            // caller as a (404, string) result instead of an exception.
            try
            {
                // A missing connection is turned into an exception so it takes the same catch
                // path. Its text comes from SiteConfig.BinaryD applied to a Styles constant.
                if (!ClientMethods.Connection.IsConnected)
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noInternetConnection));

                // An empty or null website URL is rejected before any request is built.
                if (string.IsNullOrEmpty(SiteConfig.GetWebsiteUrl(DeepSoundClient.Core.ClientContext.Options)))
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noWebsiteUrl));

                // The access token is read from Current at this moment, so whatever token it holds
                // when the method runs is the one sent.
                var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("post_id", post_id),
                    new KeyValuePair<string, string>("text", text),
                    new KeyValuePair<string, string>("giphy_image_comment", giphy_image_comment),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", SiteConfig.GetSecretKeySite(DeepSoundClient.Core.ClientContext.Options))
                });

                // The PostAsync call is wrapped in a lambda and handed to HttpService.Execute,
                // which decides when the request actually runs.
                var responseMessage = await HttpService.Execute(() => HttpService.Client.PostAsync(Endpoint.URL_Create_Comment, formUrlEncodedContent), 4);
                var response = await responseMessage.Content.ReadAsStringAsync();

                // The status is compared as text, so a numeric 200 and the string "200" both
                // match. A missing status becomes "" and goes to the error branch. A body that is
                // not a JSON object makes JObject.Parse throw, which ends in the catch with 404.
                if ((JObject.Parse(response)["status"]?.ToString() ?? "") == "200")
                {
                    // The full body is deserialized a second time into the typed result. The
                    // parsed JObject above is used only for the status check.
                    var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Comments.CreateCommentObject>(response);
                    return (200, data);
                }

                // The error object is built before the error is displayed. If DisplayErrorAsync
                // throws, the catch replaces this result with a 404 string.
                var errorObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(response);

                await ClientMethods.DisplayErrorAsync(formUrlEncodedContent, response);

                // A 400 means the server answered but without status 200. This keeps it apart from
                // the 404 used for local and transport failures.
                return (400, errorObject);
            }
            catch (Exception exception)
            {
                // The exception is reported first. The 404 then covers every thrown case: no
                // connection, no URL, request failure or unparseable JSON.
                ClientMethods.ReportException(exception);
                return (404, Console_Client.Styles.errorHtmlString + exception.Message);
            }
        }


        /// <summary>
        /// Follows the CreateComment flow, but posts to the reply endpoint and names the parent
        /// field comments_id.
        /// </summary>
        public static async Task<(int StatusCode, object message)> Create_Reply_To_Comment(string text, string comments_id, string giphy_image_comment)
        {
            try
            {
                if (!ClientMethods.Connection.IsConnected)
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noInternetConnection));

                if (string.IsNullOrEmpty(SiteConfig.GetWebsiteUrl(DeepSoundClient.Core.ClientContext.Options)))
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noWebsiteUrl));

                var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("text", text),
                    new KeyValuePair<string, string>("comments_id", comments_id),
                    new KeyValuePair<string, string>("giphy_image_comment", giphy_image_comment),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", SiteConfig.GetSecretKeySite(DeepSoundClient.Core.ClientContext.Options))
                });

                var responseMessage = await HttpService.Execute(() => HttpService.Client.PostAsync(Endpoint.URL_Create_Reply_Comment, formUrlEncodedContent), 4);
                var response = await responseMessage.Content.ReadAsStringAsync();

                if ((JObject.Parse(response)["status"]?.ToString() ?? "") == "200")
                {
                    // A successful reply is read as CommentsObject, not CreateCommentObject as in
                    // CreateComment.
                    var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Comments.CommentsObject>(response);
                    return (200, data);
                }

                var errorObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(response);

                await ClientMethods.DisplayErrorAsync(formUrlEncodedContent, response);

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                ClientMethods.ReportException(exception);
                return (404, Console_Client.Styles.errorHtmlString + exception.Message);
            }
        }

        /// <summary>
        /// Post_Id  or  Comment_Id
        /// </summary>
        /// <param name="postId">Post_Id  or  Comment_Id</param>
        /// <param name="type">post  or comment</param>
        public static async Task<(int StatusCode, object message)> Get_Comments(string postId, bool type)
        {
            // Both modes send their request to the single URL_Get_Comment endpoint. The server can
            // only tell them apart by the form field name.
            try
            {
                if (!ClientMethods.Connection.IsConnected)
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noInternetConnection));

                if (string.IsNullOrEmpty(SiteConfig.GetWebsiteUrl(DeepSoundClient.Core.ClientContext.Options)))
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noWebsiteUrl));

                // The bool chooses only the field name and sends the same postId value either way.
                // For example, type false with "17" sends comment_id=17, while true sends
                // post_id=17.
                var formUrlEncodedContent = type switch
                {
                    // Get Comments On Post
                    true => new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("post_id", postId),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", SiteConfig.GetSecretKeySite(DeepSoundClient.Core.ClientContext.Options))
                    }),
                    _ => new FormUrlEncodedContent(new[] // Get Replies Comment
                    {
                        new KeyValuePair<string, string>("comment_id", postId),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", SiteConfig.GetSecretKeySite(DeepSoundClient.Core.ClientContext.Options))
                    })
                };

                var responseMessage = await HttpService.Execute(() => HttpService.Client.PostAsync(Endpoint.URL_Get_Comment, formUrlEncodedContent), 4);
                var response = await responseMessage.Content.ReadAsStringAsync();

                // The same text comparison of status applies here, so a missing status field is
                // treated as an error.
                if ((JObject.Parse(response)["status"]?.ToString() ?? "") == "200")
                {
                    // Comments on a post and replies to a comment are both deserialized into
                    // CommentsObject.
                    var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Comments.CommentsObject>(response);
                    return (200, data);
                }

                var errorObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(response);

                await ClientMethods.DisplayErrorAsync(formUrlEncodedContent, response);

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                ClientMethods.ReportException(exception);
                return (404, Console_Client.Styles.errorHtmlString + exception.Message);
            }
        }


        /// <summary>
        /// Only the comment id, token and site key are sent. The request carries no post id.
        /// </summary>
        public static async Task<(int StatusCode, object message)> Delete_Comment(string comment_id)
        {
            try
            {
                if (!ClientMethods.Connection.IsConnected)
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noInternetConnection));

                if (string.IsNullOrEmpty(SiteConfig.GetWebsiteUrl(DeepSoundClient.Core.ClientContext.Options)))
                    throw new Exception(SiteConfig.BinaryD(Console_Client.Styles.noWebsiteUrl));

                var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("comment_id", comment_id),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", SiteConfig.GetSecretKeySite(DeepSoundClient.Core.ClientContext.Options))
                });

                var responseMessage = await HttpService.Execute(() => HttpService.Client.PostAsync(Endpoint.URL_Delete_Comment, formUrlEncodedContent), 4);
                var response = await responseMessage.Content.ReadAsStringAsync();

                // A non-200 status here, for example when the server refuses the deletion, comes
                // back as the 400 ErrorObject result.
                if ((JObject.Parse(response)["status"]?.ToString() ?? "") == "200")
                {
                    // A successful delete returns a MessageObject rather than comment data.
                    var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.MessageObject>(response);
                    return (200, data);
                }

                var errorObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(response);

                await ClientMethods.DisplayErrorAsync(formUrlEncodedContent, response);

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                // The same reporting and 404 string are used as in the other three methods.
                ClientMethods.ReportException(exception);
                return (404, Console_Client.Styles.errorHtmlString + exception.Message);
            }
        }

        #endregion

    }
}
