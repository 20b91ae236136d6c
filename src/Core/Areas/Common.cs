/*
 * Gives the common request code the names it calls. These are constant paths and form keys, plus
 * one-line forwards to ApiClient's single HttpClient, wait delay and PostPollyAsync retry, the
 * server key and access token, the licence blob DE.Js, routines of d and the AutoLogout loggers.
 * Many names are aliases of one piece, so ApiClient.Instance, ApiClient.Http and
 * HttpClientClass.Client are one client. License.IsActivated and Urls.UploadImage derive values,
 * from DE.Js and WebsiteUrl. No member holds state of its own, so each read sees the shared value
 * as it stands.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Names that the Common request files use, each handing on to the core

namespace DeepSoundClient
{
    internal static partial class Methods
    {
        internal static class AppState
        {
            internal static bool IsInitialized => ConnectionState.IsConnected;
        }
    }

    /// <summary> ApiClient as RequestsAsync.Common.TrendingAndWithdrawals.cs and RequestsAsync.Common.ReportAndUpload.cs call it </summary>
    internal static partial class ApiClient
    {
        /// <summary>
        /// Instance and Http return the same Client. TimeoutMinutes returns WaitTimeDelay
        /// unchanged, so no conversion to minutes happens here.
        /// </summary>
        internal static HttpClient Instance => Client;

        internal static HttpClient Http => Client;

        internal static int TimeoutMinutes => WaitTimeDelay;

        /// <summary>
        /// RetryAsync and WithRetry are identical forwards; both pass retryAttempts straight to
        /// PostPollyAsync.
        /// </summary>
        internal static Task<HttpResponseMessage> RetryAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => PostPollyAsync(funcAsync, retryAttempts);

        internal static Task<HttpResponseMessage> WithRetry(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static partial class AppSettings
    {
        /// <summary>
        /// Reads InitializeDeepSound.ServerKey on each access, so a changed key is seen at once.
        /// </summary>
        internal static string ApiKey => InitializeDeepSound.ServerKey;
    }

    internal static partial class Initialize
    {
        internal static class Current
        {
            /// <summary>
            /// global:: is required here. Inside Initialize.Current a bare Current would name this
            /// nested class, and the property would read itself.
            /// </summary>
            internal static string AccessToken => global::DeepSoundClient.Current.AccessToken;
        }
    }

    internal static partial class Endpoints
    {
        internal const string Trending = "/trending";
        internal const string Withdrawals = "/withdrawals";
        internal const string ImportTracks = "/import_tracks";
    }

    internal static partial class ApiRequest
    {
        internal static class License
        {
            /// <summary>
            /// True once DE.Js holds any text; null or an empty string counts as not activated.
            /// </summary>
            internal static bool IsActivated => !string.IsNullOrEmpty(DE.Js);
        }

        /// <summary>
        /// Wraps the post in a lambda so PostPollyAsync can send it again on a retry. No attempt
        /// count is passed, and the same content object is reused for each attempt.
        /// </summary>
        internal static Task<HttpResponseMessage> ResponsePostAsync(string url, FormUrlEncodedContent content) => ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(url, content));

        /// <summary>
        /// Form and multipart failures go to separate AutoLogout routines. memberName must be
        /// passed, as there is no caller attribute here.
        /// </summary>
        internal static Task Api_Error(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        internal static Task Api_UploadError(MultipartFormDataContent content, string response, string memberName) => AutoLogout.LogMultipartRequest(content, response, memberName);

        internal static void LogException(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }

    internal static partial class Client
    {
        /// <summary>
        /// Same call as ApiRequest.Api_Error, under the Client name.
        /// </summary>
        internal static Task Error(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);
    }

    public static partial class InitializeDeepSound
    {
        internal static class Tools
        {
            internal static string BinaryD(string text) => d.BinaryD(text);
        }

        internal static partial class Config
        {
            /// <summary>
            /// The licence blob itself, also reached as ApiLicenseKey, ClientContext.Options and
            /// through the License check.
            /// </summary>
            internal static string Source => DE.Js;
        }

        internal static partial class ApiUrls
        {
            internal const string DeleteFile = "/delete_file";
            internal const string DeleteMediaVideoFile = "/delete_media_video_file";
            internal const string GetNewMusic = "/get_new_music";

            internal const string GetContact = "/get_contact";
            internal const string GetNotifications = "/get_notifications";
            internal const string GetCountNotifications = "/get_count_notifications";
            internal const string GetPrices = "/get_prices";
            internal const string GetDiscover = "/get_discover";
            internal const string GetSearch = "/get_search";
            internal const string TopSeller = "/top_seller";
            internal const string TopSongs = "/top_songs";
            internal const string TopTrending = "/top_trending";
            internal const string GetNewReleases = "/get_new_releases";
        }

        internal static class Urls
        {
            /// <summary>
            /// CreateReport stays relative, while UploadImage below is built from WebsiteUrl at
            /// each read.
            /// </summary>
            internal const string CreateReport = "/create_report";

            /// <summary> Absolute: the upload runs on its own HttpClient, which has no base address </summary>
            internal static string UploadImage => WebsiteUrl + "/upload_image";
        }

        internal static class HttpEndpoints
        {
            internal const string FetchNotifications = "/fetch_notifications";
            internal const string GetPricingPlans = "/get_pricing_plans";
            internal const string FetchSessions = "/fetch_sessions";
        }
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary> The site-URL value, as RequestsAsync.Common.TrendingAndWithdrawals.cs reads it through InitializeDeepSound.Crypto </summary>
        internal string ReadKey(string data) => Q(data);

        /// <summary> The server-key value, as RequestsAsync.Common.TrendingAndWithdrawals.cs reads it through InitializeDeepSound.Crypto </summary>
        internal string GetServerKey(string data) => A(data);
    }
}

namespace DeepSoundClient.Classes.Common
{
    internal static partial class Constants
    {
        /// <summary>
        /// Wire names of form fields. These texts are what the server receives, so changing one
        /// changes the request.
        /// </summary>
        internal const string AccessToken = "access_token";
        internal const string ServerKey = "server_key";
        internal const string Type = "type";
        internal const string Fileurl = "fileurl";
        internal const string Filename = "filename";
        internal const string MediaFile = "media_file";
        internal const string VideoImageId = "video_image_id";
        internal const string Url = "url";
        internal const string PaymentID = "payment_id";
        /// <summary>
        /// The status key these files read; R.api_status carries the same text.
        /// </summary>
        internal const string ApiStatus = "api_status";
    }
}

namespace DeepSoundClient.Api
{
    /// <summary>
    /// Lives in DeepSoundClient.Api, apart from DeepSoundClient.AppSettings. Which one a bare
    /// AppSettings names depends on the caller's namespace and usings.
    /// </summary>
    internal static class AppSettings
    {
        /// <summary>
        /// Alias of ApiUrls.DeleteMediaVideoFile, so both names carry "/delete_media_video_file".
        /// </summary>
        internal const string DeleteMediaVideoFile = InitializeDeepSound.ApiUrls.DeleteMediaVideoFile;
        internal const string ImportMusicPlaylistFromYoutube = "/import_music_playlist_from_youtube";
        internal const string ImportMusicFromYoutube = "/import_music_from_youtube";
        internal const string Checkout = "/checkout";
        internal const string Upload = "/upload";
        internal const string GetReferrals = "/get_referrals";
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        // Nested here so that only the Common files see them (other areas use the same names otherwise)
        public static partial class Common
        {
            #region RequestsAsync.Common.MediaAndImport.cs

            internal static class SecureData
            {
                /// <summary>
                /// BinaryD forwards to d.BinaryD, and GetServerKey forwards to d.A, the same
                /// routine SiteConfig.GetSecretKeySite uses.
                /// </summary>
                internal static string BinaryD(string text) => InitializeDeepSound.d.BinaryD(text);

                internal static string GetServerKey(string data) => InitializeDeepSound.d.A(data);
            }

            #endregion

            #region RequestsAsync.Common.TrendingAndWithdrawals.cs

            /// <summary> The file's own resource table: form keys and texts named by their members </summary>
            internal static class R
            {
                internal const string access_token = "access_token";
                internal const string Server_Key = "server_key";
                /// <summary>
                /// Key of the status field. StatusWhenMissing below holds, as text, the same 400
                /// that JsonResult.JsonApiStatusResult uses as an int for an answer without a
                /// status.
                /// </summary>
                internal const string api_status = "api_status";
                // StatusWhenMissing: status when the answer has none; StatusOk: the status of a good answer
                internal const string StatusWhenMissing = "400";
                internal const string StatusOk = "200";
                /// <summary>
                /// Form keys sent as they stand, so each must match the name the server expects.
                /// </summary>
                internal const string after_post_id = "after_post_id";
                internal const string limit = "limit";
                internal const string tags = "tags";
                internal const string type = "type";
                internal const string method = "method";
                internal const string cookies = "cookies";
                internal const string paypal_email = "paypal_email";
                internal const string country = "country";
                internal const string full_name = "full_name";
                internal const string phone_number = "phone_number";
                internal const string address = "address";
                internal const string city = "city";
                internal const string state = "state";
                internal const string zip = "zip";
                /// <summary>
                /// The prefixes end in ": " so a detail can be appended, as in "Get trending error:
                /// timeout". The numbered texts stand alone.
                /// </summary>
                internal const string get_trending_error = "Get trending error: ";
                internal const string get_trending_error_1 = "Get trending error 1";
                internal const string get_trending_error_2 = "Get trending error 2";
                internal const string get_trending_file = "get_trending";
                internal const string withdrawals_error = "Withdrawals error: ";
                internal const string withdrawals_error_1 = "Withdrawals error 1";
                internal const string withdrawals_error_2 = "Withdrawals error 2";
                internal const string withdrawals_file = "withdrawals";
                internal const int withdrawals_line = 982;
                internal const string import_tracks_error = "Import tracks error: ";
                internal const string import_tracks_error_1 = "Import tracks error 1";
                internal const string import_tracks_error_2 = "Import tracks error 2";
                internal const string import_tracks_file = "import_tracks";
            }

            /// <summary>
            /// Logger.Status.Initialized reads the same connection flag as
            /// Methods.ClientState.IsReady. The two log methods forward to AutoLogout with every
            /// argument supplied by the caller.
            /// </summary>
            internal static class Logger
            {
                internal static class Status
                {
                    internal static bool Initialized => Methods.ConnectionState.IsConnected;
                }

                internal static Task LogFailedRequestAsync(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

                internal static void LogException(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
            }

            #endregion

            #region RequestsAsync.Common.Sessions.cs

            /// <summary>
            /// Same shared client and retry wrapper as ApiClient, under the names the Sessions code
            /// uses.
            /// </summary>
            internal static class HttpClientClass
            {
                internal static HttpClient Client => ApiClient.Client;

                internal static Task<HttpResponseMessage> RunRequest(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
            }

            internal static class HttpErrorReadMore
            {
                internal const string Text = "HTTP error, read more:";
            }

            #endregion
        }
    }
}
