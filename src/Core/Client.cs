/*
 * Holds the endpoint path, the access-token key name and the error-message constants, plus a
 * static flag. Creating a WoWonder_Api instance raises that flag for the whole process.
 */
namespace DeepSoundClient
{
    internal static partial class Client
    {
        internal class WoWonder_Api
        {
            /// <summary>
            /// Made by Initialize once the licence is verified
            /// </summary>
            internal WoWonder_Api()
            {
                // The flag is static and nothing here clears it, so one construction leaves it
                // true for every later reader.
                CallBackEvent.Itvar = true;
            }

            internal string GetOptions => "/get_options";

            internal static class CallBackEvent
            {
                internal static bool Itvar;
            }

            internal static class ResultMode
            {
                internal const string AccessToken = "access_token";
            }
        }

        internal static class WoWonder_Core
        {
            // Messages for Detector.BinaryD: hidden strings, kept as placeholders
            internal const string Error_WebsiteUrl = HiddenString.Placeholder;
            internal const string Error_AccessURL = HiddenString.Placeholder;
            internal const string Error_AccessToken = HiddenString.Placeholder;
        }
    }
}
