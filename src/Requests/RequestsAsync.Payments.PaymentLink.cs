/*
 * Two payment requests, each posting a form of client id, access token, pay type and
 * caller-supplied fields, then reading the JSON reply and returning a status code with a result
 * object. PaymentLink chains two requests: it initializes a payment on the backend, then forwards
 * the returned order, customer and signature fields to a create-order endpoint chosen by mode, and
 * puts the resulting payment link into the first reply's JsonForm. InitializePayment makes only
 * the first kind of request. Both return 200 on success, 400 with an error object or reason on a
 * failed reply, and 404 with the exception message when anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Payment;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using static DeepSoundClient.Classes.Global.Functions;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Payments
    {
        /// <summary>
        /// The id must be non-empty and is sent only in the second form. The price_key value
        /// becomes orderCurrency there.
        /// </summary>
        public static async Task<(int Status, object ObjectResult)> PaymentLink(string id,string type, Dictionary<string,string> pi , string price_key , string mode)
        {
            try
            {
                {
                    // These checks throw inside the try, so the caller gets a 404 tuple, not an
                    // exception.
                    if (!Methods.ConnectionState.IsConnected) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));
                    if (string.IsNullOrEmpty(InitializeDeepSound.DeepSound.GetValueKey(DE.Js))) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));
                    if (string.IsNullOrEmpty(id)) throw new Exception("ID is null");

                    var s = new List<KeyValuePair<string, string>>
                    {
                        new("client_id", InitializeDeepSound.DeepSound.GetValueClient(DE.Js)),
                        new("access_token", Current.AccessToken),
                        new("pay_type", type)
                    };

                    // The entries in pi go after the three fixed fields, and a repeated key is
                    // sent as a repeated form field. A null pi throws and ends as 404.
                    foreach (KeyValuePair<string, string> pair in pi)
                    {
                        s.Add(new KeyValuePair<string, string>(pair.Key, pair.Value));
                    }

                    var content = new FormUrlEncodedContent(s);
                    // The post is passed as a lambda so that PostPollyAsync can run it again.
                    var response = await ApiClient.PostPollyAsync(() => DeepSoundClient.Client.PostAsync(InitializeDeepSound.Endpoints.initializePayments, content), 4);
                    var result = await response.Content.ReadAsStringAsync();
                    var rootobject = JsonConvert.DeserializeObject<CashFreeObject>(result);
                    // The null-conditional sends a body that deserializes to null into the error
                    // branch. A body that is not valid JSON throws here and gives 404.
                    if (rootobject?.Status == 200)
                    {
                        // The connection is checked again before the second request, which needs
                        // the values from the first reply.
                        if (!Methods.ConnectionState.IsConnected) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));

                        var appId = rootobject.AppId;
                        var orderId = rootobject.OrderId;
                        var orderAmount = rootobject.OrderAmount;
                        var customerName = rootobject.CustomerName;
                        var customerEmail = rootobject.CustomerEmail;
                        var customerPhone = rootobject.CustomerPhone;
                        var returnUrl = rootobject.ReturnUrl;
                        var notifyUrl = rootobject.NotifyUrl;
                        var signature = rootobject.Signature;

                        // The values from the first reply are forwarded unchanged, and orderNote
                        // is always empty.
                        var formContent = new FormUrlEncodedContent(new[]
                   {
                        new KeyValuePair<string, string>("appId", appId),
                        new KeyValuePair<string, string>("id", id),
                        new KeyValuePair<string, string>("orderId", orderId),
                        new KeyValuePair<string, string>("orderAmount", orderAmount),
                        new KeyValuePair<string, string>("orderCurrency", price_key),
                        new KeyValuePair<string, string>("orderNote", ""),
                        new KeyValuePair<string, string>("customerName", customerName),
                        new KeyValuePair<string, string>("customerEmail", customerEmail),
                        new KeyValuePair<string, string>("customerPhone", customerPhone),
                        new KeyValuePair<string, string>("returnUrl", returnUrl),
                        new KeyValuePair<string, string>("notifyUrl", notifyUrl),
                        new KeyValuePair<string, string>("signature", signature)
                    });

                        // The match is exact and case-sensitive. For example, "Test" selects the
                        // test endpoint, while "test", "live" or null all fall through to the live
                        // endpoint.
                        var url = mode switch
                        {
                            "Live" => InitializeDeepSound.Endpoints.cashfreeCreateOrderLive + "Lbl_Cashfree_path",
                            "Test" => InitializeDeepSound.Endpoints.cashfreeCreateOrderTest + "Lbl_Cashfree_path",
                            _ => InitializeDeepSound.Endpoints.cashfreeCreateOrderLive + "Lbl_Cashfree_path",
                        };

                        var response2 = await ApiClient.PostPollyAsync(() => DeepSoundClient.Client.PostAsync(url, formContent), 4);
                        var result2 = await response2.Content.ReadAsStringAsync();
                        var rootobject2 = JsonConvert.DeserializeObject<CashFreePaymentLinkObject>(result2);
                        // The second reply is used without a null check, so a reply that
                        // deserializes to null throws and ends as 404.
                        if (rootobject2.Status == "Lbl_OK")
                        {
                            // The link goes onto the first reply object, so the caller gets the
                            // order details and the link in one result.
                            rootobject.JsonForm = rootobject2.PaymentLink;
                            return (200, rootobject);
                        }

                        // On failure the caller gets the reason text from the second reply, not
                        // the whole reply object.
                        return (400, rootobject2.Reason);
                    }
                    else
                    {
                        // The same raw body is read again under the error shape. This also happens
                        // when the body parsed but its Status was not 200.
                        var errorrootobject = JsonConvert.DeserializeObject<ErrorObject>(result);
                        // The form that was sent and the raw reply are logged together under this
                        // label.
                        await AutoLogout.LogFormRequest(content, result, "Lbl_InitializePayments_Err");

                        return (400, errorrootobject);
                    }
                }
            }
            catch (Exception e)
            {
                ApiExceptionError(e, "Lbl_InitializePayments_Err", "Lbl_Payment_Err");
                // The message is appended right after the label with no separator.
                return (404, "Error_long_function" + e.Message);
            }
        }

        /// <summary>
        /// This is the single-request form of the PaymentLink flow, posted to the paymentInitialize
        /// endpoint, and it needs no id. The field order here differs from PaymentLink but carries
        /// the same three fixed fields.
        /// </summary>
        public static async Task<(int Status, object ObjectResult)> InitializePayment(string type, Dictionary<string,string> pi)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));
                if (string.IsNullOrEmpty(InitializeDeepSound.DeepSound.GetValueKey(DE.Js))) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));

                var s = new List<KeyValuePair<string, string>>
                {
                    new("access_token", Current.AccessToken),
                    new("client_id", InitializeDeepSound.DeepSound.GetValueClient(DE.Js)),
                    new("pay_type", type)
                };

                // This keeps the pi entries after the fixed fields, and a null pi throws and ends
                // as 404.
                s.AddRange(pi.Select(pair => new KeyValuePair<string, string>(pair.Key, pair.Value)));

                var content = new FormUrlEncodedContent(s);
                var response = await ApiClient.PostPollyAsync(() => DeepSoundClient.Client.PostAsync(InitializeDeepSound.Endpoints.paymentInitialize, content), 4);
                var result = await response.Content.ReadAsStringAsync();
                var rootobject = JsonConvert.DeserializeObject<InitializePaymentObject>(result);
                if (rootobject?.Status == 200)
                {
                    // If the connection dropped during the call, a 200 reply still ends as a 404
                    // through the catch.
                    if (!Methods.ConnectionState.IsConnected) throw new Exception(InitializeDeepSound.DeepSound.BinaryD("Msg_Error_Initialize"));

                    return (200, rootobject);
                }

                var errorrootobject = JsonConvert.DeserializeObject<ErrorObject>(result);
                await AutoLogout.LogFormRequest(content, result, "Lbl_InitializePayment_Err");

                return (400, errorrootobject);
            }
            catch (Exception e)
            {
                ApiExceptionError(e, "Lbl_InitializePayment_Err", "Lbl_Payment_Err");
                return (404, "Error_long_function" + e.Message);
            }
        }
    }
}
