using System.Security.Cryptography;
using Newtonsoft.Json;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DeepSoundClient.Core
{
    public partial class DE
    {
        /// <summary>
        /// Runs once per process. If registry access fails this is null, and every later
        /// Key.OpenSubKey call throws.
        /// </summary>
        private static readonly RegistryKey InitKey = GetInitKey();
        private static string NameSubKeyOne;
        private static string NameSubKeyTwo;
        private static string NameSubKeyFre;

        public static string Js
        {
            get => NameSubKeyOne;
            set => NameSubKeyOne = value;
        }
        public static string Ps
        {
            get => NameSubKeyTwo;
            set => NameSubKeyTwo = value;
        }
        public static string GJs
        {
            get => NameSubKeyFre;
            private set => NameSubKeyFre = value;
        }

        public static RegistryKey Key => InitKey;

        /// <summary>
        /// Opens HKCU\SOFTWARE\_ and creates it, with one subkey, when absent. Any failure,
        /// including SOFTWARE not opening (di is then null), returns null.
        /// </summary>
        internal static RegistryKey GetInitKey()
        {
            try
            {
                using var hkcuKey = Registry.CurrentUser.OpenSubKey("SOFTWARE");
                var di = hkcuKey?.GetSubKeyNames();
                const string item = "_";
                RegistryKey phkResult;
                if (di.Contains(item))
                {
                    phkResult = Registry.CurrentUser.OpenSubKey("SOFTWARE\\" + item);
                }
                else
                {
                    phkResult = Registry.CurrentUser.CreateSubKey("SOFTWARE\\" + item);
                    phkResult.CreateSubKey(az.b("Hods", 1));
                }
                return phkResult;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the input unchanged on any failure, so a failed decode looks like plain text.
        /// </summary>
        public string BinaryD(string value)
        {
            try
            {
                return new ay().a(value);
            }
            catch
            {
                return value;
            }
        }

        public string BinaryD(string value, int refr)
        {
            try
            {
                return new ay().d(value, refr);
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// The assignment inside the argument stores the raw blob in GJs before decoding, even if
        /// ay.f throws.
        /// </summary>
        public async Task<(string, bool)> Dd(string data, string packageName)
        {
            var result = await new ay().f(GJs = data, packageName);
            return (Q(result.Item1), result.Item2);
        }

        /// <summary>
        /// Needs non-empty data, a non-empty registry value, and Ps equal to that value. It throws
        /// otherwise. The registry value is also the decryption key.
        /// </summary>
        public string Q(string data)
        {
            using var regVersion = Key.OpenSubKey(az.b("Softwares", 1), true);
            var regVersionKey = regVersion.GetValue(az.b("Version", 1), "")?.ToString() ?? "";
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(regVersionKey) ||
                string.IsNullOrEmpty(Ps) || Ps != regVersionKey)
            {
                throw new Exception();
            }

            var deserializeValue = JsonConvert
                .DeserializeObject<Dictionary<string, string>>(ay.lu.b(data, regVersionKey));
            // Throws when the decrypted JSON has no "api_key" entry, so this never returns null.
            return (deserializeValue?.FirstOrDefault(a => a.Key == "api_key").Value) ?? throw new Exception();
        }

        /// <summary>
        /// Same rules as Q, but reads a different subkey and returns the "packageName" entry.
        /// </summary>
        public string A(string data)
        {
            using var regVersion = Key.OpenSubKey(az.b("Systems", 1), true);
            var regVersionKey = regVersion.GetValue(az.b("Version", 1), "")?.ToString() ?? "";
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(regVersionKey) ||
                string.IsNullOrEmpty(Ps) || Ps != regVersionKey)
            {
                throw new Exception();
            }

            var deserializeValue = JsonConvert
                .DeserializeObject<Dictionary<string, string>>(ay.lu.b(data, regVersionKey));
            return (deserializeValue?.FirstOrDefault(a => a.Key == "packageName").Value) ?? throw new Exception();
        }

        internal string DecryptWebsiteUrl(string data) => Q(data);

        internal string DecryptServerKey(string data) => A(data);

        public void C()
        {
            ay.e();
        }
    }
}
