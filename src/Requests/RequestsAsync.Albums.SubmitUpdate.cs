/*
 * Sends album create and update requests as form-encoded POSTs and turns each JSON reply into a
 * status code plus an object. Both methods first require a website URL and server key to be set.
 * They add the current access token and app key to the form, post through
 * ApiClient.PostPollyAsync, and read the status with JsonResult.JsonApiStatusResult. A 200 status
 * yields the typed success object. Any other status is logged with the sent form and returned as
 * 400 with an ErrorObject, and any exception becomes 404 with a message string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Requests;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Albums
        {
            /// <summary>
            /// Each argument is sent as its own form field under a fixed key; requestType goes out
            /// as the "type" field.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> SubmitAlbum(string name, string pictureAlbum, string privacy, string description, string requestType)
            {
                try
                {
                    // Either missing setting throws here, before any network call, so the catch
                    // below reports it as 404 with the exception message.
                    if (string.IsNullOrEmpty(InitializeDeepSound.WebsiteUrl)) throw new Exception(InitializeDeepSound.d.BinaryD("Website url is empty!"));
                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey)) throw new Exception(InitializeDeepSound.d.BinaryD("The app api key is null , you can use [InitializeDeepSound.Initialize] to set api key"));

                    var dictionary = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("name", name),
                        new KeyValuePair<string, string>("picture", pictureAlbum),
                        new KeyValuePair<string, string>("privacy", privacy),
                        new KeyValuePair<string, string>("description", description),
                        new KeyValuePair<string, string>("type", requestType),
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("app_api_key", InitializeDeepSound.ServerKey),
                    });

                    // A lambda is passed rather than a started task so PostPollyAsync can invoke
                    // the post itself, and the 4 is handed to it as given; the response is
                    // disposed when the method returns.
                    using var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.Api.AlbumsApi.SubmitAlbumApi, dictionary), 4);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    // The status comes from the JSON body, not from the HTTP status code, so a
                    // reply whose body carries a non-200 status goes to the failure branch
                    // whatever the HTTP code was.
                    var (apiStatus, respond) = JsonResult.JsonApiStatusResult(stringContent);
                    switch (apiStatus)
                    {
                        case 200:
                            {
                                var data = JsonConvert.DeserializeObject<SubmitAlbumObject>(stringContent);
                                return (apiStatus, data);
                            }
                        // Every non-200 body status is returned as 400 in the tuple; the original
                        // value is not passed back, though it is part of the logged reply.
                        default:
                            {
                                var data = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                                await JsonResult.OnFailResponse_Object_Log(dictionary, stringContent, "(async) SubmitAlbum");
                                return (400, data);
                            }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from the setting checks, the network call, reading the body or
                    // deserialization all end here and come back as 404.
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error in : API_Request --->  " + e.Message);
                }
            }


            /// <summary>
            /// Takes arbitrary form fields and appends them after access_token and app_api_key. For
            /// example, requestData {"id":"5","name":"x"} gives the body
            /// access_token=…&amp;app_api_key=…&amp;id=5&amp;name=x. A key that repeats one of the
            /// first two is sent as a second pair rather than replacing it.
            /// </summary>
            public static async Task<(int apiStatus, object respond)> UpdateAlbum(Dictionary<string, string> requestData)
            {
                try
                {
                    if (string.IsNullOrEmpty(InitializeDeepSound.WebsiteUrl)) throw new Exception(InitializeDeepSound.d.BinaryD("Website url is empty!"));
                    if (string.IsNullOrEmpty(InitializeDeepSound.ServerKey)) throw new Exception(InitializeDeepSound.d.BinaryD("The app api key is null , you can use [InitializeDeepSound.Initialize] to set api key"));

                    List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>> //add data 
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("app_api_key", InitializeDeepSound.ServerKey),
                    };

                    list.AddRange(requestData); //add data 

                    var dictionary = new FormUrlEncodedContent(list);

                    using var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(InitializeDeepSound.Api.AlbumsApi.UpdateAlbumApi, dictionary), 4);
                    var stringContent = await response.Content.ReadAsStringAsync();
                    // The same mapping as SubmitAlbum follows: 200 gives an UpdateAlbumObject,
                    // anything else gives 400 with an ErrorObject after logging.
                    var (apiStatus, respond) = JsonResult.JsonApiStatusResult(stringContent);
                    switch (apiStatus)
                    {
                        case 200:
                            {
                                var data = JsonConvert.DeserializeObject<UpdateAlbumObject>(stringContent);
                                return (apiStatus, data);
                            }
                        default:
                            {
                                var data = JsonConvert.DeserializeObject<ErrorObject>(stringContent);
                                await JsonResult.OnFailResponse_Object_Log(dictionary, stringContent, "(async) UpdateAlbum");
                                return (400, data);
                            }
                    }
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Error in : API_Request --->  " + e.Message);
                }
            }
        }
    }
}
