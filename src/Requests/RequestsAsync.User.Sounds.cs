/*
 * Calls three user-sound endpoints through one shared pattern. Each call first checks connectivity
 * and the stored access token. It then builds a form or multipart body carrying the token and
 * server key, and posts it through ApiClient.PostPollyAsync with a retry count of 4. The
 * api_status of the JSON answer decides the result. "200" gives 200 and a model; any other value
 * logs the request and gives 400 and an ErrorObject. Any exception, including the two early
 * checks, is logged and gives 404 and an "Error , " message string.
 */
using DeepSoundClient.Core;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using MimeTypes;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            ///  Search for sounds 
            /// </summary>
            /// <param name="h"> What kind of sounds do you want to get? Possible values are latest, top_played, top_favorites, top_downloaded and random </param>
            /// <param name="dictionary"> Additional form fields sent with the request</param>
            /// <returns></returns>
            public static async Task<(int ApiStatus, dynamic Result)> GetSound(string h, Dictionary<string, string> dictionary)
            {
                // Both precondition failures are thrown rather than returned, so they reach the
                // catch below. They come back in the same (404, string) shape as network or parse
                // failures.
                try
                {
                    if (!Methods.CheckConnectivity())
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("No Internet Connection"));
                    }
                    if (string.IsNullOrEmpty(Current.AccessToken))
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("Please Login First"));
                    }

                    // The fixed fields come first and the caller's dictionary is appended after
                    // them. A caller key such as access_token therefore sends the field twice
                    // rather than replacing it.
                    var dataPost = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("h", h),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    };
                    // An empty dictionary adds nothing. A null one makes Select throw, and the
                    // caller gets 404.
                    dataPost.AddRange(dictionary.Select(pair => new KeyValuePair<string, string>(pair.Key, pair.Value)));

                    var formUrlEncodedContent = new FormUrlEncodedContent(dataPost);
                    // The post is handed over as a lambda, so PostPollyAsync starts the request
                    // itself and can start it again when it retries.
                    HttpResponseMessage response = await ApiClient.PostPollyAsync(() => Client.PostAsync(Methods.Path.get_sounds, formUrlEncodedContent), 4);
                    var content = await response.Content.ReadAsStringAsync();

                    // A missing api_status falls back to "400", and a body that is not JSON makes
                    // JObject.Parse throw, which ends as 404. For example, {"api_status":200}
                    // reads as "200", {"error":"x"} reads as "400", and an HTML page gives 404.
                    var respond = JObject.Parse(content)["api_status"]?.ToString() ?? "400";
                    if (respond == "200")
                    {
                        // Result is dynamic, so callers must check ApiStatus before casting it:
                        // 200 carries GetSoundDataObject, 400 an ErrorObject and 404 a string.
                        var data = JsonConvert.DeserializeObject<GetSoundDataObject>(content);
                        return (200, data);
                    }
                    else
                    {
                        // Every status other than "200", for example "401" or "500", is reported
                        // to callers as 400 in the tuple.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(content);
                        await AutoLogout.LogFormRequest(formUrlEncodedContent, content, "api/GetAds");
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "api/GetAds", "", 1577);
                    return (404, "Error , " + e.Message);
                }
            }

            /// <summary>
            /// get user sounds 
            /// </summary>
            /// <param name="UserId"> User ID to get his sounds</param>
            /// <param name="dictionary"> Additional form fields sent with the request</param>
            /// <returns></returns>
            public static async Task<(int ApiStatus, dynamic Result)> GetUserSounds(string UserId, Dictionary<string, string> dictionary)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("No Internet Connection"));
                    }
                    if (string.IsNullOrEmpty(Current.AccessToken))
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("Please Login First"));
                    }

                    // This is the same request shape as GetSound, except that user_id replaces h.
                    // It has the same ordering, so duplicate keys from the dictionary are sent
                    // twice.
                    var dataPost = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", UserId),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    };
                    dataPost.AddRange(dictionary.Select(pair => new KeyValuePair<string, string>(pair.Key, pair.Value)));

                    var formUrlEncodedContent = new FormUrlEncodedContent(dataPost);
                    HttpResponseMessage response = await ApiClient.PostPollyAsync(() => Client.PostAsync(Methods.Path.get_user_sounds, formUrlEncodedContent), 4);
                    var content = await response.Content.ReadAsStringAsync();

                    var respond = JObject.Parse(content)["api_status"]?.ToString() ?? "400";
                    if (respond == "200")
                    {
                        // On success this endpoint is read into MessageObject, so callers cast the
                        // 200 result to that type.
                        var data = JsonConvert.DeserializeObject<MessageObject>(content);
                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(content);
                        await AutoLogout.LogFormRequest(formUrlEncodedContent, content, "api/get_user_sounds");
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "api/get_user_sounds", "", 159);
                    return (404, "Error , " + e.Message);
                }
            }

            /// <summary>
            /// 	add new user sound 
            /// </summary>
            /// <param name="FileSound"> The sound file. Usage: multipart/form-data </param>
            /// <param name="FileThumbnail"> The picture file. Usage: multipart/form-data </param>
            /// <returns></returns>
            public static async Task<(int ApiStatus, dynamic Result)> AddSound(string FileSound, string FileThumbnail)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("No Internet Connection"));
                    }
                    if (string.IsNullOrEmpty(Current.AccessToken))
                    {
                        throw new Exception(DeepSoundClientExtractor.TextExtractor("Please Login First"));
                    }

                    // This call takes no extra dictionary. The body carries only the token, the
                    // server key and the two files.
                    var dataPost = new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    };
                    // These values are local file paths, not file contents. Each path is opened
                    // and streamed below, so a missing or locked file throws and is returned as
                    // 404.
                    var dataFiles = new[]
                    {
                        new KeyValuePair<string, string>("file", FileSound),
                        new KeyValuePair<string, string>("thumbnail", FileThumbnail),
                    };

                    // A new GUID boundary is made on each call. The using disposes the multipart
                    // body when the method ends, and with it the file streams added below.
                    using var multipartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                    foreach (var (key, value) in dataPost)
                        multipartContent.Add(new StringContent(value), key);
                    foreach (var (key, path) in dataFiles)
                    {
                        var fileContent = new StreamContent(File.OpenRead(path));
                        // The MIME type is looked up from the text after the last dot. For
                        // example, C:\music\song.mp3 gives "mp3", and the type MimeTypeMap maps to
                        // it is sent.
                        fileContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(path.Split('.').LastOrDefault()));
                        // FileName drops folders written with either separator. C:\music\song.mp3
                        // first splits on the backslash into song.mp3, and /sdcard/song.mp3 then
                        // splits on the slash into song.mp3.
                        fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = key, FileName = path.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() };
                        multipartContent.Add(fileContent);
                    }

                    HttpResponseMessage response = await ApiClient.PostPollyAsync(() => Client.PostAsync(Methods.Path.add_sound, multipartContent), 4);
                    var content = await response.Content.ReadAsStringAsync();

                    var respond = JObject.Parse(content)["api_status"]?.ToString() ?? "400";
                    if (respond == "200")
                    {
                        var data = JsonConvert.DeserializeObject<MessageDataObject>(content);
                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(content);
                        // Failed uploads are logged through LogMultipartRequest, because the body
                        // is multipart rather than form-encoded.
                        await AutoLogout.LogMultipartRequest(multipartContent, content, "v1/api/add_sound");
                        return (400, error);
                    }

                }
                catch (Exception ex)
                {
                    AutoLogout.HandleException(ex, "v1/api/add_sound", "", 1171);
                    return (404, "Error , " + ex.Message);
                }
            }
        }
    }
}
