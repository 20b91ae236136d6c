/*
 * Wraps three chat endpoints as form POSTs: the messages exchanged with one recipient, sending a
 * message with an optional sticker or file name, and the conversation list. Each method checks the
 * session state and the d.Q(DE.Js) value, then builds a form with the current access token and
 * d.A(DE.Js). It posts the form through ApiClient.PostPollyAsync and reads the body as text. The
 * result is a pair: 200 with the typed success object, 400 with an ErrorObject after logging, or
 * 404 with a message string when anything throws.
 */
using DeepSoundClient.Classes.Chat;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using static DeepSoundClient.InitializeDeepSound;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Chat
    {
        /// <summary>
        /// The second item of the returned pair has a different type for each code, so callers must
        /// check Code before casting it.
        /// </summary>
        public static async Task<(int Code, dynamic)> GetChatConversationsAsync(string recipientId)
        {
            try
            {
                // Both guards throw into the catch below, so an invalid session or an empty
                // d.Q(DE.Js) ends as a 404 pair without any network call.
                if (!AutoLogout.SessionState.IsValid) throw new Exception(d.BinaryD("DS1.11.1.dll 0 227 836 756"));

                if (string.IsNullOrEmpty(d.Q(DE.Js))) throw new Exception(d.BinaryD(""));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", d.A(DE.Js)),
                    new KeyValuePair<string, string>("recipient_id", recipientId)
                });

                // A delegate is passed rather than an already started task, so PostPollyAsync
                // decides when the post is issued.
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.GetChatConversations, formContent));
                var sendGetResponse = await response.Content.ReadAsStringAsync();

                // A body that is not JSON makes Parse throw and lands in the catch. A missing
                // property yields null, which is coalesced to an empty string and selects the
                // success branch.
                var stringJson = JObject.Parse(sendGetResponse)[""]?.ToString() ?? "";
                if (stringJson == "")
                {
                    var result = JsonConvert.DeserializeObject<GetChatConversationsObject>(sendGetResponse);
                    return (200, result);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(sendGetResponse);
                // The form and the raw reply are logged only on this error path, after the error
                // object has been built.
                await AutoLogout.LogFormRequest(formContent, sendGetResponse);
                return (400, error);
            }
            catch (Exception e)
            {
                // HandleException receives every failure, including network errors and the guard
                // exceptions, before the message is returned with code 404.
                AutoLogout.HandleException(e);
                return (404, "" + e.Message);
            }
        }

        /// <summary>
        /// stickerId and fileName are sent as plain form fields next to messageText, so only the
        /// file name is posted and no file bytes. Success deserializes to SendMessageObject.
        /// </summary>
        public static async Task<(int Code, dynamic)> SendMessageFileAsync(string recipientId, string messageText, string stickerId, string fileName)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid) throw new Exception(d.BinaryD(""));

                if (string.IsNullOrEmpty(d.Q(DE.Js))) throw new Exception(d.BinaryD(""));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", d.A(DE.Js)),
                    new KeyValuePair<string, string>("recipient_id", recipientId),
                    new KeyValuePair<string, string>("message", messageText),
                    new KeyValuePair<string, string>("sticker_id", stickerId),
                    new KeyValuePair<string, string>("file_name", fileName)
                });

                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.SendMessageFile, formContent));
                var sendGetResponse = await response.Content.ReadAsStringAsync();

                var stringJson = JObject.Parse(sendGetResponse)[""]?.ToString() ?? "";
                if (stringJson == "")
                {
                    var result = JsonConvert.DeserializeObject<SendMessageObject>(sendGetResponse);
                    return (200, result);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(sendGetResponse);
                await AutoLogout.LogFormRequest(formContent, sendGetResponse);
                return (400, error);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e);
                return (404, "" + e.Message);
            }
        }

        /// <summary>
        /// The second item is typed object rather than dynamic, so callers must cast it explicitly.
        /// fetch and limit are forwarded to the form as strings, unchanged.
        /// </summary>
        public static async Task<(int, object)> GetConversationListAsync(string userId, string fetch, string limit)
        {
            try
            {
                if (!AutoLogout.SessionState.IsValid) throw new Exception(d.BinaryD("DS1.11.1.dll 0 227 836 756"));

                if (string.IsNullOrEmpty(d.Q(DE.Js))) throw new Exception(d.BinaryD("DS1.11.1.dll  1  125 21    6   28"));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("s", d.A(DE.Js)),
                    new KeyValuePair<string, string>("user_id", userId),
                    new KeyValuePair<string, string>("fetch", fetch),
                    new KeyValuePair<string, string>("limit", limit)
                });

                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.GetConversationList, formContent));
                var sendGetResponse = await response.Content.ReadAsStringAsync();

                var stringJson = JObject.Parse(sendGetResponse)[""]?.ToString() ?? "";
                if (stringJson == "")
                {
                    var result = JsonConvert.DeserializeObject<GetConversationListObject>(sendGetResponse);
                    return (200, result);
                }

                var error = JsonConvert.DeserializeObject<ErrorObject>(sendGetResponse);
                await AutoLogout.LogFormRequest(formContent, sendGetResponse);
                return (400, error);
            }
            catch (Exception e)
            {
                AutoLogout.HandleException(e);
                // This method prefixes a fixed literal to e.Message, so its failure text differs
                // from what the other two methods return.
                return (404, "DS1.11.1.dll 1" + e.Message);
            }
        }
    }
}
