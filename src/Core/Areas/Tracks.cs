/*
 * Supplies track request code with path constants and aliases into the shared core. Clients and
 * retries forward to ApiClient, failure and exception logging to AutoLogout, and
 * DoRequest.GetServerKey to the store's A. Connectivity comes in two forms:
 * ApiHelper.Settings.IsEnabled reads the stored ConnectionState flag, while
 * WoWonder_Network_Connection.CheckConnection runs CheckConnectivity on each call.
 * Settings.ApiEndpoints.AddModeTrack is defined from InitializeDeepSound.ApiUrls.AddModeTrack, so
 * both names hold one value.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Names the Tracks request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        internal static partial class ApiUrls
        {
            /// <summary>
            /// These join the ApiUrls constants from the other files in one partial class, so each
            /// name must be unique across all of them.
            /// </summary>
            internal const string TracksByGenres = "/get_tracks_by_genres";
            internal const string AddModeTrack = "/add_mode_track";
            internal const string DeleteModeTrack = "/delete_mode_track";
            internal const string PostTrackValues = "/post_track_values";

            internal const string FetchAudioLatest = "/fetch_audio_latest";
            internal const string FetchAudioOther = "/fetch_audio_other";
            internal const string UploadAudio = "/upload_audio";
            internal const string ConvertAudio = "/convert_audio";

            // Paths the code hides: placeholders
            internal const string HideShowTrackStatusOff = HiddenString.Placeholder;
            internal const string HideShowTrackStatusOn = HiddenString.Placeholder;
            internal const string SubmitTrack = HiddenString.Placeholder;
        }
    }

    internal static partial class ApiHelper
    {
        internal static partial class Settings
        {
            /// <summary> Set by the licence start (ApiClient.Connector) </summary>
            internal static bool IsEnabled => Methods.ConnectionState.IsConnected;
        }
    }

    // Messages handed to d.BinaryD for decoding: hidden, kept as placeholders
    internal static partial class AppResources
    {
        internal const string Labels_Error = HiddenString.Placeholder;
        internal const string Error_Message_Not_accessToken = HiddenString.Placeholder;
        internal const string Error_NoInternetConnection = HiddenString.Placeholder;
        internal const string Error_DeepSoundNoInitialize = HiddenString.Placeholder;
    }

    internal static partial class Initialize
    {
        // Messages: no name gives their text, kept as placeholders
        internal static string LoadDeepSoundLibrary() => HiddenString.Placeholder;

        internal static string LoadTokenLibrary() => HiddenString.Placeholder;
    }

    internal static partial class DoRequest
    {
        /// <summary>
        /// Alias of the shared client for the track requests.
        /// </summary>
        internal static HttpClient Client => ApiClient.Client;

        /// <summary>
        /// Passes the request factory and attempt count on unchanged.
        /// </summary>
        internal static Task<HttpResponseMessage> Retry(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);

        /// <summary> The server-key value read from the licence blob </summary>
        internal static string GetServerKey(string data) => InitializeDeepSound.d.A(data);
    }

    internal static partial class Settings
    {
        internal static partial class ApiEndpoints
        {
            internal const string AddTrack = "/add_track";
            /// <summary>
            /// Defined from ApiUrls.AddModeTrack, so the two stay equal and changing that constant
            /// changes this one.
            /// </summary>
            internal const string AddModeTrack = InitializeDeepSound.ApiUrls.AddModeTrack;
            /// <summary>
            /// A plain relative path like AddTrack above.
            /// </summary>
            internal const string EditTrack = "/edit_track";
        }
    }

    internal static partial class Statuses
    {
        /// <summary>
        /// The same text as ResponseWatcher.Succeeded and ApiStatusType.Success elsewhere.
        /// </summary>
        internal const string Success = "200";
    }

    internal static partial class ApiLogger
    {
        /// <summary>
        /// memberName is required here; no caller attribute fills it.
        /// </summary>
        internal static Task LogFailureAsync(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        /// <summary>
        /// The file path and line come from the call site when omitted, but memberName must be
        /// passed explicitly.
        /// </summary>
        internal static void LogException(Exception exception, string memberName, [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }
}

namespace DeepSoundClient.Core
{
    internal static partial class WoWonder_Network_Connection
    {
        /// <summary>
        /// Runs the check on every call instead of reading the stored flag that
        /// ApiHelper.Settings.IsEnabled reports.
        /// </summary>
        internal static bool CheckConnection() => Methods.CheckConnectivity();
    }

    // Messages and answer keys/values hidden under scrambled names: placeholders
    internal static partial class GlobalUrl
    {
        internal static string Api_Request_Code() => HiddenString.Placeholder;

        internal static string Api_Error_debuggerMod() => HiddenString.Placeholder;
    }

    internal static partial class GlobalVariables
    {
        internal const string key16 = HiddenString.Placeholder;
        internal const string key17 = HiddenString.Placeholder;
        internal const string value1 = HiddenString.Placeholder;
        internal const string value9 = HiddenString.Placeholder;
    }
}

namespace DeepSoundClient.Classes.Tracks
{
    // Messages: no name gives their text, kept as placeholders
    internal static partial class TracksController
    {
        internal const string NoConnectionWaveSoundException = HiddenString.Placeholder;
        internal const string InvalidUrlException = HiddenString.Placeholder;
    }
}
