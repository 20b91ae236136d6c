using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DeepSoundClient
{
    internal static partial class Methods
    {
        internal static class ConnectionState
        {
            /// <summary>
            /// Shared static flag, read by CheckConnectivity, Status.IsInitialized and DE.a.
            /// </summary>
            internal static bool IsConnected;
        }

        /// <summary>
        /// The network check: the client is connected and a network is available
        /// </summary>
        internal static bool CheckConnectivity() => ConnectionState.IsConnected && NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// Clears the error state of the session after a good answer or a new connection
        /// </summary>
        internal static void ResetErrorState() => AutoLogout.SessionState.IsValid = true;

        internal static void ReportException(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);

        internal static Task ReportErrorResultAsync(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        /// <summary>
        /// Logs an exception of a request (AutoLogout.HandleException)
        /// </summary>
        internal static void DisplayReportResultTrack(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);

        /// <summary>
        /// Logs a failed API answer (AutoLogout.LogFormRequest)
        /// </summary>
        internal static Task DisplayReportResultTrack(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

        internal static class FunString
        {
            internal static HttpClient HttpClient => ApiClient.Client;

            internal static string OpenSsl(string apiForUrl, bool httpsHttpClient) => ApiClient.Connector(apiForUrl, httpsHttpClient);

            internal static Task<HttpResponseMessage> RunRequest(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
        }

        internal static class LogClass
        {
            /// <summary>
            /// code fills HandleException's filePath, and the line number is this line. For
            /// example, SendLog(e, "Initialize", "3506") traces file "3506".
            /// </summary>
            internal static void SendLog(Exception exception, string memberName, string code = "") => AutoLogout.HandleException(exception, memberName, code);
        }
    }
}
