using DeepSoundClient.Classes.Albums;
using DeepSoundClient.Classes.Common;
using DeepSoundClient.Classes.Global;
using DeepSoundClient.Classes.Tracks;
using DeepSoundClient.Classes.User;
using DeepSoundClient.Core;
using static DeepSoundClient.InitializeDeepSound;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DeepSoundClient.Requests;

public static partial class RequestsAsync
{
    public static partial class Common
    {
        /// <summary>
        /// Get trending posts
        /// </summary>
        public static async Task<(int Code, object Response)> GetTrendingAsync(string after_post_id, string limit, string tags)
        {
            // The guards throw into the catch, so an uninitialized logger or an empty DE.Js key
            // returns 404 with R.get_trending_error before the message.
            try
            {
                if (!Logger.Status.Initialized)
                    throw new Exception(Crypto.BinaryD(R.get_trending_error_1));
                if (string.IsNullOrEmpty(Crypto.ReadKey(DE.Js)))
                    throw new Exception(Crypto.BinaryD(R.get_trending_error_2));

                // after_post_id, limit and tags are sent as given. limit stays a string, so
                // nothing checks its range here. Null values go out as empty fields, since
                // FormUrlEncodedContent encodes null as an empty string.
                var formContent = new FormUrlEncodedContent(new[]
                {new KeyValuePair<string, string>(R.access_token, Initialize.Current.AccessToken),
                 new KeyValuePair<string, string>(R.Server_Key,Crypto.GetServerKey(DE.Js)),
                    // extra data
                  new KeyValuePair<string, string>(R.after_post_id, after_post_id),
                  new KeyValuePair<string, string>(R.limit, limit),
                   new KeyValuePair<string, string>(R.tags, tags),
                });

                var response = await ApiClient.RetryAsync(() => ApiClient.Instance.PostAsync(Endpoints.Trending, formContent), 4);
                string responseBody = await response.Content.ReadAsStringAsync();
                // A missing api_status is replaced by R.StatusWhenMissing before the comparison
                // with R.StatusOk. A body that is not a JSON object makes Parse throw, and the
                // call ends as 404.
                if ((JObject.Parse(responseBody)[R.api_status]?.ToString() ?? R.StatusWhenMissing) == R.StatusOk)
                {
                    var data = JsonConvert.DeserializeObject<GetTrendingObject>(responseBody);
                    return (200, data);
                }
                else
                {
                    var msg = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await Logger.LogFailedRequestAsync(formContent, responseBody, R.get_trending_file);
                    return (400, msg);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, R.get_trending_file, Endpoints.Trending, 443);
                return (404, R.get_trending_error + e.Message);
            }
        }

        /// <summary>
        /// The API is used to get your earnings. If you are an Admin user, you can add new withdrawal request, see withdrawals and etc.
        /// </summary>
        /// <param name="type">The type of the request.You can use withdrawals if you are an Admin user to get pending, accepted or denied withdrawals or requests or you can use earnings if you want to see your earnings. #required</param>
        /// <param name="method">You can use bank or paypal to add new withdrawal request. Used when type is withdrawals</param>
        public static async Task<(int Code, object Response)> GetWithdrawals_List(string type, string method)
        {
            // Shares the endpoint, result type, log file name and error texts with Withdrawals, so
            // failures from either method are logged under R.withdrawals_file.
            try
            {
                if (!Logger.Status.Initialized)
                    throw new Exception(Crypto.BinaryD(R.withdrawals_error_1));
                if (string.IsNullOrEmpty(Crypto.ReadKey(DE.Js)))
                    throw new Exception(Crypto.BinaryD(R.withdrawals_error_2));

                // Only type and method are sent here; the payout details are posted by
                // Withdrawals.
                var formContent = new FormUrlEncodedContent(new[]
                {new KeyValuePair<string, string>(R.access_token, Initialize.Current.AccessToken),
                 new KeyValuePair<string, string>(R.Server_Key,Crypto.GetServerKey(DE.Js)),
                    // extra data
                  new KeyValuePair<string, string>(R.type, type),
                   new KeyValuePair<string, string>(R.method, method),
                });

                var response = await ApiClient.RetryAsync(() => ApiClient.Instance.PostAsync(Endpoints.Withdrawals, formContent), 4);
                string responseBody = await response.Content.ReadAsStringAsync();
                if ((JObject.Parse(responseBody)[R.api_status]?.ToString() ?? R.StatusWhenMissing) == R.StatusOk)
                {
                    var data = JsonConvert.DeserializeObject<GetWithdrawalsList>(responseBody);
                    return (200, data);
                }
                else
                {
                    var msg = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await Logger.LogFailedRequestAsync(formContent, responseBody, R.withdrawals_file);
                    return (400, msg);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, R.withdrawals_file, Endpoints.Withdrawals, R.withdrawals_line);
                return (404, R.withdrawals_error + e.Message);
            }
        }

        /// <summary>
        /// The API is used to import tracks.
        /// </summary>
        /// <param name="cookies">Cookies is a required parameter. You can export your cookies from the browser using any type of plugins #required </param>
        public static async Task<(int Code, object Response)> ImportTracksAsync(string cookies)
        {
            // The guards work as in GetTrendingAsync, and both failures end as 404.
            try
            {
                if (!Logger.Status.Initialized)
                    throw new Exception(Crypto.BinaryD(R.import_tracks_error_1));
                if (string.IsNullOrEmpty(Crypto.ReadKey(DE.Js)))
                    throw new Exception(Crypto.BinaryD(R.import_tracks_error_2));

                // The cookies string is posted unchanged as a single form field and is not parsed
                // or checked here.
                var formContent = new FormUrlEncodedContent(new[]
                {new KeyValuePair<string, string>(R.access_token, Initialize.Current.AccessToken),
                 new KeyValuePair<string, string>(R.Server_Key,Crypto.GetServerKey(DE.Js)),
                    // extra data
                  new KeyValuePair<string, string>(R.cookies, cookies),
                });

                var response = await ApiClient.RetryAsync(() => ApiClient.Instance.PostAsync(Endpoints.ImportTracks, formContent), 4);

                string responseBody = await response.Content.ReadAsStringAsync();
                if ((JObject.Parse(responseBody)[R.api_status]?.ToString() ?? R.StatusWhenMissing) == R.StatusOk)
                {
                    var data = JsonConvert.DeserializeObject<ImportTrackObject>(responseBody);
                    return (200, data);
                }
                else
                {
                    var msg = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await Logger.LogFailedRequestAsync(formContent, responseBody, R.import_tracks_file);
                    return (400, msg);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, R.import_tracks_file, Endpoints.ImportTracks, 936);
                return (404, R.import_tracks_error + e.Message);
            }
        }

        /// <summary>
        /// The API is used to get your earnings. If you are an Admin user, you can add new withdrawal request, see withdrawals and etc.
        /// </summary>
        /// <param name="type">The type of the request.You can use withdrawals if you are an Admin user to get pending, accepted or denied withdrawals or requests or you can use earnings if you want to see your earnings. #required</param>
        /// <param name="method">You can use bank or paypal to add new withdrawal request. Used when type is withdrawals</param>
        /// <param name="paypal_email">The Paypal address that you want to receive the funds in. Used when method is paypal </param>
        /// <param name="country">User country name. Used when method is bank</param>
        /// <param name="full_name">User full name. Used when method is bank </param>
        /// <param name="phone_number">User phone number. Used when method is bank </param>
        /// <param name="address">User address. Used when method is bank </param>
        /// <param name="city">User city. Used when method is bank </param>
        /// <param name="state">User state. Used when method is bank </param>
        /// <param name="zip">Zip. Used when method is bank</param>
        public static async Task<(int Code, object Response)> Withdrawals(string type, string method, string paypal_email, string country, string full_name, string phone_number, string address, string city, string state, string zip)
        {
            // Every payout field is posted whatever the method, so bank fields still go out when
            // method is paypal and the reverse. Null arguments arrive as empty values.
            try
            {
                if (!Logger.Status.Initialized)
                    throw new Exception(Crypto.BinaryD(R.withdrawals_error_1));
                if (string.IsNullOrEmpty(Crypto.ReadKey(DE.Js)))
                    throw new Exception(Crypto.BinaryD(R.withdrawals_error_2));

                var formContent = new FormUrlEncodedContent(new[]
                {new KeyValuePair<string, string>(R.access_token, Initialize.Current.AccessToken),
                 new KeyValuePair<string, string>(R.Server_Key,Crypto.GetServerKey(DE.Js)),   
                  new KeyValuePair<string, string>(R.type, type),
                  new KeyValuePair<string, string>(R.method, method),
                  new KeyValuePair<string, string>(R.paypal_email, paypal_email),
                  new KeyValuePair<string, string>(R.country, country),
                  new KeyValuePair<string, string>(R.full_name, full_name),
                  new KeyValuePair<string, string>(R.phone_number, phone_number),
                  new KeyValuePair<string, string>(R.address, address),
                  new KeyValuePair<string, string>(R.city, city),
                  new KeyValuePair<string, string>(R.state, state),
                  new KeyValuePair<string, string>(R.zip, zip),
                });

                // The reply is read as a GetWithdrawalsList, the same type GetWithdrawals_List
                // uses, even though this call submits a request.
                var response = await ApiClient.RetryAsync(() => ApiClient.Instance.PostAsync(Endpoints.Withdrawals, formContent), 4);
                string responseBody = await response.Content.ReadAsStringAsync();
                if ((JObject.Parse(responseBody)[R.api_status]?.ToString() ?? R.StatusWhenMissing) == R.StatusOk)
                {
                    var data = JsonConvert.DeserializeObject<GetWithdrawalsList>(responseBody);
                    return (200, data);
                }
                else
                {
                    var msg = JsonConvert.DeserializeObject<ErrorObject>(responseBody);
                    await Logger.LogFailedRequestAsync(formContent, responseBody, R.withdrawals_file);
                    return (400, msg);
                }
            }
            catch (Exception e)
            {
                // Logged under the same file name and line value as GetWithdrawals_List, so the
                // log alone does not tell the two calls apart.
                Logger.LogException(e, R.withdrawals_file, Endpoints.Withdrawals, R.withdrawals_line);
                return (404, R.withdrawals_error + e.Message);
            }
        }
    }
}
