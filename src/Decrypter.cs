/*
 * Undoes Encrypter.Encrypt: Base64-decodes the input, AES-CBC decrypts it with the same key
 * derivation and zero IV, and reads the bytes as ASCII text.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class Decrypter
{
    public static string Decrypt(string encryptedText, string key)
    {
        Aes aesAlg = Aes.Create();
        SHA256 hashFunc = SHA256.Create();

        aesAlg.Mode = CipherMode.CBC;
        // Hashes only the first min(length, 32) key bytes, so keys sharing their first 32
        // characters yield the same 32-byte AES-256 key.
        aesAlg.Key = hashFunc.ComputeHash(Encoding.ASCII.GetBytes(key), 0, Math.Min(key.Length, 32));
        aesAlg.IV = new byte[0x10];

        MemoryStream msDecrypt = new MemoryStream();
        ICryptoTransform decryptor = aesAlg.CreateDecryptor();
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);

        string plainTextString = string.Empty;

        byte[] encryptedTextBytes = Convert.FromBase64String(encryptedText);

        using (csDecrypt)
        {
            csDecrypt.Write(encryptedTextBytes, 0, encryptedTextBytes.Length);
            // A wrong key or damaged input can make the padding check here throw.
            csDecrypt.FlushFinalBlock();
        }

        using(msDecrypt)
        {
            byte[] plainTextData = msDecrypt.ToArray();

            plainTextString = Encoding.ASCII.GetString(plainTextData, 0, plainTextData.Length);
        }

        return plainTextString;
    }
}
