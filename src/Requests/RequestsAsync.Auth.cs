/*
 * Wraps the account authentication endpoints (social login, password recovery and reset,
 * registration, logout, two-factor and unusual-login confirmation) as async calls. Each method
 * checks the connection state and the stored access token, builds a form-encoded body that
 * includes InitializeDeepSound.ServerKey, posts it through ApiClient.PostPollyAsync and reads the
 * reply as text. The reply's api_status decides the result: success gives code 200 with a typed
 * object, anything else gives code 400 with an ErrorObject after the request is logged. Any
 * exception is passed to AutoLogout.HandleException and turned into code 404 with a message
 * string, so callers must branch on Code before casting the dynamic Message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Auth
    {
        /// <summary>
        /// Posts a social provider's access token with the device id to the social login endpoint;
        /// on success the Message is a LoginObject, otherwise an ErrorObject or an error string.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> SocialLoginAsync(string accessToken, string provider, string deviceId)
        {
            try
            {
                // Both guards throw rather than return, so an offline device or an empty
                // Current.AccessToken ends in the catch block and yields code 404, not 400.
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                // The check is on the stored Current.AccessToken, not on the accessToken argument
                // sent in the body.
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // Field names here are the form keys the server reads; renaming one changes the
                // request, not just this code.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    new KeyValuePair<string, string>("access_token", accessToken),
                    new KeyValuePair<string, string>("provider", provider),
                    new KeyValuePair<string, string>("device_id", deviceId)
                });

                // The request is passed as a lambda so PostPollyAsync can start the PostAsync call
                // itself each time it runs it; 4 is handed through to that helper.
                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.LoginSocial, sendPayload), 4);
                // The body is read whatever the HTTP status, because success is judged from
                // api_status in the JSON, not from the response code.
                var contents = await response.Content.ReadAsStringAsync();

                // A missing api_status falls back to "400" and so takes the error path; a numeric
                // 200 in the JSON becomes "200" through ToString and matches. A body that is not
                // JSON makes JObject.Parse throw, which lands in the catch and gives 404.
                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    // The same text is parsed a second time into the typed object returned to the
                    // caller.
                    var data = JsonConvert.DeserializeObject<Classes.Auth.LoginObject>(contents);
                    return (200, data);
                }

                // Failure replies are assumed to fit ErrorObject; a deserialization error here
                // would also be caught and reported as 404.
                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                // The sent form and the raw reply are logged under the tag "login_social" before
                // the 400 result is returned.
                await AutoLogout.LogFormRequest(sendPayload, contents, "login_social");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                // The tag passed here matches the one used for LogFormRequest, so both failure
                // kinds for one endpoint share a label.
                AutoLogout.HandleException(e, "login_social");
                // The message is prefixed so the caller gets a plain string instead of an
                // ErrorObject for the 404 case.
                return (404, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// Asks the server to start password recovery for a username or email; success returns a
        /// MessageObject rather than login data.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> ForgotPasswordAsync(string email)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // The single email argument is sent under the key username_email.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("username_email", email),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                });

                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.ForgotPass, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    var data = JsonConvert.DeserializeObject<MessageObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await AutoLogout.LogFormRequest(sendPayload, contents, "recovery_password");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "recovery_password");
                return (404, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// Sends the new password, the confirmation value and the emailed code; success yields a
        /// MessageObject.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> ResetPasswordAsync(string password, string currentPassword, string emailCode)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // currentPassword goes out as current_password alongside email_code, which the
                // server checks before the reset.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("password", password),
                    new KeyValuePair<string, string>("current_password", currentPassword),
                    new KeyValuePair<string, string>("email_code", emailCode),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                });

                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.ResetPass, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    var data = JsonConvert.DeserializeObject<MessageObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await AutoLogout.LogFormRequest(sendPayload, contents, "reset_password");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "reset_password");
                return (404, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// Creates an account and returns a LoginObject on success, so a caller can treat a new
        /// registration like a login.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> RegisterAsync(string name, string email, string username, string password, string currentPassword, string deviceId)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // required_date, language and terms are not taken from the arguments; their values
                // come from StringCipher.Decrypt at call time, while confirm_password carries the
                // currentPassword argument.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("required_date", StringCipher.Decrypt("", 63318)),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    new KeyValuePair<string, string>("name", name),
                    new KeyValuePair<string, string>("email", email),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("language", StringCipher.Decrypt("", 60130)),
                    new KeyValuePair<string, string>("password", password),
                    new KeyValuePair<string, string>("confirm_password", currentPassword),
                    new KeyValuePair<string, string>("terms", StringCipher.Decrypt("", 62104)),
                    new KeyValuePair<string, string>("device_id", deviceId)
                });

                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.Register, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                // Unlike the other methods, both the fallback for a missing api_status and the
                // value it must equal come from StringCipher.Decrypt, so the success test depends
                // on what those calls return.
                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? StringCipher.Decrypt("", 57150)) == StringCipher.Decrypt("", 57824))
                {
                    var data = JsonConvert.DeserializeObject<Classes.Auth.LoginObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await AutoLogout.LogFormRequest(sendPayload, contents, "register");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "register");
                // The prefix for the 404 message also comes from StringCipher.Decrypt instead of a
                // literal.
                return (404, StringCipher.Decrypt("", 53336) + e.Message);
            }
        }

        /// <summary>
        /// Logs the current session out on the server; the only field sent is the server key.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> LogoutAsync()
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // No user or token field is added here, so any session identity must come from how
                // HttpHelper.Client sends requests.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                });

                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.Logout, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    var data = JsonConvert.DeserializeObject<MessageObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await AutoLogout.LogFormRequest(sendPayload, contents, "logout");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "logout");
                return (404, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// Confirms a two-factor code for the given user id; success returns a LoginObject,
        /// completing a login that needed a second step.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> TwoFactorAsync(string userId, string confirmCode)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                // confirmCode is sent under auth_code, the same key used by the unusual-login
                // confirmation below.
                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("user_id", userId),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    new KeyValuePair<string, string>("auth_code", confirmCode),
                });

                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.TwoFactorConfirm, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    var data = JsonConvert.DeserializeObject<Classes.Auth.LoginObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                await AutoLogout.LogFormRequest(sendPayload, contents, "two_factor");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "two_factor");
                return (404, "Error: " + e.Message);
            }
        }

        /// <summary>
        /// Sends the same three fields as TwoFactorAsync but to the unusual-login endpoint, and
        /// also returns a LoginObject on success.
        /// </summary>
        public static async Task<(int Code, dynamic Message)> ConfirmUserUnusalLoginAsync(string userId, string confirmCode)
        {
            try
            {
                if (!Methods.ConnectionState.IsConnected) throw new Exception(DeepSound.BinaryD("Error_Initializer"));
                if (string.IsNullOrEmpty(Current.AccessToken)) throw new Exception(DeepSound.BinaryD("Error_AccountNotFound"));

                var sendPayload = new FormUrlEncodedContent(new[] {
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey),
                    new KeyValuePair<string, string>("user_id", userId),
                    new KeyValuePair<string, string>("auth_code", confirmCode),
                });

                // Only the endpoint and the log tag differ from TwoFactorAsync; keep those two in
                // step if either method is changed.
                var response = await ApiClient.PostPollyAsync(() => HttpHelper.Client.PostAsync(AuthEndpoints.Unusal, sendPayload), 4);
                var contents = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(contents)["api_status"]?.ToString() ?? "400") == "200")
                {
                    var data = JsonConvert.DeserializeObject<Classes.Auth.LoginObject>(contents);
                    return (200, data);
                }

                var errorMsg = JsonConvert.DeserializeObject<ErrorObject>(contents);
                // Failed confirmations are logged under "user_unusal_login", spelled as in the
                // method name, so searches of the logs must use that spelling.
                await AutoLogout.LogFormRequest(sendPayload, contents, "user_unusal_login");

                return (400, errorMsg);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e, "user_unusal_login");
                return (404, "Error: " + e.Message);
            }
        }
    }
}
