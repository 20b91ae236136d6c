using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient.Requests;

// Names the Articles request files call, each handing on to the core

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        /// <summary> Endpoint paths, named by the calls that use them </summary>
        internal static partial class ApiUrls
        {
            // Paths the code hides: placeholders
            internal const string GetArticles = HiddenString.Placeholder;
            internal const string GetArticleById = HiddenString.Placeholder;
            internal const string GetArticleComments = HiddenString.Placeholder;
            internal const string CreateArticleComment = HiddenString.Placeholder;
            internal const string SetTypingStatus = HiddenString.Placeholder;
            internal const string DeleteArticleComment = HiddenString.Placeholder;
        }

        internal static partial class Api
        {
            internal static partial class ApiServices
            {
                /// <summary> The article service's prefix: its calls give their own relative paths (/fetch_articles, /api_update_comments, ...) </summary>
                internal const string ArticleServiceApi = "";
            }
        }
    }

    internal static partial class ApiRequest
    {
        /// <summary>
        /// GETs service + path with the values as its query through the core retry post; the list holds the parsed
        /// answer when its status is 200 and is empty otherwise (the failed answer is logged)
        /// </summary>
        internal static async Task<(List<object> respondList, string result)> GetAsync(HttpClient client, string service, string path, Dictionary<string, string> values)
        {
            // Built only for its URL-encoded text: {limit: "10", tags: "a b"} gives
            // "limit=10&tags=a+b". It stays alive until the method returns so the failure log
            // below can still read it.
            using var query = new FormUrlEncodedContent(values);
            // retryAttempts 4 goes to the core wrapper. Each attempt rebuilds the URL from the
            // buffered query. With no values, the URL still ends in "?".
            using var response = await ApiClient.PostPollyAsync(async () => await client.GetAsync(service + path + "?" + await query.ReadAsStringAsync()), 4);
            var result = await response.Content.ReadAsStringAsync();
            // A body that is not a JSON object throws here, before anything is logged.
            var (apiStatus, respond) = JsonResult.JsonApiStatusResult(result);
            // Any other status counts as a failure, including the 400 given when the answer has no
            // status.
            if (apiStatus == 200)
                return (new List<object> { respond }, result);

            // The endpoint path is logged as the member name.
            await AutoLogout.LogFormRequest(query, result, path);
            return (new List<object>(), result);
        }
    }
}

namespace DeepSoundClient.Core.Requests
{
    internal static partial class GlobalVariables
    {
        /// <summary>
        /// Checked anew on every read, not cached.
        /// </summary>
        internal static bool CheckInternetConnection => Methods.CheckConnectivity();
    }
}

namespace DeepSoundClient.Requests
{
    public static partial class RequestsAsync
    {
        // Nested here so that only the Articles files see them
        public static partial class Articles
        {
            /// <summary>
            /// CallerMemberName fills in the calling method's name unless the caller passes one.
            /// </summary>
            internal static Task HandlingErrors(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);
        }
    }
}
