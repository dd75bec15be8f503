/*
 * Makes sure that each entry in dataManager.assetResList has a current .assetbundle file in
 * persistentDataPath, then opens the login scene. Start checks index 0, and _Download calls itself
 * on the same entry after each change so that the result is checked again. A missing bundle is
 * fetched as a zip, written, decompressed, and given a version recorded in PlayerPrefs. A bundle
 * that is older or has a wrong hash is deleted. Only a bundle that passes both checks moves index
 * forward.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using mmvc.manager;
using System.IO;
using System.Security.Cryptography;
using Nortadex.Www.GetAllInfo;
using ICSharpCode.SharpZipLib;

public class DownloadResources2 : ManagerFinder {
    

    public UIProgressBar progress;
    
    private int index;
    private bool isStart;

	private void Start()
    {
        NGUIDebug.Log(new object[1]{"download resource"});
        StartCoroutine(_Download(dataManager.assetResList[index]));
    }

	private void Update()
    {
        // Counts only finished entries; for example, 3 of 12 gives 0.25.
        progress.value = (float)index / dataManager.assetResList.Count;
    }

    private IEnumerator _Download(Nortadex.Www.GetAllInfo.Resc resc)
    {
        // Only logs the problem, and processing goes on after one frame.
        if (!resc.fileName.EndsWith(".zip"))
        {
            NGUIDebug.Log(new object[1]{"ERROR : file is not end with .zip!"});
            yield return null;
        }
        // Takes the name up to the first dot, so "ui.v2.zip" gives "ui".
        string name = resc.fileName.Substring(0, resc.fileName.IndexOf('.'));
        string assetBundleFile = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, name);
        if (!File.Exists(assetBundleFile))
        {            
            WWW www = new WWW(string.Format("http://203.0.113.10:9080/sanguo/VersionsController/download?fileName={0}.zip", name));
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                while (!www.isDone)
                    yield return null; 
                
            }
            else
            {
                NGUIDebug.Log(new object[1]{"ERROR : " + www.error});
                yield break;
            }
            byte[] data = www.bytes;

            FileStream fs2 = File.Create(string.Format("{0}/{1}.zip", Application.persistentDataPath, name));
            fs2.Write(data, 0, data.Length);
            fs2.Close();
            Test.DecompressFile(string.Format("{0}/{1}.zip", Application.persistentDataPath, name), assetBundleFile);
			// Stores the list's version under a key made from fileName, then re-enters for the
			// same index so the new bundle goes through the checks below.
			PlayerPrefs.SetInt("ASSET_BUNDLE_"+dataManager.assetResList[index].fileName,int.Parse(dataManager.assetResList[index].fileVersion));
            yield return StartCoroutine(_Download(dataManager.assetResList[index]));
        }
        else if (int.Parse(dataManager.assetResList[index].fileVersion) > PlayerPrefs.GetInt("ASSET_BUNDLE_" + dataManager.assetResList[index].fileName, 0) ||
            !DownloadResources2.getFileHash(assetBundleFile).Equals(resc.fileMd5))
        {
            // Deleting the bundle makes the re-entered call take the download branch.
            File.Delete(assetBundleFile);
            yield return StartCoroutine(_Download(dataManager.assetResList[index]));
        }
        else
        {
            // Each nested call is yielded, so the outer coroutine waits until the whole chain has
            // finished.
            index += 1;
            if (index >= dataManager.assetResList.Count)
            {
                Application.LoadLevel("login");
            }
            else
            {
                yield return StartCoroutine(_Download(dataManager.assetResList[index]));
            }
        }
    }

    /// <summary>
    /// Lowercase hex MD5 of the file, or an empty string after logging if the file is missing.
    /// </summary>
    public static string getFileHash(string filePath)
    {
        try
        {
            FileStream file = new FileStream(filePath, System.IO.FileMode.Open);
            int len = (int)file.Length;
            byte[] bytes = new byte[len];
            file.Read(bytes, 0, len);
            file.Close();
            MD5 md5 = new MD5CryptoServiceProvider();
            Byte[] temp = md5.ComputeHash(bytes);
            string returnStr = string.Empty;
            foreach (byte element in temp)
            {
                returnStr += element.ToString("x2");
            }
            return returnStr;
        }
        catch (FileNotFoundException exception)
        {
            NGUIDebug.Log(new object[1]{exception.Message});
            return string.Empty;
        }
    }

}
