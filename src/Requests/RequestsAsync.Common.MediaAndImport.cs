/*
 * Wraps server endpoints for deleting files and media, importing tracks and playlists from a
 * YouTube url, checkout, upload, referrals and new music. Each one sends a form-encoded POST with
 * the current access token and a server key, and returns a tuple whose integer tells the caller
 * how to read the object. 200 carries the endpoint's typed result when the JSON status field reads
 * 200, 400 carries an ErrorObject for any other parsed body, and 404 carries the exception message
 * when anything throws. DeleteFile, DeleteUserMedia and GetNewMusicAsync check app state and a key
 * lookup first, take the server key from SecureData, post through ApiClient.PostPollyAsync and
 * report failures with Methods.DisplayReportResultTrack. The others post straight through
 * ApiClient.Client with AppSettings.ApiKey and report through Client.Error with the endpoint url.
 * All of them read the shared ApiClient.Client and Current.AccessToken at call time, so the token
 * in effect at that moment is the one sent.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Core;
using DeepSoundClient.Classes.Global;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Common
        {
            /// <summary>
            /// Asks the server to delete the file at url, sending type alongside it, and returns a
            /// MessageObject on success. For example, a body whose status field is 200 gives (200,
            /// MessageObject), a body with status 400 or no status field gives (400, ErrorObject)
            /// after a report, and a timeout or unreadable body gives (404, message).
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> DeleteFile(string type , string url)
            {
                try
                {
                    // Both guards throw rather than return, so they land in the catch below and
                    // reach the caller as (404, message), with the text produced by
                    // SecureData.BinaryD for the given key.
                    if (!Methods.AppState.IsInitialized)
                        throw new Exception(SecureData.BinaryD("not_initialized"));

                    // The request stops here when the lookup on Config.Source gives null or an
                    // empty string; the server key placed in the form below is derived from the
                    // same Config.Source.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Config.Source)))
                        throw new Exception(SecureData.BinaryD("missing_key"));

                    var client = ApiClient.Client;
                    // Wire field names come from Constants, so they change only there; type and
                    // url go in exactly as passed, with no check on them at this point.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, SecureData.GetServerKey(Config.Source)),
                        new KeyValuePair<string, string>(Constants.Type,type),
                        new KeyValuePair<string, string>(Constants.Fileurl,url),
                    });

                    // The post is handed to ApiClient.PostPollyAsync as a lambda together with 4,
                    // so the helper controls when PostAsync is started, and only the response it
                    // finally returns is read below.
                    var response = await ApiClient.PostPollyAsync(() => client.PostAsync(ApiUrls.DeleteFile, formContent), 4);

                    // Reading and parsing run through Task.Run on the thread pool; the tuple it
                    // produces is awaited and returned unchanged, and an exception inside it
                    // rethrows at this await into the catch below.
                    return await Task.Run<(int ApiStatus, object ResultsApi)>(async () =>
                    {
                        string res = await response.Content.ReadAsStringAsync();

                        // Success depends on the JSON status field, not on the HTTP status code.
                        // ToString on either a numeric 200 or the string "200" matches, a missing
                        // field yields null and goes to the error path, and a body that is not a
                        // JSON object makes JObject.Parse throw, which ends in the 404 branch.
                        if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                        {
                            // The body is parsed a second time, this time into the typed result
                            // that callers expect when they see 200.
                            var data = JsonConvert.DeserializeObject<MessageObject>(res);
                            return (200, data);
                        }

                        // Every non-200 body becomes an ErrorObject, and the sent form and raw
                        // body are reported before 400 is returned.
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Methods.DisplayReportResultTrack(formContent, res);

                        return (400, errors);
                    });
                }
                catch (Exception exception)
                {
                    // This one catch handles guard, network, helper and JSON failures alike. Here
                    // 404 means a local or transport failure rather than a missing resource, and
                    // ResultsApi is then a plain string.
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Follows the same guarded flow as DeleteFile, but sends filename instead of url,
            /// targets ApiUrls.DeleteMediaVideoFile and returns DeleteMediaVideoObject.Status on
            /// success.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> DeleteUserMedia(string type ,string filename)
            {
                try
                {
                    if (!Methods.AppState.IsInitialized)
                        throw new Exception(SecureData.BinaryD("not_initialized"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Config.Source)))
                        throw new Exception(SecureData.BinaryD("missing_key"));

                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, SecureData.GetServerKey(Config.Source)),
                        new KeyValuePair<string, string>(Constants.Type,type),
                        new KeyValuePair<string, string>(Constants.Filename,filename),
                    });

                    // Uses the same lambda-and-4 call as DeleteFile. This endpoint comes from
                    // ApiUrls, while DeleteVideo and DeleteVideoImage read theirs from
                    // DeepSoundClient.Api.AppSettings, so changing one does not move the other.
                    var response = await ApiClient.PostPollyAsync(() => client.PostAsync(ApiUrls.DeleteMediaVideoFile, formContent), 4);

                    return await Task.Run<(int ApiStatus, object ResultsApi)>(async () =>
                    {
                        string res = await response.Content.ReadAsStringAsync();

                        if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                        {
                            var data = JsonConvert.DeserializeObject<DeleteMediaVideoObject.Status>(res);
                            return (200, data);
                        }

                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Methods.DisplayReportResultTrack(formContent, res);

                        return (400, errors);
                    });
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Deletes a video by id in the direct style. It has no app-state or key guard, takes
            /// the server key from AppSettings.ApiKey and makes one PostAsync call. The id goes
            /// under Constants.MediaFile.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> DeleteVideo(string videoId)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.MediaFile, videoId),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.DeleteMediaVideoFile, formContent);
                    // The body is read right here without a Task.Run wrapper; a network or read
                    // failure still ends up in the catch as 404.
                    string res = await response.Content.ReadAsStringAsync();

                    // As elsewhere, only a status field whose text is 200 counts as success,
                    // whatever HTTP code came back.
                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<DeleteMediaVideoObject.Status>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        // Client.Error gets the form, the raw body and the endpoint url, so
                        // reports from the direct-style methods say which endpoint failed.
                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.DeleteMediaVideoFile);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Sends both the video id and the image id to the same endpoint DeleteVideo uses; the
            /// extra VideoImageId field is the only difference in the request it builds.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> DeleteVideoImage(string videoId, string imageId)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.MediaFile, videoId),
                        new KeyValuePair<string, string>(Constants.VideoImageId, imageId),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.DeleteMediaVideoFile, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<DeleteMediaVideoObject.Status>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.DeleteMediaVideoFile);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Posts a YouTube url for playlist import and returns an ImportPlaylistObject on
            /// success. The url is not checked here, so only the server's reply decides between 200
            /// and 400.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> ImportPlaylistFromYoutube(string url)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.Url, url),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.ImportMusicPlaylistFromYoutube, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<ImportPlaylistObject>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        // The report names the playlist import endpoint, which keeps its failures
                        // apart from single-track imports.
                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.ImportMusicPlaylistFromYoutube);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Builds the same request as ImportPlaylistFromYoutube, differing only in the endpoint
            /// and in deserializing an ImportMusicObject on success.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> ImportMusicFromYoutube(string url)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.Url, url),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.ImportMusicFromYoutube, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<ImportMusicObject>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.ImportMusicFromYoutube);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Sends the value passed as payPal under Constants.PaymentID. A body with status 200
            /// is read as an UploadImageObject; any other parsed body becomes an ErrorObject.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> Checkout(string payPal)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.PaymentID, payPal),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.Checkout, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<UploadImageObject>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.Checkout);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// The form carries only the token, the server key and type, and a 200 body is
            /// deserialized as an UploadImageObject.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> Upload(string type)
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, AppSettings.ApiKey),
                        new KeyValuePair<string, string>(Constants.Type, type),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.Upload, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<UploadImageObject>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.Upload);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Posts only the token and server key. The two field names are written here as literal
            /// strings instead of Constants, so renaming a Constants entry leaves this request
            /// unchanged.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> GetReferrals()
            {
                try
                {
                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("server_key", AppSettings.ApiKey),
                    });

                    // Create the request message
                    var response = await client.PostAsync(DeepSoundClient.Api.AppSettings.GetReferrals, formContent);
                    string res = await response.Content.ReadAsStringAsync();

                    // A body with status 200 yields a ReferralsObject; any other parsed body goes
                    // to Client.Error and returns 400.
                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<ReferralsObject>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        await Client.Error(formContent, res, DeepSoundClient.Api.AppSettings.GetReferrals);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }

            /// <summary>
            /// Uses the guarded style of DeleteFile, with the state check, the key lookup, the
            /// SecureData server key and PostPollyAsync, but reads the response without Task.Run,
            /// and returns a GetNewMusicObjectList on success.
            /// </summary>
            public static async Task<(int ApiStatus, object ResultsApi)> GetNewMusicAsync()
            {
                try
                {
                    if (!Methods.AppState.IsInitialized)
                        throw new Exception(SecureData.BinaryD("not_initialized"));

                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(Config.Source)))
                        throw new Exception(SecureData.BinaryD("missing_key"));

                    var client = ApiClient.Client;
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>(Constants.AccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(Constants.ServerKey, SecureData.GetServerKey(Config.Source)),
                    });

                    // Any exception that escapes PostPollyAsync reaches the catch below and is
                    // returned as 404 with its message.
                    var response = await ApiClient.PostPollyAsync(() => client.PostAsync(ApiUrls.GetNewMusic, formContent), 4);
                    string res = await response.Content.ReadAsStringAsync();

                    if (JObject.Parse(res)[Constants.ApiStatus]?.ToString() == @"200")
                    {
                        var data = JsonConvert.DeserializeObject<GetNewMusicObjectList>(res);
                        return (200, data);
                    }
                    else
                    {
                        var errors = JsonConvert.DeserializeObject<ErrorObject>(res);

                        // Failures are reported with the sent form and raw body, as in the other
                        // guarded methods, and not through Client.Error.
                        await Methods.DisplayReportResultTrack(formContent, res);

                        return (400, errors);
                    }
                }
                catch (Exception exception)
                {
                    // As in every method here, the caller tells this outcome apart only by the 404
                    // code and must treat ResultsApi as a string.
                    Methods.DisplayReportResultTrack(exception);
                    return (404, exception.Message);
                }
            }
        }
    }
}
