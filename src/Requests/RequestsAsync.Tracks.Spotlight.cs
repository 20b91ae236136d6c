/*
 * Sends form-encoded POST requests for track data and turns each JSON reply into a status and
 * result tuple. Every method first checks the network connection and the configured site URL, then
 * builds a form with the current access token and the value from InitializeDeepSound.d.A, posts it
 * through the shared ApiClient.Client, and switches on the reply's api_status. A "200" status
 * gives 200 with a typed object or the raw text. Any other status gives 400 with an ErrorObject,
 * after the form and reply go to AutoLogout.LogFormRequest. A thrown exception is reported through
 * Methods.DisplayReportResultTrack and gives 404 with a message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Tracks
        {
            /// <summary>Get spotlight tracks (Sounds Player slider) </summary>
            /// <param name="limit">
            /// Limit results per request <br />
            /// for example <br />
            /// limit = 50 - When the page is opened, the last 50 shown will be displayed <br />
            /// page 1, page 2, page 3, page 4... etc
            /// </param>
            public static async Task<(int apiStatus, dynamic result)> GetSpotlightTracks(string limit)
            {
                // This outer catch also receives the two precondition exceptions thrown below, so
                // a missing connection or an empty URL returns 404 rather than reaching the
                // caller.
                try
                {
                    if (!DeepSoundClient.Core.WoWonder_Network_Connection.CheckConnection())
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.NoConnectionWaveSoundException);

                    if (string.IsNullOrEmpty(InitializeDeepSound.WebsiteUrl))
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.InvalidUrlException);

                    // The limit string is sent as it is, with no parsing; for example "50" goes
                    // out as limit=50 and the server decides how to use it.
                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("ad_string", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("limit", limit),
                    });
                    var response = await ApiClient.Client.PostAsync(InitializeDeepSound.WebsiteUrl + "/api/get-spotlight", formUrlEncodedContent);
                    // Reading and parsing run inside Task.Run on a thread-pool thread, and the
                    // awaited tuple from the lambda becomes this method's result.
                    return await Task.Run<(int apiStatus, dynamic result)>(async () =>
                    {
                        try
                        { 
                            var respond = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                            // A missing api_status field gives null here and falls to the default
                            // branch; a numeric 200 in the JSON prints as "200" and matches the
                            // success case.
                            switch (Newtonsoft.Json.Linq.JObject.Parse(respond)["api_status"]?.ToString())
                            {
                                case "200":
                                    {
                                        // With these settings, unknown JSON fields are skipped and
                                        // JSON nulls leave the object's properties at their
                                        // default values instead of overwriting them.
                                        var spotLightObject = Newtonsoft.Json.JsonConvert.DeserializeObject<DeepSoundClient.Classes.Tracks.SpotLightObject>(respond, new JsonSerializerSettings
                                        {
                                            MissingMemberHandling = MissingMemberHandling.Ignore,
                                            NullValueHandling = NullValueHandling.Ignore
                                        });

                                        return (200, spotLightObject);
                                    }
                                // Every status other than "200" lands here, including a reply that
                                // has no api_status field at all.
                                default:
                                    var error = Newtonsoft.Json.JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(respond, new JsonSerializerSettings
                                    {
                                        MissingMemberHandling = MissingMemberHandling.Ignore,
                                        NullValueHandling = NullValueHandling.Ignore
                                    });
                                    await AutoLogout.LogFormRequest(formUrlEncodedContent, respond);
                                    return (400, error);
                            }
                        }
                        catch (Exception e)
                        {
                            // This inner catch covers failures while reading or parsing the reply,
                            // such as a body that is not JSON; unlike the outer catch, it appends
                            // a hint about the URL scheme.
                            Methods.DisplayReportResultTrack(e);
                            return (404, e.Message + ". Try changing the url (https/http) in the settings.");
                        }
                    });
                }
                catch (Exception e)
                {
                    // Reached for connection or URL precondition failures and for errors thrown by
                    // PostAsync itself.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>Get my tracks </summary>
            public static async Task<(int apiStatus, dynamic result)> GetMyTracks()
            {
                try
                {
                    if (!DeepSoundClient.Core.WoWonder_Network_Connection.CheckConnection())
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.NoConnectionWaveSoundException);

                    if (string.IsNullOrEmpty(InitializeDeepSound.WebsiteUrl))
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.InvalidUrlException);

                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token",Current.AccessToken),
                        new KeyValuePair<string, string>("ad_string", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                    });
                    // The request goes to the get_my_home endpoint, but a successful reply is
                    // still deserialized as SpotLightObject below.
                    var response = await ApiClient.Client.PostAsync(InitializeDeepSound.WebsiteUrl + "/api/get_my_home", formUrlEncodedContent);
                    // Unlike GetSpotlightTracks, this method reads and parses the reply directly
                    // with no Task.Run and no inner catch, so a parse error falls to the outer
                    // catch and returns "Error: " plus the message.
                    var respond = await response.Content.ReadAsStringAsync();

                    switch (Newtonsoft.Json.Linq.JObject.Parse(respond)["api_status"]?.ToString())
                    {
                        case "200":
                            {
                                // Default serializer settings are used here, so JSON nulls are
                                // assigned to properties rather than ignored as in
                                // GetSpotlightTracks.
                                var spotLightObject = Newtonsoft.Json.JsonConvert.DeserializeObject<DeepSoundClient.Classes.Tracks.SpotLightObject>(respond);

                                return (200, spotLightObject);
                            }
                        default:
                            var error = Newtonsoft.Json.JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(respond);
                            await AutoLogout.LogFormRequest(formUrlEncodedContent, respond);
                            return (400, error);
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Posts firstValue and secondValue as the form fields first_value and second_value to
            /// the URL held in InitializeDeepSound.ApiUrls.PostTrackValues, rather than to a path
            /// added to the website URL.
            /// </summary>
            public static async Task<(int apiStatus, dynamic result)> PostTrackValuesAsync(string firstValue, string secondValue)
            {
                try
                {
                    if (!DeepSoundClient.Core.WoWonder_Network_Connection.CheckConnection())
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.NoConnectionWaveSoundException);

                    if (string.IsNullOrEmpty(InitializeDeepSound.WebsiteUrl))
                        throw new Exception(DeepSoundClient.Classes.Tracks.TracksController.InvalidUrlException);

                    var formUrlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("ad_string", InitializeDeepSound.d.A(DeepSoundClient.Core.DE.Js)),
                        new KeyValuePair<string, string>("first_value", firstValue),
                        new KeyValuePair<string, string>("second_value", secondValue),
                    });
                    var response = await ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.PostTrackValues, formUrlEncodedContent);
                    // This lambda has no catch of its own; an exception inside it surfaces at the
                    // await and is handled by the outer catch.
                    return await Task.Run<(int apiStatus, dynamic result)>(async () =>
                    {
                        var respond = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        switch (Newtonsoft.Json.Linq.JObject.Parse(respond)["api_status"]?.ToString())
                        {
                            case "200":
                                // On success the raw JSON string is returned without being
                                // deserialized, so callers must parse it themselves.
                                return (200, respond);
                            default:
                                var error = Newtonsoft.Json.JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(respond);
                                await AutoLogout.LogFormRequest(formUrlEncodedContent, respond);
                                return (400, error);
                        }
                    });
                }
                catch (Exception e)
                {
                    // Unlike the other two methods, the message is returned without an "Error: "
                    // prefix, for precondition, request and parse failures alike.
                    Methods.DisplayReportResultTrack(e);
                    return (404, e.Message);
                }
            }
        }
    }
}
