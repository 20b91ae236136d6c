/*
 * Posts two payment form requests to the server and turns each reply into a status-coded tuple.
 * Both methods follow the same path. They check the session, build a form body with the access
 * token, a client id and the call's own fields, then post it through Client.Retry with a count of
 * 4. Finally they read the API status field of the JSON reply. A success status yields 200 with a
 * MessageObject, any other status yields 400 with an ErrorObject after the exchange is logged, and
 * any exception yields 404 with its message text.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
            /// Requests the payment link for a payment.
            /// </summary>
            /// <param name="payment_id"> Payment id </param>
            /// <param name="payment_method"> Payment method </param>
            /// <param name="payment_currency"> Payment currency </param>
            public static async Task<(int Code, object Response)> ProcessPaysWhenLinkingPost(string payment_id, string payment_method, string payment_currency)
            {
                try
                {
                    // Both guards throw into the catch below, so a lapsed session or an empty
                    // result from Cipher.Q returns (404, "Exception ...") before any form is built
                    // or sent.
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(InitializeDeepSound.Cipher.BinaryD(M10.M22));

                    if (String.IsNullOrEmpty(InitializeDeepSound.Cipher.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.Cipher.BinaryD(M12.M17));

                    // The form values go out exactly as passed in; nothing here checks payment_id,
                    // payment_method or payment_currency for emptiness.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>("access_token", Current.AccessToken),
                            new KeyValuePair<string, string>("client_id", InitializeDeepSound.Cipher.A(DE.Js)),
                            new KeyValuePair<string, string>("payment_id", payment_id),
                            new KeyValuePair<string, string>("payment_method", payment_method),
                            new KeyValuePair<string, string>("payment_currency", payment_currency),
                    });

                    var response = await Client.Retry(() => Client.HttpClient.PostAsync(InitializeDeepSound.EndPoints.ProcessPaysWhenLinking, formContent), 4);
                    string contentPost = await response.Content.ReadAsStringAsync();
                    // If the reply has no status key, the fallback is the failure value, so it
                    // takes the 400 path. A body that is not valid JSON makes JObject.Parse throw
                    // and ends in the 404 branch.
                    var dataObjects = JObject.Parse(contentPost)[Classes.User.Include.ApiStatus]?.ToString() ?? Classes.User.Include.ApiStatusType.Failure;

                    if (dataObjects == Classes.User.Include.ApiStatusType.Success)
                    {
                        // The body is read twice, once loosely for the status and again into a
                        // typed object for the caller.
                        var x = JsonConvert.DeserializeObject<MessageObject>(contentPost);
                        return (200, x);
                    }

                    var data = JsonConvert.DeserializeObject<ErrorObject>(contentPost);

                    // The form content and raw reply are logged only on the failure path, before
                    // the error object is returned.
                    await AutoLogout.LogFormRequest(formContent, contentPost, nameof(ProcessPaysWhenLinkingPost));
                    return (400, data);
                }
                catch (Exception e)
                {
                    // Network errors, parse failures and the guards above all land here, so
                    // callers must treat 404 as "no usable server reply", not as a server status.
                    ApiLogger.Save(e, nameof(ProcessPaysWhenLinkingPost), "RequestsAsync" + ".cs", 1035);
                    return (404, "Exception " + e.Message);
                }
            }

            /// <summary>
            /// Sends money.
            /// </summary>
            /// <param name="id"> User id </param>
            /// <param name="amount"> Amount </param>
            /// <param name="type"> Type </param>
            /// <param name="currency"> Currency </param>
            /// <param name="description"> Description </param>
            public static async Task<(int Code, object Response)> SendMoneyPost(string id, string amount, string type, string currency, string description)
            {
                try
                {
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(InitializeDeepSound.Cipher.BinaryD(M10.M22));

                    // The same two guards as the linking call apply, so a missing session or an
                    // empty Cipher.Q result never reaches the send-money endpoint.
                    if (String.IsNullOrEmpty(InitializeDeepSound.Cipher.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.Cipher.BinaryD(M12.M17));

                    // The amount is sent as the caller's string, unparsed, so any number
                    // formatting must already match what the server accepts.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>("access_token", Current.AccessToken),
                            new KeyValuePair<string, string>("client_id", InitializeDeepSound.Cipher.A(DE.Js)),
                            new KeyValuePair<string, string>("id", id),
                            new KeyValuePair<string, string>("amount", amount),
                            new KeyValuePair<string, string>("type", type),
                            new KeyValuePair<string, string>("currency", currency),
                            new KeyValuePair<string, string>("description", description),
                    });

                    var response = await Client.Retry(() => Client.HttpClient.PostAsync(InitializeDeepSound.EndPoints.SendMoney, formContent), 4);
                    string contentPost = await response.Content.ReadAsStringAsync();
                    // As above, a reply without the status key counts as failure, and a non-JSON
                    // body throws into the catch.
                    var dataObjects = JObject.Parse(contentPost)[Classes.User.Include.ApiStatus]?.ToString() ?? Classes.User.Include.ApiStatusType.Failure;

                    if (dataObjects == Classes.User.Include.ApiStatusType.Success)
                    {
                        var x = JsonConvert.DeserializeObject<MessageObject>(contentPost);
                        return (200, x);
                    }

                    var data = JsonConvert.DeserializeObject<ErrorObject>(contentPost);

                    await AutoLogout.LogFormRequest(formContent, contentPost, nameof(SendMoneyPost));
                    return (400, data);
                }
                catch (Exception e)
                {
                    // Any exception becomes (404, "Exception " + message), for example when the
                    // retried post or reading its content fails.
                    ApiLogger.Save(e, nameof(SendMoneyPost), "RequestsAsync.cs", 763);
                    return (404, "Exception " + e.Message);
                }
            }

        }
    }
}
