/*
 * Wraps the general API calls outside comments as POSTs of url-encoded forms sent through
 * ApiRequest.ResponsePostAsync. Every method runs the same steps in order: check session validity
 * and d.Q(DE.Js), build the form, post, read the body, test one JSON key, then deserialize the
 * body into either the expected model or ErrorObject. ContactAsync tests "success" for the value
 * "success"; every other method tests "status" for the text "200". Results come back as (200,
 * model), (400, ErrorObject) or (404, exception text), so callers must check ApiStatus before
 * casting the dynamic ApiResult.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DeepSoundClient.InitializeDeepSound;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Common
    {
        /// <summary>
        /// Sends the contact form fields together with the access token and app key; unlike the
        /// other methods here, success is judged by the "success" key, as in the comment requests.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> ContactAsync(string name, string email, string message)
        {
            try
            {
                // Thrown inside the try, so an invalid session returns as (404, text) instead of
                // propagating.
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("ContactAsync:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("name", name),
                    new KeyValuePair<string, string>("email", email),
                    new KeyValuePair<string, string>("message", message),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetContact, formContent);
                // The body is read while the response is still alive; the using declaration
                // disposes the response only when the method returns.
                string responseMessage = await response.Content.ReadAsStringAsync();
                // A missing "success" key becomes "failed", so any reply lacking it is treated as
                // an error and deserialized as ErrorObject.
                var contactItem = JObject.Parse(responseMessage)["success"]?.ToString() ?? "failed";
                if (contactItem == "success")
                {
                    var test = JsonConvert.DeserializeObject<MessageObject>(responseMessage);
                    return (200, test);
                }
                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                // Logs the submitted form and the raw reply under this call's label; if the
                // logging throws, the catch turns the result into a 404.
                await AutoLogout.LogFormRequest(formContent, responseMessage, "ContactAsync:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                // Any exception from the guards, the POST, parsing, deserialization or logging
                // ends here, and the returned text is the fixed prefix followed by
                // exception.Message.
                AutoLogout.HandleException(exception, "ContactAsync:ClassUtils/InitializeDeepSoundClient", "ContactAsync:ClassUtils/InitializeDeepSoundClient", 250);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Sends only the access token and app key; a reply counts as success only when its
        /// "status" value reads as "200".
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetNotificationsAsync()
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("获取通知:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetNotifications, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                // ToString on the token gives "200" both for a JSON number 200 and for the string
                // "200", so either form passes; a missing "status" defaults to "400" and takes the
                // error path.
                var notificationsItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (notificationsItem == "200")
                {
                    // Only the success branch deserializes into NotificationsObject; any other
                    // status is read as ErrorObject.
                    var test = JsonConvert.DeserializeObject<NotificationsObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "获取通知:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "获取通知:ClassUtils/InitializeDeepSoundClient",
                    "获取通知:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Like GetNotificationsAsync, but it also posts the device id and deserializes a success
        /// reply into NotificationsCountObject.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetCountNotificationsAsync(string deviceId)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("获取未读通知:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("device_id", deviceId),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetCountNotifications, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                // Same status test as in GetNotificationsAsync: a missing or non-"200" status
                // sends the body to the ErrorObject path.
                var notificationsItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (notificationsItem == "200")  
                {
                    var test = JsonConvert.DeserializeObject<NotificationsCountObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "获取未读通知:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "获取未读通知:ClassUtils/InitializeDeepSoundClient",
                    "获取未读通知:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Posts only the app key, with no access token, yet the session guard still runs first, so
        /// an invalid session returns 404 before any request is made.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetPricesAsync()
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("获取价格:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                // The form has a single field; the endpoint receives no user-specific value from
                // this method.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetPrices, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                var pricesItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (pricesItem == "200")
                {
                    // A "200" status yields PricesObject; anything else, including a missing
                    // status, yields ErrorObject.
                    var test = JsonConvert.DeserializeObject<PricesObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "获取价格:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "获取价格:ClassUtils/InitializeDeepSoundClient",
                    "获取价格:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Same single-field form as GetPricesAsync; a "200" reply deserializes into
        /// DiscoverObject.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetDiscoverAsync()
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("GetDiscoverAsync:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetDiscover, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                // The "status" test decides between DiscoverObject and ErrorObject exactly as in
                // the other status-based calls.
                var discoverItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (discoverItem == "200")
                {
                    var test = JsonConvert.DeserializeObject<DiscoverObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "GetDiscoverAsync:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "GetDiscoverAsync:ClassUtils/InitializeDeepSoundClient",
                    "GetDiscoverAsync:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// All paging values are strings sent verbatim, with no numeric check; limit defaults to
        /// "12" and each offset to "0", and fetch defaults to a comma-separated list of six
        /// categories that is posted as one field.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> SearchAsync(string keyword, string genres, string price,
            string limit = "12", string offsetSongs = "0", string offsetAlbums = "0", string offsetArtist = "0", string offsetPlaylist = "0", string offsetEvents = "0",
            string offsetProducts = "0", string fetch = "songs,albums,artist,playlist,events,products")
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("搜索:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                // Each category's offset goes under its own form key, so a caller can change one
                // offset, for example offsetSongs from "0" to "12", while the other five keep
                // their values.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("keyword", keyword),
                    new KeyValuePair<string, string>("genres", genres),
                    new KeyValuePair<string, string>("price", price),
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("songs_offset", offsetSongs),
                    new KeyValuePair<string, string>("albums_offset", offsetAlbums),
                    new KeyValuePair<string, string>("artist_offset", offsetArtist),
                    new KeyValuePair<string, string>("playlist_offset", offsetPlaylist),
                    new KeyValuePair<string, string>("events_offset", offsetEvents),
                    new KeyValuePair<string, string>("products_offset", offsetProducts),
                    new KeyValuePair<string, string>("fetch", fetch),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetSearch, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                var searchItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (searchItem == "200")
                {
                    // A "200" status yields SearchObject; any other status, or a missing one,
                    // yields ErrorObject.
                    var test = JsonConvert.DeserializeObject<SearchObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "搜索:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "搜索:ClassUtils/InitializeDeepSoundClient",
                    "搜索:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Posts the access token and app key only; a "200" reply deserializes into
        /// TopSellerObject.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> TopSellerAsync()
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("TopSellerAsync:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.TopSeller, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                // A missing "status" defaults to "400", which fails the test and routes the body
                // to ErrorObject.
                var topSellerItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (topSellerItem == "200")
                {
                    var test = JsonConvert.DeserializeObject<TopSellerObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "TopSellerAsync:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "TopSellerAsync:ClassUtils/InitializeDeepSoundClient",
                    "TopSellerAsync:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Defaults limit to "15" and offset to "0"; both are strings posted as given, and a
        /// success reply deserializes into AudioObject.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> TopSongsAsync(string limit = "15", string offset = "0")
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("获取热门歌曲:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                // Limit and offset precede the token and key in the form; their values are not
                // validated here, so a non-numeric string is sent unchanged.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.TopSongs, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                var songsItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (songsItem == "200")
                {
                    var test = JsonConvert.DeserializeObject<AudioObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "获取热门歌曲:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "获取热门歌曲:ClassUtils/InitializeDeepSoundClient",
                    "获取热门歌曲:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Posts the album limit, views and ids; albumIds and albumViews default to empty strings,
        /// which are still sent as empty fields rather than omitted.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetTopTrendingAsync(string albumLimit = "12", string albumIds = "", string albumViews = "")
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("GetTrendingAsync:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("album_limit", albumLimit),
                    new KeyValuePair<string, string>("album_views", albumViews),
                    new KeyValuePair<string, string>("album_ids", albumIds),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.TopTrending, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                var trendingItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (trendingItem == "200")
                {
                    // Both this method and GetNewReleasesAsync deserialize success replies into
                    // AlbumsObject, so the two share one result model.
                    var test = JsonConvert.DeserializeObject<AlbumsObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "GetTrendingAsync:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "GetTrendingAsync:ClassUtils/InitializeDeepSoundClient",
                    "GetTrendingAsync:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }

        /// <summary>
        /// Same paging defaults as TopSongsAsync, limit "15" and offset "0", but a success reply
        /// deserializes into AlbumsObject instead of AudioObject.
        /// </summary>
        public static async Task<(int ApiStatus, dynamic ApiResult)> GetNewReleasesAsync(string limit = "15", string offset = "0")
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                    throw new Exception(d.BinaryD("获取最新发布:ClassUtils/InitializeDeepSoundClient"));
                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                    throw new Exception(d.BinaryD(
                        "The Link to your Website cannot be empty, Please set your Link used in the constructor Functions.Initialize (AppSettingsClient.YohnApi, \"The Link to your Website\", SCRTApp.ClassUtils InitializeDeepSoundClient ();"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("limit", limit),
                    new KeyValuePair<string, string>("offset", offset),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("app_api_key", d.A(DE.Js))
                });

                using HttpResponseMessage response = await ApiRequest.ResponsePostAsync(InitializeDeepSound.ApiUrls.GetNewReleases, formContent);
                
                string responseMessage = await response.Content.ReadAsStringAsync();
                // Same status test as the other methods: only a "status" that reads as "200"
                // reaches the AlbumsObject branch.
                var releasesItem = JObject.Parse(responseMessage)["status"]?.ToString() ?? "400";

                if (releasesItem == "200")
                {
                    var test = JsonConvert.DeserializeObject<AlbumsObject>(responseMessage);
                    return (200, test);
                }

                var testError = JsonConvert.DeserializeObject<ErrorObject>(responseMessage);
                await AutoLogout.LogFormRequest(formContent, responseMessage, "获取最新发布:ClassUtils/InitializeDeepSoundClient");
                return (400, testError);
            }
            catch (Exception exception)
            {
                // Logs through HandleException under this call's label, then returns the 404 tuple
                // with the exception text so that no exception reaches the caller.
                AutoLogout.HandleException(exception, "获取最新发布:ClassUtils/InitializeDeepSoundClient",
                    "获取最新发布:ClassUtils/InitializeDeepSoundClient", 200);
                return (404, "Failed request, try again later :" + exception.Message);
            }
        }
    }
}
