/*
 * Sends signed-in advertise requests to the server: one method creates an advert from form fields
 * and an optional uploaded file, and the other deletes an advert by id. Both first check that the
 * client is authenticated and that the value read through InitializeDeepSound.d.Q is non-empty,
 * and throw if either check fails. Each method posts through ApiClient.PostPollyAsync with 4 as
 * its retry argument, reads the body as text, and compares one JSON field against a fixed value to
 * decide how to deserialize it. Results come back as a tuple: 200 with the parsed object, 400 with
 * an ErrorObject after DE.OnApiErrorAsync runs, or 404 with a message when any exception is
 * caught.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Advertise;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using MimeTypes;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Advertise
    {
        #region Create

        /// <summary>
        /// Create New Advertise
        /// </summary>
        /// <param name="audienceSelection">form fields of the advertise</param>
        /// <param name="fileName">media file path to upload</param>
        /// <param name="mediaType">media kind, selects the form field name of the upload</param>
        /// <returns>Integer code, and object (Advertise.CreateAdvertiseObject/ErrorObject)</returns>
        public static async Task<(int code, object result)> CreateAsync(
            Dictionary<string, string> audienceSelection,
            string fileName,
            string mediaType
            )
        {
            // Every failure below ends in the catch and returns code 404 instead of propagating,
            // including the guard throws, a file that can't be opened and a body that isn't JSON.
            try
            {
                if (!Client.IsAuthenticated) 
                    throw new Exception(DeepSound.BinaryD("4400C54114C96031243E3F869AA33268325117BC90981229A772BEF28934C523F3F221493D"));

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) 
                    throw new Exception(DeepSound.BinaryD("0B69A20DB40D31750B0E4752EED29F7EB14D95532FB3CCAB0B2320B4C3047BED99"));

                // A new Guid is the multipart boundary, so each call gets its own separator, and
                // the using disposes the content after the send.
                using var multipartFormDataContent = new MultipartFormDataContent($"{Guid.NewGuid()}");
                // Three fixed fields are added before the caller's fields, so they are sent
                // whatever audienceSelection holds.
                multipartFormDataContent.Add(new StringContent(InitializeDeepSound.d.A(DE.Js))          , "594345154D442F"          );
                multipartFormDataContent.Add(new StringContent(Current.AccessToken)                       , "58FD8547D734A14ACB68D0DA241F5F8A183A85B6D9BFAE"      );
                multipartFormDataContent.Add(new StringContent("4366663C3B8135201828DB3FE0A43D2F31"      ) , "57304314693715131B1F0B21"                    );
                
                // Each caller entry becomes its own string part. A key that repeats one of the
                // fixed field names adds a second part and does not replace the first.
                foreach (var (key, value) in audienceSelection) 
                    multipartFormDataContent.Add(new StringContent(value), key);
                
                // A null or empty fileName sends the form with no file part.
                if (!string.IsNullOrEmpty(fileName))
                {
                    StreamContent streamContent = new StreamContent(File.OpenRead(fileName));
                    // The MIME type is looked up from the text after the last dot, so "clip.mp4"
                    // passes "mp4" to MimeTypeMap.
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(MimeTypeMap.GetMimeType(fileName.Split('.').LastOrDefault()));
                    // FileName drops directories split by either backslash or slash, so
                    // "C:\media\clip.mp4" and "media/clip.mp4" both send "clip.mp4".
                    streamContent.Headers.ContentDisposition =
                        new ContentDispositionHeaderValue("5F0408594B5D03405D2C310112A03F3A"  )
                        {
                            Name = mediaType == "" ? "" : "", FileName =
                                fileName?.Split('\\').LastOrDefault()
                                    ?.Split('/').LastOrDefault()
                        };
                    multipartFormDataContent.Add(streamContent);
                }
                
                using var message = new HttpRequestMessage()
                {
                    RequestUri = new Uri(ApiUrls.CreateAdvertise),
                    Method = HttpMethod.Post,
                    Content = multipartFormDataContent
                };
                // One fixed header name and value are added to the request message, so every
                // attempt carries them.
                message.Headers.Add("67344E09"                      , new[]
                {
                    "4612BF4E407818663620DBCD351DE11C"
                });
                HttpClient httpClient = ApiClient.Client;
                // The lambda sends a new copy of message on each attempt, because HttpClient
                // rejects a request message that has already been sent.
                var response = await ApiClient.PostPollyAsync(() => httpClient.SendAsync(ApiClient.CopyRequest(message)), 4);
                string stringAsync = await response.Content.ReadAsStringAsync();
                // A missing field falls back to a default string, which fails the comparison and
                // takes the error branch. A body that isn't JSON makes JObject.Parse throw, and
                // that goes to the catch.
                if ((JObject.Parse(stringAsync)["4313C34112BC7E36342D82A74FA335"]?.ToString() 
                        ?? "4F798549"           ) == "404084464A"                           )
                {
                    var json = JsonConvert.DeserializeObject<Classes.Advertise.CreateAdvertiseObject>(stringAsync);
                    return (200, json);
                }
                else
                {
                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringAsync);
                    // The sent form, the raw response text and a fixed label go to
                    // DE.OnApiErrorAsync, and that call finishes before the 400 result is
                    // returned.
                    await DE.OnApiErrorAsync(multipartFormDataContent, stringAsync, "57304314693715131B1F0B21");

                    return (400, error);
                }

            }
            catch (Exception exception)
            {
                // DE.Error gets the exception, fixed labels and a number, and the caller gets a
                // fixed prefix followed by exception.Message.
                DE.Error(exception, "57304314693715131B1F0B21", "56314F4B415E", 136);
                return (404, "453C87517A74522437326D8943BBF9" + exception.Message);
            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// Delete ad by id.
        /// </summary>
        /// <param name="id">Advertise</param>
        /// <returns>Integer code, and object (Classes.Global.MessageObject/ErrorObject)</returns>
        public static async Task<(int code, object result)> DeleteAsync(string id)
        {
            try
            {
                if (!Client.IsAuthenticated) 
                    throw new Exception(DeepSound.BinaryD("56314F181DD1922F0C302FCB8B2128011F2EC8BBF8C946A029F4E5962F9DA652115F7DA4CC8C5A4DE4AB5501FF64B46603E7273347ABEFF4BAA59"));
                
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) 
                    throw new Exception(DeepSound.BinaryD("4400C54114C96031243E3F869AA332688D8C85C066B079A805E6761FF2040E26E"));
                

                // Delete sends URL-encoded fields: the access token, the value from d.A and the
                // advert id.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("5625695009CBFD474862CB6892"                  , Current.AccessToken),
                    new KeyValuePair<string, string>("5F42334143115929332C"                , InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("5D4531474107072228"                    , id)
                });
                
                // Each attempt calls PostAsync with the delete URL and the same formContent
                // instance.
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.DeleteAdvertise, formContent), 4);
                string stringAsync = await response.Content.ReadAsStringAsync();
                // The success test is the same as in Create: one JSON field checked against a
                // fixed value, with a default used when the field is absent.
                if ((JObject.Parse(stringAsync)["4313C34112BC7E36342D82A74FA335"]?.ToString() 
                        ?? "4F798549"           ) == "404084464A"                           )
                {
                    var result = JsonConvert.DeserializeObject<MessageObject>(stringAsync);
                    return (200, result);
                }
                else
                {
                    var error = JsonConvert.DeserializeObject<ErrorObject>(stringAsync);
                    // The form content and response text are passed to DE.OnApiErrorAsync under a
                    // label of their own before the ErrorObject is returned with 400.
                    await DE.OnApiErrorAsync(formContent, stringAsync, "5D442C5360400B0503331E1D79C464340D37AA88E9");

                    return (400, error);
                }

            }
            catch (Exception exception)
            {
                // Any exception, including the two guard throws, is logged through DE.Error and
                // returned as 404 with a prefixed message.
                DE.Error(exception, "5D442C5360400B0503331E1D79C464340D37AA88E9", "55A1736EA171B99A0646ADB362", 236);
                return (404, "453C87517A74160F330A72A34ABCE929" + exception.Message);
            }
        }
        #endregion
    }
}
