/*
 * Holds three async calls that post form-encoded requests for the signed-in user and return a
 * (Code, Data) tuple instead of throwing. Each call first checks the session state and a value
 * read through InitializeDeepSound.d, then builds a form that starts with Current.AccessToken and
 * InitializeDeepSound.d.A(DE.Js). It then posts through ApiClient.PostPollyAsync and turns the
 * response into a result. Any exception, including the failed checks, is caught, passed to
 * AutoLogout.HandleException and returned with code 404 and the exception message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Core;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Posts a genre id and an activity value, then reads the response body here instead of
            /// through StatusCodesHelper, returning 200 with a GenresObject or 400 with an
            /// ErrorObject.
            /// </summary>
            public static async Task<(int Code, object Data)> SelectedGenresFollowing(string genreId, string activity)
            {
                try
                {
                    #region CHECK ERRORS

                    // Both checks throw rather than return, so no request is sent and the catch
                    // block produces the 404 result.
                    if (!AutoLogout.SessionState.IsValid) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 60003))); }
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 63282))); }

                    #endregion CHECK ERRORS

                    // HttpMethod post(Default)
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 59983), Current.AccessToken),   // access_token   
                        new KeyValuePair<string, string>(bf.a("", 58491), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("genre_id", genreId),
                        new KeyValuePair<string, string>("activity", activity)
                    });

                    // A lambda is passed rather than a started task, so PostPollyAsync decides
                    // when PostAsync runs; 4 is its second argument.
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.SelectedGenresFollowing, formContent), 4);

                    var result = await response.Content.ReadAsStringAsync();
                    // A missing status field gives the fallback string instead of a null, so only
                    // a field value equal to the expected string leads to 200. A body that is not
                    // valid JSON makes JObject.Parse throw and ends in the catch as 404.
                    if ((JObject.Parse(result)[bf.a("", 62297)]?.ToString() ?? bf.a("", 58015)) == bf.a("", 60752))
                    {
                        // Success
                        var genres = JsonConvert.DeserializeObject<GenresObject>(result);
                        return (200, genres);
                    }

                    // Response Error Object
                    var errors = JsonConvert.DeserializeObject<ErrorObject>(result);
                    // The sent form and the raw response body are logged before the 400 result, so
                    // failed calls can be traced.
                    await AutoLogout.LogFormRequest(formContent, result, bf.a("", 62048));

                    return (400, errors);
                }
                catch (Exception e)
                {
                    // The 404 code covers every kind of failure here: failed checks, network
                    // errors and parse errors alike.
                    AutoLogout.HandleException(e, bf.a("", 62048), bf.a("", 62401), 546);
                    return (404, bf.a("", 60920) + e.Message);
                }
            }

            /// <summary>
            /// Sends a captcha code and a key with the token and leaves reading the response to
            /// StatusCodesHelper, passing the same CodeDescriptionList value as
            /// UpdateUsernameAsync.
            /// </summary>
            public static async Task<(int Code, object Data)> UpdateInfoAsync(string captchaCode, string recaptchaKey)
            {
                try
                {
                    #region CHECK ERRORS

                    if (!AutoLogout.SessionState.IsValid) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 58518))); }
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 59947))); }

                    #endregion CHECK ERRORS

                    // HttpMethod post(Default)
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 59735), Current.AccessToken),   // access_token   
                        new KeyValuePair<string, string>(bf.a("", 62102), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(bf.a("", 62710), captchaCode),
                        new KeyValuePair<string, string>(bf.a("", 59439), recaptchaKey)
                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.UpdateInfo, content), 4);

                    // Task.Run given an async delegate unwraps the inner task, so awaiting it
                    // yields the helper's (Code, Data) tuple and not a nested task.
                    return await Task.Run(() => new StatusCodesHelper().ReadMessageResultAsync(response, content, CodeDescriptionList.UserNameChanged));
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, bf.a("", 61994), bf.a("", 59621), 829);
                    return (404, bf.a("", 62522) + e.Message);
                }
            }

            /// <summary>
            /// Sends the new user name with the password and its confirmation as given. No check
            /// here compares the two passwords, so any mismatch is left to the server's response.
            /// </summary>
            public static async Task<(int Code, object Data)> UpdateUsernameAsync(string userName, string password, string confirmPassword)
            {
                try
                {
                    #region CHECK ERRORS

                    if (!AutoLogout.SessionState.IsValid) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 62544))); }
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) { throw new Exception(InitializeDeepSound.d.BinaryD(bf.a("", 57557))); }

                    #endregion CHECK ERRORS

                    // HttpMethod post(Default)
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(bf.a("", 61145), Current.AccessToken),   // access_token   
                        new KeyValuePair<string, string>(bf.a("", 58515), InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>(bf.a("", 61648), userName),
                        new KeyValuePair<string, string>(bf.a("", 57918), password),
                        new KeyValuePair<string, string>(bf.a("", 57622), confirmPassword)
                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.UpdateUsername, content), 4);

                    return await Task.Run(() => new StatusCodesHelper().ReadMessageResultAsync(response, content, CodeDescriptionList.UserNameChanged));
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, bf.a("", 62011), bf.a("", 61726), 657);
                    return (404, bf.a("", 58918) + e.Message);
                }
            }
        }
    }
}
