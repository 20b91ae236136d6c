/*
 * Gives the playlist and product request code its names for the shared core. These are path
 * constants, message and value readers that forward to d, logging through AutoLogout and retries
 * through ApiClient.PostPollyAsync. LibraryResources.GetApiEndpoint builds a small object whose
 * methods return playlist paths. Playlist creation differs from most paths: CreatePlaylistUrl
 * prepends WebsiteUrl. Methods.GetMachineGuid is the one member with its own logic; it reads the
 * machine GUID from the Windows registry and answers null on any failure.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;
using Microsoft.Win32;

// Names the Playlists and Products request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        internal static partial class ApiUrls
        {
            internal const string CreateProduct = "/create_product";
            internal const string AddToCart = "/add_to_cart";
            internal const string HideProduct = "/hide_product";

            internal const string PostCommentsUrl = "/post_comments";
            internal const string GetCommentsUrl = "/get_comments";
            internal const string ProductListUrl = "/product_list";
            internal const string ProductDeleteUrl = "/product_delete";
        }

        internal static partial class LibraryResources
        {
            /// <summary>
            /// Another alias of d.BinaryD, like KeyStore.BinaryD below.
            /// </summary>
            internal static string GetText(string text) => d.BinaryD(text);

            /// <summary>
            /// Returns a new instance on each call. The object holds no state, so callers can
            /// discard it after reading a path.
            /// </summary>
            internal static ApiEndpoint GetApiEndpoint() => new ApiEndpoint();

            internal class ApiEndpoint
            {
                /// <summary>
                /// These paths come from methods, not constants, so they cannot appear where a
                /// compile-time constant is required, such as a const initializer or an attribute
                /// argument.
                /// </summary>
                internal string ApiPlaylistAdd() => "/add_new_playlist";

                internal string ApiPlaylistAddSong() => "/add_audio_to_playlist";
            }
        }

        internal static partial class KeyStore
        {
            /// <summary>
            /// Same forward as LibraryResources.GetText.
            /// </summary>
            internal static string BinaryD(string text) => d.BinaryD(text);

            /// <summary> The site URL value read from the licence blob </summary>
            internal static string Read(string data) => d.Q(data);

            /// <summary> The server-key value read from the licence blob </summary>
            internal static string Reveal(string data) => d.A(data);
        }

        internal static partial class AppHelper
        {
            internal static partial class Startup
            {
                /// <summary>
                /// Despite its name, this reports the connection flag in Methods.ConnectionState,
                /// not whether any setup has run.
                /// </summary>
                internal static bool IsInitialized => Methods.ConnectionState.IsConnected;
            }

            /// <summary>
            /// When memberName is omitted it is filled from the caller, so the failure is logged
            /// under the calling request method.
            /// </summary>
            internal static Task Get_Api_Error(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

            /// <summary>
            /// When left out, the method name, source file and line are all filled in at the call
            /// site, giving the exception log its location.
            /// </summary>
            internal static void ReportException(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
        }
    }

    internal static partial class Initialize
    {
        /// <summary>
        /// One more alias of the shared client.
        /// </summary>
        internal static HttpClient Client => ApiClient.Client;

        internal const string UserAgent = "DeepSoundClient";

        // CreatePlaylist sends through an HttpClient of its own (no base address): the site URL goes first
        internal static string CreatePlaylistUrl => InitializeDeepSound.WebsiteUrl + "/create_playlist";
        /// <summary>
        /// Relative, unlike CreatePlaylistUrl above, which already carries the site URL.
        /// </summary>
        internal const string DeletePlaylistApi = "/delete_playlist";
        internal const string AddTrackToPlaylistApi = "/add_track_to_playlist";
    }

    internal static partial class AppTools
    {
        internal const string GetLibraryCodeData = HiddenString.Placeholder;
    }

    internal static partial class WoWonderTools
    {
        internal static partial class ResponseWatcher
        {
            internal const string Succeeded = "200";
            internal const string Failed = "400";
        }
    }

    internal static partial class ResourceConstant
    {
        // Messages for LibraryResources.GetText (d.BinaryD): hidden strings, kept as placeholders
        internal static partial class Id
        {
            internal const string Error_Check_network = HiddenString.Placeholder;
            internal const string Error_AccessToken = HiddenString.Placeholder;
        }
    }

    internal static partial class DeepSoundConstants
    {
        /// <summary>
        /// Same key text as Include.ApiStatus in the payments file.
        /// </summary>
        internal const string API_status = "api_status";
    }

    // Messages for d.BinaryD: hidden strings, kept as placeholders
    internal static partial class GlobalString
    {
        internal const string boolean = HiddenString.Placeholder;
        internal const string stringEmpty = HiddenString.Placeholder;
    }

    internal static partial class ApiRequest
    {
        internal static HttpClient HttpClient => ApiClient.Client;

        /// <summary>
        /// Returns ApiClient.WaitTimeDelay unchanged; nothing here converts it to minutes.
        /// </summary>
        internal static int TimeOutMinutes => ApiClient.WaitTimeDelay;

        /// <summary>
        /// Same forward as the other retry aliases, under a different name.
        /// </summary>
        internal static Task<HttpResponseMessage> ExecuteWithPolicyAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static partial class Methods
    {
        /// <summary>
        /// Yet another alias of the shared client, on Methods.
        /// </summary>
        internal static HttpClient HttpClient => ApiClient.Client;

        /// <summary> The machine's own GUID (Windows registry); null where there is none </summary>
        internal static string GetMachineGuid()
        {
            // Any exception, such as denied access or a non-Windows platform where the registry is
            // unsupported, reaches the catch, so callers must be ready for null.
            try
            {
                // The using disposes the key handle. OpenSubKey answers null when the key is
                // absent, and the null-conditional operators carry that through as a null result.
                using var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Cryptography");
                // Both the value and its ToString are null-guarded, so a missing MachineGuid value
                // gives null rather than an exception.
                return key?.GetValue("MachineGuid")?.ToString();
            }
            catch
            {
                // Null stands for every failure here; callers cannot tell a missing key from an
                // error.
                return null;
            }
        }
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        // Licence-store values hidden under scrambled names: placeholders
        internal static string wi => HiddenString.Placeholder;
        internal static string QI => HiddenString.Placeholder;
        internal static string SI => HiddenString.Placeholder;

        internal string X => HiddenString.Placeholder;
        internal string EA => HiddenString.Placeholder;
        internal string II => HiddenString.Placeholder;
        internal string NNN => HiddenString.Placeholder;
    }
}

namespace DeepSoundClient.Requests
{
    /// <summary> Form keys and header names </summary>
    internal static partial class Data
    {
        /// <summary>
        /// Renaming a constant leaves requests as they are, but changing its value changes the key
        /// sent.
        /// </summary>
        internal const string AccessToken = "access_token";
        internal const string AppInitialize = "app_initialize";
        internal const string Title = "title";
        internal const string Description = "description";
        internal const string PlaylistId = "playlist_id";
        internal const string TrackId = "track_id";
        internal const string Type = "type";
        /// <summary>
        /// An HTTP header name, unlike the form keys above.
        /// </summary>
        internal const string UserAgent = "User-Agent";
    }
}
