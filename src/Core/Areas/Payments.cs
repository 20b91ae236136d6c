/*
 * Adds the aliases that payment request code (cash-free, links, pro seller, transactions,
 * withdrawals, send money) uses to reach the shared core. The store d appears again as Cipher and
 * through AppSettings.BinaryD. Client access, retries, request logging and exception logging
 * forward to ApiClient and AutoLogout. Login status comes from AutoLogout.SessionState.IsValid,
 * while Network.IsConnected calls CheckConnectivity each time it is read. The remaining members
 * are string constants for endpoint paths, route parts, answer keys and status codes.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Names the Payments request files (cash-free, links, pro seller, transactions, withdrawals, send money) call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        /// <summary> The licence store under another name </summary>
        internal static DE Cipher => d;

        internal static partial class EndPoints
        {
            internal const string ProcessPaysWhenLinking = "/process_pays_when_linking";
            internal const string SendMoney = "/send_money";
        }

        internal static partial class ApiUrls
        {
            internal const string UpdateUserPaymentInfo = "/update_user_payment_info";
            internal const string WithdrawalRequest = "/withdrawal_request";

            // Paths the code hides: placeholders
            internal const string DeleteTransaction = HiddenString.Placeholder;
            internal const string DeleteTransactionAction = HiddenString.Placeholder;
            internal const string RequestTransaction = HiddenString.Placeholder;

            internal const string PaymentUrl = "/payment";
            internal const string WalletUrl = "/wallet";
            internal const string CashFreeUrl = "/cashfree";
        }
    }

    internal static partial class Client
    {
        /// <summary>
        /// This is the same client instance returned by ApiRequest.Client and the other client
        /// aliases.
        /// </summary>
        internal static HttpClient HttpClient => ApiClient.Client;

        /// <summary>
        /// Same forward as ApiRequest.RetryAsync below; the two names are interchangeable.
        /// </summary>
        internal static Task<HttpResponseMessage> Retry(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static partial class Methods
    {
        internal static partial class Network
        {
            /// <summary>
            /// Evaluated on every read, so each access runs the connectivity check again instead of
            /// reading a stored flag.
            /// </summary>
            internal static bool IsConnected => CheckConnectivity();
        }

        /// <summary>
        /// When memberName is left out, CallerMemberName fills it with the calling method's name,
        /// so the log names the request that failed.
        /// </summary>
        internal static Task DisplayReportResultAsync(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);
    }

    internal static partial class ApiLogger
    {
        /// <summary>
        /// The line number is a required argument here, whereas other exception aliases fill it
        /// from caller attributes.
        /// </summary>
        internal static void Save(Exception exception, string memberName, string filePath, int lineNumber) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);
    }

    internal static partial class ApiRequest
    {
        internal static HttpClient Client => ApiClient.Client;

        internal static Task<HttpResponseMessage> RetryAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
    }

    internal static partial class AppSettings
    {
        internal static string BinaryD(string text) => InitializeDeepSound.d.BinaryD(text);
    }

    internal static partial class ReadSettings
    {
        /// <summary>
        /// Reports session validity, not connectivity: a device can be online without a valid
        /// session.
        /// </summary>
        internal static bool IsLogin => AutoLogout.SessionState.IsValid;
    }

    internal static partial class MvcController
    {
        /// <summary>
        /// The controller part carries a leading slash; the action names below are bare.
        /// </summary>
        internal const string Payments = "/Payments";
    }

    internal static partial class MvcAction
    {
        internal const string payment = "payment";
        internal const string verified_securionpay_payment = "verified_securionpay_payment";
    }

    // Messages hidden under scrambled names: placeholders
    internal static partial class M10
    {
        internal const string M22 = HiddenString.Placeholder;
    }

    internal static partial class M12
    {
        internal const string M17 = HiddenString.Placeholder;
    }
}

namespace DeepSoundClient.Classes.User
{
    internal static partial class Include
    {
        /// <summary>
        /// Key of the answer field whose value matches the status strings below.
        /// </summary>
        internal const string ApiStatus = "api_status";

        internal static partial class ApiStatusType
        {
            /// <summary>
            /// Kept as strings, so they match the api_status value in its text form rather than as
            /// a number.
            /// </summary>
            internal const string Success = "200";
            internal const string Failure = "400";
        }
    }
}
