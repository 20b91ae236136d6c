/*
 * Posts form-encoded requests to create a playlist or to add a song to one, and turns each reply
 * into a status code and object pair. Both methods check connectivity and a non-empty access token
 * from Current before sending, then post through the shared Methods.HttpClient to an endpoint
 * taken from the library resources. A reply whose status field reads 200 is deserialized into a
 * playlist model and returned with 200. Any other reply is reported along with the sent form and
 * returned as an ErrorObject with 400. Any exception, including a failed check or an unparsable
 * body, is reported and returned as 404 with an "Error: " message string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Object = System.Object;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Playlist
        {
            /// <summary>
            /// Callers must type-test respond: it is a PlaylistSongsObject on 200, an ErrorObject
            /// on 400 and a string on 404.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddNewPlaylist(string name)
            {
                try
                {
                    // Failed preconditions are thrown rather than returned, so the catch below
                    // turns them into the same 404 result as network errors.
                    if (!Methods.CheckConnectivity())
                        throw new Exception(InitializeDeepSound.LibraryResources.GetText(ResourceConstant.Id.Error_Check_network));
                    
                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeDeepSound.LibraryResources.GetText(ResourceConstant.Id.Error_AccessToken));
                    
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("name", name), 
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(Core.DE.Js))
                        
                    });
                    
                    var response = await Methods.HttpClient.PostAsync(InitializeDeepSound.LibraryResources.GetApiEndpoint().ApiPlaylistAdd(), formContent);
                    var respond = await response.Content.ReadAsStringAsync();
                    // A missing status field counts as "400", and a body that is not JSON makes
                    // JObject.Parse throw, which lands in the catch with 404. For example, a reply
                    // whose status field holds 200 takes the success branch.
                    var apiStatus = JObject.Parse(respond)[DeepSoundConstants.API_status]?.ToString() ?? "400";
                    if (apiStatus == "200")
                    {
                        var respondObject = JsonConvert.DeserializeObject<PlaylistSongsObject>(respond);
                        return (200, respondObject);
                    }
                    
                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // The form content and the raw reply are passed along so that the failed
                    // request is reported together with its inputs.
                    await Methods.DisplayReportResultTrack(formContent, respond, "AddNewPlaylist");
                    return (400, errorObject);
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, "Error: " + exception.Message);
                }
                
                
            }

            /// <summary>
            /// Works the same way as AddNewPlaylist, but on success respond is a PlaylistObject.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> AddAudioToPlaylist(string playlistId , string audioId)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(InitializeDeepSound.LibraryResources.GetText(ResourceConstant.Id.Error_Check_network));

                    if (string.IsNullOrEmpty(Current.AccessToken))
                        throw new Exception(InitializeDeepSound.LibraryResources.GetText(ResourceConstant.Id.Error_AccessToken));
                    
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken), 
                        new KeyValuePair<string, string>("hash", InitializeDeepSound.d.A(Core.DE.Js)),
                        new KeyValuePair<string, string>("playlist_id", playlistId), 
                        new KeyValuePair<string, string>("song_id", audioId)
                        
                    });
                    var response = await Methods.HttpClient.PostAsync(InitializeDeepSound.LibraryResources.GetApiEndpoint().ApiPlaylistAddSong(), formContent);
                    // Reading and parsing the body run inside Task.Run, so the JSON work happens
                    // on a thread-pool thread.
                    return await Task.Run(async () =>
                    {
                        var respond = await response.Content.ReadAsStringAsync();
                        var apiStatus = JObject.Parse(respond)[DeepSoundConstants.API_status]?.ToString() ?? "400";
                        if (apiStatus == "200")
                        {
                            var respondObject = JsonConvert.DeserializeObject<PlaylistObject>(respond);
                            // The cast gives the lambda a single (int, object) result type that
                            // the error branch below shares.
                            return (200, (object)respondObject);
                        }

                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(respond);
                        await Methods.DisplayReportResultTrack(formContent, respond, "AddAudioToPlaylist");
                        return (400, errorObject);
                    });
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error: " + e.Message);
                }
                
            }
        }
    }
}
