using System;
using System.IO;
using System.Net.Http;
using System.Threading;

/// <summary>
/// Downloads one file on a background thread.
/// </summary>
public class HttpDown
{
    /// <summary>
    /// Saves url to dir + fileName, calling downSizeEvent(false, n) for every n bytes received and
    /// downSizeEvent(false, -1) at the end. On failure it calls downSizeEvent(true, -1) instead.
    /// </summary>
    public void AsyDownLoad(string url, string dir, string fileName, Action<bool, int> downSizeEvent)
    {
        Thread thread = new Thread(delegate()
        {
            bool fail = false;
            try
            {
                using (HttpClient client = new HttpClient())
                using (Stream src = client.GetStreamAsync(url).Result)
                using (FileStream dest = File.Create(dir + fileName))
                {
                    byte[] buffer = new byte[8192];
                    int n;
                    while ((n = src.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dest.Write(buffer, 0, n);
                        downSizeEvent(false, n);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
                fail = true;
            }
            downSizeEvent(fail, -1);
        });
        thread.IsBackground = true;
        thread.Start();
    }
}
