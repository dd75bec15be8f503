/*
 * Converts text to and from Base64 through a chosen text encoding, and the UTF-8 overloads forward
 * to the versions that take an encoding. Both directions catch any failure in the conversion step
 * and return the input string unchanged, so a caller cannot tell a failed decode from text that
 * was never encoded.
 */
using System;
using System.Text;

namespace Common
{
  public sealed class Base64
  {
    public Base64()
    { }

    #region 加密
    /// <summary>
    /// Base64加密
    /// </summary>
    /// <param name="encode">加密采用的编码方式</param>
    /// <param name="source">待加密的明文</param>
    /// <returns></returns>
    public static string EncodeBase64(Encoding encode, string source)
    {
      string result = string.Empty;
      // GetBytes runs outside the try, so an exception it throws reaches the caller instead of
      // falling back to the source.
      byte[] byteList = encode.GetBytes(source);
      try
      {
        result = Convert.ToBase64String(byteList);
      }
      catch
      {
        result = source;
      }
      return result;
    }

    /// <summary>
    /// Base64加密，采用utf8编码方式加密
    /// </summary>
    /// <param name="source">待加密的明文</param>
    /// <returns>加密后的字符串</returns>
    public static string EncodeBase64(string source)
    {
      return EncodeBase64(Encoding.UTF8, source);
    }
    #endregion

    #region 解密
    /// <summary>
    /// Base64解密
    /// </summary>
    /// <param name="encode">解密采用的编码方式，注意和加密时采用的方式一致</param>
    /// <param name="result">待解密的密文</param>
    /// <returns>解密后的字符串</returns>
    public static string DecodeBase64(Encoding encode, string result)
    {
      string decode = string.Empty;
      try
      {
        // Malformed input, such as a length that is not a multiple of four or a character outside
        // the Base64 alphabet, makes FromBase64String throw, and the catch then returns the
        // original text.
        byte[] bytes = Convert.FromBase64String(result);
        decode = encode.GetString(bytes);
      }
      catch
      {
        decode = result;
      }
      return decode;
    }

    /// <summary>
    /// Base64解密，采用utf8编码方式解密
    /// </summary>
    /// <param name="result">待解密的密文</param>
    /// <returns>解密后的字符串</returns>  
    public static string DecodeBase64(string result)
    {
      return DecodeBase64(Encoding.UTF8, result);
    }
    #endregion
  }
}
