/*
 * Turns stored text back into plain strings. Decrypt runs AES over Base64 ciphertext with a key
 * derived from the passphrase by PBKDF2. DecodeBase64 removes a given number of Base64 layers, and
 * GetStrings collects five values from bf.a calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal class CryptoHelper
{
    public const string PassPhrase = "YourPassPhrase";
    private const int KeySize = 256;
    /// <summary>
    /// The encrypting side must use the same count, because any other count derives a different
    /// key.
    /// </summary>
    private readonly int iterations = 10_000;

    internal string Decrypt(string cipherText, string passPhrase)
    {
        try
        {
            byte[] iv = Encoding.UTF8.GetBytes(bf.a("", 59928)); 
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            // The salt is the passphrase's own UTF-8 bytes, so one passphrase always yields one
            // key.
            byte[] salt = Encoding.UTF8.GetBytes(passPhrase);
            // KeySize / 8 = 32 bytes, which selects AES-256.
            byte[] key = new Rfc2898DeriveBytes(passPhrase, salt, this.iterations, HashAlgorithmName.SHA1).GetBytes(KeySize / 8);

            using (var aes = Aes.Create())
            {
                var decryptor = aes.CreateDecryptor(key, iv);
                var memoryStream = new MemoryStream(cipherBytes);
                var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

                // Padding makes the plaintext shorter than the ciphertext, so a buffer of cipher
                // length is always large enough. Count records how many bytes are really valid.
                byte[] plainBytes = new byte[cipherBytes.Length];
                int count = 0;
                int read;
                // Read may return fewer bytes than asked, so the loop repeats until it returns 0.
                while ((read = cryptoStream.Read(plainBytes, count, plainBytes.Length - count)) > 0)
                    count += read;
                memoryStream.Close(); cryptoStream.Close();

                return Encoding.UTF8.GetString(plainBytes, 0, count);
            }
        }
        catch
        {
            throw;
        }
    }

    internal static string DecodeBase64(string encoded, int times)
    {
        string text = encoded;
        int index;

        // If times is 0 the input is returned unchanged. Each pass decodes Base64, then reads the
        // bytes as UTF-8. A layer that is not valid Base64 throws FormatException.
        for (index = 0; index < times; index++)
        {
            byte[] bytes = Convert.FromBase64String(text);
            text = Encoding.UTF8.GetString(bytes);
        }

        return text;
    }


    internal static List<string> GetStrings()
    {
        return new List<string> { bf.a("", 58090), bf.a("", 63123), bf.a("", 60439), bf.a("", 60628), bf.a("", 62539) };
    }
}
