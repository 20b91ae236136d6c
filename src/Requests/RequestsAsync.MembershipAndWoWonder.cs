/*
 * Sends authenticated form POSTs that upgrade a user to pro or mark a track for sale, and holds
 * settings and helpers for a WoWonder login flow. The two User methods share one shape: guard
 * checks, a form carrying the access token, a retried POST, then a check of api_status that picks
 * a typed success object or an error object. Each returns a tuple whose int is 200 on success, 400
 * on a non-200 api_status, or 404 when any exception is thrown, so callers switch on that value
 * rather than on the HTTP status. The WoWonder methods pass a two-factor result through with
 * console logging, and build an access token by Base64-encoding user data as JSON after emptying
 * its list fields.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Classes.WoWonder;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class User
        {
            /// <summary>
            /// Upgrade To Pro
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> UpgradeMembershipAsync(string userId)
            {
                // Every failure inside this block, including the guard exceptions below, a network
                // error or unparseable JSON, ends in the catch and comes back as status 404 with
                // the message text.
                try
                {
                    // Both guards run before any form is built, so an unauthenticated call never
                    // reaches the network.
                    if (!InitializeDeepSound.IsAuthenticated)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("von why inout Func Download Mp3Bytes"));
                    }
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("ay own DATE servers proper noun"));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash_id", InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId)
                    });

                    // The request lambda is passed rather than its task so the helper can call
                    // PostAsync again on each attempt; 4 is passed as the retry argument.
                    var response = await Client.ExecuteWithRetryAsync(() => Client.HttpClient.PostAsync(InitializeDeepSound.ApiUrls.UpdatePro, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();

                    // Parsing to a JObject first lets the code read api_status without knowing
                    // which shape the body has; a body that isn't JSON throws here.
                    var oj = JObject.Parse(respond); 

                    // Comparing ToString() to "200" matches both a numeric 200 and a string "200";
                    // a missing field gives null and falls through to the error path.
                    if (oj["api_status"]?.ToString() == "200")
                    {
                        var result = JsonConvert.DeserializeObject<UpgradeMembershipObject>(respond);
                        return (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    // The sent form and raw reply are logged only on the server-error path; the
                    // caller gets 400 either way.
                    await GlobalRequests.AddErrorLogs(formContent, respond, "UpgradeMembershipAsync");
                    return (400, error);
                }
                catch (Exception e)
                {
                    CrashReport.SetErrorLogs(e, "UpgradeMembershipAsync");
                    return (404, "Error: " + e.Message);
                }
            }

            /// <summary>
            /// Mark As Sale Track
            /// </summary>
            public static async Task<(int apiStatus, dynamic respond)> MarkTrackAsSaleAsync(string userId, string trackId)
            {
                // Same guard, retry and status flow as UpgradeMembershipAsync, with track_id added
                // and a MessageDataObject returned on success.
                try
                {
                    if (!InitializeDeepSound.IsAuthenticated)
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("raw stereo decode fb"));
                    }
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    {
                        throw new Exception(InitializeDeepSound.d.BinaryD("Despite A$AP his penteracontadyo hat double he"));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("hash_id", InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("track_id", trackId)
                    });

                    var response = await Client.ExecuteWithRetryAsync(() => Client.HttpClient.PostAsync(InitializeDeepSound.ApiUrls.UpdateTrackAsSale, formContent), 4);

                    var respond = await response.Content.ReadAsStringAsync();

                    var oj = JObject.Parse(respond);

                    if (oj["api_status"]?.ToString() == "200")
                    {
                        var result = JsonConvert.DeserializeObject<MessageDataObject>(respond);
                        return (200, result);
                    }

                    var error = JsonConvert.DeserializeObject<ErrorObject>(respond);
                    await GlobalRequests.AddErrorLogs(formContent, respond, "MarkTrackAsSaleAsync");
                    return (400, error);
                }
                catch (Exception e)
                {
                    CrashReport.SetErrorLogs(e, "MarkTrackAsSaleAsync");
                    return (404, "Error: " + e.Message);
                }
            }
        }

        public static partial class WoWonder
        {
            /// <summary>
            /// Set only through SetClientWoWonder; null until that call succeeds.
            /// </summary>
            private static string WebsiteUrl { get; set; }

            private static string KeyApp { get; set; }

            /// <summary>
            /// Both values are checked before either is assigned, so a rejected call leaves earlier
            /// settings untouched.
            /// </summary>
            public static void SetClientWoWonder(string website, string key)
            {
                if (string.IsNullOrEmpty(website))
                    throw new Exception(InitializeDeepSound.d.BinaryD("Please enter WebsiteUrl!"));
                if (string.IsNullOrEmpty(key))
                    throw new Exception("Please enter KeyApp!");
                WebsiteUrl = website;
                KeyApp = key;
            }

            /// <summary>
            /// Authenticate your request with Two Factor Authentication
            /// </summary>
            /// <param name="userId">user id</param>
            /// <param name="code">code</param>
            public static async Task<(int apiStatus, dynamic respond)> WoWonderTwoFactorAsync(string userId, string code)
            {
                try
                {
                    // ConfigureAwait(false) means the rest of this method may run off the caller's
                    // context, which the console writes below don't depend on.
                    var (apiStatus, respond) = await HttpClientWoWonder.TwoFactorAsync(userId, code).ConfigureAwait(false);

                    switch (apiStatus)
                    {
                        case 200:
                            {
                                // A 200 whose payload isn't the expected result type still returns
                                // 200; only the logged line differs.
                                if (!(respond is WoWonderResult<WoWonderUserDataObject> result))
                                    Console.WriteLine(DE.UW);
                                else
                                    Console.WriteLine(result.message);
                                break;
                            }
                        default:
                            Console.WriteLine(DE.Yg + respond);
                            break;
                    }

                    return (apiStatus, respond);
                }
                catch (Exception e)
                {
                    // Exceptions here return 400, unlike the User methods, which return 404 when
                    // they catch one.
                    AutoLogout.HandleException(e, "WoWonderTwoFactorAsync");
                    return (400, e.Message);
                }
            }

            /// <summary>
            /// Returns an empty string for null input or any exception, so an empty token means no
            /// usable data.
            /// </summary>
            public static string GetAccessToken(WoWonderUserDataObject dataObject)
            {
                try
                {
                    if (dataObject != null)
                    {
                        // These lists are replaced on the caller's own object, not a copy, so the
                        // caller sees them emptied after this call; the serialized token then
                        // carries none of their entries.
                        dataObject.Family = new List<FamilyObject>();
                        dataObject.Followers = new List<UserDataObject>();
                        dataObject.Following = new List<UserDataObject>();
                        dataObject.JoinedGroups = new List<GroupClass>();
                        dataObject.LikedPages = new List<PageClass>();
                        // The token is plain, reversible Base64 of the JSON text; for example
                        // Base64Encode("ab") yields "YWI=".
                        return Base64Encode(JsonConvert.SerializeObject(dataObject));
                    }
                    return "";
                }
                catch (Exception e)
                {
                    CrashReport.SetErrorLogs(e, "GetAccessToken");
                    return "";
                }
            }

            /// <summary>
            /// Text is turned into UTF-8 bytes before encoding, so non-ASCII characters take more
            /// than one byte each.
            /// </summary>
            internal static string Base64Encode(string text)
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
        }
    }
}
