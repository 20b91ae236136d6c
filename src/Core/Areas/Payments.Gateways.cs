/*
 * Maps the names that payment-gateway request code calls onto shared core members. Endpoint paths
 * are string constants, message lookups pass keys to the store's BinaryD, and connectivity reads
 * Methods.ConnectionState.IsConnected. Retries and failure logging forward to
 * ApiClient.PostPollyAsync and AutoLogout. Several aliases reach the same core member, so callers
 * in different namespaces share one HttpClient, retry call and log. Only Global.HttpClientPost has
 * logic of its own: it posts a form through the retrying call and returns the response with both a
 * stream read and a string read of its body.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Core;

// Payment gateways (pro, funds, Stripe, SecurionPay, PayUmoney, Iyzipay, Aamarpay, purchases): the names their request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        /// <summary> The licence store under the name DeepSound </summary>
        internal static DE DeepSound => d;

        /// <summary>
        /// Decodes a message key through the store d. This is one of several aliases in this
        /// document that all reach d.BinaryD.
        /// </summary>
        internal static string GetStringResource(string text) => d.BinaryD(text);

        internal static class ConnectivitySystem
        {
            /// <summary>
            /// Reads the stored flag rather than running CheckConnectivity, so it reflects whatever
            /// state was last recorded. The Network and Connection aliases in other files run the
            /// check instead.
            /// </summary>
            internal static bool IsConnected => Methods.ConnectionState.IsConnected;
        }

        internal static partial class Endpoints
        {
            internal const string initializePayments = "/initialize_payments";
            internal const string paymentInitialize = "/payment_initialize";
            internal const string cashfreeCreateOrderLive = "/cashfree_create_order_live";
            internal const string cashfreeCreateOrderTest = "/cashfree_create_order_test";
        }
    }

    internal static partial class Methods
    {
        /// <summary>
        /// The retry count is passed through unchanged. Functions.RetryAsync makes the same call
        /// with a default of 4.
        /// </summary>
        internal static Task<HttpResponseMessage> RunWithRetry(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);

        /// <summary>
        /// Logs a failed form request under memberName. No CallerMemberName default is given here,
        /// so callers must pass the name themselves.
        /// </summary>
        internal static Task ReportFailedResponse(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        internal static partial class Path
        {
            /// <summary>
            /// WebsiteUrl is read on every access, so this follows any later change to it.
            /// </summary>
            internal static string Url => InitializeDeepSound.WebsiteUrl;
        }
    }

    internal static partial class Endpoints
    {
        internal const string PostBuyMembershipPlan = "/buy_membership_plan";
        internal const string PostBuyProHash = "/buy_pro_hash";
        internal const string PostGoStripe = "/go_stripe";
    }

    internal static partial class ApiEndpoints
    {
        internal const string PayUmoney = "/payumoney";
        internal const string SetPay = "/set_pay";
        internal const string SetPayAlbum = "/set_pay_album";
        internal const string IyziPay = "/iyzipay";
        internal const string AamarpayRequest = "/aamarpay_request";
    }

    /// <summary> Messages: keys for the licence store's BinaryD </summary>
    internal static partial class ErrorMessage
    {
        /// <summary>
        /// nameof gives the property's own name, so the key sent to BinaryD is exactly
        /// "NoInternetConnection". Renaming the property changes the key.
        /// </summary>
        internal static string NoInternetConnection => InitializeDeepSound.d.BinaryD(nameof(NoInternetConnection));
        internal static string AccessTokenIsEmpty => InitializeDeepSound.d.BinaryD(nameof(AccessTokenIsEmpty));
    }

    /// <summary> Message keys for InitializeDeepSound.GetStringResource </summary>
    internal static partial class MessageKeys
    {
        /// <summary>
        /// Each constant's value equals its name, so renaming one changes the key that
        /// GetStringResource receives.
        /// </summary>
        internal const string TextNoConnection = nameof(TextNoConnection);
        internal const string TextNullAuthKey = nameof(TextNullAuthKey);
        internal const string TextErrorOccurred = nameof(TextErrorOccurred);
    }

    internal enum LangName
    {
        Lang_Not_Response_server,
        Lang_No_language_Available
    }

    internal static partial class AppTools
    {
        /// <summary>
        /// The enum member's name is the lookup key, e.g. LangName.Lang_Not_Response_server sends
        /// "Lang_Not_Response_server". Renaming a member changes the lookup.
        /// </summary>
        internal static string GetLang(LangName name) => InitializeDeepSound.d.BinaryD(name.ToString());
    }
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary>
        /// Alias of Q under another name. GetValueClient below is an alias of A.
        /// </summary>
        internal string GetValueKey(string data) => Q(data);

        internal string GetValueClient(string data) => A(data);
    }
}

namespace DeepSoundClient.Classes.Global
{
    internal static partial class Functions
    {
        /// <summary>
        /// Alias of the store's A under the Functions name.
        /// </summary>
        internal static string GetDeepSoundAuth(string data) => InitializeDeepSound.d.A(data);

        /// <summary>
        /// Defaults to 4 attempts, the same count HttpClientPost passes.
        /// </summary>
        internal static Task<HttpResponseMessage> RetryAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts = 4) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);

        /// <summary>
        /// Forwards without a line number, unlike the four-argument HandleException calls in the
        /// other files.
        /// </summary>
        internal static void ApiExceptionError(Exception exception, string memberName, string filePath) => AutoLogout.HandleException(exception, memberName, filePath);
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        internal static partial class Global
        {
            /// <summary>
            /// Posts the form through the shared client with 4 retry attempts, then reads the body
            /// twice. The status code is not checked, so callers get the tuple for whatever
            /// response comes back.
            /// </summary>
            internal static async Task<(HttpResponseMessage Respond, Stream Stream, string StreamAsString)> HttpClientPost(string endpoint, FormUrlEncodedContent content)
            {
                // A factory is handed on rather than a started task, so each attempt can issue its
                // own PostAsync with the same content object.
                var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(endpoint, content), 4);
                var stream = await respond.Content.ReadAsStreamAsync();
                // The same body is read again as text after the stream read.
                var streamAsString = await respond.Content.ReadAsStringAsync();
                return (respond, stream, streamAsString);
            }
        }
    }
}
