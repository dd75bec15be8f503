using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Decodes text data saved as Base64 of AES-CBC (PKCS7) when textAssetEncode is on.
/// </summary>
public static class AESHelper
{
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("client-text-data-aes-key-32bytes");
    private static readonly byte[] IV = Encoding.UTF8.GetBytes("text-data-iv-16b");

    public static string AESDecrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.CreateDecryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
