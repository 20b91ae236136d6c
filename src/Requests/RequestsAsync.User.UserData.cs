/*
 * Two async API calls that share one pattern: check the login and the configuration, post form
 * fields carrying the access token, then branch on "api_status" in the JSON reply. Each returns a
 * tuple of status code and object: 200 with a typed result, 400 with an ErrorObject after
 * reporting the reply through PostError, or 404 with "Error: " plus the message when anything
 * throws. GetUserData posts URL-encoded fields through the shared Global.Client. UpdateImage sends
 * a multipart body holding an image file on its own HttpClient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MimeTypes;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class User
    {
        /// <summary>
        /// Obtenez des informations publiques sur d'autres utilisateurs.
        /// </summary>
        /// <returns>Informations utilisateur publiées sur un objet ProfileObject</returns>
        public static async Task<(int, object)> GetUserData()
        {
            try
            {
                if (!IsLogged) throw new Exception(DeepSoundTools.BinaryD("Please Login first."));
                // Both guards throw inside the try block, so a missing login or configuration
                // comes back as a 404 tuple carrying the message rather than escaping to the
                // caller.
                if (String.IsNullOrEmpty(DeepSoundTools.GetConfig(Core.DE.Js))) throw new Exception(DeepSoundTools.BinaryD("Please initialize api first. use InitializeDeepSound class to initialize API."));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("get_type", InitializeDeepSound.d.A(Core.DE.Js)),
                });

                // The post is passed as a factory, so PostPollyAsync decides when, and how often,
                // the call runs.
                var httpResponseMessage = await ApiClient.PostPollyAsync(() => Global.Client
                    .PostAsync(Endpoints.OnUserId, formContent));
                var result = await httpResponseMessage.Content.ReadAsStringAsync();

                // The status is compared as a string, so a reply with no "api_status" falls
                // through to the error branch. A reply that is not JSON makes Parse throw, which
                // ends in the 404 path.
                if (JObject.Parse(result)["api_status"]?.ToString() == "200")
                {
                    var data = JsonConvert.DeserializeObject<ProfileObject>(result);
                    return (200, data);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                // The sent form goes to PostError along with the raw reply, so the report shows
                // both request and response.
                await DeepSoundTools.PostError(formContent, result, "UserId");
                return (400, error);
            }
            catch (Exception ex)
            {
                DeepSoundTools.PostError(ex, "UserId");
                return (404, "Error: " + ex.Message);
            }
        }


        /// <param name="imageFile">chemin de l'image</param>
        public static async Task<(int, object)> UpdateImage(string imageFile)
        {
            try
            {
                if (!IsLogged) throw new Exception(DeepSoundTools.BinaryD("Please Login first."));
                if (String.IsNullOrEmpty(DeepSoundTools.GetConfig(Core.DE.Js))) throw new Exception(DeepSoundTools.BinaryD("Please initialize api first. use InitializeDeepSound class to initialize API."));

                var values = new List<KeyValuePair<string, string>>();

                values.Add(new KeyValuePair<string, string>("access_token", Current.AccessToken));
                values.Add(new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(Core.DE.Js)));
                // File.OpenRead throws on a missing or unreadable path, which yields the 404
                // tuple.
                var fileStreamContent = new StreamContent(File.OpenRead(imageFile));
                // The MIME lookup uses the text after the last dot, for example "C:\pics\me.jpg"
                // gives "jpg". A path with no dot passes the whole path.
                fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(imageFile.Split('.').LastOrDefault()));
                fileStreamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                {
                    Name = "image",
                    FileName = imageFile.Split('\\').LastOrDefault()?.Split('/').LastOrDefault(),
                };

                using var formData = new MultipartFormDataContent(Guid.NewGuid().ToString());
                foreach (var keyValuePair in values)
                {
                    // Each string value becomes its own part, named by its key.
                    formData.Add(new StringContent(keyValuePair.Value), keyValuePair.Key);
                }
                formData.Add(fileStreamContent);

                // This client has its own timeout of Global.TimeOutMinutes and is disposed when
                // the method returns.
                using var httpClient = new HttpClient
                {
                    Timeout = TimeSpan.FromMinutes(Global.TimeOutMinutes)
                };
                using var httpRequestMessage = new HttpRequestMessage
                {
                    RequestUri = new Uri(Endpoints.OnUpdateImage),
                    Method = HttpMethod.Post,
                    Content = formData
                };
                httpRequestMessage.Headers.Add("honor-token", new[] { "YOUR_HONOR_TOKEN" });

                // A request message can be sent only once, so CopyRequest gives each invocation of
                // the factory a fresh copy.
                var httpResponseMessage = await ApiClient.PostPollyAsync(() => httpClient.SendAsync(ApiClient.CopyRequest(httpRequestMessage)));

                var contents = await httpResponseMessage.Content.ReadAsStringAsync();

                if (JObject.Parse(contents)["api_status"]?.ToString() == "200")
                {
                    var data = JsonConvert.DeserializeObject<UpdateImageUserObject>(contents);
                    return (200, data);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await DeepSoundTools.PostError(formData, contents, "UpdateImage");
                return (400, error);
            }
            catch (Exception e)
            {
                DeepSoundTools.PostError(e, "UpdateImage");
                return (404, "Error: " + e.Message);
            }
        }
    }
}
