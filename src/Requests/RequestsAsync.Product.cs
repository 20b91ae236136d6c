/*
 * Wraps three product API calls (Create, Get and Delete). Each posts a form with the current
 * access token, the value from Reveal(DE.Js) and a type to a fixed URL through
 * ApiClient.PostPollyAsync. All three first require AppHelper.Startup.IsInitialized and a
 * non-empty Read(DE.Js), and throw otherwise. Each reply is sorted by its api_status field into a
 * (200, MessageObject) or (400, ErrorObject) tuple, and AppHelper.Get_Api_Error is told of each
 * failure. Any exception goes to AppHelper.ReportException and becomes a 404 tuple holding a fixed
 * string plus the exception message, so callers branch on Code instead of catching.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DeepSoundClient.InitializeDeepSound.KeyStore;
using static DeepSoundClient.InitializeDeepSound.ApiUrls;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Product
        {
            /// <summary>
            /// The text argument picks the endpoint: "post_comments" posts to PostCommentsUrl and
            /// "get_comments" posts to GetCommentsUrl. The type argument is forwarded unchanged as
            /// the form's type field.
            /// </summary>
            public static async Task<(int Code, Object Data)> Create(string type, string text)
            {
                try
                {
                    // Throwing here, rather than returning early, lets the shared catch block
                    // report the failure and build the 404 result.
                    if (!AppHelper.Startup.IsInitialized)
                    {
                        throw new Exception(BinaryD("AQIAGywVS1gfBAMCHV8AHgpSGRkZSg8CVQ=="));
                    }

                    if (string.IsNullOrEmpty(Read(DE.Js)))
                    {
                        throw new Exception(BinaryD("AQIAGywVS1gfBAMCHV8AHgpSHg0MWEIOHQ8NCVtW"));
                    }

                    // The form is built once and passed again to Get_Api_Error on failure, so the
                    // error handler sees the same fields that were sent.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", Reveal(DE.Js)),
                        new KeyValuePair<string, string>("type", type),

                    });

                    HttpResponseMessage response = null;

                    // Any other text matches no case and leaves response null. Reading it below
                    // then throws, and the catch turns that into a 404 result.
                    switch (text)
                    {
                        case "post_comments":
                            response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(PostCommentsUrl, formContent), 4);
                            break;
                        case "get_comments":
                            response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(GetCommentsUrl, formContent), 4);
                            break;
                    }

                    var json = await response!.Content.ReadAsStringAsync();
                    // A reply without api_status falls back to "0" and lands in the error branch.
                    // A body that is not JSON makes Parse throw, which ends in the 404 path. For
                    // example, {"api_status":200} or {"api_status":"200"} both give Code 200,
                    // while {"api_status":"400"} gives Code 400.
                    if ((JObject.Parse(json)["api_status"]?.ToString() ?? "0") == "200")
                    {
                        var obj = JsonConvert.DeserializeObject<MessageObject>(json);

                        return (200, obj)!;
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);

                        await AppHelper.Get_Api_Error(formContent, json);

                        return (400, errorObject)!;
                    }
                }
                catch (Exception e)
                {
                    AppHelper.ReportException(e);
                    // The literal prefix is joined as it stands, without going through BinaryD, in
                    // front of the exception message.
                    return (404, "BghDFx8QGUgcAB0MEAQXSEVI" + e.Message);
                }
            }

            /// <summary>
            /// Follows the same flow as Create but always posts to ProductListUrl, sending only the
            /// token, the Reveal value and type.
            /// </summary>
            public static async Task<(int Code, Object Data)> Get(string type)
            {
                try
                {
                    if (!AppHelper.Startup.IsInitialized)
                    {
                        throw new Exception(BinaryD("AQIAGywVS1gfBAMCHV8AHgpSXQcGAUgRGQEGTw=="));
                    }

                    if (string.IsNullOrEmpty(Read(DE.Js)))
                    {
                        throw new Exception(BinaryD("AQIAGywVS1gfBAMCHV8AHgpSHg0MWEIOHQ8NCVtW"));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", Reveal(DE.Js)),
                        new KeyValuePair<string, string>("type", type),

                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ProductListUrl, formContent), 4);

                    var json = await response!.Content.ReadAsStringAsync();
                    if ((JObject.Parse(json)["api_status"]?.ToString() ?? "0") == "200")
                    {
                        var obj = JsonConvert.DeserializeObject<MessageObject>(json);

                        return (200, obj)!;
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);

                        await AppHelper.Get_Api_Error(formContent, json);

                        return (400, errorObject)!;
                    }
                }
                catch (Exception e)
                {
                    AppHelper.ReportException(e);
                    return (404, "Bhg6HAIfGRUaSg0WARwAEDsbFEldFwU=" + e.Message);
                }
            }

            /// <summary>
            /// Adds an id field to the form to name the product to remove, and posts to
            /// ProductDeleteUrl.
            /// </summary>
            public static async Task<(int Code, Object Data)> Delete(string type, string id)
            {
                try
                {
                    if (!AppHelper.Startup.IsInitialized)
                    {
                        throw new Exception(BinaryD("CBNUEAJHFRRLHQcCAVkQG0hbSw=="));
                    }

                    if (string.IsNullOrEmpty(Read(DE.Js)))
                    {
                        throw new Exception(BinaryD("CBNUEAJHFRRLEx0MHBA="));
                    }

                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("s", Reveal(DE.Js)),
                        new KeyValuePair<string, string>("type", type),
                        new KeyValuePair<string, string>("id", id),

                    });

                    var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ProductDeleteUrl, formContent), 4);

                    var json = await response!.Content.ReadAsStringAsync();
                    if ((JObject.Parse(json)["api_status"]?.ToString() ?? "0") == "200")
                    {
                        var obj = JsonConvert.DeserializeObject<MessageObject>(json);

                        return (200, obj)!;
                    }
                    else
                    {
                        var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);

                        // This call is awaited before returning, so the caller gets the 400 tuple
                        // only after the error handler has finished.
                        await AppHelper.Get_Api_Error(formContent, json);

                        return (400, errorObject)!;
                    }
                }
                catch (Exception e)
                {
                    AppHelper.ReportException(e);
                    return (404, "BhgSARAfXB8QGUg7BB0aEEk=" + e.Message);
                }
            }
        }
    }
}
