/*
 * Calls the article service to list articles, show one article, list its comments, and add, like
 * or unlike, and delete comments. Reads go through ApiRequest.GetAsync with a query dictionary and
 * a path appended to ArticleServiceApi. They count as successful when the returned response list
 * is non-empty. Writes post form fields to the single /api_update_comments path, where the "type"
 * field selects insert, like_dislike or delete, and they branch on the status read from the JSON
 * body. Errors are reported through Methods.DisplayReportResultTrack, and an exception yields 400
 * with a message string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Requests;
using Newtonsoft.Json;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Articles
        {
            /// <summary>
            ///  Show blog .
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetArticlesAsync(string limit, string offset)
            {
                try
                {
                    // Only limit, offset and the access token are sent. Unlike the form posts, no
                    // app_api_key is added, and neither the website URL nor the server key is
                    // checked first.
                    var dictionary = new Dictionary<string, string>
                    {
                        {"limit", limit},
                        {"offset", offset},
                        {"access_token", Current.AccessToken},
                    };
                    // GetAsync returns a list and the raw body string. The list's count, not a
                    // status field in the body, decides which branch runs below.
                    var (respondList, result) = await ApiRequest.GetAsync(ApiClient.Client, InitializeDeepSound.Api.ApiServices.ArticleServiceApi, "/fetch_articles", dictionary);

                    switch (respondList.Count)
                    {
                        // A positive count means success, and the whole raw body is deserialized
                        // into the articles object.
                        case > 0:
                            {
                                var data = JsonConvert.DeserializeObject<Classes.BlogBlock.ArticlesObject.ArticlesObject>(result);
                                return (200, data);
                            }
                        // Any count that is not positive lands here. With an empty list the raw
                        // body is parsed as an ErrorObject and returned with 400; otherwise the
                        // first list entry is returned with 404.
                        default:
                            //no Connection
                            return respondList.Count == 0 ? (400, JsonConvert.DeserializeObject<ErrorObject>(result)) : (404, respondList[0]);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);

                    // An exception maps to 400, the same code an empty response gets. The caller
                    // tells them apart by the respond value, which is a plain string here rather
                    // than an ErrorObject.
                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }

            /// <summary>
            ///  Show blog .
            /// </summary>
            /// <param name="id">blog id</param>
            public static async Task<(int apiStatus, object respond)> GetBlogByIdAsync(string id)
            {
                try
                {
                    // The id is forwarded unchanged as article_id; nothing checks that it is
                    // non-empty.
                    var dictionary = new Dictionary<string, string>
                    {
                        {"article_id", id},
                        {"access_token", Current.AccessToken},
                    };
                    // Same pattern as GetArticlesAsync, with the /show_article path.
                    var (respondList, result) = await ApiRequest.GetAsync(ApiClient.Client, InitializeDeepSound.Api.ApiServices.ArticleServiceApi, "/show_article", dictionary);

                    switch (respondList.Count)
                    {
                        case > 0:
                            {
                                var data = JsonConvert.DeserializeObject<Classes.BlogBlock.ShowArticleObject.ShowArticleObject>(result);
                                return (200, data);
                            }
                        default:
                            //no Connection
                            return respondList.Count == 0 ? (400, JsonConvert.DeserializeObject<ErrorObject>(result)) : (404, respondList[0]);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);

                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }


            /// <summary>
            ///  Get blog comments.
            /// </summary>
            /// <param name="id">blog id</param>
            /// <param name="limit">set to 20 records per request</param>
            /// <param name="offset">limit, 0</param>
            public static async Task<(int apiStatus, object respond)> GetCommentsAsync(string id, string limit, string offset)
            {
                try
                {
                    // limit and offset are forwarded as strings unchanged, alongside the article
                    // id and access token.
                    var dictionary = new Dictionary<string, string>
                    {
                        {"article_id", id},
                        {"limit", limit},
                        {"offset", offset},
                        {"access_token", Current.AccessToken},
                    };

                    // Same pattern as the other reads, with the /fetch_comments_by_article_id
                    // path.
                    var (respondList, result) = await ApiRequest.GetAsync(ApiClient.Client, InitializeDeepSound.Api.ApiServices.ArticleServiceApi, "/fetch_comments_by_article_id", dictionary);

                    switch (respondList.Count)
                    {
                        case > 0:
                            {
                                var data = JsonConvert.DeserializeObject<Classes.BlogBlock.CommentObject.CommentObjectArticles>(result);
                                return (200, data);
                            }
                        // The fallback is the same as GetArticlesAsync: 400 with an ErrorObject
                        // for an empty list, otherwise 404 with the first entry.
                        default:
                            //no Connection
                            return respondList.Count == 0 ? (400, JsonConvert.DeserializeObject<ErrorObject>(result)) : (404, respondList[0]);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);

                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }


            /// <summary>
            /// Insert Article Comment 
            /// </summary>
            /// <param name="id">result_id</param>
            /// /// <param name="text">Write comment</param>
            public static async Task<(int apiStatus, object respond)> CreateCommentsAsync(string id, string text)
            {
                try
                {
                    // The same endpoint also handles like_dislike and delete in this class. Here
                    // type is "insert" and the id is sent as article_id, while the other two send
                    // comment_id.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("type", "insert"),
                        new KeyValuePair<string, string>("article_id", id),
                        new KeyValuePair<string, string>("text", text),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("app_api_key", InitializeDeepSound.ServerKey),
                    });

                    // The URL is ArticleServiceApi with "/api_update_comments" appended by plain
                    // string concatenation. The post goes through PostPollyAsync with a lambda, as
                    // in the album calls.
                    using var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.Api.ApiServices.ArticleServiceApi + "/api_update_comments", dictionary), 4);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    // The status is read from the JSON body; the respond part of the tuple is not
                    // used here.
                    var (apiStatus, respond) = JsonResult.JsonApiStatusResult(stringContent);
                    switch (apiStatus)
                    {
                        case 200:
                            {
                                var data = JsonConvert.DeserializeObject<Classes.BlogBlock.InsertCommentObject.InsertCommentObject>(stringContent);
                                return (apiStatus, data);
                            }
                        default:
                            {
                                var data = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                                await JsonResult.OnFailResponse_Object_Log(dictionary, stringContent, "(async) CreateArticleComments");
                                // Unlike the album calls, the body's own non-200 status is
                                // returned unchanged with the ErrorObject, so callers may see
                                // codes other than 200 and 400.
                                return (apiStatus, data);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Exceptions come back as 400 with a message string in place of an object.
                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }

            /// <summary>
            /// Like Or UnLike Comments
            /// </summary>
            /// <param name="id">result_id</param>
            /// <param name="requestAction">Action request like or unlike</param>
            public static async Task<(int apiStatus, object respond)> LikeUnLikeCommentAsync(string id, bool requestAction)
            {
                try
                {
                    // requestAction maps inversely to the method name: true sends method=dislike
                    // and false sends method=like. For example, LikeUnLikeCommentAsync("7", true)
                    // posts type=like_dislike, comment_id=7 and method=dislike, plus the token and
                    // key.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("type", "like_dislike"),
                        new KeyValuePair<string, string>("comment_id", id),
                        new KeyValuePair<string, string>("method", requestAction ? "dislike" : "like"),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("app_api_key", InitializeDeepSound.ServerKey),
                    });

                    using var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.Api.ApiServices.ArticleServiceApi + "/api_update_comments", dictionary), 4);

                    var stringContent = await response.Content.ReadAsStringAsync();
                    // Success gives a LikeDislikeCommentObject; any other status is logged and
                    // returned as is with an ErrorObject.
                    var (apiStatus, respond) = JsonResult.JsonApiStatusResult(stringContent);
                    switch (apiStatus)
                    {
                        case 200:
                            {
                                var data = JsonConvert.DeserializeObject<LikeDislikeCommentObject>(stringContent);
                                return (apiStatus, data);
                            }
                        default:
                            {
                                var data = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                                await JsonResult.OnFailResponse_Object_Log(dictionary, stringContent, "(async) LikeUnLikeComment");
                                return (apiStatus, data);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }

            /// <summary>
            /// Delete Comments
            /// </summary>
            /// <param name="id">Comnet id</param>
            public static async Task<(int apiStatus, object respond)> DeleteCommentAsync(string id)
            {
                try
                {
                    // Only type=delete, the comment id and the two credentials are sent.
                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("type", "delete"),
                        new KeyValuePair<string, string>("comment_id", id),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("app_api_key", InitializeDeepSound.ServerKey),
                    });

                    // Unlike the other posts in this document, this one is made by a single direct
                    // Client.PostAsync call rather than through PostPollyAsync.
                    using var response = await ApiClient.Client.PostAsync(InitializeDeepSound.Api.ApiServices.ArticleServiceApi + "/api_update_comments", dictionary);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    var (apiStatus, respond) = JsonResult.JsonApiStatusResult(stringContent);
                    switch (apiStatus)
                    {
                        case 200:
                            {
                                var data = JsonConvert.DeserializeObject<DeleteCommentObject>(stringContent);
                                return (apiStatus, data);
                            }
                        default:
                            {
                                var data = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                                await JsonResult.OnFailResponse_Object_Log(dictionary, stringContent, "(async) DeleteArticleComment");
                                // The non-200 status from the body is returned unchanged, after
                                // the form and reply are logged under the DeleteArticleComment
                                // label.
                                return (apiStatus, data);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Network, read and deserialization failures all end here and return 400 with
                    // the exception message.
                    return (400, "Error in : API_Request --->  " + e.Message);
                }
            }
        }
    }
}
