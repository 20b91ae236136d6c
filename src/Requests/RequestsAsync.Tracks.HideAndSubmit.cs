/*
 * Sends two form-encoded POST requests for a track, one that switches its hidden state and one
 * that submits its edited details, and turns each outcome into a status tuple. Both methods follow
 * the same sequence: check the session and a configured value, build form fields that include the
 * access token and server key, post through ApiClient.PostPollyAsync, then parse the JSON reply. A
 * reply whose checked field matches the expected value is deserialized into a typed result with
 * 200. Any other reply is logged with the sent form and returned as an ErrorObject with 400, and
 * an exception is handled and returned as 404 with its message text.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Tracks;
using DeepSoundClient.Core;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using static DeepSoundClient.Core.GlobalUrl;

using static DeepSoundClient.Core.GlobalVariables;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Tracks
        {
            /// <summary>
            /// The status flag picks the endpoint, HideShowTrackStatusOn when true and
            /// HideShowTrackStatusOff when false, while type is sent as a form field; respond holds
            /// a MessageObject, an ErrorObject or a string depending on the outcome.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> HideShowTrack(string trackId, string type, bool status)
            {
                try
                {
                    // Both guards throw rather than return, so the failure goes through the catch
                    // block below and comes back as 404.
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(d.BinaryD(Api_Request_Code()));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(Api_Error_debuggerMod()));

                    var dataQuery = new FormUrlEncodedContent(new[] {
						new KeyValuePair<string, string>("track_id", trackId),
						new KeyValuePair<string, string>( "access_token", Current.AccessToken ),
						new KeyValuePair<string, string>( "server_key", d.A(DE.Js) ),
						new KeyValuePair<string, string>("type", type)
                    });


                    // The request is passed as a lambda rather than an already started task, so
                    // PostPollyAsync controls when it is sent, and every invocation of the lambda
                    // reuses the same dataQuery content object.
                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(status ? ApiUrls.HideShowTrackStatusOn : ApiUrls.HideShowTrackStatusOff, dataQuery), 4);

                    var respond = await response.Content.ReadAsStringAsync();
                    // There is no empty-body check here, so an empty or non-JSON reply makes Parse
                    // throw and the call ends in the catch block with 404.
                    var jsonObject = JObject.Parse(respond);
                    if (jsonObject[key16]?.ToString() == value1)
                    {
                        var result = JsonConvert.DeserializeObject<MessageObject>(respond);
                        return (200, result);
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        // The sent form and the raw reply are logged before the 400 result is
                        // returned.
                        await AutoLogout.LogFormRequest(dataQuery, respond, "HideShowTrack");
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    // The returned string joins the method name and the exception message with no
                    // separator between them.
                    AutoLogout.HandleException(e, "HideShowTrack", "Requests_Tracks", 570);
                    return (404, "HideShowTrack" + e.Message);
                }
            }

            /// <summary>
            /// Every parameter is sent as a form string under a fixed key except chosenLixence,
            /// whose key comes from nameof and is therefore the parameter name itself; a successful
            /// reply is returned as a SubmitTrackObject.
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> SubmitTrack(string trackId, string trackName, string trackAudioLocation, string trackImageLocation, string trackDescription, string trackTags, string trackSubCategory, string privacy, string chosenLixence, string trackPrice, string trackAvailability, string trackThumbnailLocation)
            {
                try
                {
                    if (!AutoLogout.SessionState.IsValid)
                        throw new Exception(d.BinaryD(Api_Request_Code()));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(Api_Error_debuggerMod()));

                    List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>
					{
						new KeyValuePair<string, string>("access_token", Current.AccessToken),
						new KeyValuePair<string, string>("server_key", d.A(DE.Js)),
						new KeyValuePair<string, string>("track_id", trackId),

                        new KeyValuePair<string, string>("track_name", trackName),
						new KeyValuePair<string, string>("track_old_audio", trackAudioLocation),
						new KeyValuePair<string, string>("track_old_thumbnail_s", trackImageLocation),
						new KeyValuePair<string, string>("track_description", trackDescription),
						new KeyValuePair<string, string>("track_tags", trackTags),
						new KeyValuePair<string, string>("sub_category", trackSubCategory),
						new KeyValuePair<string, string>("privacy", privacy),
						new KeyValuePair<string, string>(nameof(chosenLixence), chosenLixence),
						new KeyValuePair<string, string>("track_price", trackPrice),
						new KeyValuePair<string, string>("track_availability", trackAvailability),
					};
                    // Only this field is conditional: a null or empty thumbnail location leaves
                    // track_old_thumbnail out, while all the fields above are always added to the
                    // list.
                    if (!string.IsNullOrEmpty(trackThumbnailLocation))
                    {
                        list.Add(new KeyValuePair<string, string>("track_old_thumbnail", trackThumbnailLocation));
                    }
                    var dataQuery = new FormUrlEncodedContent(list);

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.SubmitTrack, dataQuery), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    // An empty body returns 404 without parsing, with the response object's text
                    // appended to the message.
                    if (string.IsNullOrEmpty(respond))
                        return (404, "Api Error" + response?.ToString());

                    var jsonObject = JObject.Parse(respond);
                    // The success test uses a different key and expected value from the one in
                    // HideShowTrack.
                    if (jsonObject[key17]?.ToString() == value9)
                    {
                        var result = JsonConvert.DeserializeObject<SubmitTrackObject>(respond);
                        return (200, result);
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await AutoLogout.LogFormRequest(dataQuery, respond, "SubmitTrack");
                        return (400, errorObject);
                    }
                }
                catch (Exception e)
                {
                    // As in HideShowTrack, the method name is prefixed directly to the exception
                    // message in the returned string.
                    AutoLogout.HandleException(e, "SubmitTrack", "Requests_Tracks", 256);
                    return (404, "SubmitTrack" + e.Message);
                }
            }

        }
    }
}
