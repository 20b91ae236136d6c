using DeepSoundClient.Classes.Auth;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Auth
        {
            /// <summary>
            /// Log in using your username and password. [username : Type(string) , password : Type(string)]
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> GetSiteLogin(string username, string password)
            {
                // Every failure inside the try ends in the catch and comes back as status 404
                // instead of propagating to the caller. That includes the two guard exceptions
                // below, a network error, a body that is not JSON, and a failure in the report
                // call.
                try
                {
                    // The method refuses to post until Initialize.IsInitialized is true. It throws
                    // instead of returning, so the catch turns this case into the usual 404
                    // result.
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.BinaryD(InitializeConsAjsTugbK.Api));

                    // Second guard: if d.Q(DE.Js) yields null or an empty string, nothing is sent.
                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(InitializeConsrZgcWwer.SetMySetApi));

                    // The form is an array, not a dictionary, so field order follows these lines
                    // and the error branch can pick pairs by index. The username and password go
                    // in exactly as the caller passed them.
                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundQRBjuyZ.DataArray, d.A(DE.Js)),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundXze.DataArrayusername, username),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundGscFE.DataArraypassword, password)
                    };

                    // FormUrlEncodedContent percent-encodes each key and value into an
                    // application/x-www-form-urlencoded body.
                    var formContent = new FormUrlEncodedContent(dataArray);
                    // The HTTP status code of the reply is never inspected; only the JSON body
                    // decides the outcome. These awaits have no ConfigureAwait(false), so they
                    // resume on the caller's synchronization context if there is one.
                    var responseMessage = await Global.HttpClient.PostAsync(InitializeDeepSound.EndPoints.Login, formContent);
                    var response = await responseMessage.Content.ReadAsStringAsync();

                    // The status is read as a string. If the key is absent, the indexer gives
                    // null, ?. passes it on, and ?? substitutes the fallback constant, which is
                    // then compared below like any other value. A body that is not a JSON object
                    // makes JObject.Parse throw, which leads to the 404 path.
                    var apiStatus = JObject.Parse(response)[InitializeDeepSoundXSI.Apistatus]?.ToString() ?? InitializeDeepSoundGwAPsNwrb.GetNotificationsSettings400;

                    // The comparison is on text, so a JSON number and a JSON string with the same
                    // digits both match, since JToken.ToString renders either without quotes.
                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        // The same response text is parsed a second time, now into LoginObject;
                        // the first parse only served to read the status.
                        var dataObject = JsonConvert.DeserializeObject<LoginObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // The report reuses only the first two form pairs and leaves out the
                        // third. SendReport therefore receives the username but not the password.
                        var reportContent = new FormUrlEncodedContent(new[] { dataArray[0], dataArray[1] });
                        // SendReport is awaited before returning, so the caller waits for it. If
                        // it throws, the parsed error is dropped and the result becomes 404.
                        await Global.SendReport(reportContent, response, "GetSiteLogin()");
                        // Any non-success status becomes 400 whatever the server sent; the
                        // server's own details survive only inside the ErrorObject.
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    // The exception is handed to Global.ExceptionError with labels and a fixed
                    // line value, then swallowed; callers learn of it only through the 404 tuple.
                    Global.ExceptionError(exception, "GetSiteLogin()", "GetSiteLogin", line: 352);
                    // This payload is a plain string, a constant prefix followed by
                    // exception.Message, not an ErrorObject. Code that reads error fields must
                    // rule out 404 first.
                    return (404, InitializeDeepSoundbdoUeagQ.Wpl + exception.Message);
                }
            }
        }

        public static partial class Chat
        {
            /// <summary>
            /// Get Conversation List. 
            /// [Limit : Type(int)][Offset: Type(int)][Optional keyword : Type(string)] 
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> GetConversationListByKeywordAsync(string limit = "15", string offset = "0", string keyword = "")
            {
                // Paging and filter values are strings put into the form without parsing, so a
                // non-numeric limit reaches the server as written. The defaults send limit 15,
                // offset 0 and an empty keyword, which still goes out as a field with no value.
                try
                {
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.Gnr(211, InitializeConsjAJzDPxR.ExDataJet));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.Gnr(210, InitializeDeepSound4p.SetMySetApi));

                    // Besides d.A(DE.Js), this form carries Current.AccessToken as it stands at
                    // the moment of the call, plus the keyword, limit and offset.
                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(InitializeDeepSoundpX4Lvit.AllIdpa, d.A(DE.Js)),
                        new KeyValuePair<string, string>(SDR.GetChatConversationsAsync_s, Current.AccessToken),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundNw2NEIrmC.GetChatConversationsAsync_s1, keyword),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundtM.GetChatConversationsAsync_lc1, limit),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundCVhMJl.GetChatConversationsAsync_off1, offset),
                    };

                    var formContent = new FormUrlEncodedContent(dataArray);
                    // With ConfigureAwait(false), the rest of this method, including any
                    // SendReport call, may continue on a thread-pool thread instead of the
                    // caller's context.
                    var responseMessage = await Global.HttpClient.PostAsync(Methods.GetConversationListUrl, formContent).ConfigureAwait(false);
                    var response = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var apiStatus = JObject.Parse(response)[InitializeDeepSoundjOYi.ApistatusNrk]?.ToString() ?? InitializeDeepSound7CLMdz.Err400;

                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        // On success the body is deserialized into ConversationListObject.
                        var dataObject = JsonConvert.DeserializeObject<ConversationListObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // Unlike the login method, the whole form is passed to the report,
                        // including the access token.
                        await Global.SendReport(formContent, response, "GetConversationListAsync()").ConfigureAwait(false);
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    Global.ExceptionError(exception, "GetConversationListAsync()", "GetConversationListAsync()", line: 352);
                    return (404, InitializeDeepSound4k.P205 + exception.Message);
                }
            }

            /// <summary>
            /// Get message from specific user. [user_id : Type(int), limit : Type(int)][Optional last_id : Type(int), first_id : Type(int)]
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> GetChatConversationsAsync(string userId, string limit = "35", string lastId = "0", string firstId = "0")
            {
                // With the defaults, this asks for 35 items for userId and sends "0" for both
                // lastId and firstId. All four values are strings passed straight into the form.
                try
                {
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.BinaryD(InitializeConsjAJzDPxR.ExDataJet));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(InitializeConsGE.P2));

                    // Here the access token pair comes first and d.A(DE.Js) second, the reverse of
                    // the list call. FormUrlEncodedContent writes the pairs in array order.
                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundIDUReyLJ.GetChatConversationsAsync_as, Current.AccessToken),
                        new KeyValuePair<string, string>(InitializeDeepSoundgdDI.DataArrayS1Dj, d.A(DE.Js)),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundEqQyGAE.GetChatConversationsAsync_u1, userId),
                        new KeyValuePair<string, string>(InitializeDeepSoundTENCREXo.GetChatConversationsAsync_lim1, limit),
                        new KeyValuePair<string, string>(InitializeDeepSoundoaqarcw.GetChatConversationsAsync_last_id1, lastId),
                        new KeyValuePair<string, string>(InitializeDeepSoundmq.GetChatConversationsAsync_first_id1, firstId),
                    };

                    var formContent = new FormUrlEncodedContent(dataArray);
                    var responseMessage = await Global.HttpClient.PostAsync(Methods.GetConversationUrl, formContent).ConfigureAwait(false);
                    var response = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var apiStatus = JObject.Parse(response)[InitializeDeepSoundCi.S2Hr]?.ToString() ?? InitializeDeepSound0.Err400;

                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        // On success the body is deserialized into ConversationsObject.
                        var dataObject = JsonConvert.DeserializeObject<ConversationsObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        // The complete form, with access token and paging values, is reported
                        // alongside the raw response before returning 400.
                        await Global.SendReport(formContent, response, "GetChatConversationsAsync()").ConfigureAwait(false);
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    Global.ExceptionError(exception, "GetChatConversationsAsync()", "GetChatConversationsAsync()", line: 522);
                    return (404, InitializeDeepSoundZdX.P205 + exception.Message);
                }
            }

            /// <summary>
            /// Delete Full Conversation With One Specific User. [user_id : Type(string)]
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> DeleteChatAsync(string userId)
            {
                // Only three fields are sent, and userId is not checked here, so an empty string
                // is still posted.
                try
                {
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.BinaryD(InitializeConsjAJzDPxR.ExDataJet));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(InitializeConsZOf.SetMySetApi));

                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(InitializeDeepSoundcMjwf.DataArrayqVYJrS, Current.AccessToken),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundfvgD.AllId48, d.A(DE.Js)),
                        new KeyValuePair<string, string>(InitializeDeepSoundkE.DataArrayuserIdAvr28, userId),
                    };

                    var formContent = new FormUrlEncodedContent(dataArray);
                    // Unlike the other chat calls, these awaits omit ConfigureAwait(false) and
                    // resume on the captured context.
                    var responseMessage = await Global.HttpClient.PostAsync(Methods.DeleteChatUrl, formContent);
                    var response = await responseMessage.Content.ReadAsStringAsync();

                    // Status extraction works as in the other methods, with this method's own key
                    // and fallback constants.
                    var apiStatus = JObject.Parse(response)[Requests.InitializeDeepSoundlSJRHMQAI.DataArrayq0Le]?.ToString() ?? InitializeDeepSoundNgBjAW.GetFollowersList400;

                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        // The success payload type MessageDataObject is shared with
                        // DeleteMessagesAsync and SendMessageAsync.
                        var dataObject = JsonConvert.DeserializeObject<MessageDataObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await Global.SendReport(formContent, response, "DeleteChatAsync()");
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    Global.ExceptionError(exception, "DeleteChatAsync()", "DeleteChatAsync()", line: 195);
                    return (404, InitializeDeepSoundhpU.P205 + exception.Message);
                }
            }

            /// <summary>
            /// Delete Specific Message. [message_id : Type(string)]
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> DeleteMessagesAsync(string id)
            {
                try
                {
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.BinaryD(InitializeConsjAJzDPxR.ExDataJet));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(InitializeConshJf.P));

                    // Three pairs sit on one line: the access token, d.A(DE.Js), and the caller's
                    // id under the literal key message_id.
                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoungdSJeYH.GetChatConversationsAsync_as2, Current.AccessToken), new KeyValuePair<string, string>(InitializeDeepSoundwmwrh.All4pb, d.A(DE.Js)), new KeyValuePair<string, string>("message_id", id),
                    };

                    var formContent = new FormUrlEncodedContent(dataArray);
                    var responseMessage = await Global.HttpClient.PostAsync(Methods.MDeleteMessageUrl, formContent).ConfigureAwait(false);
                    var response = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var apiStatus = JObject.Parse(response)[InitializeDeepSound_RcpS.Js96]?.ToString() ?? InitializeDeepSoundskS.Err400;

                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        // A successful delete is parsed into MessageDataObject, the same type the
                        // chat delete and send calls return.
                        var dataObject = JsonConvert.DeserializeObject<MessageDataObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await Global.SendReport(formContent, response, "DeleteMessagesAsync()").ConfigureAwait(false);
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    Global.ExceptionError(exception, "DeleteMessagesAsync()", "DeleteMessagesAsync()", line: 665);
                    return (404, Requests.InitializeDeepSoundsW.ExJwCc + exception.Message);
                }
            }

            /// <summary>
            /// Send Message API3. 
            /// [user_id : Type(string) , text : Type(string) - Optional path : Type(string) , hash : Type(string) ] 
            /// After using getMediaFile() to upload your media and get a path and hash
            /// </summary>
            public static async Task<(int apiStatus, dynamic apiText)> SendMessageAsync(string id, string text, string path, string hash)
            {
                // All four arguments go into the form as given. For a text-only message, path and
                // hash are still sent with whatever the caller passed.
                try
                {
                    if (!Initialize.IsInitialized)
                        throw new Exception(d.BinaryD(InitializeConsjAJzDPxR.ExDataJet));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(InitializeConskpG.P2));

                    // Six pairs are sent: access token, d.A(DE.Js), recipient id, text, path and
                    // hash.
                    var dataArray = new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>(SDR.GetNotificationsSettingsVLhHMAccessToken, Current.AccessToken),
                        new KeyValuePair<string, string>(InitializeDeepSoundLXrMzaD.AllIdPHUr, d.A(DE.Js)),
                        new KeyValuePair<string, string>(SDR.GetChatConversationsAsync_s3, id),
                        new KeyValuePair<string, string>(InitializeDeepSoundxa.GetChatConversationsAsync_t2, text),
                        new KeyValuePair<string, string>(Requests.InitializeDeepSoundIE.UploadMediaFileqXXj, path),
                        new KeyValuePair<string, string>(InitializeDeepSoundtTY.Upload_Media_Fileic1hL, hash)
                    };

                    var formContent = new FormUrlEncodedContent(dataArray);
                    var responseMessage = await Global.HttpClient.PostAsync(Methods.SendMessageUrl, formContent).ConfigureAwait(false);
                    var response = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var apiStatus = JObject.Parse(response)[InitializeDeepSoundoM4xbgJc.DataArraycOFh]?.ToString() ?? InitializeDeepSoundmZ.Err400;

                    if (apiStatus == SDR.GetNotificationsSettingsVLhHMApistatus200)
                    {
                        var dataObject = JsonConvert.DeserializeObject<MessageDataObject>(response); //Json Deserialize >> string To Object 
                        return (200, dataObject);
                    }
                    else
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(response);
                        await Global.SendReport(formContent, response, "SendMessageAsync()").ConfigureAwait(false);
                        return (400, error);
                    }
                }
                catch (Exception exception)
                {
                    // The first label passed here is SendApi3Message, which differs from the
                    // method name given as the second label.
                    Global.ExceptionError(exception, "SendApi3Message", "SendMessageAsync()", line: 424);
                    // As in the other methods, the 404 payload is a string that ends with the
                    // exception message.
                    return (404, InitializeDeepSoundTR.Hpm + exception.Message);
                }
            }
        }
    }
}
