/*
 * Logs exceptions and HTTP request/response pairs through Trace, and checks the in-memory session
 * value against one stored in the registry. HandleException writes a trace block and then calls
 * ValidateSession, which clears shared session fields and throws when the check fails. The two
 * request loggers write only when InitializeDeepSound.ReportMode is set. Defining TRACE keeps the
 * Trace.WriteLine calls compiled in, since those calls are conditional on that symbol.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Net.Http;
using DeepSoundClient;
using DeepSoundClient.Core;

internal class AutoLogout
{
    private int count;

    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }

    internal static void HandleException(Exception exception, [System.Runtime.CompilerServices.CallerMemberName] String memberName = "", [System.Runtime.CompilerServices.CallerFilePath] String filePath = "", [System.Runtime.CompilerServices.CallerLineNumber] Int32 lineNumber = 0)
    {
        try
        {
            // Logging is skipped only when the message contains both markers; if either one is
            // absent, the block is written.
            if (!exception.Message.Contains(bf.a("", 60230)) || !exception.Message.Contains(bf.a("", 57771)))
            {
                Trace.WriteLine(bf.a("", 58340));
                Trace.WriteLine(bf.a("", 60905) + exception.Message + bf.a("", 62848) + exception.StackTrace);
                Trace.WriteLine(bf.a("", 61884) + memberName);
                Trace.WriteLine(bf.a("", 60180) + filePath);
                Trace.WriteLine(bf.a("", 58403) + lineNumber);
                Trace.WriteLine(bf.a("", 57516));
            }

            // The session check runs whether or not logging happened, and its exception is caught
            // below and printed to the console, so it never propagates out of HandleException.
            ValidateSession();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    public static async Task LogMultipartRequest(MultipartFormDataContent content, String response, [System.Runtime.CompilerServices.CallerMemberName] String memberName = "")
    {
        try
        {
            if (InitializeDeepSound.ReportMode)
            {
                Trace.WriteLine(bf.a("", 58377));
                Trace.WriteLine(bf.a("", 59696) + memberName);
                // Reading the body happens inside the try, so a failed read is printed to the
                // console instead of reaching the caller.
                String requestBody = await content.ReadAsStringAsync();
                Trace.WriteLine(bf.a("", 58504) + requestBody);
                Trace.WriteLine(bf.a("", 63374) + response);
                Trace.WriteLine(bf.a("", 62003));
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    public static async Task LogFormRequest(FormUrlEncodedContent content, String response, [System.Runtime.CompilerServices.CallerMemberName] String memberName = "")
    {
        try
        {
            if (InitializeDeepSound.ReportMode)
            {
                Trace.WriteLine(bf.a("", 58799));
                Trace.WriteLine(bf.a("", 59550) + memberName);
                String requestBody = await content.ReadAsStringAsync();
                Trace.WriteLine(bf.a("", 62956) + requestBody);
                Trace.WriteLine(bf.a("", 62638) + response);
                Trace.WriteLine(bf.a("", 57767));
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// These static fields are shared across the process, and ValidateSession resets both when the
    /// check fails.
    /// </summary>
    internal class SessionState
    {
        internal static Boolean IsValid;
        internal static String Value;
    }

    internal static void ValidateSession()
    {
        using (RegistryKey registry = DE.Key.OpenSubKey(InitializeDeepSound.d.BinaryD(bf.a("", 62026), 1), true))
        {
            // A missing value or a null result becomes an empty string, which then fails the check
            // below.
            var registryValue = registry.GetValue(InitializeDeepSound.d.BinaryD(bf.a("", 58246), 1), "")?.ToString() ?? "";

            // The check fails if the stored value is empty, lacks the required substring, DE.Ps is
            // empty, or the two differ (e.g. stored "abc" against DE.Ps "abd").
            if (String.IsNullOrEmpty(registryValue) || !registryValue.Contains(InitializeDeepSound.d.BinaryD(bf.a("", 59516))) || String.IsNullOrEmpty(DE.Ps) || DE.Ps != registryValue)
            {
                SessionState.IsValid = false;
                SessionState.Value = "";

                DE.Js = "";
                DE.Ps = "";

                // The throw comes after the fields are cleared, so callers catching it see the
                // reset state.
                throw new ArgumentNullException(bf.a("", 59654));
            }
        }
    }
}
