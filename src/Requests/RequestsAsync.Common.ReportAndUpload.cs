/*
 * Sends two kinds of authenticated request to the server: a report about an item, posted as a
 * URL-encoded form, and an upload of a local file with metadata, posted as multipart form data.
 * Each method first checks license activation and a stored login value. It then adds the access
 * token and device user id, sends through ApiClient.WithRetry with 4 as the retry argument, and
 * parses the JSON body. The caller must switch on the returned code to know the ApiResult type:
 * 200 carries a message object, 400 an ErrorObject, and 404 a plain error string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Common;
using System.Net.Http.Headers;
using MimeTypes;

namespace DeepSoundClient.Requests;


public static partial class RequestsAsync
{

    public static partial class Common
    {
        //########################-------********** Common **********-------########################////

        #region Common 
        public static async Task<(int ApiStatusCode, object ApiResult)> Common_Report(string id, string text)
        {
            // Both precondition checks throw, so every failure path, including these, ends in the
            // catch block and comes back as a 404 tuple rather than an exception.
            try
            {
                if (!ApiRequest.License.IsActivated)
                {
                    throw new Exception(InitializeDeepSound.Tools.BinaryD("LICENSE_ERROR"));
                }

                // An empty result from Q(DE.Js) is treated as not logged in.
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                {
                    throw new Exception(InitializeDeepSound.Tools.BinaryD("LOGIN_ERROR"));
                }

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("device_user_id", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("id", id),
                    new KeyValuePair<string, string>("text", text)
                });

                // PostAsync sits inside a lambda so that WithRetry can start the call again on
                // each attempt.
                var response = await ApiClient.WithRetry(() => ApiClient.Client.PostAsync(InitializeDeepSound.Urls.CreateReport, formContent), 4);

                //Retrieving the result
                var responseBody = await response.Content.ReadAsStringAsync();

                //Checking the output
                if ((JObject.Parse(responseBody)["status"]?.ToString() ?? "") == "200")
                {
                    // Execution reaches here only when the status token's text is "200", whether
                    // the server sent it as a number or a string. A missing status defaults to an
                    // empty string and falls to the else branch.
                    var dataObjects = JsonConvert.DeserializeObject<MessageObject>(responseBody);
                    return (200, dataObjects);
                }
                else
                {
                    // The error body is deserialized first, then passed along with the sent form
                    // to Api_Error before 400 is returned.
                    var textResult = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await ApiRequest.Api_Error(formContent, responseBody, nameof(Common_Report));
                    return (400, textResult);
                }

            }
            catch (Exception exception)
            {
                ApiRequest.LogException(exception, nameof(Common_Report), nameof(exception), 583);
                // Exceptions are returned as 404 with their message, which includes JSON parse
                // failures on a non-JSON body.
                return (404, "Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Uploads theFilePath as the "thumbnail" part, alongside the string fields, and returns
        /// the same three-way status tuple as Common_Report.
        /// </summary>
        public static async Task<(int ApiStatusCode, object ApiResult)> Common_UploadImage(string userUpload, string audioLink, string thumbnailFile, string type, string theFilePath)
        {
            try
            {
                if (!ApiRequest.License.IsActivated)
                {
                    throw new Exception(InitializeDeepSound.Tools.BinaryD("LICENSE_ERROR"));
                }

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                {
                    throw new Exception(InitializeDeepSound.Tools.BinaryD("LOGIN_ERROR"));
                }

                var keyValues = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("device_user_id", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("user_upload", userUpload),
                    new KeyValuePair<string, string>("videoLink", audioLink),
                    new KeyValuePair<string, string>("thumbnailLink", thumbnailFile),
                    new KeyValuePair<string, string>("type", type)
                };

                // If the file is missing, OpenRead throws and the result is a 404 tuple.
                var fileContent = new StreamContent(File.OpenRead(theFilePath));
                // The MIME type comes from the text after the last dot. For "photo.jpg" the lookup
                // key is "jpg"; a path without a dot passes the whole path.
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(theFilePath.Split('.').LastOrDefault()));
                // The file name drops any folders split by either separator. "C:\img\a.png" gives
                // "a.png", and "x/y/b.jpg" gives "b.jpg".
                fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                {
                    Name = "thumbnail",
                    FileName = theFilePath?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                };

                // The multipart boundary is a fresh GUID on each call.
                using var multiPartContent = new MultipartFormDataContent(Guid.NewGuid().ToString());
                foreach (var keyValue in keyValues)
                {
                    // Each key/value pair becomes its own string part named by the key.
                    multiPartContent.Add(new StringContent(keyValue.Value), keyValue.Key);
                }
                multiPartContent.Add(fileContent);

                // This client is created per call with ApiClient.TimeoutMinutes as its timeout,
                // instead of the shared ApiClient.Client.
                using var client = new HttpClient { Timeout = TimeSpan.FromMinutes(ApiClient.TimeoutMinutes) };
                using var request = new HttpRequestMessage
                {
                    RequestUri = new Uri(InitializeDeepSound.Urls.UploadImage),
                    Method = HttpMethod.Post,
                    Content = multiPartContent
                };
                request.Headers.Add("HEADER_NAME", new[] { "HEADER_VALUE" });

                // A sent HttpRequestMessage cannot be sent again, so CopyRequest makes a new one
                // for each attempt.
                var response = await ApiClient.WithRetry(() => client.SendAsync(ApiClient.CopyRequest(request)), 4);

                //Retrieving the result
                var responseBody = await response.Content.ReadAsStringAsync();

                // An empty body is reported and returned as 404 before parsing, since
                // JObject.Parse would throw on it.
                if (string.IsNullOrEmpty(responseBody))
                {
                    await ApiRequest.Api_UploadError(multiPartContent, responseBody, nameof(Common_UploadImage));
                    return (404, "Empty response: " + responseBody);
                }

                //Checking the output
                if ((JObject.Parse(responseBody)["status"]?.ToString() ?? "") == "200")
                {
                    var dataObjects = JsonConvert.DeserializeObject<MessageDataObject>(responseBody);
                    return (200, dataObjects);
                }
                else
                {
                    var textResult = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await ApiRequest.Api_UploadError(multiPartContent, responseBody, nameof(Common_UploadImage));
                    return (400, textResult);
                }

            }
            catch (Exception exception)
            {
                // Any exception from reading, sending or parsing is logged here and returned as a
                // 404 tuple.
                ApiRequest.LogException(exception, nameof(Common_UploadImage), nameof(exception), 892);
                return (404, "Error: " + exception.Message);
            }
        }

        #endregion
        //########################-------********** End Common **********-------########################////

    }
}
