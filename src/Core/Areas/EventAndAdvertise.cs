using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Names the Events and Advertise request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        internal static partial class ApiUrls
        {
            // Read as whole addresses (new Uri(...)): the site URL the licence gives, then the path
            internal static string CreateAdvertise => WebsiteUrl + "/create_advertise";
            internal static string DeleteAdvertise => WebsiteUrl + "/delete_advertise";
        }
    }

    internal static partial class Client
    {
        /// <summary>
        /// This reads the session state the licence start keeps, not the stored access token.
        /// </summary>
        internal static bool IsAuthenticated => AutoLogout.SessionState.IsValid;
    }

    internal static partial class ApiRequest
    {
        /// <summary>
        /// The lambda lets PostPollyAsync call PostAsync again on each retry, with the same url and
        /// content and its default retry count.
        /// </summary>
        internal static Task<HttpResponseMessage> PostAsync(string url, FormUrlEncodedContent content) => ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(url, content));
    }

    internal static partial class DeepSoundTools
    {
        internal static bool CheckConnectivity() => Methods.CheckConnectivity();
    }

    internal static partial class GlobalContext
    {
        internal static string AccessToken => Current.AccessToken;
    }

    internal static partial class DeepSoundConfig
    {
        internal static partial class ApiUrl
        {
            /// <summary>
            /// These paths are relative, so they only form whole addresses when sent through the
            /// shared client, which supplies the site address.
            /// </summary>
            internal const string Api_DownloadTicket = "/download_ticket";
            internal const string Api_GetEvent = "/get_event";
            internal const string Api_SendTicket = "/send_ticket";
        }
    }
}

namespace DeepSoundClient.Requests
{
    internal static partial class ApplicationSettings
    {
        /// <summary> The session the licence start opens </summary>
        internal static bool Verification => AutoLogout.SessionState.IsValid;
    }

    internal static partial class EndPoints
    {
        internal const string AddAdvertise = "/add_advertise";
        internal const string GetAdvertise = "/get_advertise";
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary>
        /// There is one overload per content type, so the caller's content decides which logger
        /// records the request body next to the answer.
        /// </summary>
        internal static Task OnApiErrorAsync(MultipartFormDataContent content, string response, string memberName) => AutoLogout.LogMultipartRequest(content, response, memberName);

        internal static Task OnApiErrorAsync(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        /// <summary>
        /// The caller's member, file and line pass through unchanged, so the log points at the
        /// failing call site.
        /// </summary>
        internal static void Error(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }

    /// <summary> Names RequestsAsync.Event.Create.cs reads through its using static </summary>
    internal static partial class SendRequests
    {
        internal static class DeepSoundUri
        {
            // Read as whole addresses (new Uri(...)): the site URL the licence gives, then the path
            internal static string Create_Event => InitializeDeepSound.WebsiteUrl + "/create_event";
            /// <summary>
            /// This is absolute like Create_Event, because the caller builds a Uri from it
            /// directly.
            /// </summary>
            internal static string Create_Event_Payment => InitializeDeepSound.WebsiteUrl + "/create_event_payment";
        }
    }
}

namespace DeepSoundClient.Classes.Global
{
    internal static partial class Methods
    {
        /// <summary>
        /// This is Methods.Functions, a different type from the top-level Functions in this
        /// namespace.
        /// </summary>
        internal static class Functions
        {
            /// <summary> Message by name: the messages routine of the licence store </summary>
            internal static string GetTranslationByName(string name) => InitializeDeepSound.d.BinaryD(name);
        }
    }
}
