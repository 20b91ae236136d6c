/*
 * Three async methods post form-encoded requests to payment transaction endpoints and turn each
 * reply into a status code plus response object. Each first checks AutoLogout.SessionState and a
 * value read through d.Q(DE.Js). It then builds fields from Current.AccessToken, d.A(DE.Js), the
 * request argument and method-specific extras, and sends them through ApiClient.PostPollyAsync
 * with an argument of 4. A reply judged successful yields 200 with a MessageObject. Otherwise the
 * reply is read as an ErrorObject, logged with the form through AutoLogout.LogFormRequest, and 400
 * is returned. Exceptions raised inside the try go to AutoLogout.HandleException and become 404
 * with a prefixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Common;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using static DeepSoundClient.InitializeDeepSound;
using DeepSoundClient.Core;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Payments
    {
        /// <summary>
        /// Posts the fixed fields plus every caller-supplied pair to ApiUrls.DeleteTransaction;
        /// success is judged by the numeric Status of the reply.
        /// </summary>
        public static async Task<(int Code, object Response)> OcDeleteTxApghj(string request, Dictionary<string, string> data)
        {
            try
            {
                // Checked before any request is built, so an invalid session sends nothing; the
                // throw is caught below and surfaces as a 404 result rather than escaping to the
                // caller.
                if (!AutoLogout.SessionState.IsValid)
                {
                    throw new Exception(d.BinaryD(bf.a("UGFzc3dvcmRPcmRlckFzY1NldFNhbWVFbWFpbA==", 60039)));
                }

                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                {
                    throw new Exception(d.BinaryD(bf.a("UGFzc3dvcmRTY29OcmRlckFzY1NldE5vdFNhbWVBYWE=", 61560)));
                }

                List<KeyValuePair<string, string>> DeleteTransactionData = new()
                {
                    new(bf.a("QXBwSWQ=", 63682), d.A(DE.Js)),
                    new(bf.a("QWVbDKKfS3Fyf1Av", 61255), Current.AccessToken),
                    new(bf.a("UmVxdWVzdA==", 61202), request)
                };
                // Caller pairs are appended after the fixed fields without any key check, so a key
                // repeating a fixed one is sent as a second form field, not a replacement.
                DeleteTransactionData.AddRange(data.Select(item => new KeyValuePair<string, string>(item.Key, item.Value)));

                FormUrlEncodedContent formContent = new(DeleteTransactionData);
                // The send is passed as a lambda so PostPollyAsync can start the call itself,
                // possibly more than once.
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.DeleteTransaction, formContent), 4);
                var responseString = await response.Content.ReadAsStringAsync();
                var ResponseData = JsonConvert.DeserializeObject<MessageObject>(responseString);
                // Body text "null" or any Status other than 200 falls through to the error path
                // below.
                if (ResponseData?.Status == 200)
                {
                    // Rechecked after the awaits, so a session that became invalid during the
                    // request turns an otherwise successful reply into the 404 result.
                    if (!AutoLogout.SessionState.IsValid)
                    {
                        throw new Exception(d.BinaryD(bf.a("UGFzc3dvcmRPcmRlckFzY1NldFNhbWVFbWFpbA==", 60039)));
                    }

                    return (200, ResponseData);
                }

                // A body that is not valid JSON makes deserialization throw, which also ends in
                // the catch block.
                var ErrorMessage = JsonConvert.DeserializeObject<ErrorObject>(responseString)!;
                await AutoLogout.LogFormRequest(formContent, responseString);
                return (400, ErrorMessage);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception);
                // The 404 here only marks a local failure; it does not reflect an HTTP status from
                // the server.
                return (404, bf.a("UGFzc3dvcmRPcmRlckFzY1NldE5vdE1hdGNo", 63467) + exception.Message);
            }
        }

        /// <summary>
        /// Sends a fixed set of five fields to ApiUrls.DeleteTransactionAction; unlike the method
        /// above, success is decided by comparing the Status field as a string.
        /// </summary>
        public static async Task<(int Code, object Response)> OcDeleteTxdswd(string request, string method, string action)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                {
                    throw new Exception(d.BinaryD(bf.a("UGFzc3dvcmRPcmRlckFzY1NldFNhbWVFbWFpbA==", 61334)));
                }

                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                {
                    throw new Exception(d.BinaryD(bf.a("UGFzc3dvcmRQeU9yZGVyQXNjU2V0U2FtZUFlZVM=", 58041)));
                }

                FormUrlEncodedContent formContent = new(new[]
                {
                    new KeyValuePair<string, string>(bf.a("QWVbDKKfS3Fyf1Av", 58488), Current.AccessToken),
                    new KeyValuePair<string, string>(bf.a("QXBwSWQ=", 62959), d.A(DE.Js)),
                    new KeyValuePair<string, string>(bf.a("UmVxdWVzdA==", 62246), request),
                    new KeyValuePair<string, string>(bf.a("TWV0aG9k", 59975), method),
                    new KeyValuePair<string, string>(bf.a("QWN0aW9u", 60513), action)
                });
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.DeleteTransactionAction, formContent), 4);
                var responseString = await response.Content.ReadAsStringAsync();
                // JObject.Parse throws on a body that is not a JSON object, which lands in the
                // catch. A missing Status field is replaced by a fallback string before the
                // comparison.
                if ((JObject.Parse(responseString)[bf.a("U3RhdHVz", 58424)]?.ToString() ?? bf.a("RXJyb3I=", 59016)) == bf.a("U3VjY2Vzcw==", 59143))
                {
                    // No session recheck is made after the request here, unlike the
                    // dictionary-based overload.
                    var ResponseData = JsonConvert.DeserializeObject<MessageObject>(responseString);
                    return (200, ResponseData);
                }

                var ErrorMessage = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                await AutoLogout.LogFormRequest(formContent, responseString);
                return (400, ErrorMessage);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception);
                return (404, bf.a("UGFzc3dvcmRQeU9yZGVyQXNjU2V0TWF0Y2hDaGFuZ2Vz", 61164) + exception.Message);
            }
        }

        /// <summary>
        /// Same request and reply handling as the method above, with a single extra value field,
        /// posting to ApiUrls.RequestTransaction.
        /// </summary>
        public static async Task<(int Code, object Response)> OcRequestTx(string request, string value)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid)
                {
                    throw new Exception(d.BinaryD(bf.a("", 61874)));
                }

                if (string.IsNullOrEmpty(d.Q(DE.Js)))
                {
                    throw new Exception(d.BinaryD(bf.a("", 63693)));
                }

                FormUrlEncodedContent formContent = new(new[]
                {
                    new KeyValuePair<string, string>(bf.a("", 60534), Current.AccessToken),
                    new KeyValuePair<string, string>(bf.a("", 62542), d.A(DE.Js)),
                    new KeyValuePair<string, string>(bf.a("", 63593), request),
                    new KeyValuePair<string, string>(bf.a("", 62188), value)
                });
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.RequestTransaction, formContent), 4);
                var responseString = await response.Content.ReadAsStringAsync();
                // Success requires the Status field text to equal the expected string exactly; any
                // other text goes to the error path.
                if ((JObject.Parse(responseString)[bf.a("", 59144)]?.ToString() ?? bf.a("", 60496)) == bf.a("", 58538))
                {
                    var ResponseData = JsonConvert.DeserializeObject<MessageObject>(responseString);
                    return (200, ResponseData);
                }

                var ErrorMessage = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                await AutoLogout.LogFormRequest(formContent, responseString);
                return (400, ErrorMessage);
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception);
                // As in the other methods, the exception message is appended to a fixed prefix so
                // callers receive a string rather than an error object.
                return (404, bf.a("", 63265) + exception.Message);
            }
        }
    }
}
