using System;
using DeepSoundClient.Core;

namespace DeepSoundClient
{
    public static partial class InitializeDeepSound
    {
        public static string WebsiteUrl { get; internal set; }
        public static string ServerKey { get; internal set; }
        internal static bool ReportMode { get; private set; }
        internal static Client.WoWonder_Api WithoutSsl { get; private set; }
        /// <summary>
        /// Initialize replaces this instance. d and Crypto read through the property, so they
        /// follow the new one.
        /// </summary>
        internal static DE Detector { get; set; } = new DE();
        internal static (string statusCode, bool accessToken) VerificationAccess_Token { get; set; }

        /// <summary> The one licence store (DE) instance, also read as Crypto </summary>
        internal static DE d => Detector;
        internal static DE Crypto => Detector;


        /// <summary>
        /// Initialize our SDK
        /// </summary>
        /// <param name="data"> Add Your Data API </param>
        /// <param name="packageName">Your package name</param>
        /// <param name="openSsl">Open or close ssl </param>
        /// <param name="reportMode">Print a log of the program to detect errors</param>
        public static async void Initialize(string data, string packageName, bool openSsl, bool reportMode)
        {
            try
            {
                // Initialize is async void, so the exception rethrown in the catch is not
                // delivered to the caller. It surfaces on the synchronization context instead.
                ReportMode = reportMode;
                Detector = new DE();
                // Item1 is already passed through DE.Q. Item2 is not checked here.
                VerificationAccess_Token = await Detector.Dd(data, packageName);
                if (VerificationAccess_Token.statusCode != null)
                {
                    // Constructed before WebsiteUrl is set, so Itvar is true even if OpenSsl then
                    // throws.
                    WithoutSsl = new Client.WoWonder_Api();
                    WebsiteUrl = Methods.FunString.OpenSsl(VerificationAccess_Token.statusCode, openSsl);
                }
                else
                {
                    throw new Exception(Detector.BinaryD(Client.WoWonder_Core.Error_WebsiteUrl));
                }
            }
            catch (Exception e)
            {
                // "3506" ends up in HandleException's filePath slot.
                Methods.LogClass.SendLog(e, System.Reflection.MethodBase.GetCurrentMethod()?.Name, "3506");
                throw new Exception(Detector.BinaryD(Client.WoWonder_Core.Error_WebsiteUrl));
            }
        }
    }
}
