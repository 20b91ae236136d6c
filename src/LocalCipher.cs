using System;
using System.Collections.Generic;

internal static class LocalCipher
{
    internal static string DecryptString(string Base64Data)
    {
        byte[] data = Convert.FromBase64String(Base64Data);
        return System.Text.Encoding.UTF8.GetString(Decipher().CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
    }

    internal static System.Security.Cryptography.Aes Decipher()
    {
        byte[] keyArray = new byte[16];
        byte[] butr = System.Text.Encoding.UTF8.GetBytes("JalneTra2327");
        Array.Copy(butr, keyArray, Math.Min(keyArray.Length, butr.Length));
        System.Security.Cryptography.Aes Aes = System.Security.Cryptography.Aes.Create();
        Aes.Mode = System.Security.Cryptography.CipherMode.CBC;
        Aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        Aes.KeySize = 128;
        Aes.Key = keyArray;
        Aes.IV = keyArray;
        return Aes;
    }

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
