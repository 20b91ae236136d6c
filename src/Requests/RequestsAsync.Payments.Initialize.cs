/*
 * Posts form-encoded payment requests to the server's Payments endpoints and turns each reply into
 * a status/object tuple. A reply with status 200 gives the parsed success object; any other reply
 * is reported and gives 400 with a parsed ErrorObject; any thrown exception gives 404 with a
 * message string. Both methods first check connectivity and require a non-empty
 * InitializeDeepSound.d.A(DE.Js) value, which is sent as the "lang" field with the current access
 * token. Neither method throws to its caller, because exceptions are reported and converted into
 * the 404 tuple.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Payment;
using DeepSoundClient.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            /// <summary>
            /// Sends paymentSystem, plus any fields the caller supplies, to
            /// /Payments/InitializePayment.
            /// </summary>
            public static async Task<(int Status, object Object)> InitializePaymentAsync(
              string paymentSystem,
              Dictionary<string, string>? paymentData = null)
            {
                try
                {
                    // Throwing here instead of returning sends the failure through the catch
                    // block, so the caller gets status 404 with the localized message.
                    if (!Methods.CheckConnectivity())
                        throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.A(DE.Js)))
                        throw new Exception(AppTools.GetLang(LangName.Lang_No_language_Available));
                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>()
          {
            new KeyValuePair<string, string>("lang", InitializeDeepSound.d.A(DE.Js)),
            new KeyValuePair<string, string>("access_token", Current.AccessToken),
            new KeyValuePair<string, string>("payment_system", paymentSystem)
          };
                    // A null paymentData sends only the three base fields.
                    if (paymentData != null)
                    {
                        // Extra pairs are appended after the base fields in dictionary order, so a
                        // key such as "lang" supplied again is sent twice rather than replacing
                        // the base value.
                        foreach (KeyValuePair<string, string> keyValuePair in paymentData)
                            keyValuePairList.Add(new KeyValuePair<string, string>(keyValuePair.Key, keyValuePair.Value));
                    }
                    FormUrlEncodedContent content = new FormUrlEncodedContent(keyValuePairList);
                    // The same content object is used for every attempt made through RunWithRetry,
                    // which is given 4, and later for the failure report.
                    string responseString = await (await Methods.RunWithRetry(() => ApiClient.Client.PostAsync(Methods.Path.Url + "/Payments/InitializePayment", content), 4)).Content.ReadAsStringAsync();
                    InitializePaymentObject initializePaymentObject = Newtonsoft.Json.JsonConvert.DeserializeObject<InitializePaymentObject>(responseString);
                    // Because of the null-conditional, a body that deserializes to null skips the
                    // success branch and falls through to the error path.
                    if (initializePaymentObject?.Status == 200)
                    {
                        // Connectivity is checked again after a 200 reply, so if it has been lost
                        // by then the parsed result is dropped and the caller gets 404.
                        if (!Methods.CheckConnectivity())
                            throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                        return (200, initializePaymentObject);
                    }
                    // The same body is parsed a second time, as an ErrorObject; obj can be null,
                    // for example on an empty body, and is returned as is.
                    ErrorObject obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    await Methods.ReportFailedResponse(content, responseString, "Payments");
                    return (400, obj);
                }
                catch (Exception ex)
                {
                    Methods.ReportException(ex, "Payments", "InitializePaymentAsync", 248);
                    return (404, "[InitializePaymentAsync] ERROR: " + ex.Message);
                }
            }
            /// <summary>
            /// Posts a card token and card type to /Payments/AddCards.
            /// </summary>
            public static async Task<(int Status, object Object)> InitializeSecurionPayAsync(
              string token,
              string cardType)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.A(DE.Js)))
                        throw new Exception(AppTools.GetLang(LangName.Lang_No_language_Available));
                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>()
          {
            new KeyValuePair<string, string>("access_token", Current.AccessToken),
            new KeyValuePair<string, string>("lang", InitializeDeepSound.d.A(DE.Js)),
            new KeyValuePair<string, string>("token", token),
            new KeyValuePair<string, string>("card", cardType)
          };
                    FormUrlEncodedContent content = new FormUrlEncodedContent(keyValuePairList);
                    string responseString = await (await Methods.RunWithRetry(() => ApiClient.Client.PostAsync(Methods.Path.Url + "/Payments/AddCards", content), 4)).Content.ReadAsStringAsync();
                    InitializeSecurionPayObject initializeSecurionPayObject = Newtonsoft.Json.JsonConvert.DeserializeObject<InitializeSecurionPayObject>(responseString);
                    // A null result or any status other than 200 falls through to the error path,
                    // as in InitializePaymentAsync.
                    if (initializeSecurionPayObject != null)
                    {
                        if (initializeSecurionPayObject.Status == 200)
                        {
                            if (!Methods.CheckConnectivity())
                                throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                            return (200, initializeSecurionPayObject);
                        }
                    }
                    ErrorObject obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    await Methods.ReportFailedResponse(content, responseString, "Payments");
                    return (400, obj);
                }
                catch (Exception ex)
                {
                    Methods.ReportException(ex, "Payments", "InitializeSecurionPayAsync", 661);
                    // The message is prefixed with the method name so that callers can tell which
                    // request failed.
                    return (404, "[InitializeSecurionPayAsync] ERROR: " + ex.Message);
                }
            }
        }
    }
}
