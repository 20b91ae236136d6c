/*
 * Builds and posts two event requests to the DeepSound web service and turns each reply into a
 * status code plus a data object. CreateEvent sends a multipart form made of the caller's fields
 * and up to two image files, and CreateEventPayment sends a URL-encoded form carrying one event
 * id. Both check the same two guards first, add Current.AccessToken and the value of
 * InitializeDeepSound.d.A(Core.DE.Js) to the body, and send it through the shared
 * ApiClient.Client. Both then branch on the reply's api_status: 200 gives a typed object, any
 * other value gives an ErrorObject and a log entry, and any exception gives 404 with a message
 * string.
 */
using System;
using System.IO;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static DeepSoundClient.Core.SendRequests;
using System.Net.Http;
using MimeTypes;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Event
        {
            /// <summary>
            /// Each dictionary entry becomes one string part named by its key. The parts are added
            /// after the two fixed fields, so a key such as "access_token" adds a second part with
            /// that name rather than replacing the first.
            /// </summary>
            public static async Task<(int apiStatus, object data)> CreateEvent(Dictionary<string, string> data,
                string coverImagePath = null, string paneImagePath = null)
            {
                try
                {
                    // Exceptions thrown by these guards are caught by the handler below, so the
                    // caller gets a 404 tuple rather than an exception.
                    if (!ApplicationSettings.Verification)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("Web login fail!"));
                    }

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.A(Core.DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("Please Enter Account To the Json Data"));
                    }

                    // The boundary is a new GUID string on every call, and the using declaration
                    // disposes the multipart content when the method exits.
                    using var multipart = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        { new StringContent(Current.AccessToken), "access_token" },
                        { new StringContent(InitializeDeepSound.d.A(Core.DE.Js)), "source_account" }
                    };
                    foreach (var item in data)
                        multipart.Add(new StringContent(item.Value), item.Key);

                    // file cover 
                    if (!string.IsNullOrEmpty(coverImagePath))
                    {
                        var fileStream = new StreamContent(File.OpenRead(coverImagePath));
                        // The MIME type is looked up from the text after the last dot, so
                        // "C:\pics\show.poster.jpg" yields "jpg". A path with no dot passes the
                        // whole path to GetMimeType.
                        fileStream.Headers.ContentType = new MediaTypeHeaderValue(
                            MimeTypeMap.GetMimeType(coverImagePath.Split('.').LastOrDefault() ?? string.Empty));
                        fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "cover",
                            FileName = coverImagePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                        };
                        // No name is passed to Add because the part name is already set in
                        // ContentDisposition.
                        multipart.Add(fileStream);
                    }

                    // file avatar 
                    if (!string.IsNullOrEmpty(paneImagePath))
                    {
                        // This mirrors the cover block, but the pane image is sent under the part
                        // name "avatar".
                        var fileStream = new StreamContent(File.OpenRead(paneImagePath));
                        fileStream.Headers.ContentType = new MediaTypeHeaderValue(
                            MimeTypeMap.GetMimeType(paneImagePath.Split('.').LastOrDefault() ?? string.Empty));
                        fileStream.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "avatar",
                            FileName = paneImagePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                        };
                        multipart.Add(fileStream);
                    }

                    using var request = new HttpRequestMessage()
                    {
                        RequestUri = new Uri(DeepSoundUri.Create_Event),
                        Content = multipart,
                        Method = HttpMethod.Post
                    };

                    var response = await ApiClient.Client.SendAsync(request).ConfigureAwait(false);
                    var responseString = await response.Content.ReadAsStringAsync();

                    // Reading api_status as a string matches both a numeric 200 and a string
                    // "200". A missing field becomes "400", and a body that is not JSON makes
                    // JObject.Parse throw into the catch.
                    var apiStatus = JObject.Parse(responseString)["api_status"]?.ToString() ?? "400";
                    switch (apiStatus)
                    {
                        case "200":
                        {
                            var data2 = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Event.CreateEventObject>(responseString);
                            return (200, data2);
                        }
                        default:
                        {
                            var errorData = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(responseString);
                            // Any api_status other than "200" is logged with the sent form and
                            // returned as 400, whatever the server's actual code was.
                            await AutoLogout.LogMultipartRequest(multipart, responseString, "Web service error to code 1");
                            return (400, errorData);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Every failure ends here and returns 404, including guard failures,
                    // unreadable image paths, network errors and parse errors.
                    AutoLogout.HandleException(exception);
                    return (404, "Error Code 100 : " + exception.Message);
                }
            }

            public static async Task<(int apiStatus, object data)> CreateEventPayment(string eventId)
            {
                try
                {
                    if (!ApplicationSettings.Verification)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("Web login fail!"));
                    }

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.A(Core.DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("Please Enter Account To the Json Data"));
                    }

                    // Only the token, the account value and the event id are sent, and eventId
                    // goes into the body unchanged.
                    var formPostContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("source_account", InitializeDeepSound.d.A(Core.DE.Js)),
                        new KeyValuePair<string, string>("event_id", eventId),
                    });

                    var response = await ApiClient.Client.PostAsync(DeepSoundUri.Create_Event_Payment, formPostContent)
                        .ConfigureAwait(false);
                    var responseString = await response.Content.ReadAsStringAsync();

                    var apiStatus = JObject.Parse(responseString)["api_status"]?.ToString() ?? "400";
                    switch (apiStatus)
                    {
                        case "200":
                        {
                            // A successful payment reply is read as a MessageObject, not as an
                            // event object.
                            var data = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.MessageObject>(responseString);
                            return (200, data);
                        }
                        default:
                        {
                            var errorData = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Global.ErrorObject>(responseString);
                            await AutoLogout.LogFormRequest(formPostContent, responseString, "Web service error to code 2");
                            return (400, errorData);
                        }
                    }
                }
                catch (Exception exception)
                {
                    AutoLogout.HandleException(exception);
                    // This uses the same 404 path as CreateEvent, but with its own message prefix.
                    return (404, "Error Code 105 :" + exception.Message);
                }
            }
        }
    }
}
