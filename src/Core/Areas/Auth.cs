/*
 * Gives the authentication and chat request code the names it calls. Each is a constant path or a
 * one-line forward to a shared core piece: ApiClient's single HttpClient and its PostPollyAsync
 * retry, the d.BinaryD routine, the connection flag, or the AutoLogout logging and exception
 * routines. Several names reach the same piece, so callers using different names still share one
 * client and one flag. DE.Gnr ignores its code argument and returns BinaryD of the text alone. The
 * last group is classes of constants, most holding only one.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Names the Auth request files call: each hands on to one core piece.
namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        internal static partial class EndPoints
        {
            /// <summary>
            /// These paths are kept as constants so other constant declarations can alias them. The
            /// other auth paths live in AuthEndpoints.
            /// </summary>
            internal const string Login = "/login";
            internal const string SendSmSeForTwoWayAuthentication = "/send_sm_se_for_two_way_authentication";
        }

        internal static partial class Api
        {
            /// <summary>
            /// Constant aliases of AuthEndpoints. The "/register" and "/logout" text is edited in
            /// one place, and both names change with it at compile time.
            /// </summary>
            internal const string Register = AuthEndpoints.Register;
            internal const string Logout = AuthEndpoints.Logout;
        }
    }

    internal static partial class Methods
    {
        /// <summary>
        /// Alias of InitializeDeepSound.ApiUrls.GetConversationList. The chat paths below are
        /// literals, so a change to them is made only here.
        /// </summary>
        internal const string GetConversationListUrl = InitializeDeepSound.ApiUrls.GetConversationList;
        internal const string GetConversationUrl = "/get_conversation";
        internal const string DeleteChatUrl = "/delete_chat";
        internal const string MDeleteMessageUrl = "/m_delete_message";
        internal const string SendMessageUrl = "/send_message";

        /// <summary>
        /// IsReady reads the same ConnectionState.IsConnected flag as Initialize.IsInitialized,
        /// AppState.IsInitialized, ClientMethods.Connection.IsConnected and
        /// Logger.Status.Initialized. The flag is read afresh on every access.
        /// </summary>
        internal static class ClientState
        {
            internal static bool IsReady => ConnectionState.IsConnected;
        }
    }

    internal static partial class Initialize
    {
        /// <summary>
        /// Same flag as Methods.ClientState.IsReady. It needs the Methods prefix because Initialize
        /// lies outside Methods.
        /// </summary>
        internal static bool IsInitialized => Methods.ConnectionState.IsConnected;
    }

    internal static partial class DeepSound
    {
        /// <summary>
        /// Forwards to InitializeDeepSound.d.BinaryD. The same forward also appears as
        /// SiteConfig.BinaryD, Tools.BinaryD, SecureData.BinaryD and
        /// Functions.GetTranslationByName, so a change to that routine reaches all of them.
        /// </summary>
        internal static string BinaryD(string value) => InitializeDeepSound.d.BinaryD(value);
    }

    internal static partial class HttpHelper
    {
        /// <summary>
        /// HttpHelper.Client, HttpCli.Client and Global.HttpClient all return ApiClient.Client.
        /// Headers or timeouts set on that instance therefore affect requests made through every
        /// one of these names.
        /// </summary>
        internal static HttpClient Client => ApiClient.Client;
    }

    internal static partial class HttpCli
    {
        internal static HttpClient Client => ApiClient.Client;

        /// <summary>
        /// Takes a func rather than a started task. This lets ApiClient.PostPollyAsync issue the
        /// request itself, and again on each of retryAttempts.
        /// </summary>
        internal static Task<HttpResponseMessage> WithRetry(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    /// <summary> Endpoints named by the calls' log labels </summary>
    internal static class AuthEndpoints
    {
        /// <summary>
        /// Sole source of the Register and Logout text that InitializeDeepSound.Api aliases.
        /// </summary>
        internal const string LoginSocial = "/login_social";
        internal const string ForgotPass = "/recovery_password";
        internal const string ResetPass = "/reset_password";
        internal const string Register = "/register";
        internal const string Logout = "/logout";
        internal const string TwoFactorConfirm = "/two_factor";
        internal const string Unusal = "/user_unusal_login";
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary> A message, as BinaryD(value): its sibling calls pass the same texts to BinaryD </summary>
        internal string Gnr(int code, string value) => BinaryD(value);
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        internal static partial class Global
        {
            /// <summary>
            /// Same instance as ApiClient.Client. It is nested in Global so request code inside
            /// RequestsAsync reaches it as Global.HttpClient.
            /// </summary>
            internal static HttpClient HttpClient => ApiClient.Client;

            /// <summary>
            /// Logs a failed form request with its raw answer through AutoLogout.LogFormRequest.
            /// memberName has no CallerMemberName default, so each caller must pass its own name.
            /// </summary>
            internal static Task SendReport(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

            /// <summary>
            /// Hands the exception and its call site to AutoLogout.HandleException. All four values
            /// are required here, unlike ClientMethods.ReportException, which fills them from
            /// caller attributes.
            /// </summary>
            internal static void ExceptionError(Exception exception, string memberName, string filePath, int line) => AutoLogout.HandleException(exception, memberName, filePath, line);
        }
    }

    // Scrambled constants of RequestsAsync.SiteLoginAndChat.cs: they hide its form keys, status keys and texts.
    // Not decoded: each is HiddenString.Placeholder.
    internal static class SDR
    {
        /// <summary>
        /// These are const members, so every reference is resolved at compile time and no value can
        /// change at run time.
        /// </summary>
        internal const string GetNotificationsSettingsVLhHMApistatus200 = HiddenString.Placeholder;
        internal const string GetNotificationsSettingsVLhHMAccessToken = HiddenString.Placeholder;
        internal const string GetChatConversationsAsync_s = HiddenString.Placeholder;
        internal const string GetChatConversationsAsync_s3 = HiddenString.Placeholder;
    }

    /// <summary>
    /// One constant per class: callers reach each one as ClassName.Member. This lets several
    /// classes reuse a member name such as Err400, P205 or SetMySetApi without a clash.
    /// </summary>
    internal static class InitializeDeepSoundQRBjuyZ { internal const string DataArray = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundXze { internal const string DataArrayusername = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundGscFE { internal const string DataArraypassword = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundNw2NEIrmC { internal const string GetChatConversationsAsync_s1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundtM { internal const string GetChatConversationsAsync_lc1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundCVhMJl { internal const string GetChatConversationsAsync_off1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundIDUReyLJ { internal const string GetChatConversationsAsync_as = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundEqQyGAE { internal const string GetChatConversationsAsync_u1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundfvgD { internal const string AllId48 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoungdSJeYH { internal const string GetChatConversationsAsync_as2 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundIE { internal const string UploadMediaFileqXXj = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundlSJRHMQAI { internal const string DataArrayq0Le = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundsW { internal const string ExJwCc = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundpX4Lvit { internal const string AllIdpa = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundgdDI { internal const string DataArrayS1Dj = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundTENCREXo { internal const string GetChatConversationsAsync_lim1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundoaqarcw { internal const string GetChatConversationsAsync_last_id1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundmq { internal const string GetChatConversationsAsync_first_id1 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundcMjwf { internal const string DataArrayqVYJrS = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundkE { internal const string DataArrayuserIdAvr28 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundwmwrh { internal const string All4pb = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundLXrMzaD { internal const string AllIdPHUr = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundxa { internal const string GetChatConversationsAsync_t2 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundtTY { internal const string Upload_Media_Fileic1hL = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundXSI { internal const string Apistatus = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundjOYi { internal const string ApistatusNrk = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundCi { internal const string S2Hr = HiddenString.Placeholder; }
    internal static class InitializeDeepSound_RcpS { internal const string Js96 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundoM4xbgJc { internal const string DataArraycOFh = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundGwAPsNwrb { internal const string GetNotificationsSettings400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSound7CLMdz { internal const string Err400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSound0 { internal const string Err400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundNgBjAW { internal const string GetFollowersList400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundskS { internal const string Err400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundmZ { internal const string Err400 = HiddenString.Placeholder; }
    internal static class InitializeDeepSound4p { internal const string SetMySetApi = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundbdoUeagQ { internal const string Wpl = HiddenString.Placeholder; }
    internal static class InitializeDeepSound4k { internal const string P205 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundZdX { internal const string P205 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundhpU { internal const string P205 = HiddenString.Placeholder; }
    internal static class InitializeDeepSoundTR { internal const string Hpm = HiddenString.Placeholder; }
    /// <summary>
    /// The InitializeCons classes follow the same one-constant pattern. InitializeConsGE.P2 and
    /// InitializeConskpG.P2 are distinct names in distinct classes.
    /// </summary>
    internal static class InitializeConsAjsTugbK { internal const string Api = HiddenString.Placeholder; }
    internal static class InitializeConsrZgcWwer { internal const string SetMySetApi = HiddenString.Placeholder; }
    internal static class InitializeConsjAJzDPxR { internal const string ExDataJet = HiddenString.Placeholder; }
    internal static class InitializeConsGE { internal const string P2 = HiddenString.Placeholder; }
    internal static class InitializeConsZOf { internal const string SetMySetApi = HiddenString.Placeholder; }
    internal static class InitializeConshJf { internal const string P = HiddenString.Placeholder; }
    internal static class InitializeConskpG { internal const string P2 = HiddenString.Placeholder; }
}
