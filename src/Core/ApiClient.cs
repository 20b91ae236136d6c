/*
 * Sets up one shared HTTP client and turns raw API responses into typed results. Connector must
 * run first: it builds Client with its timeout and base address, stores the server key on
 * InitializeDeepSound, and returns the caller's URL with one trailing slash trimmed.
 * PostPollyAsync retries a send delegate; because a request message can be sent only once, the
 * delegate has to build a new message for each attempt, which CopyRequest supports. Each Get
 * parser takes a response and the form content that was sent, and returns a tuple. The tuple is
 * 200 with a typed object, 400 with an ErrorObject read from the body, or 404 with a text message
 * after an exception. Each parser, like Connector, calls Methods.ResetErrorState when it succeeds.
 */
using Polly;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Event;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Playlist;
using DeepSoundClient.Classes.Product;
using DeepSoundClient.Classes.Tracks;
using DeepSoundClient.Classes.User;
using System.Runtime.CompilerServices;
using System.Net.Security;
using System.Security.Authentication;

namespace DeepSoundClient
{
    internal static partial class ApiClient
    {
        #region Variables Http Client

        /// <summary>
        /// Connector assigns a new HttpClient on every call, so code still holding the previous
        /// instance keeps that instance's timeout and base address.
        /// </summary>
        internal static HttpClient Client { get; private set; }

        /// <summary>
        /// Wait In Minutes
        /// </summary>
        internal static int WaitTimeDelay = 5;

        #endregion

        #region Client Connector

        /// <summary>
        /// Client Connector .. Init And Get Api/server From Api
        /// </summary>
        /// <returns>(Api Url)</returns>
        internal static string Connector(string apiForUrl, bool httpsHttpClient)
        {
            // Returns null in two cases: a null or empty apiForUrl, and any exception during
            // setup, which is reported first. Callers must test the result for null before using
            // it.
            try
            {
                if (string.IsNullOrEmpty(apiForUrl))
                    return null;

                // This is the same reset each parser makes after a successful response, done here
                // before the client is rebuilt.
                Methods.ResetErrorState();

                // With httpsHttpClient set, the handler allows only TLS 1.2 and 1.3 in the
                // handshake. Otherwise the platform's default protocol choice applies.
                if (httpsHttpClient)
                {
                    Client = new HttpClient(new HttpClientHandler
                    {
                        SslProtocols = SslProtocols.Tls12 |
                                       SslProtocols.Tls13
                    });
                }
                else
                {
                    Client = new HttpClient();
                }

                // WaitTimeDelay counts minutes, so the default 5 gives every request a five-minute
                // timeout. It is read only here, so a change to it takes effect at the next
                // Connector call.
                Client.Timeout = TimeSpan.FromMinutes(WaitTimeDelay);
                // The base address comes from the decrypted Core.DE.Js value, not from apiForUrl.
                // Relative request URIs resolve against this address.
                Client.BaseAddress = new Uri(InitializeDeepSound.Crypto.DecryptWebsiteUrl(Core.DE.Js));

                // This flag is set once the client exists. PostPollyAsync clears it when
                // Core.DE.Js is empty.
                Methods.ConnectionState.IsConnected = true;

                if (apiForUrl.Last().Equals('/'))
                {
                    apiForUrl = apiForUrl.Remove(apiForUrl.Length - 1, 1);
                }

                // The server key is decrypted from the same Core.DE.Js value as the base address
                // and stored on InitializeDeepSound.
                InitializeDeepSound.ServerKey = InitializeDeepSound.Crypto.DecryptServerKey(Core.DE.Js);

                return apiForUrl;
            }
            catch (Exception exception)
            {
                // The exception is reported with fixed tags. Null is then returned, the same as
                // for empty input.
                Methods.ReportException(exception, "9279A843", "5280BE41AB", 64);
                return null;
            }
        }



        #endregion

        #region Api Post

        /// <summary>
        /// Runs funcAsync and retries it up to retryAttempts more times, so the default 4 means at
        /// most five calls. Or&lt;Exception&gt;() matches every exception type, so any thrown
        /// exception triggers a retry, not only network or cancellation failures. RetryAsync adds
        /// no wait, so retries follow each other at once.
        /// </summary>
        internal static async Task<HttpResponseMessage> PostPollyAsync(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts = 4)
        {
            // Responses with these status codes count as failed attempts and are retried. Any
            // other code, such as 400 or 401, is returned at once. NotFound is in the list, so a
            // missing resource is requested again until the retry limit is reached.
            var retryStatusCodes = new[]
            {
                HttpStatusCode.RequestTimeout,
                HttpStatusCode.InternalServerError,
                HttpStatusCode.BadGateway,
                HttpStatusCode.ServiceUnavailable,
                HttpStatusCode.GatewayTimeout,
                HttpStatusCode.NotFound
            };

            // This check runs before any attempt. With no Core.DE.Js value, the client is marked
            // disconnected and the call fails without sending anything.
            if (string.IsNullOrEmpty(Core.DE.Js))
            {
                Methods.ConnectionState.IsConnected = false;
                throw new Exception(InitializeDeepSound.Crypto.BinaryD(""));
            }

            // When every attempt fails, Polly returns the last response if it carried a listed
            // status code, or rethrows the last exception. The caller must handle both outcomes.
            return await Policy
                .Handle<HttpRequestException>()
                .Or<OperationCanceledException>()
                .Or<Exception>()
                .OrResult<HttpResponseMessage>(r => retryStatusCodes.Contains(r.StatusCode))
                .RetryAsync(retryAttempts,
                    onRetry: (result, retryCount, context) =>
                    {
                        // The same fixed marker is written to the console before each retry.
                        Console.WriteLine("8115F246");

                        // result.Exception holds the exception when an attempt threw. When an
                        // attempt returned a listed status code, result.Exception is null, and
                        // that null is what gets reported.
                        Methods.ReportException(result.Exception, "5280BE41ABA2", "1280BE41ABDF", 96);
                    })
                .ExecuteAsync(funcAsync);
        }

        /// <summary>
        /// A new message for each attempt of a retried send: a request message can be sent only once, its content again
        /// </summary>
        internal static HttpRequestMessage CopyRequest(HttpRequestMessage request)
        {
            // The Content object is passed by reference, not duplicated, so both messages share
            // one content instance. Only the method, URI, content and request headers carry over;
            // the version and other message settings stay at their defaults.
            var copy = new HttpRequestMessage(request.Method, request.RequestUri) { Content = request.Content };
            // TryAddWithoutValidation copies each header's values as they are, without re-parsing
            // them. Content headers need no copying here because they travel with the shared
            // Content object.
            foreach (var header in request.Headers)
                copy.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return copy;
        }

        #endregion

        #region Api Operation

        #region User

        /// <summary>
        /// Reads the profile response through a JSON token reader. The tuple's first item is this
        /// method's own code, not the HTTP status: 200 means a ProfileObject whose Status is 200,
        /// 400 means an ErrorObject read from the body, and 404 means a message from a thrown
        /// exception.
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetUserProfileAsync(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                // The loop skips tokens until the first StartObject, normally the body's root.
                // Deserialize then consumes that whole object. If its Status is not 200, the loop
                // keeps reading to the end of the stream and falls through to the error path.
                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    // JsonSerializer.CreateDefault applies JsonConvert.DefaultSettings, so this
                    // stream path and the string path below use the same serializer settings.
                    ProfileObject resultRootObject = JsonSerializer.CreateDefault().Deserialize<ProfileObject>(reader);

                    // The ?. operator covers a null result, such as a body containing only null. A
                    // root object whose Status deserializes to 200 returns at once, while Status
                    // 400 falls through.
                    if (resultRootObject?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, resultRootObject);
                    }
                }

                // The body is read again, this time as one string, so that it can be parsed as an
                // ErrorObject and also passed whole to the error report.
                string jsonError = await httpResponseMessage.Content.ReadAsStringAsync();

                // If the body is not valid JSON, DeserializeObject throws, and the catch below
                // returns 404 instead of 400.
                ErrorObject errorMessage = JsonConvert.DeserializeObject<ErrorObject>(jsonError);

                // Error
                await Methods.ReportErrorResultAsync(content, jsonError, "1280BE41ABFF");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "1280BE41ABFF", "125F718F19CA2A5F", 296);
                // The exception text is appended to a fixed prefix, so Data is a string on this
                // path but an object on the others. Callers must check ApiStatus before casting
                // Data.
                return (404, "9279BA6AAB89CE66B9" + exception.Message);
            }
        }

        /// <summary>
        /// Get User Sounds With Json Reader Result
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetUserSounds(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Follows the same flow as GetUserProfileAsync but deserializes the root object as
            // GetSoundObject. The tag 1280BE41AB3BCE35 appears in both the error report and the
            // exception report.
            try
            {
                // Read As Stream  
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetSoundObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                // The string read here is the same body the reader just walked through. It is
                // parsed a second time only to build the ErrorObject.
                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                await Methods.ReportErrorResultAsync(content, json, "1280BE41AB3BCE35");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "1280BE41AB3BCE35", "2D76A17539212B8C16", 131);
                return (404, "9C72B100B955C17F66" + exception.Message);
            }
        }

        /// <summary>
        /// Get User Sound Data
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetUserSoundData(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Parses the body as GetSoundDataObject. Success depends on the deserialized Status
            // alone, not on the HTTP status, so a 500 response whose body reports Status 200 still
            // returns 200 here.
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var resultRootObject = JsonSerializer.CreateDefault().Deserialize<GetSoundDataObject>(reader);

                    if (resultRootObject?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, resultRootObject);
                    }
                }

                // This point is also reached for an empty body, where the loop reads no tokens.
                // DeserializeObject then returns null for the empty text, so the result is (400,
                // null).
                string json = await httpResponseMessage.Content.ReadAsStringAsync();

                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                await Methods.ReportErrorResultAsync(content, json, "9672A07ECBB9BC7E90");

                return (400, errorMessage);
            }
            catch (Exception e)
            {
                Methods.ReportException(e, "9672A07ECBB9BC7E90", "C98C1ABF23E2D2A30530", 164);
                return (404, "A10380407F81F306E0" + e.Message);
            }
        }

        /// <summary>
        /// Get User Info
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetUserInfoById(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses the same token-stream flow with GetUserObject as the target type. The content
            // argument is never sent again; it goes only to the error report.
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetUserObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                // Error
                await Methods.ReportErrorResultAsync(content, json, "B25FAC3B9D8E96163E");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                // A failure in ReportErrorResultAsync above also lands here, so a 404 can come
                // from the reporting step and not only from reading the body.
                Methods.ReportException(exception, "B25FAC3B9D8E96163E", "9555B4353073E9B87B1A", 230);
                return (404, "36217F5FE9D63C178F" + exception.Message);
            }
        }

        #endregion

        #region Track

        /// <summary>
        /// Get Track Info
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetTrackInfo(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Deserializes the body as GetTrackInfoObject. Only the first root object is checked
            // against Status 200 before the error path runs.
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetTrackInfoObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                // The form content that produced this response goes into the report together with
                // the raw body, so both the request and the answer can be seen.
                await Methods.ReportErrorResultAsync(content, json, "60D123C52C3DFF3458");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "60D123C52C3DFF3458", "8D414DBC180370122C16", 197);
                return (404, "6168D0FEECE3C07C14" + exception.Message);
            }
        }

        #endregion

        #region Playlist

        /// <summary>
        /// Get Playlist
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetPlaylist(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses PlaylistObject as the target type. The flow is the same as in the other
            // parsers: stream the body, take the root object, and accept only Status 200.
            try
            {
                // Read As Stream  
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<PlaylistObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();

                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                // Error
                await Methods.ReportErrorResultAsync(content, json, "9E74BA6886C59FD81A");

                // Here 400 means the body held no Status-200 object. It does not mean the server
                // necessarily answered with HTTP 400.
                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "9E74BA6886C59FD81A", "DFBA72EC3967973934", 263);
                return (404, "6D8EB2B7B3B0273A95" + exception.Message);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Get Events
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetEvents(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses GetEventObject as the target type. The await using and using declarations
            // dispose the reader chain when the method returns, on every path.
            try
            {
                // Read As Stream  
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetEventObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                // Each parser passes its own tag, and that tag is also the first argument of its
                // ReportException call, so both reports from one method carry the same label.
                await Methods.ReportErrorResultAsync(content, json, "5FF288265CDF3B6557");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "5FF288265CDF3B6557", "4E0316C487F6090BA1", 395);
                return (404, "6F23A9EB70852FDC9F" + exception.Message);
            }
        }

        #endregion

        #region Common

        /// <summary>
        /// Get Discover
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetDiscover(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses DiscoverObject as the target type. On success the method returns before the
            // body is read a second time, so only failures read it twice.
            try
            {
                // Read As Stream  
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<DiscoverObject>(reader);

                    if (dataRoot?.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                await Methods.ReportErrorResultAsync(content, json, "EF54BC22D6B4053BCD");

                // errorMessage is returned as it is, without any check, so Data can be null if the
                // body deserialized to nothing.
                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "EF54BC22D6B4053BCD", "8065E8401F8C7BCB1D", 329);
                return (404, "1CE4D994E1466DBC37" + exception.Message);
            }
        }

        #endregion

        #region Products

        /// <summary>
        /// Get Products
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetProducts(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses GetProductObject as the target type, with the same 200, 400 and 404 codes as
            // the other parsers.
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetProductObject>(reader);

                    // This explicit null test behaves the same as the ?. comparison used in the
                    // other parsers.
                    if (dataRoot != null && dataRoot.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                await Methods.ReportErrorResultAsync(content, json, "3C00B00BF4D9B7765E");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "3C00B00BF4D9B7765E", "5F1F214525BDB2051B", 362);
                return (404, "226F8EF76995762811" + exception.Message);
            }
        }

        /// <summary>
        /// Get Products Carts
        /// </summary>
        internal static async Task<(int ApiStatus, object Data)> GetProductsCarts(HttpResponseMessage httpResponseMessage, FormUrlEncodedContent content)
        {
            // Uses GetCartsObject as the target type. Its tags extend the GetProducts tags, so
            // reports from the two product parsers can still be told apart.
            try
            {
                // Read As Stream
                await using Stream responseStream = await httpResponseMessage.Content.ReadAsStreamAsync();
                using StreamReader streamReader = new StreamReader(responseStream);
                using JsonTextReader reader = new JsonTextReader(streamReader);

                while (await reader.ReadAsync())
                {
                    if (reader.TokenType != JsonToken.StartObject)
                        continue;

                    var dataRoot = JsonSerializer.CreateDefault().Deserialize<GetCartsObject>(reader);

                    if (dataRoot != null && dataRoot.Status == 200)
                    {
                        Methods.ResetErrorState();

                        return (200, dataRoot);
                    }
                }

                string json = await httpResponseMessage.Content.ReadAsStringAsync();
                var errorMessage = JsonConvert.DeserializeObject<ErrorObject>(json);
                // Reached when the cart body has no root object with Status 200. The raw body and
                // the sent form content go to the report.
                await Methods.ReportErrorResultAsync(content, json, "3C00B00BF4D9B7765E0B");

                return (400, errorMessage);
            }
            catch (Exception exception)
            {
                Methods.ReportException(exception, "3C00B00BF4D9B7765E0B", "A95CCAE4F5F26B9AE1F4", 428);
                // As in every parser, the exception message follows a fixed prefix, and Data is a
                // string instead of a typed object.
                return (404, "52BEAB208A993E5BB4" + exception.Message);
            }
        }

        #endregion 

        #endregion     
    } 
}
