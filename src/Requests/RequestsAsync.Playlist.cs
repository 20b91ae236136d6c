/*
 * Three playlist operations post to the DeepSound API and turn each reply into a (code, object)
 * tuple. The codes are 200 with a typed result when the JSON field api_status equals
 * ResponseWatcher.Succeeded, 400 with an ErrorObject otherwise, and 404 with an "Error ..." string
 * when any exception is thrown. Every method first checks AutoLogout.SessionState and the value of
 * InitializeDeepSound.d.Q(Core.DE.Js), then sends Current.AccessToken and the d.A value along with
 * its own fields through ApiClient.PostPollyAsync. Failed replies are handed to AutoLogout for
 * logging before returning. CreatePlaylist uploads a multipart form with an image, while the other
 * two send URL-encoded forms over Initialize.Client.
 */
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Requests;
using DeepSoundClient.Classes;
using MimeTypes;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Playlist
    {
        /// <summary>
        /// To create a playlist with an uploaded image, use this function.
        /// </summary>
        /// <param name="title"> The Playlist Title </param>
        /// <param name="description"> The Playlist description </param>
        /// <param name="path"> The path of the image file to upload </param>
        /// <returns>First value returns if the request was successful or not,
        /// second value is either the CreatePlaylistObject(true) or ErrorObject/string(false)</returns>
        public static async Task<(int apiStatus, object result)> CreatePlaylist(string title, string description, string path)
        {
            // The whole body sits in one try, so guard failures, file-open errors, network faults
            // and malformed JSON all end in the same 404 tuple instead of escaping to the caller.
            try
            { 
                // An invalid session throws at once, so nothing is posted and the caller receives
                // 404 with the exception message.
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(AppTools.GetLibraryCodeData);

                // A null or empty result here also aborts before any request is built; each method
                // below repeats this pair of guards in the same order.
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Core.DE.Js)))
                    throw new Exception(AppTools.GetLibraryCodeData);

                // Each of these string fields becomes its own multipart part in the loop below,
                // and the image part is added after them.
                List<KeyValuePair<string, string>>? postData = new()
                {
                    new KeyValuePair<string, string>(Requests.Data.AccessToken, Current.AccessToken!),
                    new KeyValuePair<string, string>(Requests.Data.AppInitialize, InitializeDeepSound.d.A(Core.DE.Js)),
                    new KeyValuePair<string, string>(Requests.Data.Title, title),
                    new KeyValuePair<string, string>(Requests.Data.Description, description),
                };

                // File.OpenRead throws for a missing or unreadable path, which lands in the catch
                // as a 404.
                StreamContent? media = new StreamContent(File.OpenRead(path));
                // The MIME type is looked up from the text after the last dot, e.g.
                // "C:\pics\cover.jpg" gives "jpg"; a path with no dot passes the whole path as the
                // extension.
                media.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(MimeTypeMap.GetMimeType(path.Split('.').LastOrDefault()!));
                // The image goes in the form field "avatar", and the file name is taken after the
                // last backslash and then after the last slash, so both "C:\pics\cover.jpg" and
                // "/sdcard/pics/cover.jpg" yield "cover.jpg".
                media.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "avatar", FileName = path.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() };

                using MultipartFormDataContent? formData = new MultipartFormDataContent(Guid.NewGuid().ToString());
                // Each pair is wrapped in a StringContent part named by its key.
                foreach (var (key, value) in postData)
                    formData.Add(new StringContent(value), key);
                formData.Add(media);

                using HttpClient? httpClient = new HttpClient() { Timeout = TimeSpan.FromMinutes(ApiRequest.TimeOutMinutes) };
                using HttpRequestMessage? request = new HttpRequestMessage();
                // This request is built for the private HttpClient created above, which has a
                // timeout of ApiRequest.TimeOutMinutes minutes; the other two methods use
                // Initialize.Client instead.
                request.RequestUri = new Uri(Initialize.CreatePlaylistUrl);
                request.Method = HttpMethod.Post;
                request.Content = formData;
                request.Headers.Add(Requests.Data.UserAgent, new[] {Initialize.UserAgent});

                // The lambda sends ApiClient.CopyRequest(request) rather than request itself,
                // because HttpClient will not send the same HttpRequestMessage twice, so each call
                // of the lambda needs its own message.
                var response = await ApiClient.PostPollyAsync(() => httpClient.SendAsync(ApiClient.CopyRequest(request)), 4);
                var json = await response.Content.ReadAsStringAsync();

                // A reply without api_status falls back to Failed and is treated as an error,
                // while a body that is not JSON makes JObject.Parse throw and gives 404.
                if ((JObject.Parse(json)["api_status"]?.ToString() ?? WoWonderTools.ResponseWatcher.Failed) == WoWonderTools.ResponseWatcher.Succeeded)
                {
                    CreatePlaylistObject? result = JsonConvert.DeserializeObject<CreatePlaylistObject>(json);
                    // The 200 and 400 codes are chosen from api_status, not from the HTTP status
                    // of the response.
                    return (200, result)!;
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);
                // The failed reply is logged together with the sent form; if logging throws, the
                // catch turns the result into 404 instead of 400.
                await AutoLogout.LogMultipartRequest(formData, json);

                return (400, errorObject)!;
            }
            catch (Exception e)
            {
                // The exception is reported first and then reduced to its message, so the caller
                // does not receive the exception type.
                Methods.DisplayReportResultTrack(e);
                return (404, "Error " + e.Message);
            }
        }

        /// <summary>
        /// To delete a playlist, use this function.
        /// </summary>
        /// <param name="playlistId">The ID of the playlist to delete</param>
        /// <returns> Returns either MessageObject or ErrorObject and also the status code.</returns>
        public static async Task<(int apiStatus, object result)> DeletePlaylist(string playlistId)
        {
            // This follows the same flow as CreatePlaylist, but sends a URL-encoded form through
            // the shared Initialize.Client.
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(AppTools.GetLibraryCodeData);

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Core.DE.Js)))
                    throw new Exception(AppTools.GetLibraryCodeData);

                // The playlist id is sent exactly as given; an empty or unknown id is left to the
                // server, whose rejection comes back as 400.
                FormUrlEncodedContent? formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>(Requests.Data.PlaylistId, playlistId),
                    new KeyValuePair<string, string>(Requests.Data.AccessToken, Current.AccessToken!),
                    new KeyValuePair<string, string>(Requests.Data.AppInitialize, InitializeDeepSound.d.A(Core.DE.Js)),
                });

                // Posts to Initialize.DeletePlaylistApi, and a successful reply is read as a
                // MessageObject.
                var response = await ApiClient.PostPollyAsync(() => Initialize.Client.PostAsync(Initialize.DeletePlaylistApi, formContent), 4);
                var json = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(json)["api_status"]?.ToString() ?? WoWonderTools.ResponseWatcher.Failed) == WoWonderTools.ResponseWatcher.Succeeded)
                {
                    MessageObject? result = JsonConvert.DeserializeObject<MessageObject>(json);
                    return (200, result)!;
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);
                // The URL-encoded form is logged with the error reply, as in the multipart case.
                await AutoLogout.LogFormRequest(formContent, json);

                return (400, errorObject)!;
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                return (404, "Error " + e.Message);
            }
        }

        /// <summary>
        /// To add a track to a stated playlist, use this function.
        /// </summary>
        /// <param name="playlistId"> track will be added here </param>
        /// <param name="trackId"> track that will be added to the playlist </param>
        /// <param name="type"> additional value sent with the request </param>
        /// <returns> Returns either MessageObject with Code(200) or ErrorObject with Code(400), or an error message with Code(404) </returns>
        public static async Task<(int apiStatus, object result)> AddTrackToPlaylist(string playlistId, string trackId, string type)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(AppTools.GetLibraryCodeData);

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Core.DE.Js)))
                    throw new Exception(AppTools.GetLibraryCodeData);

                // type is forwarded unchanged alongside the playlist and track ids.
                FormUrlEncodedContent? formContent = new(new[]
                {
                    new KeyValuePair<string, string>(Requests.Data.AccessToken, Current.AccessToken!),
                    new KeyValuePair<string, string>(Requests.Data.AppInitialize, InitializeDeepSound.d.A(Core.DE.Js)),
                    new KeyValuePair<string, string>(Requests.Data.PlaylistId, playlistId),
                    new KeyValuePair<string, string>(Requests.Data.TrackId, trackId),
                    new KeyValuePair<string, string>(Requests.Data.Type, type),
                });

                var response = await ApiClient.PostPollyAsync(() => Initialize.Client.PostAsync(Initialize.AddTrackToPlaylistApi, formContent), 4);

                // Reading and parsing the reply run inside Task.Run, and exceptions thrown there
                // surface at this await, so they are still caught below as 404.
                return await Task.Run<(int apiStatus, object result)>(async () =>
                {
                    var json = await response.Content.ReadAsStringAsync();

                    if ((JObject.Parse(json)["api_status"]?.ToString() ?? WoWonderTools.ResponseWatcher.Failed) == WoWonderTools.ResponseWatcher.Succeeded)
                    {
                        MessageObject? result = JsonConvert.DeserializeObject<MessageObject>(json);
                        return (200, result)!;
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);
                    // Logging happens inside the Task.Run delegate before the 400 tuple is
                    // returned.
                    await AutoLogout.LogFormRequest(formContent, json);

                    return (400, errorObject)!;
                });
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                return (404, "Error " + e.Message);
            }
        }
    }
}
