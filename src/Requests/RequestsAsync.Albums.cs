/*
 * Wraps three album calls to the app API: create an album, fetch a page of albums, and fetch one
 * album's songs. Each method runs the same steps: check connectivity and the license key, build a
 * form-encoded body that always carries the access token and license key, and post it through
 * Client.RunRequest. It then reads the body as text and branches on its api_status field. Results
 * come back as an (ApiStatus, ResultObject) tuple: 200 with a typed success object, 400 with an
 * ErrorObject after logging the request, or 404 with a message string when anything throws. The
 * methods share no state of their own; they read only the static Client and Current values, so
 * those must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using DeepSoundClient.Requests;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Albums
    {
        /// <summary>
        /// Sends the new album's description and name; on success ResultObject is a MessageObject,
        /// so callers must check ApiStatus before casting it.
        /// </summary>
        public static async Task<(int ApiStatus, object ResultObject)> CreateAlbum(string description, string name)
        {
            try
            {
                // These checks throw into the catch below, so being offline or having an empty
                // license key reaches the caller as a 404 tuple, never as an exception.
                if (!Methods.CheckConnectivity())
                    throw new Exception(Client.Get_InternetConnectionException());

                if (string.IsNullOrEmpty(Client.ApiLicenseKey))
                    throw new Exception(Client.Get_LicenseKeyException());

                // server_key is filled from Current.AccessToken and lk from Client.ApiLicenseKey;
                // a null token is sent as whatever FormUrlEncodedContent makes of it.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("description", description),
                    new KeyValuePair<string, string>("name", name),
                    new KeyValuePair<string, string>("server_key", Current.AccessToken),
                    new KeyValuePair<string, string>("lk", Client.ApiLicenseKey),
                });

                //Sent Request to Server
                var response = await Client.RunRequest(() => Client.ClientPost.PostAsync(Client.Url + "/app_api.php?application=phone&type=create_album", formContent), 4);
                var respond = await response.Content.ReadAsStringAsync();
                // If api_status is absent, the null-conditional yields null and the error branch
                // runs; a body that is not JSON makes Parse throw, which ends in the catch with
                // 404.
                if (JObject.Parse(respond)["api_status"]?.ToString() == "200")
                {
                    // Convert json string to Object
                    var result = JsonConvert.DeserializeObject<MessageObject>(respond);
                    return (200, result);
                }
                else
                {
                    // Convert json string to Object
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // The sent form and the raw reply are logged under the same type name used in
                    // the URL before the 400 is returned.
                    await AutoLogout.LogFormRequest(formContent, respond, "create_album");
                    return (400, error);
                }
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "create_album", "RequestsAsync.cs", 111);
                // Here ResultObject is a plain string such as "Try Again - " followed by the
                // exception message, not an ErrorObject.
                return (404, "Try Again - " + exception.Message);
            }
        }

        /// <summary>
        /// limit and offset are forwarded as given strings with no parsing or range check, so the
        /// server decides how to treat empty or non-numeric values.
        /// </summary>
        public static async Task<(int ApiStatus, object ResultObject)> GetAlbums(string limit, string offset)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(Client.Get_InternetConnectionException());

                if (string.IsNullOrEmpty(Client.ApiLicenseKey))
                    throw new Exception(Client.Get_LicenseKeyException());

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("server_key", Current.AccessToken),
                    new KeyValuePair<string, string>("lk", Client.ApiLicenseKey),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset),
                });

                //Sent Request to Server
                var response = await Client.RunRequest(() => Client.ClientPost.PostAsync(Client.Url + "/app_api.php?application=phone&type=get_albums", formContent), 4);
                var respond = await response.Content.ReadAsStringAsync();
                // The status is compared as text, so a numeric 200 and a string "200" in the JSON
                // both count as success.
                if (JObject.Parse(respond)["api_status"]?.ToString() == "200")
                {
                    // Convert json string to Object
                    var result = JsonConvert.DeserializeObject<GetAlbumObject>(respond);
                    return (200, result);
                }
                else
                {
                    // Convert json string to Object
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // An ErrorObject is returned even if the error body does not match its shape;
                    // unmatched fields simply stay unset.
                    await AutoLogout.LogFormRequest(formContent, respond, "get_albums");
                    return (400, error);
                }
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "get_albums", "RequestsAsync.cs", 201);
                return (404, "Try Again - " + exception.Message);
            }
        }

        /// <summary>
        /// albumId is passed through unchecked; an empty id is still posted and any rejection comes
        /// back through the 400 branch.
        /// </summary>
        public static async Task<(int ApiStatus, object ResultObject)> GetAlbumSongs(string albumId)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(Client.Get_InternetConnectionException());

                if (string.IsNullOrEmpty(Client.ApiLicenseKey))
                    throw new Exception(Client.Get_LicenseKeyException());

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("album_id", albumId),
                    new KeyValuePair<string, string>("server_key", Current.AccessToken),
                    new KeyValuePair<string, string>("lk", Client.ApiLicenseKey),
                });

                //Sent Request to Server
                var response = await Client.RunRequest(() => Client.ClientPost.PostAsync(Client.Url + "/app_api.php?application=phone&type=get_album_songs", formContent), 4);
                var respond = await response.Content.ReadAsStringAsync();
                if (JObject.Parse(respond)["api_status"]?.ToString() == "200")
                {
                    // Convert json string to Object
                    var result = JsonConvert.DeserializeObject<GetAlbumSongsObject>(respond);
                    // On success ResultObject is a GetAlbumSongsObject holding the server's song
                    // data for that album.
                    return (200, result);
                }
                else
                {
                    // Convert json string to Object
                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    await AutoLogout.LogFormRequest(formContent, respond, "get_album_songs");
                    return (400, error);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the checks, the request, the parse or deserialization all end
                // here and give 404 with the message text.
                AutoLogout.HandleException(exception, "get_album_songs", "RequestsAsync.cs", 155);
                return (404, "Try Again - " + exception.Message);
            }
        }
    }
}
