/*
 * Three paged requests for the current user post a form to the API and report the outcome as a
 * (Code, Response) pair instead of throwing. Each one first runs the same two guard checks. It
 * then builds a form with the current access token, the server key and the paging values, and
 * posts it through ApiClient.PostPollyAsync. GetFeed and GetAlbums read the JSON themselves and
 * return 200 with a typed object or 400 with an ErrorObject, while GetMySongs hands the response
 * to UserSoundsReader. Any exception in the try block, including a failed guard, becomes a 404
 * with an "Error: " text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.User;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Unlike GetFeed and GetAlbums, this sends only the token, the key and the offset,
            /// with no limit or user_id. Apart from the 404 produced here on an exception, the code
            /// returned comes from UserSoundsReader.ReadAsync.
            /// </summary>
            public static async Task<(int Code, object Response)> GetMySongs(string offset)
            {
                try
                {
                    // Both guards throw rather than return, so a failed check lands in the catch
                    // block and reaches the caller as a 404 whose text is the BinaryD message.
                    if (!d.a)
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The post is passed as a delegate rather than an already started task, so the
                    // helper decides when it is sent. The resulting HttpResponseMessage is stored
                    // on the reader for parsing.
                    var reader = new UserSoundsReader
                    {
                        Response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetMySongs, formContent), 4)
                    };

                    // ReadAsync runs on the thread pool, and its (Code, Response) pair is returned
                    // unchanged.
                    return await Task.Run(reader.ReadAsync);
                }
                catch (Exception e)
                {
                    // The exception is reported with the method and class names, then turned into
                    // a 404 string so the caller receives a value instead of the exception.
                    AutoLogout.HandleException(e, "GetMySongs", "RequestsAsync");
                    return (404, "Error: " + e.Message);
                }
            }

            public static async Task<(int Code, object Response)> GetFeed(string offset, string limit, string userId)
            {
                try
                {
                    if (!d.a)
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetFeed, formContent), 4);
                    var contentAll = await respond.Content.ReadAsStringAsync();
                    
                    // api_status is compared as text, so both 200 and "200" in the JSON count as
                    // success, and a missing field becomes an empty string that falls to the error
                    // branch. A body that is not a JSON object makes JObject.Parse throw, which
                    // gives a 404 rather than a 400.
                    if ((JObject.Parse(contentAll)["api_status"]?.ToString() ?? "") == "200")
                    {
                        // The body is parsed a second time, now into the typed GetFeedObject.
                        var result = JsonConvert.DeserializeObject<GetFeedObject>(contentAll);
                        return (200, result);
                    }
                    
                    var errorResult = JsonConvert.DeserializeObject<ErrorObject>(contentAll);
                    // The sent form and the raw response body are handed to AutoLogout before the
                    // 400 is returned.
                    await AutoLogout.LogFormRequest(formContent, contentAll, "GetFeed");
                    return (400, errorResult);
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "GetFeed", "RequestsAsync");
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Mirrors GetFeed against the albums endpoint and deserializes success into
            /// AlbumsObject. The guard checks and the 200/400/404 rules are the same.
            /// </summary>
            public static async Task<(int Code, object Response)> GetAlbums(string offset, string limit, string userId)
            {
                try
                {
                    if (!d.a)
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD("CHECK_DATA_MESSAGE"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("offset", offset),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("user_id", userId),
                    });

                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.GetAlbums, formContent), 4);
                    var contentAll = await respond.Content.ReadAsStringAsync();
                    
                    // For example, a body with "api_status":"400" yields "400", which fails this
                    // test, so the same body is then read as an ErrorObject.
                    if ((JObject.Parse(contentAll)["api_status"]?.ToString() ?? "") == "200")
                    {
                        var result = JsonConvert.DeserializeObject<AlbumsObject>(contentAll);
                        return (200, result);
                    }
                    
                    var errorResult = JsonConvert.DeserializeObject<ErrorObject>(contentAll);
                    await AutoLogout.LogFormRequest(formContent, contentAll, "GetAlbums");
                    return (400, errorResult);
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "GetAlbums", "RequestsAsync");
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
