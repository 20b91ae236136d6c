/*
 * Posts form-encoded requests to three track endpoints: one fetches tracks by genre, and two add
 * or delete a track by id. Each method runs the same steps: two guard checks that throw before any
 * request is built, a form body carrying server_key and user_id plus the call's own fields, a post
 * through ApiClient.RetryAsync, and then a read of api_status from the JSON reply. The integer in
 * the returned tuple tells the caller what data holds: 200 with the endpoint's typed object, 400
 * with an ErrorObject, or 404 with an "Error " message string.
 */
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Comments;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.Tracks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DeepSoundClient.InitializeDeepSound;
using DeepSoundClient.Core;
using Polly.Retry;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        //##### Tracks #####
        public static partial class Tracks
        {
            /// <summary>
            /// All three ids default to the string "0" when the caller omits them, and they are
            /// sent unchanged as form fields.
            /// </summary>
            public static async Task<(int apiStatus, object data)> GetTracksByGenres(string after_track_id = "0", string before_track_id = "0", string genre_id = "0")
            {
                FormUrlEncodedContent formContent = null;
                try
                {
                    // Throwing here, rather than returning, sends the failure through the catch
                    // block, so a disabled setting yields (404, "Error " + message) and no network
                    // call is made.
                    if (!ApiHelper.Settings.IsEnabled)
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Labels_Error));

                    // The request is only built when this call returns a non-empty string;
                    // otherwise the same catch path produces the 404 tuple.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_Message_Not_accessToken));

                    // The form body is built before the post so the same instance can be passed to
                    // LogFormRequest if the reply is not a success.
                    formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("user_id", InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("after_track_id", after_track_id),
                        new KeyValuePair<string, string>("before_track_id", before_track_id),
                        new KeyValuePair<string, string>("genre_id", genre_id),
                    });

                    // The lambda passes the same formContent instance to PostAsync each time
                    // RetryAsync invokes it.
                    var response = await ApiClient.RetryAsync(() => ApiClient.Http.PostAsync(ApiUrls.TracksByGenres, formContent), 4);
                    // The body is read whatever the HTTP status code is, so success or failure is
                    // decided only by the api_status field in the JSON.
                    var respond = await response.Content.ReadAsStringAsync();

                    // Non-JSON text makes JObject.Parse throw, and that outcome is reported as 404
                    // rather than 400.
                    var countList = JObject.Parse(respond);
                    // A missing api_status becomes "400", and a numeric 200 becomes "200" through
                    // ToString, so both {"api_status":200} and {"api_status":"200"} count as
                    // success.
                    var respondDataCode = countList["api_status"]?.ToString() ?? "400";

                    // Any other value, for example "304" or "400", falls to the error branch and
                    // is returned as 400.
                    if (respondDataCode == "200")
                    {
                        var data = JsonConvert.DeserializeObject<GetTracksByGenresObject>(respond);

                        return (200, data);
                    }
                    else
                    {
                        // The same raw text is deserialized again into ErrorObject, so the caller
                        // must check apiStatus before casting data.
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        // The sent form, the reply and the endpoint are logged before the error
                        // tuple is returned.
                        await AutoLogout.LogFormRequest(formContent, respond, ApiUrls.TracksByGenres);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // Every exception from the guards, the network, parsing or logging ends here,
                    // and the method name and URL are passed along with it.
                    AutoLogout.HandleException(e, "GetTracksByGenres", ApiUrls.TracksByGenres);
                    // The data here is a plain string, for example "Error timeout", not an
                    // ErrorObject.
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Only track_id differs from the shared fields, and it is sent as given, even when
            /// empty.
            /// </summary>
            public static async Task<(int apiStatus, object data)> AddModeTrack(string track_id)
            {
                FormUrlEncodedContent formContent = null;
                try
                {
                    if (!ApiHelper.Settings.IsEnabled)
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Labels_Error));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_Message_Not_accessToken));

                    formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("track_id", track_id),
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("user_id", InitializeDeepSound.d.A(DE.Js)),
                    });

                    var response = await ApiClient.RetryAsync(() => ApiClient.Http.PostAsync(ApiUrls.AddModeTrack, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var countList = JObject.Parse(respond);
                    var respondDataCode = countList["api_status"]?.ToString() ?? "400";

                    if (respondDataCode == "200")
                    {
                        // A success returns AddModeTrackObject, while DeleteModeTrack returns
                        // MessageDataObject, so callers cast according to which method they
                        // called.
                        var data = JsonConvert.DeserializeObject<AddModeTrackObject>(respond);

                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await AutoLogout.LogFormRequest(formContent, respond, ApiUrls.AddModeTrack);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    AutoLogout.HandleException(e, "AddModeTrack", ApiUrls.AddModeTrack);
                    return (404, "Error " + e.Message);
                }
            }

            /// <summary>
            /// Follows the same guard, post and parse sequence as AddModeTrack, but against the
            /// DeleteModeTrack URL.
            /// </summary>
            public static async Task<(int apiStatus, object data)> DeleteModeTrack(string track_id)
            {
                FormUrlEncodedContent formContent = null;
                try
                {
                    if (!ApiHelper.Settings.IsEnabled)
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Labels_Error));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                        throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_Message_Not_accessToken));

                    formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("track_id", track_id),
                        new KeyValuePair<string, string>("server_key", Current.AccessToken),
                        new KeyValuePair<string, string>("user_id", InitializeDeepSound.d.A(DE.Js)),
                    });

                    var response = await ApiClient.RetryAsync(() => ApiClient.Http.PostAsync(ApiUrls.DeleteModeTrack, formContent), 4);
                    var respond = await response.Content.ReadAsStringAsync();

                    var countList = JObject.Parse(respond);
                    var respondDataCode = countList["api_status"]?.ToString() ?? "400";

                    if (respondDataCode == "200")
                    {
                        // A successful delete deserializes into the general MessageDataObject
                        // rather than a track-specific type.
                        var data = JsonConvert.DeserializeObject<MessageDataObject>(respond);

                        return (200, data);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await AutoLogout.LogFormRequest(formContent, respond, ApiUrls.DeleteModeTrack);
                        return (400, error);
                    }
                }
                catch (Exception e)
                {
                    // The label passed here matches the method name, so logged failures can be
                    // told apart from the add and genre calls.
                    AutoLogout.HandleException(e, "DeleteModeTrack", ApiUrls.DeleteModeTrack);
                    return (404, "Error " + e.Message);
                }
            }
        }
    }
}
