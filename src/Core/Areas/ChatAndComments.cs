/*
 * Supplies the chat, message and comment request code with its names. These are constant paths and
 * one-line forwards to ApiClient's single HttpClient, its wait delay and PostPollyAsync retry, the
 * session and connection flags, the licence blob DE.Js, routines of d and the AutoLogout loggers.
 * The only value computed here is Encryption.Sha256. GlobalClass sits in the global namespace,
 * outside DeepSoundClient, so it is reached without any using.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using DeepSoundClient;
using DeepSoundClient.Core;

/// <summary>
/// ApiClient under the name RequestsAsync.ChatMessageAndComments.cs gives it
/// </summary>
internal static partial class GlobalClass
{
    /// <summary>
    /// Same WaitTimeDelay value that ApiClient.TimeoutMinutes returns, read afresh on each access.
    /// </summary>
    internal static int RequestTimeOut => ApiClient.WaitTimeDelay;

    internal static HttpClient DataClient => ApiClient.Client;

    /// <summary>
    /// Same wrapper as HttpCli.WithRetry, HttpService.Execute and ApiClient.RetryAsync; only the
    /// name differs.
    /// </summary>
    internal static Task<HttpResponseMessage> ExecuteWithPolicyAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
}

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        internal static partial class ApiUrls
        {
            internal const string GetConversationList = "/get_conversation_list";
            internal const string SendMessageFile = "/send_message_file";
            internal const string GetChatConversations = "/get_chat_conversations";

            // AddCommentAsync and AddReplyCommentAsync each switch between two endpoints on their state flag; the paths are hidden: placeholders
            internal const string AddCommentStateOn = HiddenString.Placeholder;
            internal const string AddCommentStateOff = HiddenString.Placeholder;
            internal const string AddReplyCommentStateOn = HiddenString.Placeholder;
            internal const string AddReplyCommentStateOff = HiddenString.Placeholder;
        }

        /// <summary>
        /// Values RequestsAsync.ChatMessageAndComments.cs reads: all from the licence start
        /// </summary>
        internal static partial class Config
        {
            /// <summary>
            /// Reads AutoLogout.SessionState.IsValid, as do RequestsAsync.IsLogged,
            /// ApplicationSettings.Verification and Client.IsAuthenticated.
            /// </summary>
            internal static bool IsAuthenticated => AutoLogout.SessionState.IsValid;

            /// <summary>
            /// The full site URL from WebsiteUrl, in contrast to the relative paths in ApiUrls.
            /// </summary>
            internal static string ApiUrl => WebsiteUrl;
        }

        internal static partial class Encryption
        {
            /// <summary>
            /// The UTF-8 bytes are hashed with SHA-256 and written as 64 lowercase hex digits. For
            /// example, "abc" gives
            /// ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad. A null value makes
            /// GetBytes throw ArgumentNullException.
            /// </summary>
            internal static string Sha256(string value) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
        }
    }
}

namespace DeepSoundClient.Core
{
    internal static partial class ClientContext
    {
        /// <summary>
        /// The licence blob the site values are read from
        /// </summary>
        internal static string Options => DE.Js;
    }
}

namespace DeepSoundClient.Requests
{
    /// <summary>
    /// Messages of RequestsAsync.ChatMessageAndComments.cs
    /// </summary>
    internal static partial class GlobalChat
    {
        /// <summary>
        /// Inside GlobalChat a bare Client names this nested class. Code there can reach
        /// DeepSoundClient.Client only by a qualified name.
        /// </summary>
        internal static class Client
        {
            // No name gives their text: kept as placeholders
            internal static class Authenticated
            {
                internal const string ERROR_TYPE = HiddenString.Placeholder;
            }

            internal static class ApiUrl
            {
                internal const string ERROR_TYPE = HiddenString.Placeholder;
            }

            internal static class Response
            {
                internal const string ERROR_ID = HiddenString.Placeholder;
            }
        }
    }

    internal static partial class General
    {
        /// <summary>
        /// Two overloads, chosen by content type: form bodies go to LogFormRequest and multipart
        /// uploads to LogMultipartRequest. When memberName is left out, the compiler fills it with
        /// the caller's name.
        /// </summary>
        internal static Task AddErrorAsync(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

        internal static Task AddErrorAsync(MultipartFormDataContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogMultipartRequest(content, response, memberName);
    }

    internal static partial class ClientMethods
    {
        internal static class Connection
        {
            internal static bool IsConnected => Methods.ConnectionState.IsConnected;
        }

        /// <summary>
        /// Same logging as General.AddErrorAsync for form bodies, under the name the chat code
        /// calls.
        /// </summary>
        internal static Task DisplayErrorAsync(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

        /// <summary>
        /// All three call-site values come from caller attributes, so a plain ReportException(ex)
        /// still logs where it was raised.
        /// </summary>
        internal static void ReportException(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }

    internal static partial class SiteConfig
    {
        internal static string BinaryD(string value) => InitializeDeepSound.d.BinaryD(value);

        /// <summary>
        /// Each passes its options argument straight to d.Q or d.A. DE.ReadKey and DE.GetServerKey
        /// call routines of the same two names.
        /// </summary>
        internal static string GetWebsiteUrl(string options) => InitializeDeepSound.d.Q(options);

        internal static string GetSecretKeySite(string options) => InitializeDeepSound.d.A(options);
    }

    internal static partial class HttpService
    {
        internal static HttpClient Client => ApiClient.Client;

        /// <summary>
        /// Same retry wrapper under another name; retryAttempts is passed through unchanged.
        /// </summary>
        internal static Task<HttpResponseMessage> Execute(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static partial class Endpoint
    {
        internal const string URL_Create_Comment = "/create_comment";
        internal const string URL_Create_Reply_Comment = "/create_reply_comment";
        internal const string URL_Get_Comment = "/get_comment";
        internal const string URL_Delete_Comment = "/delete_comment";
    }

    internal static partial class Console_Client
    {
        // Messages for SiteConfig.BinaryD and the 404 prefix: no name gives their text, kept as placeholders
        internal static class Styles
        {
            internal const string noInternetConnection = HiddenString.Placeholder;
            internal const string noWebsiteUrl = HiddenString.Placeholder;
            internal const string errorHtmlString = HiddenString.Placeholder;
        }
    }
}
