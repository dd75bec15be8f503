using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// Unpacking of the downloaded resource packages.
/// </summary>
public static class Test
{
    /// <summary>
    /// Extracts every entry of the zip at zipPath under destDir; false when it can't be read.
    /// </summary>
    public static bool UnpackFiles(string zipPath, string destDir)
    {
        try
        {
            new FastZip().ExtractZip(zipPath, destDir, null);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return false;
        }
    }

    /// <summary>
    /// Writes the first entry of the zip at srcFile to destFile (one asset bundle per package).
    /// </summary>
    public static void DecompressFile(string srcFile, string destFile)
    {
        using (ZipInputStream zip = new ZipInputStream(File.OpenRead(srcFile)))
        {
            if (zip.GetNextEntry() != null)
            {
                using (FileStream fs = File.Create(destFile))
                {
                    zip.CopyTo(fs);
                }
            }
        }
    }
}
