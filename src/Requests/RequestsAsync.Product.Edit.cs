/*
 * Sends product edit and product view requests to the API as POSTs and turns each JSON reply into
 * a status-coded tuple. Both methods run the same two guard checks first. They then build form
 * content carrying Current.AccessToken and send it through ApiRequest.ExecuteWithPolicyAsync with
 * 4 as its second argument. An "api_status" of "200" returns a typed object with code 200; any
 * other reply is logged through AutoLogout and returned as an ErrorObject with code 400. Any
 * exception, a failed guard included, is reported and returned as code 404 with a string.
 */
using DeepSoundClient.Classes;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Product;
using DeepSoundClient.Core;
using static DeepSoundClient.InitializeDeepSound;
using MimeTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Product
        {
            /// <summary>
            /// Callers must check StatusCode before casting ResultObject: 200 carries a
            /// GetProductDataObject, 400 an ErrorObject and 404 a string. A null or empty
            /// attachmentsObject sends only the text fields.
            /// </summary>
            public static async Task<(int StatusCode, dynamic ResultObject)> EditProduct(string productId, string sell, string price, string des, string title, string attachment, string category, List<AttachmentsObject> attachmentsObject = null)
            {
                try
                {
                    // A throw from either guard skips the request entirely and lands in the catch,
                    // which yields the 404 result.
                    if (d.BinaryD(d.X) != Methods.GetMachineGuid())
                        throw new Exception(d.BinaryD(d.EA));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(d.II));

                    // The boundary is a new GUID on every call, and each part name is the form key
                    // the server reads; values are sent exactly as passed.
                    using var multipartFormDataContent = new MultipartFormDataContent(Guid.NewGuid().ToString())
                    {
                        //Add String to parameters
                        {new StringContent(Current.AccessToken), "access_token"},
                        {new StringContent(d.A(DE.Js)), "Did"},
                        {new StringContent(productId), "Product_Id"},
                        {new StringContent(sell), "Sell"},
                        {new StringContent(price), "Price"},
                        {new StringContent(des), "Des"},
                        {new StringContent(title), "Title"},
                        {new StringContent(attachment), "NewAtt"},
                        {new StringContent(category), "Category"},
                    };

                    // For a null list, Count is null and null > 0 is false, so the file loop is
                    // skipped.
                    if (attachmentsObject?.Count > 0)
                    {
                        foreach (var file in attachmentsObject)
                        {
                            // A missing or unreadable path throws here, and the whole call returns
                            // 404 before anything is sent.
                            var fileContent = new StreamContent(System.IO.File.OpenRead(file.FileUrl));
                            // The MIME lookup uses the text after the last dot, so
                            // "C:\music\cover.jpg" is looked up as "jpg".
                            fileContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(MimeTypeMap.GetMimeType(file.FileUrl?.Split('.').LastOrDefault()));
                            // All files share the part name "product_files". The file name drops
                            // both backslash and slash folders, so "/sdcard/a/b.png" becomes
                            // "b.png".
                            fileContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
                            {
                                Name = "product_files",
                                FileName = file.FileUrl?.Split('\\').LastOrDefault()?.Split('/').LastOrDefault()
                            };

                            multipartFormDataContent.Add(fileContent);
                        }
                    }

                    // HttpClient will not send one HttpRequestMessage twice, so the lambda calls
                    // ApiClient.CopyRequest each time it runs rather than sending request itself.
                    using var request = new System.Net.Http.HttpRequestMessage
                    {
                        RequestUri = new Uri(InitializeDeepSound.d.A(DE.wi) + InitializeDeepSound.d.A(DE.QI)),
                        Method = System.Net.Http.HttpMethod.Post,
                        Content = multipartFormDataContent
                    };

                    var response = await ApiRequest.ExecuteWithPolicyAsync(() => ApiRequest.HttpClient.SendAsync(ApiClient.CopyRequest(request)), 4);
                    string json = await response.Content.ReadAsStringAsync();

                    // A reply without "api_status" defaults to "0" and takes the error path; a
                    // numeric 200 in the JSON still compares equal as the string "200".
                    var jsonData = JObject.Parse(json)["api_status"]?.ToString() ?? "0";

                    if (jsonData == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<GetProductDataObject>(json);
                        return (200, dataObject);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);

                    // The request logged is the same multipart content that was sent, together
                    // with the raw reply.
                    await AutoLogout.LogMultipartRequest(multipartFormDataContent, json, nameof(EditProduct));

                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    Methods.DisplayReportResultTrack(e, nameof(EditProduct), "API_Request", 151);
                    // Code 404 here marks a local failure or exception, not an HTTP 404 from the
                    // server.
                    return (404, d.NNN + e.Message);
                }
            }

            /// <summary>
            /// Same flow as EditProduct, but with URL-encoded fields; a 200 reply is read as a
            /// MessageObject.
            /// </summary>
            public static async Task<(int StatusCode, dynamic ResultObject)> ViewProducts(string productId)
            {
                try
                {
                    if (InitializeDeepSound.d.BinaryD(d.X) != Methods.GetMachineGuid())
                        throw new Exception(d.BinaryD(d.EA));

                    if (string.IsNullOrEmpty(d.Q(DE.Js)))
                        throw new Exception(d.BinaryD(d.II));

                    // These keys are lower-case, unlike the mixed-case part names used in
                    // EditProduct.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("access_token", Current.AccessToken),
                        new KeyValuePair<string, string>("did", InitializeDeepSound.d.A(DE.Js)),
                        new KeyValuePair<string, string>("product_id", productId),
                    });

                    // The same formContent instance is passed to PostAsync each time the lambda
                    // runs.
                    var response = await ApiRequest.ExecuteWithPolicyAsync(() => ApiRequest.HttpClient.PostAsync(d.A(DE.wi) + d.A(DE.SI), formContent), 4);
                    string json = await response.Content.ReadAsStringAsync();

                    var jsonData = JObject.Parse(json)["api_status"]?.ToString() ?? "0";

                    if (jsonData == "200")
                    {
                        var dataObject = JsonConvert.DeserializeObject<MessageObject>(json);
                        return (200, dataObject);
                    }

                    var errorObject = JsonConvert.DeserializeObject<ErrorObject>(json);

                    await AutoLogout.LogFormRequest(formContent, json, nameof(ViewProducts));

                    return (400, errorObject);
                }
                catch (Exception e)
                {
                    // The number passed here differs from EditProduct's 151, so each method's
                    // reports can be told apart.
                    Methods.DisplayReportResultTrack(e, nameof(ViewProducts), "API_Request", 345);
                    return (404, d.NNN + e.Message);
                }
            }
        }
    }
}
