using System;
using System.Collections.Generic;

internal static class LocalCipher
{
    internal static string DecryptString(string base64Data)
    {
        byte[] data = Convert.FromBase64String(base64Data);
        // TransformFinalBlock throws CryptographicException when the length or padding does not
        // fit the key.
        return System.Text.Encoding.UTF8.GetString(Decipher().CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
    }

    internal static System.Security.Cryptography.Aes Decipher()
    {
        byte[] keyArray = new byte[16];
        byte[] passwordBytes = System.Text.Encoding.UTF8.GetBytes("JalneTra2327");
        // The password bytes are copied into 16 bytes. A shorter password leaves trailing zeros
        // (12 bytes here, so 4 zeros) and a longer one is cut.
        Array.Copy(passwordBytes, keyArray, Math.Min(keyArray.Length, passwordBytes.Length));
        System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
        aes.Mode = System.Security.Cryptography.CipherMode.CBC;
        aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        // Set before Key. The 16-byte key keeps it at 128.
        aes.KeySize = 128;
        aes.Key = keyArray;
        // The IV is the same bytes as the key.
        aes.IV = keyArray;
        return aes;
    }

    /// <summary>
    /// Exact, case-sensitive match against the list: "gold" is refused, "Gold" is allowed.
    /// </summary>
    internal static bool IsAllowed(string value) {
        return !new List<string> { 
            "gold", 
            "Class", 
            "diamond", 
            "Instrument", 
            "wmc", 
            "gsr",
            "Vendor", 
            "ram", 
            "GV-RX", 
            "isr", 
            "ard", 
            "jalnetra",
        }.Contains(value);
    }
}
