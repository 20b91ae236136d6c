/*
 * Three async calls each post one request to the DeepSound API and turn the reply into a status
 * and result pair: 200 with a typed object when the reply's api_status is "200", 400 with an
 * ErrorObject otherwise, and 404 with a message when anything throws. Each one checks connectivity
 * and an initialization value before it builds the body. It then reads the whole reply as a string
 * and parses it twice, once for api_status and once into the typed object. They share
 * ApiClient.Client, Current.AccessToken and InitializeDeepSound.ApiUrls, and failed API replies go
 * with the sent body to AutoLogout for logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using MimeTypes;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Tracks;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using ErrorObject = DeepSoundClient.Classes.Global.ErrorObject;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Tracks
    {
        /// <summary>
        /// Send a track request to one of two endpoints, chosen by the flag.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="isLatest">true for the first endpoint, false for the second</param>
        /// <returns></returns>
        public static async Task<(int Status, object Result)> GetTracks(string id, bool isLatest)
        {
            // Every exception ends in the catch and yields 404, including the one JObject.Parse
            // throws when the reply is not JSON.
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_NoInternetConnection));

                // The request is refused when InitializeDeepSound.d.Q(DE.Js) returns null or an
                // empty string.
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_DeepSoundNoInitialize));
                
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("id", id),
                });

                // The same form goes to either endpoint: FetchAudioLatest when isLatest is true,
                // FetchAudioOther when it is false.
                var url = isLatest ? InitializeDeepSound.ApiUrls.FetchAudioLatest : InitializeDeepSound.ApiUrls.FetchAudioOther;
                var response = await (await ApiClient.Client.PostAsync(url, formContent)).Content.ReadAsStringAsync();
                // Reading api_status as a string lets a JSON number 200 and a string "200" both
                // match the case below. A reply without the key gives "" and falls to default.
                var respondApiType = Newtonsoft.Json.Linq.JObject.Parse(response)["api_status"]?.ToString() ?? "";
                 
                switch (respondApiType)
                {
                    case "200":
                    {
                        if (!Methods.CheckConnectivity())
                            throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_NoInternetConnection));

                        var data = JsonConvert.DeserializeObject<MessageDataObject>(response);
                        return (200, data);
                    }
                    default:
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // Logging runs after the error reply is deserialized. If it throws, the
                        // catch returns 404 instead of 400.
                        await AutoLogout.LogFormRequest(formContent,response,nameof(GetTracks));
                        return (400, errorObject);
                    }
                } 
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                // This returns the bare exception message, while the other two calls prefix it
                // with "Error 404 - ".
                return (404, e.Message);
            }
        }
        
        /// <summary>
        /// Add a track from the given file path
        /// </summary>
        /// <param name="filePath">filePath</param> 
        /// <returns></returns>
        public static async Task<(int Status, object Result)> AddTrack(string filePath)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_NoInternetConnection));

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_DeepSoundNoInitialize));

                // The opened file stream belongs to fileContent, which is added to content below.
                // The using on content disposes the parts and the stream when the method exits.
                var fileContent = new StreamContent(File.OpenRead(filePath));
                // The MIME type comes from the text after the last dot, so "C:\\music\\song.mp3"
                // gives "mp3". A path with no dot passes the whole path to the lookup.
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(filePath.Split('.').LastOrDefault()));
                // The file name is split on both separators so that Windows and Unix paths work.
                // "C:\\music\\song.mp3" gives "song.mp3" after the backslash split, and the slash
                // split then leaves it unchanged.
                fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "file", FileName = filePath.Split('\\').LastOrDefault()?.Split('/').LastOrDefault() };
                // A fresh GUID string is used as the multipart boundary for each upload.
                using var content = new MultipartFormDataContent(Guid.NewGuid().ToString())
                {
                    fileContent,
                    { new StringContent(Current.AccessToken), "access_token" },
                    { new StringContent(InitializeDeepSound.d.A(DE.Js)), "s" },
                };
                
                var response = await (await ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.UploadAudio, content)).Content.ReadAsStringAsync();
                var respondApiType = Newtonsoft.Json.Linq.JObject.Parse(response)["api_status"]?.ToString() ?? "";
                
                switch (respondApiType)
                {
                    case "200":
                    {
                        var data = JsonConvert.DeserializeObject<AddModeTrackObject>(response);
                        return (200, data);
                    }
                    default:
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // The multipart logger is used here because this body is
                        // MultipartFormDataContent rather than a URL-encoded form.
                        await AutoLogout.LogMultipartRequest(content, response, nameof(AddTrack));
                        return (400, errorObject);
                    }
                }
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                return (404, $"Error 404 - {e.Message}");
            }
        }
        
        /// <summary>
        /// Convert your url link to mp3 file
        /// </summary>
        /// <param name="TrackUrl">TrackUrl</param> 
        /// <param name="type">url or stream</param> 
        /// <returns></returns>
        public static async Task<(int Status, object Result)> ConvertToTrack(string TrackUrl , string type = "url")
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_NoInternetConnection));

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(AppResources.Error_DeepSoundNoInitialize));
                 
                // The type is sent as given, "url" by default, and is not validated here.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("track_url", TrackUrl),
                    new KeyValuePair<string, string>("type", type),
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", InitializeDeepSound.d.A(DE.Js)),
                });

                var response = await (await ApiClient.Client.PostAsync(InitializeDeepSound.ApiUrls.ConvertAudio, formContent)).Content.ReadAsStringAsync();
                var respondApiType = Newtonsoft.Json.Linq.JObject.Parse(response)["api_status"]?.ToString() ?? "";
                
                switch (respondApiType)
                {
                    case "200":
                    {
                        var data = JsonConvert.DeserializeObject<ConvertTrackObject>(response);
                        return (200, data);
                    }
                    default:
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await AutoLogout.LogFormRequest(formContent,response,nameof(ConvertToTrack));
                        return (400, errorObject);
                    }
                } 
            }
            catch (Exception e)
            {
                Methods.DisplayReportResultTrack(e);
                // The message carries the "Error 404 - " prefix, which matches AddTrack.
                return (404, $"Error 404 - {e.Message}");
            }

        } 
    }
}
