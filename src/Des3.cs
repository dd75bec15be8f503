using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 3DES-CBC with PKCS7 padding and Base64 text, for request and reply bodies when
/// SystemManagerController.upUseCBC / downUseCBC are on.
/// </summary>
public static class Des3
{
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("client-body-3des-key-24b");
    private static readonly byte[] IV = Encoding.UTF8.GetBytes("body-iv8");

    public static string CBCEncode(string text)
    {
        using (TripleDES des = TripleDES.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(des.CreateEncryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
        }
    }

    public static string CBCDecode(string text)
    {
        using (TripleDES des = TripleDES.Create())
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(des.CreateDecryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
