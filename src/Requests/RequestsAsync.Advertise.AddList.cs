/*
 * Sends authenticated, form-encoded POST requests to the server's advertising endpoints: one
 * creates an ad and one fetches a page of existing ads. Each method first checks the login state
 * and the server key. It then builds a form that starts with the access token and server key,
 * posts it to WebsiteUrl plus an endpoint path, and judges success only from the "api_text" field
 * of the JSON reply. Every outcome becomes a status/object tuple: 200 with a typed object, 400
 * with an ErrorObject, or 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Advertise;
using DeepSoundClient.Classes.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Advertise
    {
        /// <summary>
        /// Returns (200, CreateAdvertiseObject) when api_text is "success", (400, ErrorObject) for
        /// any other reply, and (404, "error " + message) for any exception. The two precondition
        /// checks below throw inside the try, so they also go through DisplayReportResultTrack and
        /// come back as 404. All seven arguments are sent unchanged as strings, and no format is
        /// checked here.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> AddAdvertiseAsync(string name, string country, string audience, 
            string redirectLink, string  media, string bidType, string startDate)
        {
            try
            {
                if (!IsLogged)
                    throw new Exception(ApplicationSettings.ErrorNotLoginInto);

                if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                    throw new Exception(ApplicationSettings.ErrorTokenKey);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("name", name),
                    
                    new KeyValuePair<string, string>("country", country),
                    new KeyValuePair<string, string>("audience", audience),
                    new KeyValuePair<string, string>("link", redirectLink),
                    
                    new KeyValuePair<string, string>("media_file", media),
                    new KeyValuePair<string, string>("bid_type", bidType),
                    new KeyValuePair<string, string>("start_date", startDate),
                }!);

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.AddAdvertise, formContent);
                var respond = await response.Content.ReadAsStringAsync();
                
                // JObject.Parse throws on a body that is not a JSON object, which lands in the
                // catch as 404. A missing api_text falls back to "error", so only an exact,
                // case-sensitive "success" counts as success.
                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<CreateAdvertiseObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                // Only the failure path logs the sent form and the raw reply; a successful call
                // logs nothing.
                await AutoLogout.LogFormRequest(formContent, respond, "AddAdvertiseAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                Methods.DisplayReportResultTrack(exception);
                return (404, "error " + exception.Message);
            }
        }
        
        /// <summary>
        /// Uses the same checks, form layout and status mapping as AddAdvertiseAsync. type is
        /// passed through unchecked, and offset is sent exactly as given, or as "0" when omitted.
        /// </summary>
        public static async Task<(int apiStatus, object respond)> GetAdvertiseListAsync(string type, string offset = "0")
        {
            try
            {
                if (!IsLogged)
                    throw new Exception(ApplicationSettings.ErrorNotLoginInto);

                if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                    throw new Exception(ApplicationSettings.ErrorTokenKey);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken!),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.ServerKey  ),
                    new KeyValuePair<string, string>("type", type),
                    new KeyValuePair<string, string>("offset", offset),
                }!);

                var response = await Client.PostAsync(InitializeDeepSound.WebsiteUrl + EndPoints.GetAdvertise , formContent);
                var respond = await response.Content.ReadAsStringAsync();

                // An empty or non-JSON body throws here and is returned as 404, not 400.
                var error = JObject.Parse(respond)["api_text"]?.ToString() ?? "error";
                if (error == "success")
                {
                    var respondObject = JsonConvert.DeserializeObject<GetAdvertiseListObject>(respond);
                    return (200, respondObject);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                await AutoLogout.LogFormRequest(formContent, respond, "GetAdvertiseListAsync");

                return (400, errorObject);
            }
            catch (Exception exception)
            {
                // The message gets the prefix "error " with a trailing space, so a message
                // "Timeout" becomes "error Timeout".
                Methods.DisplayReportResultTrack(exception);
                return (404, "error " + exception.Message);
            }
        }
        
    }
}
