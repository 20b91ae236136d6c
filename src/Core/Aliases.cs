using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DeepSoundClient;

/// <summary>
/// ApiClient under its old name: a_ = Client, mj = PostPollyAsync
/// </summary>
internal static partial class b
{
    internal static HttpClient a_ => ApiClient.Client;

    internal static Task<HttpResponseMessage> mj(Func<Task<HttpResponseMessage>> funcAsync, int retryAttempts = 4) => ApiClient.PostPollyAsync(funcAsync, retryAttempts);
}

/// <summary>
/// AutoLogout under its old name: c = LogFormRequest, a = HandleException, lj = SessionState
/// </summary>
internal static partial class n
{
    internal static Task c(FormUrlEncodedContent content, string response, [CallerMemberName] string memberName = "") => AutoLogout.LogFormRequest(content, response, memberName);

    internal static void a(Exception exception, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0) => AutoLogout.HandleException(exception, memberName, filePath, lineNumber);

    internal static class lj
    {
        internal static bool a => AutoLogout.SessionState.IsValid;
    }
}
