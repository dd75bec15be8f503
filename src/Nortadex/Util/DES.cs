using System;
using System.Text;

namespace Nortadex.Util
{
    /// <summary>
    /// DES-CBC with PKCS7 padding and Base64 text. The first 8 bytes of key (zero-padded) are
    /// both the key and the IV.
    /// </summary>
    public static class DES
    {
        public static string Encode(string str, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(create(key, true).TransformFinalBlock(data, 0, data.Length));
        }

        public static string Decode(string str, string key)
        {
            byte[] data = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(create(key, false).TransformFinalBlock(data, 0, data.Length));
        }

        private static System.Security.Cryptography.ICryptoTransform create(string key, bool encrypt)
        {
            byte[] k = Encoding.UTF8.GetBytes(key);
            Array.Resize(ref k, 8);
            System.Security.Cryptography.DES des = System.Security.Cryptography.DES.Create();
            return encrypt ? des.CreateEncryptor(k, k) : des.CreateDecryptor(k, k);
        }
    }
}
