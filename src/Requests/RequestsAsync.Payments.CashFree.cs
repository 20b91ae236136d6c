/*
 * Two payment calls post form-encoded data to the server, with up to four attempts through
 * ApiRequest.RetryAsync. Each returns a tuple pairing a status code with either a parsed object or
 * a raw string. Before sending, each call requires network connectivity and a non-empty value from
 * InitializeDeepSound.d.Q(DE.Js), and throws if either is missing. Any exception, including those
 * two checks, is caught, reported through Methods.DisplayReportResultTrack and turned into (404,
 * "Error " + message), so callers must check the status code before casting the second element.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using DeepSoundClient.Classes.Comments;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Payment;
using DeepSoundClient.Core;
using static DeepSoundClient.InitializeDeepSound;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            /// <summary>
            /// Sends the wallet, price and payment id. Success depends on the body's Status field
            /// equalling "OK", not on the HTTP status, and gives (200, CashFreeGetStatusObject).
            /// Any other body, including one that deserializes to null, gives (400, raw response
            /// string).
            /// </summary>
            public static async Task<(int apiStatus, object respond)> PaymentAddMoneAsync(string wallet, string price, string payId, string payMethod)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppSettings.BinaryD("Check your Internet connection"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    {
                        throw new Exception(AppSettings.BinaryD("Please check your details"));
                    }

                    var dataUser = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("wallet", wallet),
                        new KeyValuePair<string, string>("price", price),
                        new KeyValuePair<string, string>("payment_id", payId),
                    });

                    string url;
                    // payMethod picks the base URL: "Wallet" uses ApiUrls.WalletUrl, while
                    // "Cashfree" and any other value, null included, use ApiUrls.PaymentUrl. Both
                    // get the same "/paid-cashfree" suffix.
                    switch (payMethod)
                    {
                        case "Cashfree":
                            url = ApiUrls.PaymentUrl + "/paid-cashfree";
                            break;
                        case "Wallet":
                            url = ApiUrls.WalletUrl + "/paid-cashfree";
                            break;
                        default:
                            url = ApiUrls.PaymentUrl + "/paid-cashfree";
                            break;
                    }

                    // The lambda starts a new PostAsync call on each attempt, but every attempt
                    // sends the same dataUser content instance.
                    var request = await ApiRequest.RetryAsync(() => ApiRequest.Client.PostAsync(url, dataUser), 4);
                    var respond = await request.Content.ReadAsStringAsync();

                    var contentFull = JsonConvert.DeserializeObject<CashFreeGetStatusObject>(respond);
                    if (contentFull?.Status == "OK")
                    {
                        if (!Methods.Network.IsConnected)
                            throw new Exception(AppSettings.BinaryD("Check your Internet connection"));

                        return (200, contentFull);
                    }

                    return (400, respond);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Unlike PaymentAddMoneAsync, this call also adds the access token and a hash value to
            /// the form. It decides success from the "api_status" JSON field rather than a Status
            /// string.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> CashFreeAsync(string ammount, string payMetadata, string payId, string cashFreeData)
            {
                try
                {
                    if (!Methods.Network.IsConnected)
                        throw new Exception(AppSettings.BinaryD("Check your Internet connection"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    {
                        throw new Exception(AppSettings.BinaryD("Please check your details"));
                    }
                    var dataUser = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("s", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("price", ammount),
                        new KeyValuePair<string, string>("mode", payMetadata),
                        new KeyValuePair<string, string>("payment_id", payId),
                        new KeyValuePair<string, string>("cashfree_data", cashFreeData)
                    });
                    var request = await ApiRequest.RetryAsync(() => ApiRequest.Client.PostAsync(ApiUrls.CashFreeUrl, dataUser), 4);
                    var respond = await request.Content.ReadAsStringAsync();

                    // A missing api_status field defaults to "400", which takes the failure
                    // branch. A non-JSON body makes JObject.Parse throw, so the catch returns 404.
                    // For example, {"api_status":200} gives "200" and the body is deserialized as
                    // a MessageObject.
                    var respondCode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";
                    if (respondCode == "200")
                    {
                        var ver = JsonConvert.DeserializeObject<MessageObject>(respond);
                        return (200, ver);
                    }
                    else
                    {
                        var ver = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        // On failure, the sent form and the raw response are reported before the
                        // call returns (400, ErrorObject).
                        await Methods.DisplayReportResultTrack(dataUser, respond);

                        return (400, ver);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error " + e.Message);
                }
            }
        }
    }
}
