/*
 * Gives the album request code the names it calls. Each is a constant path or a one-line forward
 * to a shared piece: ApiClient's single HttpClient and its PostPollyAsync retry, the site URL, the
 * licence blob DE.Js, the session flag or the AutoLogout logger. No member holds state, so every
 * read returns the shared value as it stands. JsonApiStatusResult is the one routine with logic:
 * it parses an answer and takes its status.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Core;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient
{
    internal static partial class Client
    {
        internal static HttpClient ClientPost => ApiClient.Client;

        internal static string Url => InitializeDeepSound.WebsiteUrl;

        /// <summary> The licence key sent as lk: the licence blob of the licence store </summary>
        internal static string ApiLicenseKey => DE.Js;

        /// <summary>
        /// Both messages are plain texts run through d.BinaryD. Nothing is cached, so each call
        /// repeats that work.
        /// </summary>
        internal static string Get_InternetConnectionException() => InitializeDeepSound.d.BinaryD("No internet connection");

        internal static string Get_LicenseKeyException() => InitializeDeepSound.d.BinaryD("The licence key is empty");

        /// <summary>
        /// Passes the request as a func, so ApiClient.PostPollyAsync can start it itself and again
        /// for each of retryAttempts. PostAsync below sends once, with no retry wrapper.
        /// </summary>
        internal static Task<HttpResponseMessage> RunRequest(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);

        internal static Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content) => ApiClient.Client.PostAsync(requestUri, content);
    }

    public static partial class InitializeDeepSound
    {
        internal static partial class Api
        {
            internal static partial class AlbumsApi
            {
                internal const string SubmitAlbumApi = Requests.EndPoints.SubmitAlbum;
                /// <summary>
                /// SubmitAlbumApi is a constant alias of EndPoints.SubmitAlbum, whereas
                /// UpdateAlbumApi is a literal kept only here.
                /// </summary>
                internal const string UpdateAlbumApi = "/update_album";
            }
        }
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        /// <summary> The session flag of AutoLogout </summary>
        internal static bool IsLogged => AutoLogout.SessionState.IsValid;
    }

    internal static partial class ApplicationSettings
    {
        internal const string ErrorNotLoginInto = "Not logged in";
        internal const string ErrorTokenKey = "The token key is empty";
    }

    internal static partial class EndPoints
    {
        internal const string SubmitAlbum = "/submit_album";
        internal const string DeleteAlbums = "/delete_albums";
        internal const string GetAlbumSongs = "/get_album_songs";
        internal const string GetAlbums = "/get_albums";
        internal const string UpdateAlbumSongs = "/update_album_songs";
    }

    internal static partial class JsonResult
    {
        /// <summary> The answer's status (its "status" field, 400 when it has none) and the parsed answer </summary>
        internal static (int apiStatus, object respond) JsonApiStatusResult(string json)
        {
            var respond = JObject.Parse(json);
            // Example: {"status":200,"data":[]} gives (200, the JObject), and {"data":[]} gives
            // (400, the JObject). Text that is not a JSON object makes JObject.Parse throw instead
            // of returning.
            return (respond["status"]?.Value<int>() ?? 400, respond);
        }

        internal static Task OnFailResponse_Object_Log(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);
    }
}
