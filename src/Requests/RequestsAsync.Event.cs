/*
 * Wraps three event endpoints (ticket download, event lookup and ticket sending) as async calls
 * that each check connectivity and the server key, post a URL-encoded form carrying the access
 * token, and turn the JSON reply into a status tuple. Each method reads "api_status" from the
 * reply: "200" yields the success payload, and any other value yields an ErrorObject after the
 * form and reply are passed to AutoLogout.LogFormRequest. Every exception is reported through
 * Methods.DisplayReportResultTrack and returned as 404 with a message string. Callers must check
 * apiStatus before casting respond, because its runtime type changes with the status.
 */
using DeepSoundClient.Classes.Event;
using DeepSoundClient.Classes.Global;
using ErrorObject = DeepSoundClient.Classes.Global.ErrorObject;
using System.Collections.Generic;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable once CheckNamespace

namespace DeepSoundClient.Requests
{
  
    public static partial class RequestsAsync
    {
        public static partial class Event
        {
            /// <summary>
            /// Returns (200, DownloadTicketEventObject), (400, ErrorObject) or (404, string), so
            /// respond has to be cast according to apiStatus.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> DownloadTicket(string ticketId)
            {
                try
                {
                    // Both precondition checks throw instead of returning, so they land in the
                    // single catch below and come back as 404 with the translated text appended.
                    if (!DeepSoundTools.CheckConnectivity())
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_Internet"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_InstanceKey"));

                    // The server key travels under the "lg" field beside the access token, and the
                    // ticket id is the only call-specific value.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", GlobalContext.AccessToken),
                        new KeyValuePair<string, string>("lg", InitializeDeepSound.ServerKey),
                        new KeyValuePair<string, string>("ticket_id", ticketId)
                    });

                    var result = await ApiRequest.PostAsync(DeepSoundConfig.ApiUrl.Api_DownloadTicket, formContent);
                    var respond = await result.Content.ReadAsStringAsync();

                    // A reply without api_status falls back to "400" and takes the error branch.
                    // JToken.ToString renders both the number 200 and the string "200" as "200",
                    // so either form matches. A body that is not JSON makes Parse throw, which
                    // ends as 404.
                    var statusCode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";

                    if (statusCode == "200")
                    {
                        var dataClass = JsonConvert.DeserializeObject<DownloadTicketEventObject>(respond);
                        return (200, dataClass);
                    }
                    else
                    {
                        var dataClass = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        // Logging happens only on the non-200 path, and it happens after
                        // deserializing, so a logging failure still discards the parsed error and
                        // falls into the catch.
                        await AutoLogout.LogFormRequest(formContent, respond);
                        return (400, dataClass);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    // This 404 covers every failure, including a missing server key, a JSON parse
                    // error or a deserialization error, not just lost connectivity.
                    return (404, "No Internet Connection " + exception.Message);
                }
            }

            /// <summary>
            /// Follows the same steps as DownloadTicket, but posts event_id and deserializes a
            /// GetEventDataObject on success.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> GetEvent(string eventId)
            {
                try
                {
                    if (!DeepSoundTools.CheckConnectivity())
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_Internet"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_InstanceKey"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", GlobalContext.AccessToken),
                        new KeyValuePair<string, string>("lg", InitializeDeepSound.ServerKey),
                        new KeyValuePair<string, string>("event_id", eventId)
                    });

                    var result = await ApiRequest.PostAsync(DeepSoundConfig.ApiUrl.Api_GetEvent, formContent);
                    var respond = await result.Content.ReadAsStringAsync();

                    var statusCode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";

                    if (statusCode == "200")
                    {
                        var dataClass = JsonConvert.DeserializeObject<GetEventDataObject>(respond);
                        return (200, dataClass);
                    }
                    else
                    {
                        var dataClass = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await AutoLogout.LogFormRequest(formContent, respond);
                        return (400, dataClass);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "No Internet Connection " + exception.Message);
                }
            }

            /// <summary>
            /// Posts both event_id and ticket_name. Unlike the other two methods, it returns the
            /// raw JSON string on success rather than a typed object.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SendTicket(string eventId, string ticketName)
            {
                try
                {
                    if (!DeepSoundTools.CheckConnectivity())
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_Internet"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey))
                        throw new Exception(DeepSoundClient.Classes.Global.Methods.Functions.GetTranslationByName("Text_Error_InstanceKey"));

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", GlobalContext.AccessToken),
                        new KeyValuePair<string, string>("lg", InitializeDeepSound.ServerKey),
                        new KeyValuePair<string, string>("event_id", eventId),
                        new KeyValuePair<string, string>("ticket_name", ticketName)
                    });

                    var response = await ApiRequest.PostAsync(DeepSoundConfig.ApiUrl.Api_SendTicket, formContent);

                    // Reading and parsing run inside Task.Run on a thread-pool thread. Any
                    // exception thrown there surfaces through this await and is still caught
                    // below.
                    return await Task.Run(async () =>
                    {
                        var respond = await response.Content.ReadAsStringAsync();

                        var statusCode = JObject.Parse(respond)["api_status"]?.ToString() ?? "400";

                        // The cast to object gives both returns in the lambda the same (int,
                        // object) tuple type, which the method signature requires.
                        if (statusCode == "200")
                            return (200, (object)respond);

                        var dataClass = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await AutoLogout.LogFormRequest(formContent, respond);
                        return (400, (object)dataClass);
                    });
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "No Internet Connection " + exception.Message);
                }
            }
        }
    }
}
