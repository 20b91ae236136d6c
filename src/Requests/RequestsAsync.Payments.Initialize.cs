using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Payment;
using DeepSoundClient.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        public static partial class Payments
        {
            public static async Task<(int Status, object Object)> InitializePaymentAsync(
              string paymentSystem,
              Dictionary<string, string>? paymentData = null)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                    if (string.IsNullOrEmpty(WoWonderTools.GetLangDataDetails(DE.Js)))
                        throw new Exception(AppTools.GetLang(LangName.Lang_No_language_Available));
                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>()
          {
            new KeyValuePair<string, string>("lang", WoWonderTools.GetLangDataDetails(DE.Js)),
            new KeyValuePair<string, string>("access_token", Current.AccessToken),
            new KeyValuePair<string, string>("payment_system", paymentSystem)
          };
                    if (paymentData != null)
                    {
                        foreach (KeyValuePair<string, string> keyValuePair in paymentData)
                            keyValuePairList.Add(new KeyValuePair<string, string>(keyValuePair.Key, keyValuePair.Value));
                    }
                    FormUrlEncodedContent content = new FormUrlEncodedContent((IEnumerable<KeyValuePair<string, string>>)keyValuePairList);
                    string responseString = await (await Methods.RunWithRetry(() => Methods.ApiRequest.PostAsync(Methods.Path.Url + "/Payments/InitializePayment", (HttpContent)content), 4)).Content.ReadAsStringAsync();
                    InitializePaymentObject initializePaymentObject = Newtonsoft.Json.JsonConvert.DeserializeObject<InitializePaymentObject>(responseString);
                    long? nullable = initializePaymentObject?.Status;
                    long num = 200;
                    if (nullable.GetValueOrDefault() == num & nullable.HasValue)
                    {
                        if (!Methods.CheckConnectivity())
                            throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                        return (200, (object)initializePaymentObject);
                    }
                    ErrorObject obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    await Methods.ReportFailedResponse((IDisposable)content, responseString, "Payments");
                    return (400, (object)obj);
                }
                catch (Exception ex)
                {
                    Methods.ReportException(ex, "Payments", "InitializePaymentAsync", 248);
                    return (404, (object)("[InitializePaymentAsync] ERROR: " + ex.Message));
                }
            }
            public static async Task<(int Status, object Object)> InitializeSecurionPayAsync(
              string token,
              string cardType)
            {
                try
                {
                    if (!Methods.CheckConnectivity())
                        throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                    if (string.IsNullOrEmpty(WoWonderTools.GetLangDataDetails(DE.Js)))
                        throw new Exception(AppTools.GetLang(LangName.Lang_No_language_Available));
                    List<KeyValuePair<string, string>> keyValuePairList = new List<KeyValuePair<string, string>>()
          {
            new KeyValuePair<string, string>("access_token", Current.AccessToken),
            new KeyValuePair<string, string>("lang", WoWonderTools.GetLangDataDetails(DE.Js)),
            new KeyValuePair<string, string>("token", token),
            new KeyValuePair<string, string>("card", cardType)
          };
                    FormUrlEncodedContent content = new FormUrlEncodedContent((IEnumerable<KeyValuePair<string, string>>)keyValuePairList);
                    string responseString = await (await Methods.RunWithRetry(() => Methods.ApiRequest.PostAsync(Methods.Path.Url + "/Payments/AddCards", (HttpContent)content), 4)).Content.ReadAsStringAsync();
                    InitializeSecurionPayObject initializeSecurionPayObject = Newtonsoft.Json.JsonConvert.DeserializeObject<InitializeSecurionPayObject>(responseString);
                    long? nullable;
                    if (initializeSecurionPayObject != null)
                    {
                        nullable = initializeSecurionPayObject.Status;
                        long num = 200;
                        if (nullable.GetValueOrDefault() == num & nullable.HasValue)
                        {
                            if (!Methods.CheckConnectivity())
                                throw new Exception(AppTools.GetLang(LangName.Lang_Not_Response_server));
                            return (200, (object)initializeSecurionPayObject);
                        }
                    }
                    ErrorObject obj = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorObject>(responseString);
                    await Methods.ReportFailedResponse((IDisposable)content, responseString, "Payments");
                    return (400, (object)obj);
                }
                catch (Exception ex)
                {
                    Methods.ReportException(ex, "Payments", "InitializeSecurionPayAsync", 661);
                    return (404, (object)("[InitializeSecurionPayAsync] ERROR: " + ex.Message));
                }
            }
        }
    }
}
