/*
 * Two async calls post url-encoded forms to the payment API: one saves a user's Skrill, PayPal and
 * bank payout details, the other submits a withdrawal for a chosen method with extra fields from
 * the caller. Both first check the session state and a configuration value, then build a form that
 * starts with the access token and a server key. They post through ApiClient.PostPollyAsync and
 * read the body as text. Each returns a status paired with a payload: 200 with a MessageObject on
 * success, 400 with an ErrorObject after logging the request, or 404 with text built from the
 * exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Payments
    {
        #region Payment Methods
        
        /// <summary>
        /// The three payout values go into the form exactly as given.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> UpdateUserPaymentInfoAsync(string skrill, string paypal, string bank)
        {
            try
            {
                // These guards throw instead of returning, so a bad session or missing
                // configuration ends in the catch block as a 404 without any post being sent.
                if (!AutoLogout.SessionState.IsValid) throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("Authenticating...", 0xE64E)));
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js))) throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("No valid deep sound data is provided", 0xE538)));
                
                var formItems = new FormUrlEncodedContent(new KeyValuePair<string, string>[] {
                    new KeyValuePair<string, string>(bf.a("access_token", 0xF50D), Current.AccessToken),
                    new KeyValuePair<string, string>(bf.a("server_key", 0xEDCC), InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                    new KeyValuePair<string, string>(bf.a("skrill", 0xF0B0), skrill),
                    new KeyValuePair<string, string>(bf.a("paypal", 0xF0D0), paypal),
                    new KeyValuePair<string, string>(bf.a("bank", 0xF871), bank),
                });
                // Passing a factory lambda rather than an already started task lets the helper
                // invoke PostAsync more than once.
                var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.UpdateUserPaymentInfo, formItems), 4);
                var result = await respond.Content.ReadAsStringAsync();
                // A body without a message field falls back to the default value, so the
                // comparison fails and the error path runs. A body that is not JSON makes Parse
                // throw, which ends as a 404.
                var apiMessage = JObject.Parse(result)?[bf.a("message", 0xE781)]?.ToString() ?? bf.a("error", 0xE947);
                if (apiMessage == bf.a("success", 0xE5C7))
                {
                    var data = JsonConvert.DeserializeObject<MessageObject>(result);
                    return (200, data);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                // The form content and raw response are logged only on this failure path.
                await AutoLogout.LogFormRequest(formItems, result, bf.a(nameof(Payments) + "/" + nameof(UpdateUserPaymentInfoAsync), 0xF137));
                return (400, error);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, bf.a(nameof(Payments) + "/" + nameof(UpdateUserPaymentInfoAsync), 0xF137), bf.a("RequestsAsync", 0xF119), 0x3B8);
                return (404, bf.a("Error: ", 0xE421) + e.Message);
            }
        }
        
        /// <summary>
        /// Success here is judged by the Status field of the parsed body, not by its message text
        /// as in the payout update.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> WithdrawalRequestAsync(Dictionary<string, string> addWaysObject, string method)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid) throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("Authenticating...", 0xE950)));
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DeepSoundClient.Core.DE.Js))) throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("No valid deep sound data is provided", 0xF7C9)));

                var formItems = new List<KeyValuePair<string, string>>
                {
                    new(bf.a("access_token", 0xF76D), Current.AccessToken),
                    new(bf.a("server_key", 0xEBB2), InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                    new(bf.a("method", 0xE69C), method),
                };
                // Caller entries follow the fixed fields. A key that repeats access_token or
                // method is sent twice rather than replacing it, and a null dictionary throws
                // inside Select, which ends as a 404.
                formItems.AddRange(addWaysObject.Select(c => new KeyValuePair<string, string>(c.Key, c.Value)));
                var formItemsUrl = new FormUrlEncodedContent(formItems);
                
                var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.WithdrawalRequest, formItemsUrl), 4);
                var result = await respond.Content.ReadAsStringAsync();

                var data = JsonConvert.DeserializeObject<MessageObject>(result);
                // A body that deserializes to null fails this check and takes the 400 path.
                if (data?.Status == 200)
                {
                    // The session is checked again after the server accepted the withdrawal. If it
                    // became invalid during the call, a successful request is still reported as a
                    // 404.
                    if (!AutoLogout.SessionState.IsValid) throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("Authenticating...", 0xE950)));
                    return (200, data);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(result);
                await AutoLogout.LogFormRequest(formItemsUrl, result, bf.a(nameof(Payments) + "/" + nameof(WithdrawalRequestAsync), 0xEFDC));
                return (400, error);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, bf.a(nameof(Payments) + "/" + nameof(WithdrawalRequestAsync), 0xEFDC), bf.a("RequestsAsync", 0xF649), 0x263);
                return (404, bf.a("Error: ", 0xEA87) + e.Message);
            }
        }
        
        #endregion
    }
}
