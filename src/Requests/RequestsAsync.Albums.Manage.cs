/*
 * Album requests against the server: create an album, delete one, list the songs of one album,
 * page through albums, and update album songs with caller-supplied fields. Every method checks
 * login and server key, then builds a form whose first two fields are the access token and server
 * key. It POSTs that form to WebsiteUrl plus an endpoint and reads "api_text" from the JSON reply,
 * giving 200 for "success" and 400 otherwise. Precondition failures return (404, message)
 * directly, before the try block, so they are never passed to DisplayReportResultTrack. Exceptions
 * return 404 with "error" joined to the message without a space.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Albums
    {
        /// <summary>
        /// songPrice defaults to an empty string, which is still sent as an empty song_price field
        /// rather than left out. categoryId is sent under the key song_category.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> SubmitAlbumAsync(string title, string description,
            string songThumbnail, string categoryId, string songPrice = "")
        {
            // This return sits outside the try, so nothing is reported. Callers get 404 both here
            // and on exceptions and can tell the two apart only by the message text.
            if (!IsLogged)
                return (404, ApplicationSettings.ErrorNotLoginInto);

            if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                return (404, ApplicationSettings.ErrorTokenKey);
              
            try
            {
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("title", title ),
                    new KeyValuePair<string, string>("description", description),
                    new KeyValuePair<string, string>("song_thumbnail", songThumbnail),
                    new KeyValuePair<string, string>("song_category", categoryId),
                    new KeyValuePair<string, string>("song_price", songPrice),
                }!);

               var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.SubmitAlbum, formContent);
               var respond = await response.Content.ReadAsStringAsync();

                // A missing api_text becomes "error" and so counts as failure. A non-JSON body
                // throws and is returned as 404 by the catch.
                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<SubmitAlbumObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                // The form and the raw reply are logged only when the server did not answer
                // "success".
                await AutoLogout.LogFormRequest(formContent, respond, "SubmitAlbumAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                // No separator is added, so an exception message "Timeout" yields "errorTimeout".
                return (404, "error" + exception.Message);
            }
        } 
         
        /// <summary>
        /// Sends id and type as given. Both the success and the failure reply are deserialized into
        /// ErrorObject, so callers tell them apart only by the 200 or 400 status.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> DeleteAlbumAsync(string type,string id)
        {
            if (!IsLogged)
                return (404, ApplicationSettings.ErrorNotLoginInto);

            if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                return (404, ApplicationSettings.ErrorTokenKey);
              
            try
            {
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("id",  id),
                    new KeyValuePair<string, string>("type",  type),
                }!); 

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.DeleteAlbums, formContent);
                var respond = await response.Content.ReadAsStringAsync();

                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                await AutoLogout.LogFormRequest(formContent, respond, "DeleteAlbumAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                return (404, "error" + exception.Message);
            }
        }
         
        /// <summary>
        /// albumId is sent under the key "id". A success reply is parsed as GetAlbumSongsObject.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> GetAlbumSongsAsync(string albumId)
        {
            if (!IsLogged)
                return (404, ApplicationSettings.ErrorNotLoginInto);

            if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                return (404, ApplicationSettings.ErrorTokenKey);

            try
            {
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("id", albumId),
                }!);

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.GetAlbumSongs, formContent);
                var respond = await response.Content.ReadAsStringAsync();

                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<GetAlbumSongsObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                await AutoLogout.LogFormRequest(formContent, respond, "GetAlbumSongsAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                return (404, "error" + exception.Message);
            }
        }
         
        /// <summary>
        /// limit and offset are strings sent unchanged, defaulting to "15" and "0" when the caller
        /// omits them.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> GetAlbumAsync(string limit = "15", string offset = "0")
        {
            if (!IsLogged)
                return (404, ApplicationSettings.ErrorNotLoginInto);

            if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                return (404, ApplicationSettings.ErrorTokenKey);

            try
            {
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset)
                }!);

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.GetAlbums, formContent);
                var respond = await response.Content.ReadAsStringAsync();

                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<GetAlbumObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                await AutoLogout.LogFormRequest(formContent, respond, "GetAlbumAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                return (404, "error" + exception.Message);
            }
        }
         
        /// <summary>
        /// The caller supplies every field beyond the two credentials, so this method knows nothing
        /// about which album or songs are updated. A success reply is parsed as GetAlbumObject.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> UpdateAlbumSongsAsync(Dictionary<string, string> settings)
        {
            if (!IsLogged)
                return (404, ApplicationSettings.ErrorNotLoginInto);

            if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                return (404, ApplicationSettings.ErrorTokenKey);
             
            try
            {
                // A List is used instead of a fixed array because the number of fields depends on
                // how many entries settings holds.
                var list = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey ),
                };

                // Entries are appended after the credentials in dictionary enumeration order. A
                // settings key equal to "access_token" or "server_key" puts that field in the form
                // twice. A null settings throws here inside the try and comes back as 404.
                foreach (var item in settings) list.Add(new KeyValuePair<string, string>(item.Key, item.Value));
                var formContent = new FormUrlEncodedContent(list);

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.UpdateAlbumSongs, formContent);
                var respond = await response.Content.ReadAsStringAsync();

                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<GetAlbumObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                await AutoLogout.LogFormRequest(formContent, respond, "UpdateAlbumSongsAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                // Failures in the request or in deserializing come back as 404 with "error" glued
                // directly to the exception message.
                Methods.DisplayReportResultTrack(exception);
                return (404, "error" + exception.Message);
            }
        }
    } 
}
