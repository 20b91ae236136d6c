/*
 * Sends three payment requests to the server, and each follows the same steps. A method first
 * checks connectivity and a non-empty value from Functions.GetDeepSoundAuth. It then builds a
 * URL-encoded form that starts with the current access token, posts it through
 * Functions.RetryAsync and reads api_status from the JSON reply. The result is 200 with a
 * MessageObject, 400 with an ErrorObject after the form and reply go to AutoLogout.LogFormRequest,
 * or 404 with an error text when any exception is thrown. Callers must check Code before casting
 * Response, because its runtime type depends on the code.
 */
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Payments
    {
        /// <summary>
        /// Posts the price, payment hash, currency, postal address and full name to
        /// Endpoints.PostBuyMembershipPlan, sending the arguments exactly as given without local
        /// validation.
        /// </summary>
        public static async Task<(int Code, object Response)> BuyPro(string price,
                                    string paymentHash,
                                    string currency,
                                    string postalAddress,
                                    string fullName)
        {
            try
            {
                // Failed preconditions throw instead of returning, so the shared catch turns them
                // into the 404 result carrying the localized message.
                if (!InitializeDeepSound.ConnectivitySystem.IsConnected)
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNoConnection));

                // A null or empty value stops the call here, before any form is built or network
                // request is made.
                if (string.IsNullOrEmpty(Functions.GetDeepSoundAuth(Core.DE.Js)))
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNullAuthKey));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("lang_key", Functions.GetDeepSoundAuth(Core.DE.Js)),
                    new KeyValuePair<string, string>("price", price),
                    new KeyValuePair<string, string>("payment_hash", paymentHash),
                    new KeyValuePair<string, string>("currency", currency),
                    new KeyValuePair<string, string>("postal_address", postalAddress),
                    new KeyValuePair<string, string>("full_name", fullName),
                });

                // RetryAsync gets a lambda, so each attempt calls PostAsync again, and every
                // attempt captures and reuses the same formContent instance.
                var auth = await Functions.RetryAsync(() => ApiClient.Client.PostAsync(Endpoints.PostBuyMembershipPlan, formContent));
                var response = await auth.Content.ReadAsStringAsync();

                // A missing api_status key falls back to "400", so only the exact text "200"
                // counts as success. A reply of {"api_status":200} yields "200", while a non-JSON
                // body makes JObject.Parse throw and ends in the catch as 404.
                switch (JObject.Parse(response)["api_status"]?.ToString() ?? "400")
                {
                    case "200":
                        var respond = JsonConvert.DeserializeObject<MessageObject>(response);
                        return (200, respond);
                    default:
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // This is awaited inside the try, so an exception thrown while logging
                        // produces the 404 result rather than the 400 one.
                        await AutoLogout.LogFormRequest(formContent, response);

                        return (400, error);
                }
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                // The localized prefix and e.Message are joined with no separator between them.
                return (404, $"{InitializeDeepSound.GetStringResource(MessageKeys.TextErrorOccurred)}{e.Message}");
            }
        }
        /// <summary>
        /// Sends only the price and payment hash to Endpoints.PostBuyProHash, together with the
        /// token and the GetDeepSoundAuth value.
        /// </summary>
        public static async Task<(int Code, object Response)> AddFundsHash(string price,
                                         string paymentHash)
        {
            try
            {
                if (!InitializeDeepSound.ConnectivitySystem.IsConnected)
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNoConnection));

                if (string.IsNullOrEmpty(Functions.GetDeepSoundAuth(Core.DE.Js)))
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNullAuthKey));

                var formContent = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("lang_key", Functions.GetDeepSoundAuth(Core.DE.Js)),
                        new KeyValuePair<string, string>("price", price),
                        new KeyValuePair<string, string>("hash_id", paymentHash),
                        new KeyValuePair<string, string>("payment_platform", paymentHash),
                    });

                var auth = await Functions.RetryAsync(() => ApiClient.Client.PostAsync(Endpoints.PostBuyProHash, formContent));
                var response = await auth.Content.ReadAsStringAsync();

                // The status parsing and fallback work the same way as in BuyPro: any value other
                // than "200", including a missing key, takes the error branch.
                switch (JObject.Parse(response)["api_status"]?.ToString() ?? "400")
                {
                    case "200":
                        var respond = JsonConvert.DeserializeObject<MessageObject>(response);
                        return (200, respond);
                    default:
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await AutoLogout.LogFormRequest(formContent, response);

                        return (400, error);
                }
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                return (404, $"{InitializeDeepSound.GetStringResource(MessageKeys.TextErrorOccurred)}{e.Message}");
            }
        }
        /// <summary>
        /// Sends getTotalPrices unchanged as the "price" field to Endpoints.PostGoStripe, with no
        /// currency or other payment fields.
        /// </summary>
        public static async Task<(int Code, object Response)> GoStripe(string getTotalPrices)
        {
            try
            {
                if (!InitializeDeepSound.ConnectivitySystem.IsConnected)
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNoConnection));

                if (string.IsNullOrEmpty(Functions.GetDeepSoundAuth(Core.DE.Js)))
                    throw new Exception(InitializeDeepSound.GetStringResource(MessageKeys.TextNullAuthKey));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("lang_key", Functions.GetDeepSoundAuth(Core.DE.Js)),
                    new KeyValuePair<string, string>("price", getTotalPrices),
             });

                var auth = await Functions.RetryAsync(() => ApiClient.Client.PostAsync(Endpoints.PostGoStripe, formContent));
                var response = await auth.Content.ReadAsStringAsync();

                // A successful reply is deserialized as a MessageObject, so any fields in it that
                // MessageObject doesn't map are dropped before the caller sees them.
                switch (JObject.Parse(response)["api_status"]?.ToString() ?? "400")
                {
                    case "200":
                        var respond = JsonConvert.DeserializeObject<MessageObject>(response);
                        return (200, respond);
                    default:
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await AutoLogout.LogFormRequest(formContent, response);

                        return (400, error);
                }
            }
            catch (Exception e)
            {
                // Exceptions here include connectivity and auth failures, HTTP errors that escape
                // RetryAsync, and malformed JSON.
                Methods.DisplayReportResultTrack(e);
                return (404, $"{InitializeDeepSound.GetStringResource(MessageKeys.TextErrorOccurred)}{e.Message}");
            }
        }
    }
}
