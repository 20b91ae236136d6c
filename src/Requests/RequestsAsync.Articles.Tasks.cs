/*
 * Three article calls (create a comment, delete a comment, list articles) share one flow. Each
 * checks the session and a value read through InitializeDeepSound.d, builds a form body that
 * includes the access token, and posts it to an ApiUrls endpoint through ApiClient.PostPollyAsync.
 * It then compares one field of the parsed JSON answer. The status in the returned tuple decides
 * the payload type: 200 with the typed success object, 400 with an ErrorObject after the request
 * is logged, or 404 with a message string when anything throws, so callers must test apiStatus
 * before casting the dynamic data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using DeepSoundClient.Core;
using DeepSoundClient.Classes.Blog;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        /// <summary>
        /// The Articles class provides methods for managing articles in the DeepSound platform.
        /// </summary>
        public static partial class Articles
        {
            /// <summary>
            /// CreateCommentsArticlesTask - Creates a comment for an article in the DeepSound platform.
            /// </summary>
            /// <param name="postId"></param>
            /// <param name="text"></param>
            public static async Task<(int apiStatus, dynamic data)> CreateCommentsArticlesTask(string postId, string text)
            {
                // The precondition throws below are caught by this method's own catch, so a bad
                // session never escapes as an exception and comes back as (404, message) instead.
                try
                {
                    // Checked first so that no request is built or sent while AutoLogout reports
                    // the session as invalid.
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 61130)));

                    // A null or empty result here stops the call before the form is built, and the
                    // value from d.A is then sent in the form body.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 62642)));


                    // The form carries the access token from Current, the value from d.A, the post
                    // id and the comment text, and null postId or text are passed on as given.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 58353), Current.AccessToken),
                        new KeyValuePair<string, string>(bf.a("", 60291), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(bf.a("", 61004), postId),
                        new KeyValuePair<string, string>(bf.a("", 57626), text)
                    });

                    // The endpoint comes from ApiUrls and goes to ApiClient.Client as it is, with
                    // no service prefix added here.
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.CreateArticleComment, formContent), 4);
                    var responseContent = await response.Content.ReadAsStringAsync();
                    // A missing field falls back to the default string, so such an answer takes
                    // the error branch, while a body that isn't JSON makes Parse throw and ends in
                    // the 404 branch.
                    var apiStatus = JObject.Parse(responseContent)[bf.a("", 59700)]?.ToString() ?? bf.a("", 59762);

                    if (apiStatus == bf.a("", 58464))
                    {
                        // The whole body is deserialized again into the typed result, separately
                        // from the JObject used only for the status check.
                        var okObj = Newtonsoft.Json.JsonConvert.DeserializeObject<CreateCommentsArticlesObject>(responseContent);
                        return (200, okObj);
                    }

                    // Any status that doesn't match, including the fallback, is read as an
                    // ErrorObject.
                    var errorObj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                    // The sent form and the raw answer are logged before returning, so a failed
                    // call leaves a record even though no exception is raised.
                    await AutoLogout.LogFormRequest(formContent, responseContent, bf.a("", 59666));
                    return (400, errorObj);
                }
                catch (Exception e)
                {
                    // This catch takes network errors, parse errors and the two precondition
                    // throws alike, and hands the exception on with a fixed number before the
                    // tuple is built.
                    AutoLogout.HandleException(e, bf.a("", 59666), bf.a("", 59261), 172);
                    // Unlike the other branches, data here is a plain string made of a fixed
                    // prefix joined to the exception message.
                    return (404, bf.a("", 58036) + e.Message);
                }
            }

            /// <summary>
            /// DeleteCommentsArticlesTask - Deletes a comment for an article in the DeepSound platform.
            /// </summary>
            /// <param name="commentId"></param>
            public static async Task<(int apiStatus, dynamic data)> DeleteCommentsArticlesTask(string commentId)
            {
                try
                {
                    // This is the same precondition pair as comment creation, so an invalid
                    // session or an empty value from d.Q ends in the 404 branch.
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 61925)));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 62320)));


                    // Only three fields are sent here, with the comment id first and no article
                    // id, so the comment id alone picks the comment to delete.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 60615), commentId),
                        new KeyValuePair<string, string>(bf.a("", 57588), Current.AccessToken),
                        new KeyValuePair<string, string>(bf.a("", 63492), InitializeDeepSound.d.A(DE.Js))
                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.DeleteArticleComment, formContent), 4);
                    var responseContent = await response.Content.ReadAsStringAsync();
                    // The same fallback rule applies, so an answer without the field counts as a
                    // failure.
                    var apiStatus = JObject.Parse(responseContent)[bf.a("", 58871)]?.ToString() ?? bf.a("", 60812);

                    if (apiStatus == bf.a("", 61867))
                    {
                        // Success yields a MessageDataObject rather than a type specific to
                        // articles.
                        var okObj = Newtonsoft.Json.JsonConvert.DeserializeObject<MessageDataObject>(responseContent);
                        return (200, okObj);
                    }

                    var errorObj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                    // Failures are logged under this method's own name value, keeping its records
                    // apart from the other two calls.
                    await AutoLogout.LogFormRequest(formContent, responseContent, bf.a("", 60940));
                    return (400, errorObj);
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, bf.a("", 60940), bf.a("", 60312), 252);
                    return (404, bf.a("", 62303) + e.Message);
                }
            }

            /// <summary>
            /// GetArticlesTask - Retrieves a list of articles from the DeepSound platform.
            /// </summary>
            /// <param name="limit"></param>
            /// <param name="offset"></param>
            public static async Task<(int apiStatus, dynamic data)> GetArticlesTask(string limit, string offset)
            {
                try
                {
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 62257)));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 59964)));


                    // limit and offset are strings sent unchanged, so for limit "10" and offset
                    // "20" the paging is whatever the server makes of those values, and no range
                    // check happens here.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 60407), Current.AccessToken),
                        new KeyValuePair<string, string>(bf.a("", 60797), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(bf.a("", 62607), limit),
                        new KeyValuePair<string, string>(bf.a("", 62330), offset)
                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetArticles, formContent), 4);
                    var responseContent = await response.Content.ReadAsStringAsync();
                    var apiStatus = JObject.Parse(responseContent)[bf.a("", 63418)]?.ToString() ?? bf.a("", 57615);

                    if (apiStatus == bf.a("", 62158))
                    {
                        // Only the status decides success, so an answer with no articles still
                        // returns 200 with a GetArticlesObject.
                        var okObj = Newtonsoft.Json.JsonConvert.DeserializeObject<GetArticlesObject>(responseContent);
                        return (200, okObj);
                    }

                    var errorObj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                    await AutoLogout.LogFormRequest(formContent, responseContent, bf.a("", 60167));
                    return (400, errorObj);
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, bf.a("", 60167), bf.a("", 61886), 52);
                    // As in the other methods, a caller that reads data as GetArticlesObject
                    // without checking for 404 would get a string here.
                    return (404, bf.a("", 62511) + e.Message);
                }
            }
        }
    }
}
