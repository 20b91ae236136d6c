/*
 * Completes the alias layer for user requests (sounds, songs, feeds, whitelist, monetization) and
 * adds the WoWonder two-factor sign-in step. Most members are path constants or one-line forwards:
 * clients and retries go to ApiClient, logging to AutoLogout, and message and value reads to the
 * store d. Three pieces have their own logic. UserSoundsReader holds a response the caller sets,
 * then hands it to ApiClient.GetUserSounds. The whitelist readers check the answer's api_status
 * and return MessageObject on 200; otherwise they log the request and return ErrorObject.
 * HttpClientWoWonder.TwoFactorAsync checks that the WoWonder site URL and app key are set, posts
 * app_id, user_id and code to the two-factor path, and maps the outcome to 200, 400 or 404.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Classes.WoWonder;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// User (sounds, songs, feeds, whitelist, monetization) and WoWonder sign-in: the names its request files call, each handing on to the core

/// <summary>
/// Reads the answer Response with the core's user-sounds parser: 200 with the sounds, 400 with the error, 404 (RequestsAsync.User.MySongsAndFeed.cs)
/// </summary>
internal class UserSoundsReader
{
    /// <summary>
    /// Set this field before calling ReadAsync, which passes it on as is.
    /// </summary>
    internal HttpResponseMessage Response;

    /// <summary>
    /// The second argument is always null from this reader.
    /// </summary>
    internal Task<(int, object)> ReadAsync() => ApiClient.GetUserSounds(Response, null);
}

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        /// <summary>
        /// Session validity from AutoLogout, not the connection flag.
        /// </summary>
        internal static bool IsAuthenticated => AutoLogout.SessionState.IsValid;

        internal static partial class ApiUrls
        {
            internal const string UpdatePro = "/update_pro";
            internal const string UpdateTrackAsSale = "/update_track_as_sale";
            internal const string AddToWhitelist = "/add_to_whitelist";
            internal const string CheckWhitelist = "/check_whitelist";
            internal const string SearchStations = "/search_stations";

            internal const string GetMySongs = "/get_my_songs";
            internal const string GetFeed = "/get_feed";
            /// <summary>
            /// Taken from Requests.EndPoints.GetAlbums, so both names hold one value.
            /// </summary>
            internal const string GetAlbums = Requests.EndPoints.GetAlbums;
        }

        internal static partial class Config
        {
            /// <summary>
            /// Alias of d.BinaryD under the Config name.
            /// </summary>
            internal static string BinaryD(string text) => d.BinaryD(text);

            /// <summary> The site URL value read from the licence blob </summary>
            internal static string GetRaw(string data) => d.Q(data);

            /// <summary> The server-key value read from the licence blob </summary>
            internal static string Get(string data) => d.A(data);
        }

        /// <summary> WoWonder API paths, after the WoWonder site URL </summary>
        internal static partial class Api
        {
            /// <summary>
            /// These paths are joined to the WoWonder site URL, e.g. TwoFactorAsync posts to
            /// Site_Url followed by "/two_factor".
            /// </summary>
            internal const string Login = "/login";
            internal const string Authorization = "/authorization";
            internal const string GetUserData = "/get_user_data";
            internal const string TwoFactor = "/two_factor";
        }
    }

    internal static partial class Client
    {
        /// <summary>
        /// One more retry alias with the same arguments.
        /// </summary>
        internal static Task<HttpResponseMessage> ExecuteWithRetryAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    public static partial class Current
    {
        // Form keys
        internal const string AccessToken_Post = "access_token";
        /// <summary>
        /// A form key name, like AccessToken_Post above.
        /// </summary>
        internal const string Hashed_id = "hashed_id";
    }

    internal static partial class Methods
    {
        internal static class Connection
        {
            /// <summary>
            /// Runs CheckConnectivity on each read.
            /// </summary>
            internal static bool IsAvailable => CheckConnectivity();
        }

        internal static class Status
        {
            /// <summary>
            /// Reads the stored ConnectionState flag, so it can disagree with
            /// Connection.IsAvailable when the check has not been run again.
            /// </summary>
            internal static bool IsInitialized => ConnectionState.IsConnected;
        }

        internal static partial class Path
        {
            /// <summary>
            /// Relative paths for the sound requests.
            /// </summary>
            internal const string get_sounds = "/get_sounds";
            internal const string get_user_sounds = "/get_user_sounds";
            internal const string add_sound = "/add_sound";
        }

        /// <summary>
        /// Needs memberName passed in; HandleFailedRequest below fills it from the caller instead.
        /// </summary>
        internal static Task ReportErrorAsync(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        internal static Task HandleFailedRequest(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

        /// <summary>
        /// All four values must be passed here, whereas DisplayReportResult below fills the last
        /// three at the call site.
        /// </summary>
        internal static void LogException(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);

        internal static void DisplayReportResult(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }

    internal static partial class AppTools
    {
        // Message keys for AppTools.BinaryD
        internal const string ErrorInternetConnection = nameof(ErrorInternetConnection);
        /// <summary>
        /// nameof makes each key equal to its constant's name.
        /// </summary>
        internal const string ErrorWebsiteUrl = nameof(ErrorWebsiteUrl);

        /// <summary>
        /// Another alias of d.BinaryD.
        /// </summary>
        internal static string BinaryD(string text) => InitializeDeepSound.d.BinaryD(text);

        /// <summary> The server-key value read from the licence blob </summary>
        internal static string GetHash(string data) => InitializeDeepSound.d.A(data);
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary> The connected flag that the licence start sets </summary>
        internal bool a => Methods.ConnectionState.IsConnected;

        // Messages hidden under scrambled names: placeholders
        internal static string UW => HiddenString.Placeholder;
        internal static string Yg => HiddenString.Placeholder;
    }
}

namespace DeepSoundClient.Requests
{
    internal static class GlobalRequests
    {
        /// <summary>
        /// Logs a failed form request under the name given.
        /// </summary>
        internal static Task AddErrorLogs(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);
    }

    internal static class CrashReport
    {
        /// <summary>
        /// Forwards without file path or line.
        /// </summary>
        internal static void SetErrorLogs(Exception exception, string memberName) => AutoLogout.HandleException(exception, memberName);
    }

    internal static class ApiHttp
    {
        /// <summary>
        /// Alias of the shared client; Http.Client below returns the same one.
        /// </summary>
        internal static HttpClient Client => ApiClient.Client;

        internal static Task<HttpResponseMessage> SendWithRetryAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static class Http
    {
        internal static HttpClient Client => ApiClient.Client;

        /// <summary>
        /// Same retry forward as ApiHttp.SendWithRetryAsync.
        /// </summary>
        internal static Task<HttpResponseMessage> Execute(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static class DeepSoundClientExtractor
    {
        /// <summary>
        /// Alias of d.BinaryD under an extractor name.
        /// </summary>
        internal static string TextExtractor(string text) => InitializeDeepSound.d.BinaryD(text);
    }

    internal static class Secret
    {
        /// <summary>
        /// A further alias of d.BinaryD.
        /// </summary>
        internal static string BinaryD(string text) => InitializeDeepSound.d.BinaryD(text);

        /// <summary> The site URL value read from the licence blob </summary>
        internal static string Key(string data) => InitializeDeepSound.d.Q(data);

        /// <summary> The server-key value read from the licence blob </summary>
        internal static string HashId(string data) => InitializeDeepSound.d.A(data);
    }

    internal static class WebUrlRequest
    {
        /// <summary>
        /// Relative paths for PayPal email and sales requests.
        /// </summary>
        internal const string GetMyPayPalEmail = "/get_my_paypal_email";
        internal const string SetMyPayPalEmail = "/set_my_paypal_email";
        internal const string GetMyPurchases = "/get_my_purchases";
        internal const string GetMonetizationSales = "/get_monetization_sales";
    }

    internal static partial class EndPoints
    {
        /// <summary>
        /// UpdateUserData is also read by Constants.USERData in the user file.
        /// </summary>
        internal const string GetUsersFeed = "/get_users_feed";
        internal const string UpdateUserData = "/update_user_data";
        internal const string AddNewUser = "/add_new_user";
    }

    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// The log name is passed as a literal string rather than through CallerMemberName, so
            /// renaming the calling method does not change what is logged.
            /// </summary>
            private static Task<(int, dynamic)> ReadAddToWhitelistResultAsync(HttpResponseMessage response, FormUrlEncodedContent parameters) => ReadWhitelistResultAsync(response, parameters, "AddToWhitelistAsync");

            private static Task<(int, dynamic)> ReadCheckWhitelistResultAsync(HttpResponseMessage response, FormUrlEncodedContent parameters) => ReadWhitelistResultAsync(response, parameters, "CheckWhitelistAsync");

            /// <summary> 200 with the answer's message, else 400 with the error (logged) </summary>
            private static async Task<(int, dynamic)> ReadWhitelistResultAsync(HttpResponseMessage response, FormUrlEncodedContent parameters, string memberName)
            {
                // Reads the whole body as text before parsing.
                var json = await response.Content.ReadAsStringAsync();
                // A numeric api_status of 200 turns into the text "200" through ToString and
                // matches. A missing field becomes "" and takes the error path, and a body that is
                // not a JSON object makes JObject.Parse throw to the caller.
                if ((JObject.Parse(json)["api_status"]?.ToString() ?? "") == "200")
                    return (200, JsonConvert.DeserializeObject<MessageObject>(json));

                // The request form and raw answer are logged under memberName before the error
                // object is built.
                await Methods.ReportErrorAsync(parameters, json, memberName);
                return (400, JsonConvert.DeserializeObject<ErrorObject>(json));
            }
        }

        public static partial class WoWonder
        {
            // SetClientWoWonder stores the WoWonder site and app key as WebsiteUrl/KeyApp; RequestsAsync.WoWonder.cs reads them as Site_Url/App_Id
            private static string Site_Url => WebsiteUrl;

            /// <summary>
            /// Read from KeyApp and sent as the app_id form value.
            /// </summary>
            private static string App_Id => KeyApp;

            /// <summary> The two-factor request of the WoWonder calls </summary>
            internal static class HttpClientWoWonder
            {
                /// <summary>
                /// userId and code go to the server as given; nothing here checks them.
                /// </summary>
                internal static async Task<(int, dynamic)> TwoFactorAsync(string userId, string code)
                {
                    // The two configuration checks and any request or parsing failure all land in
                    // the catch below, so failures come back as a 404 result rather than as an
                    // exception.
                    try
                    {
                        // Stops before any request when the site URL is null or empty. This
                        // message goes through d.BinaryD, while the App_Id message below is used
                        // as written.
                        if (string.IsNullOrEmpty(Site_Url))
                            throw new Exception(InitializeDeepSound.d.BinaryD("Value of 'Site_Url' is empty"));
                        if (string.IsNullOrEmpty(App_Id))
                            throw new Exception("Value of 'App_Id' is empty");

                        // Three form fields: the app key, the user id and the code.
                        var send = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("app_id", App_Id),
                            new KeyValuePair<string, string>("user_id", userId),
                            new KeyValuePair<string, string>("code", code),
                        });

                        // The URL is absolute, the site URL followed by the two-factor path, so it
                        // does not depend on any base address of the client.
                        var response = await Client.PostAsync(Site_Url + InitializeDeepSound.Api.TwoFactor, send);
                        // The HTTP status code is not checked; only the body decides the result.
                        var respond = await response.Content.ReadAsStringAsync();

                        // A null result, as from an empty body, fails the Status check and takes
                        // the 400 path.
                        var jsonData = JsonConvert.DeserializeObject<WoWonderResult<WoWonderUserDataObject>>(respond);
                        if (jsonData?.Status == 200)
                            return (200, jsonData);

                        // Any answer whose Status is not 200 is read again as a WoWonder error
                        // object.
                        return (400, JsonConvert.DeserializeObject<WoWonderErrorObject>(respond));
                    }
                    catch (Exception e)
                    {
                        // After logging, the exception message is returned behind the prefix
                        // "Please check your details." with code 404.
                        Methods.DisplayReportResultTrack(e);
                        return (404, "Please check your details. " + e.Message);
                    }
                }
            }
        }
    }
}
