/*
 * Sends four form-encoded POST requests for the signed-in user's PayPal email and for paid sound
 * purchases and sales, then turns each reply into a status code and an object. Every method
 * follows the same order: check connectivity and the configured value, build the form with the
 * current access token and a hash, post through ApiClient, read the body and branch on its
 * "api_status" field. Callers get 200 with a typed object, 400 with an ErrorObject, or 404 with a
 * message string, so they must check Code before casting Respond. No state is kept between calls
 * beyond what Current and ApiClient hold.
 */
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Core;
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
        //##############################################################################################################################################################
        public static partial class User
        {
            //##############################################################################################################################################################
            /// <summary>
            /// GetMyPayPalEmail
            /// </summary>
            public static async Task<(int Code, object Respond)> GetMyPayPalEmailAsync(string userId, string limit, string offset)
            {
                // The try covers every step, so failed checks, network errors and unparsable
                // replies all end as the 404 tuple below instead of reaching the caller.
                try
                {
                    // When offline this throws before any request is built, which sends control
                    // straight to the catch block.
                    if (!Methods.CheckConnectivity()) //Run only When connected
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorInternetConnection));
                    // A null or empty result here stops the request the same way, since no call
                    // should go out without it.
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) //check domain not null
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorWebsiteUrl));

                    // The same content instance is captured by the post lambda and later handed to
                    // the logging call on failure, so both see the exact fields that were sent.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("account_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", AppTools.GetHash(DE.Js)),
                        new KeyValuePair<string, string>("user_id", userId),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // The lambda builds a fresh PostAsync call each time it is invoked, rather
                    // than passing in one already-started task.
                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(WebUrlRequest.GetMyPayPalEmail, formContent), 4);

                    // Reading and parsing run inside Task.Run, and any exception thrown there
                    // comes back through this await to the outer catch.
                    return await Task.Run<(int, object)>(async () =>
                    {
                        // The body is read as text once and reused for the status check and for
                        // the typed deserialization.
                        var respondBody = await respond.Content.ReadAsStringAsync();

                        // A body that is not a JSON object makes Parse throw, which ends as the
                        // 404 result.
                        var o = JObject.Parse(respondBody);
                        // A missing "api_status" gives null, and the ?? turns it into an empty
                        // string, so it fails the check below. A numeric 200 and the string "200"
                        // both print as "200" and pass.
                        var apiStatus = o["api_status"]?.ToString() ?? string.Empty;
                        // Anything but "200", for example "400" or an empty value, is treated as
                        // an API error.
                        if (apiStatus != "200")
                        {
                            // The whole error body is deserialized, so the caller gets the
                            // server's own error fields.
                            var error = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                            // The sent form, the raw reply and this method's name are passed along
                            // before the 400 result is returned.
                            await AutoLogout.LogFormRequest(formContent, respondBody, nameof(GetMyPayPalEmailAsync));
                            return (400, error);
                        }

                        // Only a reply whose status is "200" reaches this deserialization.
                        var dataObjects = JsonConvert.DeserializeObject<GetMyPayPalEmailObject>(respondBody);

                        return (200, dataObjects);
                    });
                }
                catch (Exception e)
                {
                    // The exception is reported before it is reduced to text, so the caller only
                    // sees its message.
                    Methods.DisplayReportResultTrack(e);
                    // Code 404 here means a local or transport failure, not a server reply, and
                    // Respond is a string rather than a typed object.
                    return (404, "Last error: " + e.Message);
                }
            }
            //##############################################################################################################################################################

            //##############################################################################################################################################################
            /// <summary>
            /// SetMyPayPalEmail
            /// </summary>
            public static async Task<(int Code, object Respond)> SetMyPayPalEmailAsync(string paypal, string paypalEmail)
            {
                // Same flow as the method above, but parsing runs on the calling context instead
                // of inside Task.Run.
                try
                {
                    if (!Methods.CheckConnectivity()) //Run only When connected
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorInternetConnection));
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) //check domain not null
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorWebsiteUrl));

                    // Both PayPal values go out exactly as passed; nothing here trims or validates
                    // them.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("account_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", AppTools.GetHash(DE.Js)),
                        new KeyValuePair<string, string>("paypal", paypal),
                        new KeyValuePair<string, string>("paypal_email", paypalEmail),
                    });

                    // Same post pattern, aimed at the set endpoint.
                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(WebUrlRequest.SetMyPayPalEmail, formContent), 4);

                    // Any exception from reading the body is caught below and returned as a 404.
                    var respondBody = await respond.Content.ReadAsStringAsync();

                    var o = JObject.Parse(respondBody);
                    var apiStatus = o["api_status"]?.ToString() ?? string.Empty;
                    // The same "api_status" rule applies: only the exact text "200" counts as
                    // success.
                    if (apiStatus != "200")
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                        await AutoLogout.LogFormRequest(formContent, respondBody, nameof(SetMyPayPalEmailAsync));
                        return (400, error);
                    }

                    // On success the reply is read as SetMyPayPalEmailObject.
                    var dataObjects = JsonConvert.DeserializeObject<SetMyPayPalEmailObject>(respondBody);

                    return (200, dataObjects);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Last error: " + e.Message);
                }
            }
            //##############################################################################################################################################################

            //##############################################################################################################################################################
            /// <summary>
            /// GetMyPurchases
            /// </summary>
            public static async Task<(int Code, object Respond)> GetMyPurchasesAsync(string sound, string limit = "8", string offset = "0")
            {
                // With the defaults a call asks for limit "8" from offset "0". Both stay strings
                // and are sent unchanged.
                try
                {
                    if (!Methods.CheckConnectivity()) //Run only When connected
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorInternetConnection));
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) //check domain not null
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorWebsiteUrl));

                    // The sound argument is sent as given, including a null or empty value.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("account_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", AppTools.GetHash(DE.Js)),
                        new KeyValuePair<string, string>("sound", sound),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    // Parsing after this post runs inline, unlike the sales method below.
                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(WebUrlRequest.GetMyPurchases, formContent), 4);

                    var respondBody = await respond.Content.ReadAsStringAsync();

                    var o = JObject.Parse(respondBody);
                    var apiStatus = o["api_status"]?.ToString() ?? string.Empty;
                    if (apiStatus != "200")
                    {
                        var error = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                        await AutoLogout.LogFormRequest(formContent, respondBody, nameof(GetMyPurchasesAsync));
                        return (400, error);
                    }

                    // Success is read as MyPurchasesObject, the same type the sales method uses.
                    var dataObjects = JsonConvert.DeserializeObject<MyPurchasesObject>(respondBody);

                    return (200, dataObjects);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    return (404, "Last error: " + e.Message);
                }
            }
            //##############################################################################################################################################################

            //##############################################################################################################################################################
            /// <summary>
            /// GetMonetizationSales
            /// </summary>
            public static async Task<(int Code, object Respond)> GetMonetizationSalesAsync(string sound, string limit = "8", string offset = "0")
            {
                // Mirrors GetMyPurchasesAsync in its form fields and defaults but posts to the
                // sales endpoint and parses inside Task.Run.
                try
                {
                    if (!Methods.CheckConnectivity()) //Run only When connected
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorInternetConnection));
                    if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js))) //check domain not null
                        throw new Exception(AppTools.BinaryD(AppTools.ErrorWebsiteUrl));

                    // The field names match the purchases request, so the endpoint alone tells the
                    // two requests apart.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("account_id", Current.AccessToken),
                        new KeyValuePair<string, string>("hash", AppTools.GetHash(DE.Js)),
                        new KeyValuePair<string, string>("sound", sound),
                        new KeyValuePair<string, string>("limit", limit),
                        new KeyValuePair<string, string>("offset", offset),
                    });

                    var respond = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(WebUrlRequest.GetMonetizationSales, formContent), 4);

                    // As in GetMyPayPalEmailAsync, errors thrown inside this delegate surface at
                    // the await and are caught below.
                    return await Task.Run<(int, object)>(async () =>
                    {
                        var respondBody = await respond.Content.ReadAsStringAsync();

                        var o = JObject.Parse(respondBody);
                        var apiStatus = o["api_status"]?.ToString() ?? string.Empty;
                        if (apiStatus != "200")
                        {
                            var error = JsonConvert.DeserializeObject<ErrorObject>(respondBody);
                            await AutoLogout.LogFormRequest(formContent, respondBody, nameof(GetMonetizationSalesAsync));
                            return (400, error);
                        }

                        // The sales reply is deserialized into MyPurchasesObject, so callers read
                        // sales and purchases through one type.
                        var dataObjects = JsonConvert.DeserializeObject<MyPurchasesObject>(respondBody);

                        return (200, dataObjects);
                    });
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e);
                    // The message is prefixed with "Last error: ", so callers that show it get
                    // that prefix too.
                    return (404, "Last error: " + e.Message);
                }
            }
            //##############################################################################################################################################################
        }
        //##############################################################################################################################################################
    }
}
