using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// User: the names its request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        /// <summary> The licence store under the name Method (Get_key, GetSignature) </summary>
        internal static DE Method => d;

        internal static partial class EndPoints
        {
            internal const string UpdateProfileDetails = "/update_profile_details";
        }

        internal static partial class ApiUrls
        {
            internal const string SelectedGenresFollowing = "/selected_genres_following";
            internal const string UpdateInfo = "/update_info";
            internal const string UpdateUsername = "/update_username";
        }
    }

    #region RequestsAsync.User.ProfileDetails.cs

    internal static partial class HttpHelper
    {
        internal static Task<HttpResponseMessage> WithPolicy(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);

        /// <summary> The answer's api_status (400 when it has none) and the answer as a dictionary </summary>
        internal static Task<(int apiStatus, object respond)> ResultApi(string json)
        {
            // JSON "null" gives a null dictionary and a status of 400. Invalid JSON, or a
            // top-level array, throws here.
            var respond = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            // Both the string "200" and the number 200 give 200. A missing or non-numeric
            // api_status gives 400.
            var apiStatus = int.TryParse(respond?.GetValueOrDefault("api_status")?.ToString(), out var status) ? status : 400;
            // The work is synchronous, and Task.FromResult only wraps the result.
            return Task.FromResult((apiStatus, (object)respond));
        }

        /// <summary> The answer's data as one JSON token, whether it was an object, a list or a value </summary>
        internal static object Hybrid_Data(object data) => JToken.FromObject(data);
    }

    /// <summary> The codes UpdateProfileDetailsAsync answers with: the library's 400 (error object) and 404 (error text) </summary>
    internal enum ResultApi
    {
        /// <summary>
        /// Several members share 404, so they compare equal, and ToString on 404 may return any of
        /// their names.
        /// </summary>
        InvalidStructureException = 400,
        ServerError = 404,
        AuthorizationFailed = 404,
        HtmlDocument = 404,
        SettingsException = 404,
        Exception = 404
    }

    #endregion

    #region RequestsAsync.User.UserData.cs

    internal static partial class DeepSoundTools
    {
        internal static string BinaryD(string text) => InitializeDeepSound.d.BinaryD(text);

        /// <summary> The site URL value read from the licence blob </summary>
        internal static string GetConfig(string data) => InitializeDeepSound.d.Q(data);

        /// <summary>
        /// There is one overload per content type, and both log the request body with the answer.
        /// </summary>
        internal static Task PostError(FormUrlEncodedContent content, string response, string memberName) => AutoLogout.LogFormRequest(content, response, memberName);

        internal static Task PostError(MultipartFormDataContent content, string response, string memberName) => AutoLogout.LogMultipartRequest(content, response, memberName);

        /// <summary>
        /// Only the member name is passed, with no file or line.
        /// </summary>
        internal static void PostError(Exception exception, string memberName) => AutoLogout.HandleException(exception, memberName);
    }

    internal static partial class Endpoints
    {
        internal const string OnUserId = "/get_user_data";

        /// <summary> Absolute: the upload runs on its own HttpClient, which has no base address </summary>
        internal static string OnUpdateImage => InitializeDeepSound.WebsiteUrl + "/update_image";

        internal const string SEARCH_FOR_USERS = "/search_for_users";
        internal const string GET_PRO_INFO = "/get_pro_info";
        internal const string GET_FEEDS = "/get_feeds";
    }

    #endregion

    #region RequestsAsync.User.Image.cs

    internal static partial class ListUtils
    {
        internal static class SettingsSiteList
        {
            /// <summary>
            /// This is int? but never null here, since WaitTimeDelay is read directly.
            /// </summary>
            internal static int? PostTimeout => ApiClient.WaitTimeDelay;
        }
    }

    #endregion

    #region RequestsAsync.User.Search.cs

    internal static partial class AppSettings
    {
        /// <summary>
        /// The English text itself is the lookup key, so rewording it changes the message found.
        /// </summary>
        internal static string NetworkUnavailable => InitializeDeepSound.d.BinaryD("Network unavailable");

        internal static string AccessTokenNotAvailable => InitializeDeepSound.d.BinaryD("Access token not available");

        /// <summary>
        /// This forwards the server key as InitializeDeepSound holds it.
        /// </summary>
        internal static string ServerKey => InitializeDeepSound.ServerKey;
    }

    #endregion

    #region RequestsAsync.User.cs

    internal static partial class InternetConnectionClass
    {
        internal static bool CheckConnection() => Methods.CheckConnectivity();
    }

    internal static partial class ErrorText
    {
        /// <summary>
        /// These keys are literal English text, so any edit to the wording changes the key.
        /// </summary>
        internal static string TextNoInternetConnection => InitializeDeepSound.d.BinaryD("No internet connection");

        internal static string TextIsEmpty => InitializeDeepSound.d.BinaryD("The access token is empty");

        /// <summary>
        /// The trailing space is part of the key.
        /// </summary>
        internal static string TextException => InitializeDeepSound.d.BinaryD("Exception: ");
    }

    internal static partial class UserDetails
    {
        internal static string AccessToken => Current.AccessToken;
    }

    internal static partial class PostsUrls
    {
        internal const string FetchUserData = "/fetch_user_data";
        internal const string FollowUser = "/follow_user";
        internal const string BlockUser = "/block_user";
        internal const string UnblockUser = "/unblock_user";
    }

    #endregion

    #region RequestsAsync.User.Settings.cs

    internal partial class StatusCodesHelper
    {
        /// <summary> A good answer (api_status 200) as MessageObject; otherwise the ErrorObject, logged under the description </summary>
        internal async Task<(int Code, object Data)> ReadMessageResultAsync(HttpResponseMessage response, FormUrlEncodedContent content, string description)
        {
            // JObject.Parse throws on invalid JSON or a non-object answer, before anything is
            // logged.
            var result = await response.Content.ReadAsStringAsync();
            // The status is compared as text, so 200 and "200" both succeed. A missing api_status
            // counts as failure.
            if ((JObject.Parse(result)["api_status"]?.ToString() ?? "400") == "200")
                return (200, JsonConvert.DeserializeObject<MessageObject>(result));

            // Every non-200 status, such as 404, comes back as 400. Only this path logs the
            // request.
            var errors = JsonConvert.DeserializeObject<ErrorObject>(result);
            await AutoLogout.LogFormRequest(content, result, description);
            return (400, errors);
        }
    }

    internal static partial class CodeDescriptionList
    {
        /// <summary>
        /// The value equals the name, so renaming it changes the description the failure is logged
        /// under.
        /// </summary>
        internal const string UserNameChanged = nameof(UserNameChanged);
    }

    #endregion
}

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary> The licence blob </summary>
        internal static string Time => Js;

        /// <summary> The site URL value read from the licence blob </summary>
        internal string Get_key(string data) => Q(data);

        /// <summary> The server-key value read from the licence blob </summary>
        internal string GetSignature(string data) => A(data);
    }
}

namespace DeepSoundClient.Classes.Common
{
    internal static partial class Constants
    {
        /// <summary> Absolute: the upload runs on its own HttpClient, which has no base address </summary>
        internal static string IMAGEUser => InitializeDeepSound.WebsiteUrl + "/update_image_user";

        /// <summary>
        /// This has the same value as Requests.EndPoints.UpdateUserData, so it must be changed
        /// there.
        /// </summary>
        internal const string USERData = DeepSoundClient.Requests.EndPoints.UpdateUserData;
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        internal static partial class Global
        {
            /// <summary>
            /// This is the shared client, the same one behind every Client name in these files.
            /// </summary>
            internal static HttpClient Client => ApiClient.Client;

            internal static int TimeOutMinutes => ApiClient.WaitTimeDelay;
        }
    }
}
