using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts request bodies and decrypts server answers with the shared AES key (CBC, PKCS7, Base64 text).
/// </summary>
public static class EncryptionTool
{
    public static string AES_encrypt(string text)
    {
        using (Aes aes = Create())
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV));
        }
    }

    public static string AES_decrypt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        using (Aes aes = Create())
        {
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), aes.IV));
        }
    }

    private static Aes Create()
    {
        Aes aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(WWWRequest.Key);
        // The IV is the first block of KEYIV.
        aes.IV = Encoding.UTF8.GetBytes(WWWRequest.KEYIV.Substring(0, 16));
        return aes;
    }
}
