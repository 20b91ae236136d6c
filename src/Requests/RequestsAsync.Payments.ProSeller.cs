/*
 * Two calls post a URL-encoded form to the Payments controller and map the server's reply to a
 * status tuple. Each first requires a logged-in session and a non-empty server key, then sends the
 * access token and key as user_id and hash alongside the payment fields. A reply whose status is
 * 200 comes back as (200, parsed success object). Any other reply is reported through Methods
 * along with the sent form and returns (400, ErrorObject). Any exception is tracked and becomes
 * (404, "Error: " plus its message).
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Payment;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            /// <summary>
            /// Sends the payment id, method and price to the payment action; the price string goes
            /// to the server as given, without any parsing here.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> BuyProSeller(string paymentId, string paymentMethod, string price)
            {
                try
                {
                    // Throwing here rather than returning lets the catch block turn a missing
                    // login into the same 404 tuple as a network failure.
                    if (!ReadSettings.IsLogin)
                        throw new Exception("You not login yet!");

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception("Api_Session Can't be null");

                    var data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.ServerKey),
                        new KeyValuePair<string, string>("payment_id", paymentId),
                        new KeyValuePair<string, string>("payment_method", paymentMethod),
                        new KeyValuePair<string, string>("price", price),
                    };

                    var formContent = new FormUrlEncodedContent(data);

                    // The request is passed as a delegate so PostPollyAsync can invoke it itself
                    // rather than receive an already started task.
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.WebsiteUrl + MvcController.Payments + "/" + MvcAction.payment, formContent));
                    var respond = await response.Content.ReadAsStringAsync();
                    // Status is read as a string, so a numeric 200 and "200" both match; a missing
                    // status gives "" and takes the error path, while a non-JSON body makes
                    // JObject.Parse throw into the 404 branch.
                    var resultApi = JObject.Parse(respond)["status"]?.ToString() ?? "";
                    if (resultApi == "200")
                    {
                        var json = JsonConvert.DeserializeObject<MessageObject>(respond);
                        return (200, json);
                    }

                    var jsonOrder = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // Reports the sent form together with the raw reply, so a failed request can
                    // be traced with its inputs.
                    await Methods.DisplayReportResultAsync(formContent, respond);

                    return (400, jsonOrder);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // Callers get a string, not an ErrorObject, in this case and must check the
                    // status code before casting respond.
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Confirms a SecurionPay payment by id and type, returning the server's
            /// InitializeSecurionPayObject on success.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> VerifiedSecurionPayPayment(string paymentId, string type)
            {
                try
                {
                    if (!ReadSettings.IsLogin)
                        throw new Exception("You not login yet!");

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception("Api_Session Can't be null");

                    var data = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("user_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.ServerKey),
                        new KeyValuePair<string, string>("payment_id", paymentId),
                        new KeyValuePair<string, string>("type", type)
                    };

                    var formContent = new FormUrlEncodedContent(data);

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.WebsiteUrl + MvcController.Payments + "/" + MvcAction.verified_securionpay_payment, formContent));
                    var respond = await response.Content.ReadAsStringAsync();
                    // Unlike BuyProSeller, the whole reply is deserialized at once; an empty body
                    // yields null, and the null-conditional check then sends it to the 400 path.
                    var json = JsonConvert.DeserializeObject<InitializeSecurionPayObject>(respond);

                    if (json?.Status == 200)
                    {
                        if (!ReadSettings.IsLogin)
                            throw new Exception("You not login yet!");

                        return (200, json);
                    }

                    // The same body is parsed a second time as ErrorObject, so the caller gets
                    // error fields rather than the SecurionPay shape.
                    var jsonOrder = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    await Methods.DisplayReportResultAsync(formContent, respond);

                    return (400, jsonOrder);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }
        }
    }
}
