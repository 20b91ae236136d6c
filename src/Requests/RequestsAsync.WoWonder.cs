/*
 * Wraps three form-encoded POST calls to the configured site: plain login, login with an extra
 * domain field, and fetching a user's data with an access token. Each method first requires
 * Site_Url and App_Id to be non-empty, posts App_Id with the caller's values to Site_Url plus an
 * endpoint path from InitializeDeepSound.Api, reads the body as text and tries a typed
 * deserialization. Every result is a tuple: 200 with a typed success object, or a failure code
 * with either a deserialized error object or a message string. Exceptions never leave these
 * methods; they are passed to Methods.DisplayReportResultTrack and turned into a 404 tuple.
 */
using DeepSoundClient.Classes.WoWonder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class WoWonder
        {
            /// <summary>
            /// Log in with username and password
            /// </summary>
            public static async Task<(int respond, object respondObject)> LoginAsync(string username, string password)
            {
                // Everything below, including the configuration guards, runs inside this try, so a
                // guard that throws ends up as a 404 tuple rather than an exception for the
                // caller.
                try
                {
                    // The guards run before any request is built, so a missing setting never
                    // causes a network call.
                    if (string.IsNullOrEmpty(Site_Url))
                        throw new Exception(InitializeDeepSound.d.BinaryD("{\u000D\n \"attribute\": \"Site_Url\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027Site_Url\u0027 is empty please add the link of your site WoWonder in InitializeDeepSound.cs\"\u000D\n\u007D\u000D\n\u007D"));
                    if (string.IsNullOrEmpty(App_Id))
                        throw new Exception("{\u000D\n \"attribute\": \"App_Id\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027App_Id\u0027 is empty please create Access_token \u0027App\u0027 in WoWonder\"\u000D\n\u007D\u000D\n\u007D");

                    var send = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("app_id", App_Id),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                    });

                    // The URL is plain string concatenation, and no separator is inserted between
                    // Site_Url and the endpoint path.
                    var response = await Client.PostAsync(Site_Url + InitializeDeepSound.Api.Login, send);

                    // The HTTP status code is never checked; the outcome depends only on the body
                    // text.
                    var respond = await response.Content.ReadAsStringAsync();

                    // The null-conditional check sends a body that deserializes to null, or one
                    // whose Status is not the integer 200, on to the error parse below; a body
                    // that is not valid JSON throws and reaches the catch.
                    var jsonData = JsonConvert.DeserializeObject<WoWonderAuthObject>(respond);
                    if (jsonData?.Status == 200)
                    {
                        return (200, jsonData);
                    }

                    var error = JsonConvert.DeserializeObject<WoWonderErrorObject>(respond);
                    // Server-reported failures also return 404 here, the same code as the catch
                    // block, so callers tell them apart by the type of respondObject: an error
                    // object here, a string there.
                    return (404, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The exception message is appended to a fixed prefix, so the caller receives
                    // text instead of an error object.
                    return (404, "Please check your details. " + e.Message);
                }
            }

            /// <summary>
            /// Get user session Async 
            /// </summary>
            public static async Task<(int respond, object respondObject)> AuthenticationAsync(string domain, string username, string password)
            {
                try
                {
                    if (string.IsNullOrEmpty(Site_Url))
                        throw new Exception(InitializeDeepSound.d.BinaryD("{\u000D\n \"attribute\": \"Site_Url\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027Site_Url\u0027 is empty please add the link of your site WoWonder in InitializeDeepSound.cs for example \u0027Site_Url = https://domain.com\u0027\"\u000D\n\u007D\u000D\n\u007D"));
                    if (string.IsNullOrEmpty(App_Id))
                        throw new Exception("{\u000D\n \"attribute\": \"App_Id\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027App_Id\u0027 is empty please create Access_token \u0027App\u0027 in WoWonder\"\u000D\n\u007D\u000D\n\u007D");

                    // The same fields as LoginAsync plus domain.
                    var send = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("app_id", App_Id),
                        new KeyValuePair<string, string>("domain", domain),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("password", password),
                    });

                    var response = await Client.PostAsync(Site_Url + InitializeDeepSound.Api.Authorization, send);

                    var respond = await response.Content.ReadAsStringAsync();

                    // JObject.Parse throws on a body that is not a JSON object, which lands in the
                    // outer catch. The value is compared as a string, so both the number 200 and
                    // the string "200" match.
                    var data = JObject.Parse(respond)["auth_messages"]?.ToString();
                    if (data == "200")
                    {
                        // This check runs only after auth_messages is "200". When the connection
                        // state reports not connected, it throws and the outer catch returns 404.
                        if (!Methods.ConnectionState.IsConnected)
                            throw new Exception(InitializeDeepSound.d.BinaryD("{\u000D\n \"attribute\": \"Auth_messages\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Devices Two-factor authentication must be Active on WoWonder to use this function\"\u000D\n\u007D\u000D\n\u007D"));

                        string authError;
                        // The body is parsed a second time for "errors". Any failure here is
                        // reported and replaced with an empty string, which sends control to the
                        // else branch.
                        try
                        {
                            authError = JObject.Parse(respond)["errors"]?.ToString();
                        }
                        catch (Exception e)
                        {
                            Methods.DisplayReportResultTrack(e);
                            authError = "";
                        }

                        // Only an exact match of this text selects the email-confirmation shape,
                        // whose Status is a string. Any other value, including null or empty,
                        // selects the full auth object, whose Status is an integer.
                        if (!string.IsNullOrEmpty(authError) && authError == "Auth email has been sent to your account to activate, please co to your inbox and click on the link to verify your email")
                        {
                            var jsonData = JsonConvert.DeserializeObject<WoWonderAuthMessageObject>(respond);
                            // If the status is not "200", neither branch returns, and control
                            // falls through to the error parse below.
                            if (jsonData?.Status == "200")
                            {
                                return (200, jsonData);
                            }
                        }
                        else
                        {
                            var jsonData = JsonConvert.DeserializeObject<WoWonderAuthObject>(respond);
                            if (jsonData?.Status == 200)
                            {
                                return (200, jsonData);
                            }
                        }
                    }

                    // Reached when auth_messages is not "200" or when the typed status check
                    // failed. Unlike LoginAsync, server-reported failures here return 400.
                    var error = JsonConvert.DeserializeObject<WoWonderErrorObject>(respond);
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Please check your details. " + e.Message);
                }
            }

            /// <summary>
            /// Get all user data from API v4
            /// </summary>
            public static async Task<(int respond, object respondObject)> Get_User_DataV4_Async(string access_token, string userid, string query)
            {
                try
                {
                    if (string.IsNullOrEmpty(Site_Url))
                        throw new Exception(InitializeDeepSound.d.BinaryD("{\u000D\n \"attribute\": \"Site_Url\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027Site_Url\u0027 is empty please add the link of your site WoWonder in InitializeDeepSound.cs for example \u0027Site_Url = https://domain.com\u0027\"\u000D\n\u007D\u000D\n\u007D"));
                    if (string.IsNullOrEmpty(App_Id))
                        throw new Exception("{\u000D\n \"attribute\": \"App_Id\",\u000D\n \"error\": {\u000D\n \"code\": \"Empty value or Null\",\u000D\n \"message\": \"Value of \u0027App_Id\u0027 is empty please create Access_token \u0027App\u0027 in WoWonder\"\u000D\n\u007D\u000D\n\u007D");

                    var send = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("app_id", App_Id),
                        new KeyValuePair<string, string>("access_token", access_token),
                        new KeyValuePair<string, string>("user_id", userid),
                    });
                    // query is appended unchanged after the GetUserData path, with no encoding or
                    // separator added.
                    var response = await Client.PostAsync(Site_Url + InitializeDeepSound.Api.GetUserData + query, send);

                    var respond = await response.Content.ReadAsStringAsync();

                    var jsonData = JsonConvert.DeserializeObject<WoWonderUserDataObject>(respond);
                    // The connection check sits inside the success branch, so a 200 response is
                    // returned only while the connection state reports connected; otherwise the
                    // throw becomes a 404 tuple.
                    if (jsonData?.Status == 200)
                    {
                        if (!Methods.ConnectionState.IsConnected)
                            throw new Exception(InitializeDeepSound.d.BinaryD("{\u000D\n \"attribute\": \"UpdateUserInfoOnLoginAsync\",\u000D\n \"error\": {\u000D\n \"code\": \"False value\",\u000D\n \"message\": \"Value of \u0027UpdateUserInfoOnLoginAsync\u0027 is set to False please set it to True in InitializeDeepSound.cs\"\u000D\n\u007D\u000D\n\u007D"));
                         
                        return (200, jsonData);
                    }

                    var error = JsonConvert.DeserializeObject<WoWonderErrorObject>(respond);
                    // A body that is valid JSON but not a 200 status returns 400 with the error
                    // object; a body that is not valid JSON throws instead.
                    return (400, error);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // This catch uses a different message prefix from the other two methods, but
                    // the same 404 code.
                    return (404, "Something went wrong " + e.Message);
                }
            }
        }
    }
}
