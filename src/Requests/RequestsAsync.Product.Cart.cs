/*
 * Wraps three product endpoints (creating a listing, adding an item to the cart and hiding a
 * listing) as form-encoded POSTs that follow one pattern. Each checks connectivity and a
 * configured value, builds fields led by the access token and server key, sends them through
 * ApiClient.PostPollyAsync and then branches on the reply's api_status. Each returns a tuple whose
 * code tells the caller how to read respond: 200 with the success payload, 400 with an ErrorObject
 * after the request is logged, or 404 with an "Error ..." string when anything throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using static DeepSoundClient.InitializeDeepSound;
using DeepSoundClient.Classes.Comments;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Console = System.Console;
using Object = System.Object;

namespace DeepSoundClient.Requests;

/// <summary>
/// Get data by connecting to the API (Async Version)
/// Get Data API + Post Data API + Post File API + Download File API
/// </summary>
public static partial class RequestsAsync
{
    #region Product

    public static partial class Product
    {
        /// <summary>
        /// Sends every argument unchanged as a form field; type_ becomes "type" and qh1 becomes
        /// "qh", so the parameter names differ from the field names the server receives.
        /// </summary>
        public static async Task<(int apiStatus, Object respond)> CreateProduct(string title, string description, string price, string category, string location, string type_, string qh1, string currency)
        {
            try
            {
                // Throwing here instead of returning sends the offline case through the catch
                // block, so it ends up as a 404 tuple like any other failure.
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.boolean));

                // If this lookup yields null or empty, the method throws before any form or
                // request is built.
                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.stringEmpty));

                // The access token is read from Current when the form is built, so a token that
                // changes later does not affect this request.
                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("title", title),
                    new KeyValuePair<string, string>("description", description),
                    new KeyValuePair<string, string>("price", price),
                    new KeyValuePair<string, string>("category", category),
                    new KeyValuePair<string, string>("location", location),
                    new KeyValuePair<string, string>("type", type_),
                    new KeyValuePair<string, string>("qh", qh1),
                    new KeyValuePair<string, string>("currency", currency),
                });

                // The POST is passed as a lambda, so PostPollyAsync invokes it itself instead of
                // getting an already started task; the same formContent instance is used on each
                // call.
                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.CreateProduct, formContent), 4);
                var responseData = await response.Content.ReadAsStringAsync();

                // A reply of {"api_status":200} or {"api_status":"200"} gives "200" through
                // ToString; a missing key falls back to "0" and takes the error branch, and a body
                // that is not JSON throws and becomes 404.
                if ((JObject.Parse(responseData)["api_status"]?.ToString() ?? "0") == "200")
                {
                    var dataObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Product.GetProductDataObject>(responseData);
                    return (200, dataObject);
                }
                else
                {
                    // The same body is read as an ErrorObject, and the sent form plus the reply
                    // are passed to AutoLogout.LogFormRequest before 400 is returned.
                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    await AutoLogout.LogFormRequest(formContent, responseData, "CreateProduct");
                    return (400, error);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are handed to AutoLogout.HandleException and not rethrown, so callers
                // see failures only through the 404 code and message.
                AutoLogout.HandleException(exception, "CreateProduct", "RequestsAsync.cs", 209);
                return (404, "Error " + exception.Message);
            }
        }

        /// <summary>
        /// Unlike the other two methods, a success here returns the raw response string and not a
        /// deserialized object, so callers must cast respond to string.
        /// </summary>
        public static async Task<(int apiStatus, Object respond)> AddToCart(string productId, string type)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.boolean));

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.stringEmpty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("id", productId),
                    new KeyValuePair<string, string>("type", type),
                });

                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.AddToCart, formContent), 4);
                // Reading and parsing the body run inside Task.Run; exceptions from that work
                // surface at this await and still reach the catch below.
                return await Task.Run<(int apiStatus, Object respond)>(async () =>
                {
                    var responseData = await response.Content.ReadAsStringAsync();
                    // Same api_status test as the other methods; only "200" counts as success.
                    if ((JObject.Parse(responseData)["api_status"]?.ToString() ?? "0") == "200")
                        return (200, responseData);

                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    await AutoLogout.LogFormRequest(formContent, responseData, "AddToCart");
                    return (400, error);
                });
            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "AddToCart", "RequestsAsync.cs", 434);
                return (404, "Error " + exception.Message);
            }
        }

        /// <summary>
        /// Sends only the product id beside the credentials, and on success reads the reply as the
        /// same GetProductDataObject that CreateProduct returns.
        /// </summary>
        public static async Task<(int apiStatus, Object respond)> HideProduct(string productId)
        {
            try
            {
                if (!Methods.CheckConnectivity())
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.boolean));

                if (string.IsNullOrEmpty(InitializeDeepSound.d.Q(DE.Js)))
                    throw new Exception(InitializeDeepSound.d.BinaryD(GlobalString.stringEmpty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("access_token", Current.AccessToken),
                    new KeyValuePair<string, string>("server_key", InitializeDeepSound.d.A(DE.Js)),
                    new KeyValuePair<string, string>("id", productId),
                });

                var response = await ApiClient.PostPollyAsync(() => ApiClient.Client.PostAsync(ApiUrls.HideProduct, formContent), 4);
                var responseData = await response.Content.ReadAsStringAsync();

                if ((JObject.Parse(responseData)["api_status"]?.ToString() ?? "0") == "200")
                {
                    var dataObject = JsonConvert.DeserializeObject<DeepSoundClient.Classes.Product.GetProductDataObject>(responseData);
                    return (200, dataObject);
                }
                else
                {
                    var error = JsonConvert.DeserializeObject<ErrorObject>(responseData);
                    await AutoLogout.LogFormRequest(formContent, responseData, "HideProduct");
                    return (400, error);
                }

            }
            catch (Exception exception)
            {
                AutoLogout.HandleException(exception, "HideProduct", "RequestsAsync.cs", 253);
                return (404, "Error " + exception.Message);
            }
        }
    }
    #endregion
}
