using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Checks an HMAC-SHA256 tag, then decrypts AES-256-CBC with PKCS7 padding. Payload layout:
/// [payloadIndex header bytes][16-byte IV][ciphertext][32-byte tag].
/// </summary>
static class AesHmacDecryptor
{
    internal static readonly RandomNumberGenerator Random;

    internal static readonly int BlockBitSize;
    internal static readonly int KeyBitSize;
    internal static readonly int SaltBitSize;
    internal static readonly int Iterations;
    internal static readonly int MinPasswordLength;

    /// <summary>
    /// These sizes define the payload format. Changing any of them makes existing payloads fail to
    /// verify or decrypt.
    /// </summary>
    static AesHmacDecryptor()
    {
        Random = RandomNumberGenerator.Create();
        BlockBitSize = 128;
        KeyBitSize = 256;
        SaltBitSize = 64;
        Iterations = 10000;
        MinPasswordLength = 12;
    }

    internal static byte[] CreateSalt()
    {
        var salt = new byte[KeyBitSize / 8];
        Random.GetBytes(salt);
        return salt;
    }

    /// <summary>
    /// The argument is Base64 text. Invalid Base64 throws FormatException here, outside the byte
    /// overload's catch. A null result from the byte overload is passed on as null.
    /// </summary>
    internal static string Decrypt(string clearText, byte[] key, byte[] hmacKey, int payloadIndex = 0)
    {
        if (string.IsNullOrWhiteSpace(clearText))
        {
            throw new ArgumentException("Cleartext must not be null or empty", nameof(clearText));
        }
        var decrypted = Decrypt(Convert.FromBase64String(clearText), key, hmacKey, payloadIndex);
        return decrypted == null ? null : Encoding.UTF8.GetString(decrypted);
    }

    internal static string DecryptWithPassword(string encryptedBase64, string passphrase, int payloadIndex = 0)
    {
        if (string.IsNullOrWhiteSpace(encryptedBase64))
        {
            throw new ArgumentException("Encrypted base64 must not be null or empty", nameof(encryptedBase64));
        }
        var decrypted = DecryptWithPassword(Convert.FromBase64String(encryptedBase64), passphrase, payloadIndex);
        return decrypted == null ? null : Encoding.UTF8.GetString(decrypted);
    }

    internal static byte[] Decrypt(byte[] payload, byte[] key, byte[] hmacKey, int payloadIndex = 0)
    {
        try
        {
            // These checks sit inside the try, so a bad key, HMAC key or payload returns null
            // rather than throwing to the caller.
            if (key == null || key.Length != KeyBitSize / 8)
            {
                throw new ArgumentException($"Key needs to be {KeyBitSize} bytes!", nameof(key));
            }
            if (hmacKey == null || hmacKey.Length != KeyBitSize / 8)
            {
                throw new ArgumentException($"HmacKey needs to be {KeyBitSize} bytes!", nameof(hmacKey));
            }
            if (payload == null || payload.Length == 0)
            {
                throw new ArgumentException("Payload must not be null or empty", nameof(payload));
            }
            using (var hmac = new HMACSHA256(hmacKey))
            {
                var sentTag = new byte[hmac.HashSize / 8];
                // The tag covers every byte before it, including the header bytes before
                // payloadIndex and the IV.
                var calcTag = hmac.ComputeHash(payload, 0, payload.Length - sentTag.Length);
                //iv is always the same length no matter whats the key size
                var ivLength = BlockBitSize / 8;
                // Example: with payloadIndex 0 a payload needs at least 32 + 0 + 16 = 48 bytes. A
                // 96-byte payload leaves 96 - 16 - 32 = 48 bytes of ciphertext.
                if (payload.Length < sentTag.Length + payloadIndex + ivLength)
                {
                    return null;
                }
                Array.Copy(payload, payload.Length - sentTag.Length, sentTag, 0, sentTag.Length);
                // OR-ing every XOR visits all 32 bytes, so the loop time does not depend on where
                // the tags first differ.
                var compare = 0;
                for (var i = 0; i < sentTag.Length; i++)
                {
                    compare |= sentTag[i] ^ calcTag[i];
                }
                if (compare != 0)
                {
                    return null;
                }
                // Decryption is reached only after the tag matches.
                using var aes = Aes.Create();
                aes.KeySize = KeyBitSize;
                aes.BlockSize = BlockBitSize;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                var iv = new byte[ivLength];
                Array.Copy(payload, payloadIndex, iv, 0, iv.Length);
                using var decryptor = aes.CreateDecryptor(key, iv);
                using var plainTextStream = new MemoryStream();
                // Disposing the CryptoStream flushes the last block and removes the padding, so
                // ToArray must come after this using block.
                using (var decrypterStream = new CryptoStream(plainTextStream, decryptor, CryptoStreamMode.Write))
                using (var binaryWriter = new BinaryWriter(decrypterStream))
                {
                    binaryWriter.Write(
                        payload,
                        payloadIndex + iv.Length,
                        payload.Length - payloadIndex - iv.Length - sentTag.Length);
                }
                return plainTextStream.ToArray();
            }
        }
        catch (Exception e)
        {
            // Any failure, including bad padding, is written to the console and reported as null.
            Console.WriteLine(e);
            return null;
        }
    }

    /// <summary>
    /// Unlike the byte Decrypt, these argument checks throw to the caller.
    /// </summary>
    internal static byte[] DecryptWithPassword(byte[] payload, string passphrase, int payloadIndex = 0)
    {
        if (string.IsNullOrWhiteSpace(passphrase) || passphrase.Length < MinPasswordLength)
        {
            throw new ArgumentException($"Passphrase must be at least {MinPasswordLength} characters long!", nameof(passphrase));
        }
        if (payload == null || payload.Length == 0)
        {
            throw new ArgumentException("Payload must not be null or empty", nameof(payload));
        }
        // Layout here: [header][8-byte crypt salt][8-byte auth salt][IV][ciphertext][tag]. The IV
        // therefore starts 16 bytes after payloadIndex.
        var cryptSalt = new byte[SaltBitSize / 8];
        var authSalt = new byte[SaltBitSize / 8];
        Array.Copy(payload, payloadIndex, cryptSalt, 0, cryptSalt.Length);
        Array.Copy(payload, payloadIndex + cryptSalt.Length, authSalt, 0, authSalt.Length);
        byte[] cryptKey;
        byte[] authKey;
        // PBKDF2-SHA1 with 10000 iterations. The two salts give separate 32-byte encryption and
        // HMAC keys from one passphrase.
        using (var generator = new Rfc2898DeriveBytes(passphrase, cryptSalt, Iterations, HashAlgorithmName.SHA1))
        {
            cryptKey = generator.GetBytes(KeyBitSize / 8);
        }
        using (var generator = new Rfc2898DeriveBytes(passphrase, authSalt, Iterations, HashAlgorithmName.SHA1))
        {
            authKey = generator.GetBytes(KeyBitSize / 8);
        }
        // The shifted index makes the inner Decrypt read the IV after both salts. The tag still
        // covers the salts.
        return Decrypt(payload, cryptKey, authKey, cryptSalt.Length + authSalt.Length + payloadIndex);
    }
}
