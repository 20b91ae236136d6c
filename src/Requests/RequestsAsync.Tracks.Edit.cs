/*
 * Sends track-related form posts to the API and turns each reply into a tuple of a code and a
 * payload. Every method runs the same sequence: it checks that the connection state reports
 * connected and that a server key exists, builds url-encoded form fields, posts them through
 * DoRequest.Retry, and reads the body's api_status. A success status yields 200 with a typed
 * object. Any other status yields 400 with an ErrorObject after logging. Any exception yields 404
 * with a prefixed message string.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Tracks;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{

    public static partial class Tracks
    {
        /// <summary>
        /// Posts audioId as the audio_id field to the AddTrack endpoint and returns 200 with a
        /// MessageObject when the reply reports success.
        /// </summary>
        public static async Task<(int Code, object Data)> AddTrack(string audioId, bool mature = false)
        {
            try
            {

                // Both guards throw rather than return, so their messages reach the caller through
                // the catch block as a 404 result.
                if (!Methods.ConnectionState.IsConnected)
                    throw new Exception(Initialize.LoadDeepSoundLibrary());

                if (string.IsNullOrEmpty(DoRequest.GetServerKey(DE.Js)))
                    throw new Exception(Initialize.LoadTokenLibrary());

                // The hash field reads the server key again, and the guard above has already
                // ensured it is neither null nor empty.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("audio_id", audioId),
                    new KeyValuePair<string, string>("server_key", Current.AccessToken),
                    new KeyValuePair<string, string>("hash", DoRequest.GetServerKey(DE.Js)),
                });

                // The lambda builds a new PostAsync call each time it runs, and the count of 4 is
                // passed to DoRequest.Retry.
                var response = await DoRequest.Retry(() => DoRequest.Client.PostAsync(Settings.ApiEndpoints.AddTrack, formContent), 4);

                var responseContent = await response.Content.ReadAsStringAsync();
                 
                var json = JObject.Parse(responseContent);
                // A reply with no api_status field becomes "0", so it falls through to the error
                // branch instead of throwing. A body that is not JSON makes Parse throw, which
                // ends as a 404.
                var status = json["api_status"]?.ToString() ?? "0";

                // Only the body decides the outcome, and the HTTP status code of the response is
                // not checked.
                if (status == Statuses.Success)
                {
                    var result = JsonConvert.DeserializeObject<MessageObject>(responseContent);
                    return (200, result);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                // The sent form and the raw reply are logged before the error is returned.
                await ApiLogger.LogFailureAsync(formContent, responseContent, Settings.ApiEndpoints.AddTrack);

                return (400, errorObject);

            }
            catch (Exception e)
            {
                ApiLogger.LogException(e, Settings.ApiEndpoints.AddTrack);
                // The 404 code is set by this method for any exception, whatever the server
                // replied.
                return (404, "RequestsAsync >> AddTrack >> " + e.Message);
            }
        }

        /// <summary>
        /// Same flow as AddTrack against the AddModeTrack endpoint, but the id is sent as post_id
        /// and success is read as an AddModeTrackObject.
        /// </summary>
        public static async Task<(int Code, object Data)> AddModeTrack(string audioId, bool mature = false)
        {
            try
            {

                if (!Methods.ConnectionState.IsConnected)
                    throw new Exception(Initialize.LoadDeepSoundLibrary());

                if (string.IsNullOrEmpty(DoRequest.GetServerKey(DE.Js)))
                    throw new Exception(Initialize.LoadTokenLibrary());

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("post_id", audioId),
                    new KeyValuePair<string, string>("server_key", Current.AccessToken),
                    new KeyValuePair<string, string>("hash", DoRequest.GetServerKey(DE.Js)),
                });

                var response = await DoRequest.Retry(() => DoRequest.Client.PostAsync(Settings.ApiEndpoints.AddModeTrack, formContent), 4);

                var responseContent = await response.Content.ReadAsStringAsync();
                 
                var json = JObject.Parse(responseContent);
                var status = json["api_status"]?.ToString() ?? "0";

                if (status == Statuses.Success)
                {
                    var result = JsonConvert.DeserializeObject<AddModeTrackObject>(responseContent);
                    return (200, result);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                await ApiLogger.LogFailureAsync(formContent, responseContent, Settings.ApiEndpoints.AddModeTrack);

                return (400, errorObject);

            }
            catch (Exception e)
            {
                ApiLogger.LogException(e, Settings.ApiEndpoints.AddModeTrack);
                return (404, "RequestsAsync >> AddModeTrack >> " + e.Message);
            }
        }

        /// <summary>
        /// Unlike the other two methods, this one sends is_mature and extra caller-supplied fields
        /// to the EditTrack endpoint.
        /// </summary>
        public static async Task<(int Code, object Data)> EditTrackAsync(string postId, Dictionary<string, string> post, bool mature = false)
        {
            try
            {

                if (!Methods.ConnectionState.IsConnected)
                    throw new Exception(Initialize.LoadDeepSoundLibrary());

                if (string.IsNullOrEmpty(DoRequest.GetServerKey(DE.Js)))
                    throw new Exception(Initialize.LoadTokenLibrary());

                // The flag is sent as "1" or "0", so mature = true gives is_mature=1.
                var isMature = mature ? "1" : "0";

                var options = new List<KeyValuePair<string, string>>() {
                    new ("post_id", postId),
                    new ("is_mature", isMature),
                    new ("server_key", Current.AccessToken),
                    new ("hash", DoRequest.GetServerKey(DE.Js))
                };
                // Caller entries are appended after the fixed fields, so a key such as post_id in
                // post is sent twice. A null post makes AddRange throw, which returns 404.
                options.AddRange(post);

                var formContent = new FormUrlEncodedContent(options);

                var response = await DoRequest.Retry(() => DoRequest.Client.PostAsync(Settings.ApiEndpoints.EditTrack, formContent), 4);

                var responseContent = await response.Content.ReadAsStringAsync();
                 
                var json = JObject.Parse(responseContent);
                var status = json["api_status"]?.ToString() ?? "0";

                if (status == Statuses.Success)
                {
                    var result = JsonConvert.DeserializeObject<EditTrackObject>(responseContent);
                    return (200, result);
                }

                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(responseContent);

                await ApiLogger.LogFailureAsync(formContent, responseContent, Settings.ApiEndpoints.EditTrack);

                return (400, errorObject);

            }
            catch (Exception e)
            {
                ApiLogger.LogException(e, Settings.ApiEndpoints.EditTrack);
                // The prefix names the method, so a caller can tell which request failed from the
                // message alone.
                return (404, "RequestsAsync >> EditTrackAsync >> " + e.Message);
            }
        }

	}

}
