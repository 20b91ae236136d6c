/*
 * Sends payment-related form posts to the server and turns each reply into a (Code, Response) pair
 * that callers branch on. Every method follows the same path: check connectivity and a non-empty
 * access token, build a URL-encoded form carrying Current.AccessToken, post it through
 * RequestsAsync.Global.HttpClientPost, then read the reply body text. A reply judged successful
 * yields 200 with a MessageObject, and any other reply is logged through AutoLogout.LogFormRequest
 * and yields 400 with an ErrorObject. Any exception, including those thrown by the guard checks
 * themselves, is reported and yields 404 with the exception message as a string.
 * Current.AccessToken is shared state that must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Payments
    {
        /// <summary>
        /// $.post("requests/send_wowonder_checkout_umoney.php", {cardnumber: cardnumber, cardmonth: cardmonth, cardyear: cardyear, cardcvc: cardcvc, price: price, "currency": "BDT"}, function (data) {
        /// </summary>
        public static async Task<(int Code, object Response)> TopWalletPayUmoneyAsync(string cardNumber, string cardMonth, string cardYear, string cardCvc, string price)
        {
            // The guard exceptions thrown just below never leave the method; they land in the
            // catch at the end, so a caller with no network or no token gets (404, message) rather
            // than an exception.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.PayUmoney;

                // The card fields, price and a fixed "BDT" currency go into the form as given,
                // with no checks on this side; the "_method" field with value "post" is sent only
                // by this method.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("_method", "post"),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("cardnumber", cardNumber),
                    new KeyValuePair<string, string>("cardmonth", cardMonth),
                    new KeyValuePair<string, string>("cardyear", cardYear),
                    new KeyValuePair<string, string>("cardcvc", cardCvc),
                    new KeyValuePair<string, string>("price", price),
                    new KeyValuePair<string, string>("currency", "BDT")
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // JObject.Parse throws on a body that is not a JSON object, which sends control to
                // the catch and yields 404 instead of 400.
                var jsonObject = JObject.Parse(streamAsString);
                // api_status is compared as text, so both a number 200 and a string "200" pass. A
                // missing key becomes "Error" and fails the test, and {"api_status":400} gives
                // "400" and takes the error branch.
                var type = jsonObject["api_status"]?.ToString() ?? "Error";
                if (type == "200")
                {
                    // On success the body is parsed twice: once as a JObject for the status test,
                    // and again here into the MessageObject handed to the caller.
                    var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                    return (200, data);
                }

                // The same body is read as an ErrorObject, and the sent form plus the reply text
                // are passed to AutoLogout.LogFormRequest under this method's route label before
                // 400 is returned.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/TopWalletPayUmoneyAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                // The route label matches the one given to LogFormRequest, so both kinds of report
                // for this call carry one tag.
                Methods.DisplayReportResultTrack(exception, "/Payments/TopWalletPayUmoneyAsync");
                // Response is a plain string here, not an ErrorObject, so callers must check Code
                // before casting Response; a trailing space is appended to the message.
                return (404, exception.Message + " ");
            }
        }

        /// <summary>
        /// this PurchaseTrack
        /// </summary>
        public static async Task<(int Code, object Response)> PurchaseTrackAsync(string trackId, string userId, string via)
        {
            // Same guard-then-post flow as the first method, but success is judged by
            // deserializing straight into MessageObject and reading its Status.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.SetPay;

                // No "_method" field is sent here; the track id, the user id and the via value are
                // forwarded unchanged under their own keys.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("track_id", trackId),
                    new KeyValuePair<string, string>("user_id", userId),
                    new KeyValuePair<string, string>("via", via)
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // If deserialization yields null, data?.Status is null, the comparison with 200 is
                // false, and the error branch runs instead of throwing.
                var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                if (data?.Status == 200)
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(ErrorMessage.NoInternetConnection);

                    return (200, data);
                }

                // A reply whose Status is not 200 is read again as an ErrorObject; a body that is
                // not valid JSON makes the deserializer throw and ends in the catch with 404.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/PurchaseTrackAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/PurchaseTrackAsync");
                // As in the other methods, the 404 result carries only the message text, so the
                // exception type and stack are available only through the report call above.
                return (404, exception.Message + " ");
            }
        }
        
        
        /// <summary>
        /// this PurchaseAlbum
        /// </summary>
        public static async Task<(int Code, object Response)> PurchaseAlbumAsync(string albumId, string userId, string via)
        {
            // Follows the same steps as PurchaseTrackAsync; only the endpoint and the key used for
            // the item id differ.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.SetPayAlbum;

                // The album id goes under the plain key "id", whereas the track purchase uses
                // "track_id".
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("id", albumId),
                    new KeyValuePair<string, string>("user_id", userId),
                    new KeyValuePair<string, string>("via", via)
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // Same null-tolerant Status test as the track purchase, so an empty or unexpected
                // reply falls through to the error branch.
                var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                if (data?.Status == 200)
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(ErrorMessage.NoInternetConnection);

                    return (200, data);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                // The logged route label names this method, which keeps album failures apart from
                // track failures in the log.
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/PurchaseAlbumAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/PurchaseAlbumAsync");
                return (404, exception.Message + " ");
            }
        }


        /// <summary>
        /// this IyziPay
        /// </summary>
        public static async Task<(int Code, object Response)> IyziPayAsync(string type, string token, string price)
        {
            // Same guard-then-post flow; the type and token strings from the caller are forwarded
            // unchanged.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.IyziPay;

                // Currency is fixed to "USD" here, while the first method fixes it to "BDT", so
                // the price string is read in different units by the two calls.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("type", type),
                    new KeyValuePair<string, string>("token", token),
                    new KeyValuePair<string, string>("price", price),
                    new KeyValuePair<string, string>("currency", "USD")
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // Only Status is looked at on success; the whole MessageObject is still returned
                // so callers can read its other fields.
                var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                
                if (data?.Status == 200)
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(ErrorMessage.NoInternetConnection);

                    return (200, data);
                }

                // Non-200 replies are logged with the full form, which includes the token field
                // sent above.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/IyziPayAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/IyziPayAsync");
                return (404, exception.Message + " ");
            }
        }
        
        
        
        /// <summary>
        /// Get Aamarpay
        /// </summary>
        public static async Task<(int Code, object Response)> GetAamarpayAsync(string amount, string name, string email, string phone)
        {
            // Same guard-then-post flow as the purchase methods, with the customer's contact
            // details as input.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.AamarpayRequest;

                // Name, email and phone travel under "c_"-prefixed keys; the amount is a string,
                // so no numeric check happens on this side.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("amount", amount),
                    new KeyValuePair<string, string>("c_name", name),
                    new KeyValuePair<string, string>("c_email", email),
                    new KeyValuePair<string, string>("c_phone", phone)
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                // A Status of 200 returns the parsed MessageObject directly to the caller.
                if (data?.Status == 200)
                {
                    return (200, data);
                }

                // Any other Status, or a null parse result, is logged under this method's route
                // label and returned as 400.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/GetAamarpayAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/GetAamarpayAsync");
                return (404, exception.Message + " ");
            }
        }


        /// <summary>
        /// Success Aamar Pay
        /// </summary>
        public static async Task<(int Code, object Response)> SuccessAamarPayAsync(string amount, string merTxnid, string payStatus)
        {
            // Same guard-then-post flow; the amount, transaction id and pay status are forwarded
            // as given.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                // Posts to the same endpoint as GetAamarpayAsync and CancelAamarpayAsync; the
                // three calls differ only in the form keys they send.
                var endpoint = ApiEndpoints.AamarpayRequest; 

                // The transaction id goes under the key "merTxnId", and the key spelling, not the
                // parameter name, is what the server receives.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("amount", amount),
                    new KeyValuePair<string, string>("merTxnId", merTxnid),
                    new KeyValuePair<string, string>("pay_status", payStatus),
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // Success is again judged by MessageObject.Status, unlike CancelAamarpayAsync,
                // which tests the api_status text.
                var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                if (data?.Status == 200)
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(ErrorMessage.NoInternetConnection);
                    return (200, data);
                }

                // The error branch logs under "/Payments/SuccessAamarPayAsync", so failures here
                // are told apart from those of the other two calls sharing the endpoint.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/SuccessAamarPayAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/SuccessAamarPayAsync");
                return (404, exception.Message + " ");
            }
        }



        /// <summary>
        /// Cancel Aamar Pay
        /// </summary>
        public static async Task<(int Code, object Response)> CancelAamarpayAsync()
        {
            // Takes no arguments; everything it sends comes from shared state, so results depend
            // on Current.AccessToken and the server key set elsewhere.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(ErrorMessage.NoInternetConnection);

                if (string.IsNullOrEmpty(Current.AccessToken))
                    throw new Exception(ErrorMessage.AccessTokenIsEmpty);

                var endpoint = ApiEndpoints.AamarpayRequest;

                // Only this method sends InitializeDeepSound.ServerKey, in the server_key field
                // next to the access token.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                });

                var (respond, stream, streamAsString) = await RequestsAsync.Global.HttpClientPost(endpoint, formContent);
                // Uses the api_status text test like the first method, so a body that is not a
                // JSON object throws here and ends as 404.
                var jsonObject = JObject.Parse(streamAsString);
                var type = jsonObject["api_status"]?.ToString() ?? "Error";
                if (type == "200")
                {
                    var data = JsonConvert.DeserializeObject<MessageObject>(streamAsString);
                    return (200, data);
                }

                // Non-200 replies are read as an ErrorObject and logged before 400 is returned.
                var error = JsonConvert.DeserializeObject<ErrorObject>(streamAsString);
                await AutoLogout.LogFormRequest(formContent, streamAsString, "/Payments/CancelAamarpayAsync");
                return (400, error);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception, "/Payments/CancelAamarpayAsync");
                // Here the space is placed before the message, the reverse of the other methods,
                // so exact text comparisons on the message differ by where the space sits.
                return (404, " " + exception.Message);
            }
        }
    }
}
