/*
 * Holds the client's access token and fetches the server's option list. GetOptionsAsync checks a
 * flag on Client.WoWonder_Api.CallBackEvent and a value from the shared
 * InitializeDeepSound.Detector. It then posts a form with the token to the WithoutSsl options
 * endpoint and parses the JSON reply. It returns 200 with an OptionsObject, 400 with an
 * ErrorObject after logging through AutoLogout, or 404 with a message string when anything throws.
 * WithoutSsl is set by InitializeDeepSound.Initialize, so calling this before that fails into the
 * 404 branch.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient
{
    // Current
    public static partial class Current
    {
        /// <summary>
        /// Backing store for AccessToken, which reads and writes it with no checks; GetOptionsAsync
        /// sends a value from Detector instead of this.
        /// </summary>
        private static string AccessToken_ { get; set; }

        /// <value> Your App access token value. You can read how to your access token </value>
        public static string AccessToken
        {
            get
            {
                return AccessToken_;
            }
            set
            {
                AccessToken_ = value;
            }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <returns>Return &lt;see cref="OptionsObject"/&gt; with list options</returns>
        public static async Task<(int, object)> GetOptionsAsync()
        {
            try
            {
                // Each failed check throws on purpose, and the catch below turns it into a 404
                // result.
                if (!Client.WoWonder_Api.CallBackEvent.Itvar)
                    throw new Exception(InitializeDeepSound.Detector.BinaryD(Client.WoWonder_Core.Error_AccessURL));

                if (string.IsNullOrEmpty(InitializeDeepSound.Detector.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.Detector.BinaryD(Client.WoWonder_Core.Error_AccessToken));

                var dataArray = new[]
                {
                    new KeyValuePair<string, string>(Client.WoWonder_Api.ResultMode.AccessToken, InitializeDeepSound.Detector.A(DE.Js))
                };

                var formContent = new FormUrlEncodedContent(dataArray);

                // The post is passed as a lambda, so RunRequest controls when PostAsync is called.
                var response = await Methods.FunString.RunRequest(() => Methods.FunString.HttpClient.PostAsync(InitializeDeepSound.WithoutSsl.GetOptions, formContent), 4);

                var respond = await response.Content.ReadAsStringAsync();

                // A missing api_status defaults to "400" and takes the error branch; a reply that
                // is not JSON makes Parse throw, giving 404.
                string apiStatus = (JObject.Parse(respond)["api_status"])?.ToString() ?? "400";

                if (apiStatus == "200")
                {
                    var optionsObject = JsonConvert.DeserializeObject<OptionsObject>(respond);

                    // The flag is checked again after the request, so a flag that turned false
                    // meanwhile still yields 404.
                    if (!Client.WoWonder_Api.CallBackEvent.Itvar)
                        throw new Exception(InitializeDeepSound.Detector.BinaryD(Client.WoWonder_Core.Error_AccessURL));
                    
                    return (200, optionsObject);
                }
                else
                {
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);

                    await AutoLogout.LogFormRequest(formContent, respond, MethodBase.GetCurrentMethod()?.Name);

                    return (400, errorObject);
                }
            }
            catch (Exception e)
            {
                Methods.LogClass.SendLog(e, MethodBase.GetCurrentMethod()?.Name);
                // 404 here means any exception, including network and parse failures, not only an
                // HTTP 404.
                return (404, "Error " + e.Message);
            }
        }
    }
}
