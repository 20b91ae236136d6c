/*
 * Sends the signed-in user's profile updates to the DeepSound API: UpdateImageUser uploads one
 * local file as multipart form data, and UpdateUserData posts URL-encoded fields. Both follow the
 * same path. They check connectivity and that d.Q of Core.DE.Js is not empty, add the access token
 * as "s" and the server key, and send through ApiClient.PostPollyAsync. They then read
 * "api_status" from the JSON reply. Each returns a tuple whose status is 200 with the typed
 * success object, 400 with an ErrorObject, or 404 with an "Error:" message string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DeepSoundClient.Classes;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MimeTypes;
using Polly;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Takes a local file path and uploads it, returning UpdateImageUserObject on success.
            /// </summary>
            public static async Task<(int Status, object ResultData)> UpdateImageUser(string file)
            {
                try
                {
                    // This check and the server key check below throw inside the try, so the
                    // caller gets a 404 tuple with the message rather than an exception.
                    if (!Methods.CheckConnectivity())
                        throw new Exception(d.BinaryD("No Internet Connection"));

                    if (string.IsNullOrEmpty(d.Q(DeepSoundClient.Core.DE.Js)))
                    {
                        throw new Exception(d.BinaryD("Error Login»No Api ServerKey Code was provided."));
                    }

                    var formData = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", d.A(DeepSoundClient.Core.DE.Js))
                    };

                    // A missing or unreadable path throws here and ends in the 404 branch.
                    var fileStream = System.IO.File.OpenRead(file);

                    var fileContent = new StreamContent(fileStream);

                    // The MIME type comes from the text after the last dot, so "photo.png" gives
                    // "png". A name with no dot passes the whole name.
                    fileContent.Headers.ContentType =
                        new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(file.Split('.').LastOrDefault()));

                    // FileName drops any folder part written with either separator, so
                    // "C:\\pics\\a.jpg" gives "a.jpg" and "/sdcard/x/b.png" gives "b.png".
                    fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "file",
                        FileName = file?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                    };

                    // The boundary is a fresh GUID on each call. The text fields are added before
                    // the file part.
                    using var multipartFormDataContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                    foreach (var post in formData)
                        multipartFormDataContent.Add(new StringContent(post.Value), post.Key);
                    multipartFormDataContent.Add(fileContent);

                    // This call creates its own client so the upload timeout, in minutes from the
                    // site settings, applies only to this request.
                    using var client = new HttpClient()
                    {
                        Timeout = TimeSpan.FromMinutes(ListUtils.SettingsSiteList.PostTimeout.Value),
                    };

                    using var request = new HttpRequestMessage
                    {
                        RequestUri = new Uri(DeepSoundClient.Classes.Common.Constants.IMAGEUser),
                        Method = HttpMethod.Post,
                        Content = multipartFormDataContent,
                    };

                    request.Headers.Add("cache-control", new[] { "no-cache" });

                    // The request is passed through ApiClient.CopyRequest inside the delegate, so
                    // each call of the delegate gets a message from that method. HttpClient
                    // refuses to send the same HttpRequestMessage instance twice.
                    var response = await ApiClient.PostPollyAsync(() => client.SendAsync(ApiClient.CopyRequest(request))).ConfigureAwait(false);

                    var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var objectResponse = JObject.Parse(responseContent);
                    // Success is decided by the JSON "api_status" field, not the HTTP status code.
                    // A missing field counts as "400", and a body that is not JSON throws in Parse
                    // and returns 404.
                    var apiStatus = objectResponse["api_status"]?.ToString() ?? "400";

                    if (apiStatus == "200")
                    {
                        var respond = JsonConvert.DeserializeObject<UpdateImageUserObject>(responseContent); 
                        return new(200, respond); 
                    }
                    else
                    {
                        var respond = JsonConvert.DeserializeObject<ErrorObject>(responseContent);
                        // Failed uploads are logged with the multipart content and the raw reply
                        // under "Validation".
                        await AutoLogout.LogMultipartRequest(multipartFormDataContent,responseContent, "Validation"); 
                        return new(400, respond); 
                    }
                }
                catch (Exception exception)
                {
                    // Every exception, including network and parse failures, is reported and
                    // becomes status 404.
                    Methods.DisplayReportResultTrack(exception, "Validation", "UpdateImageUser", 279);
                    return new(404, "Error:" + exception.Message);
                }
            }

            /// <summary>
            /// The method value is sent as the "type" field, and the dataValues pairs are added
            /// after the fixed fields. A caller key that repeats "type", "s" or "server_key" is
            /// sent twice, not replaced. A null dictionary throws in Select and returns 404.
            /// </summary>
            public static async Task<(int Status, object ResultData)> UpdateUserData(string method, Dictionary<string, string> dataValues)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(d.BinaryD("No Internet Connection"));

                    if (string.IsNullOrEmpty(d.Q(DeepSoundClient.Core.DE.Js)))
                    {
                        throw new Exception(d.BinaryD("Error Login»No Api ServerKey Code was provided."));
                    }

                    var formData = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("type", method),
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", d.A(DeepSoundClient.Core.DE.Js))
                    };

                    formData.AddRange(dataValues.Select(item =>
                        new KeyValuePair<string, string>(item.Key, item.Value)));

                    var request = new FormUrlEncodedContent(formData);

                    // This call goes through the shared Client rather than a per-call client, so
                    // the settings timeout used for uploads does not apply here.
                    var response = await ApiClient.PostPollyAsync(() => Client.PostAsync(DeepSoundClient.Classes.Common.Constants.USERData, request)).ConfigureAwait(false);

                    var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var objectResponse = JObject.Parse(responseContent);
                    var apiStatus = objectResponse["api_status"]?.ToString() ?? "400";

                    if (apiStatus == "200")
                    {
                        var respond = JsonConvert.DeserializeObject<MessageObject>(responseContent);
                        return new(200, respond);
                    }
                    else
                    {
                        var respond = JsonConvert.DeserializeObject<ErrorObject>(responseContent);
                        // Failed updates log the encoded form and the raw reply before returning
                        // the ErrorObject.
                        await AutoLogout.LogFormRequest(request, responseContent, "Validation"); 
                        return new(400, respond);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception, "Validation", "UpdateUserData", 206);
                    return new(404, "Error:" + exception.Message);
                }
            }
        }
    }
}
