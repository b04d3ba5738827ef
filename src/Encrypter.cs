/*
 * Encrypts text with AES-256-CBC, keyed by a SHA-256 hash of the key string with a 16-byte zero
 * IV, and returns Base64; Decrypter.Decrypt reverses it only with identical settings.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class Encrypter
{
    public static string Encrypt(string text, string key)
    {
        Aes aesAlg = Aes.Create();
        SHA256 hashFunc = SHA256.Create(); 

        aesAlg.Mode = CipherMode.CBC;
        aesAlg.Key = hashFunc.ComputeHash(Encoding.ASCII.GetBytes(key), 0, Math.Min(key.Length, 32));
        aesAlg.IV = new byte[0x10];

        ICryptoTransform encryptor = aesAlg.CreateEncryptor();

        string encryptedString = string.Empty;

        using (var msEncrypt = new MemoryStream())
        {
            using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
            {
                // Non-ASCII characters become '?' here, so they do not survive a round trip.
                byte[] textData = Encoding.ASCII.GetBytes(text);
                csEncrypt.Write(textData, 0, textData.Length);
                // Padding fills out the last 16-byte block, so "hello" gives 16 bytes, which is 24
                // Base64 characters.
                csEncrypt.FlushFinalBlock();
            }

            var encryptedText = msEncrypt.ToArray();

            encryptedString = Convert.ToBase64String(encryptedText, 0, encryptedText.Length);
        }

        return encryptedString;
    }
}
