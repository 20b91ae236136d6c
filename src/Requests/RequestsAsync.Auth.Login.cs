/*
 * Sends login and two-factor requests to the server as URL-encoded forms and turns each JSON reply
 * into a (Code, Respond) pair. Each public method first checks the connection state and that
 * Core.DE.Js is non-empty, and throws if either check fails. It then builds its form fields,
 * including a hash field computed from Core.DE.Js, posts them through ApiClient.PostPollyAsync,
 * and branches on the reply's api_status. A reply of "200" gives code 200 with a typed object. Any
 * other reply gives code 400 with an ErrorObject and logs the form through LogContent, and any
 * exception gives code 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes;
using DeepSoundClient.Classes.Auth;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// Builds a copy of the form without the password, password_confirm, access_token and
            /// tf_psd fields, for failure logs. For example, Login's four fields leave only
            /// username, hash and device_id. Keys must match exactly, including case, to be
            /// removed.
            /// </summary>
            private static FormUrlEncodedContent LogContent(IEnumerable<KeyValuePair<string, string>> fields)
            {
                return new FormUrlEncodedContent(fields.Where(p => p.Key is not ("password" or "password_confirm" or "access_token" or "tf_psd")));
            }

            /// <summary>
            /// Respond is a LoginTwoFactorObject or LoginObject with code 200, an ErrorObject with
            /// code 400, or a string starting with "Error: " with code 404. Callers must check Code
            /// before casting Respond.
            /// </summary>
            public static async Task<(int Code, object Respond)> Login(string username, string password, string deviceId)
            {
                try
                {
                    // Both guards throw into the outer catch, so a failed check returns code 404
                    // with the exception message and no request is sent.
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [0]"));

                    if (string.IsNullOrEmpty(Core.DE.Js))
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [1]"));

                    var formFields = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(Core.DE.Js)),
                        new KeyValuePair<string, string>("device_id", deviceId)
                    };
                    var formContent = new FormUrlEncodedContent(formFields);

                    // The lambda lets PostPollyAsync decide when to call PostAsync. Every call it
                    // makes posts the same formContent instance.
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.EndPoints.Login, formContent));
                    // The body is read whatever the HTTP status is. Only api_status inside the
                    // JSON decides the outcome, and a body that is not JSON makes JObject.Parse
                    // throw, which returns 404.
                    string responseString = await response.Content.ReadAsStringAsync();

                    // The token is compared through ToString, so a numeric 200 and the string
                    // "200" both match. A missing api_status gives null and takes the error
                    // branch.
                    if (JObject.Parse(responseString)["api_status"]?.ToString() == "200")
                    {
                        try
                        {
                            // An authStatus of "3" selects LoginTwoFactorObject. Any other value,
                            // or no authStatus at all, selects LoginObject.
                            if (JObject.Parse(responseString)["authStatus"]?.ToString() == "3")
                            {
                                var dataObject = JsonConvert.DeserializeObject<LoginTwoFactorObject>(responseString);
                                return (200, dataObject);
                            }
                            else
                            {
                                var dataObject = JsonConvert.DeserializeObject<LoginObject>(responseString);
                                return (200, dataObject);
                            }
                        }
                        catch (Exception exception)
                        {
                            // If the inner parse throws, the exception is reported and the reply
                            // is deserialized again as LoginObject. If that also throws, the outer
                            // catch returns 404.
                            AutoLogout.HandleException(exception, nameof(Login));

                            var loginObject = JsonConvert.DeserializeObject<LoginObject>(responseString);
                            return (200, loginObject);
                        }
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        // The log gets the filtered LogContent copy, not formContent, so the
                        // password is not passed to it.
                        await AutoLogout.LogFormRequest(LogContent(formFields), responseString, nameof(Login));
                        return (400, dataObject);
                    }
                }
                catch (Exception e1)
                {
                    // The exception is handed to HandleException before its message is turned into
                    // the 404 reply string.
                    AutoLogout.HandleException(e1, nameof(Login));
                    return (404, "Error: " + e1.Message);
                }
            }

            /// <summary>
            /// Posts the access token already held in Current.AccessToken to the two-way
            /// authentication endpoint. A reply with api_status "200" is returned as a
            /// MessageObject.
            /// </summary>
            public static async Task<(int Code, object Respond)> SendConfirmationCodeTwoWayAuthentication()
            {
                try
                {
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [0]"));

                    if (string.IsNullOrEmpty(Core.DE.Js))
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [1]"));

                    var formFields = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(Core.DE.Js)),
                    };
                    var formContent = new FormUrlEncodedContent(formFields);

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.EndPoints.SendSmSeForTwoWayAuthentication, formContent));
                    string responseString = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(responseString)["api_status"]?.ToString() == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<MessageObject>(responseString);
                        return (200, dataObject);
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        // LogContent removes access_token here, so the logged form keeps only the
                        // hash field.
                        await AutoLogout.LogFormRequest(LogContent(formFields), responseString, nameof(SendConfirmationCodeTwoWayAuthentication));
                        return (400, dataObject);
                    }
                }
                catch (Exception e1)
                {
                    AutoLogout.HandleException(e1, nameof(SendConfirmationCodeTwoWayAuthentication));
                    return (404, "Error: " + e1.Message);
                }
            }

            /// <summary>
            /// Posts to the same Login endpoint as Login but adds password_confirm, tf_psd,
            /// registration_key and fixed terms fields. Unlike Login, a success reply is always
            /// deserialized as LoginObject, with no authStatus branch.
            /// </summary>
            public static async Task<(int Code, object Respond)> DoLogins(string username, string password, string passwordConfirm, string deviceId, string tfPsd, string registrationKey)
            {
                try
                {
                    if (!Methods.ConnectionState.IsConnected)
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [0]"));

                    if (string.IsNullOrEmpty(Core.DE.Js))
                        throw new Exception(InitializeDeepSound.d.BinaryD("Status: 504 Hash protection [1]"));

                    var formFields = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                        new KeyValuePair<string, string>("password_confirm", passwordConfirm),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(Core.DE.Js)),
                        new KeyValuePair<string, string>("device_id", deviceId),
                        new KeyValuePair<string, string>("tf_psd", tfPsd),
                        new KeyValuePair<string, string>("registration_key", registrationKey),
                        new KeyValuePair<string, string>("accept", "on"),
                        new KeyValuePair<string, string>("terms_checkall", "on"),
                        new KeyValuePair<string, string>("terms_register", "on"),
                        new KeyValuePair<string, string>("terms_terms", "on"),
                        new KeyValuePair<string, string>("terms_privacy-policy", "on"),
                        new KeyValuePair<string, string>("terms_contact-us", "on")
                    };
                    var formContent = new FormUrlEncodedContent(formFields);

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.EndPoints.Login, formContent));
                    string responseString = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(responseString)["api_status"]?.ToString() == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<LoginObject>(responseString);
                        return (200, dataObject);
                    }
                    else
                    {
                        var dataObject = JsonConvert.DeserializeObject<ErrorObject>(responseString);
                        // LogContent strips password, password_confirm and tf_psd. The logged form
                        // keeps username, hash, device_id, registration_key and the terms flags.
                        await AutoLogout.LogFormRequest(LogContent(formFields), responseString, nameof(Login));
                        return (400, dataObject);
                    }
                }
                catch (Exception e1)
                {
                    // The label passed to HandleException joins the class and method names as
                    // "RequestsAsync/Login".
                    AutoLogout.HandleException(e1, nameof(RequestsAsync) + "/" + nameof(Login));
                    return (404, "Error: " + e1.Message);
                }
            }
        }
    }
}
