/*
 * Shows progress through dataManager.assetResList and checks the existing .assetbundle files
 * against the versions and hashes in the list. Update starts testZipFile once and keeps the
 * progress bar at index over the count. _Download skips entries of fileType 2, deletes outdated or
 * mismatched bundles, and moves forward past bundles that pass; after the last entry,
 * getTextZipFile opens the login scene. CallBack and CallBack2 take a path with a one-character
 * prefix and either decompress a bundle for the current entry or unpack text data.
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

public class DownloadResources3 : ManagerFinder {
    

    public UIProgressBar progress;
    
    private int index;
    private bool isStart;
	public UILabel label;
	private void Start()
    {
    }

	private void Update()
    {
        progress.value =(float)index / (float)(dataManager.assetResList.Count);
		// isStart makes sure the coroutine is started only on the first frame.
		if(!isStart){
			isStart=true;
        StartCoroutine(testZipFile());
		}
    }

    private IEnumerator _Download()
    {
        Nortadex.Www.GetAllInfo.Resc resc = dataManager.assetResList[index];
		// Only the current entry's type is tested; the next entry is taken without checking its
		// type.
		if(resc.fileType==2){//过滤掉文本列表
			index+=1;
			if(index >= dataManager.assetResList.Count){
				StartCoroutine(getTextZipFile());
				yield break;
			}
			resc=dataManager.assetResList[index];
		}
		label.text="正在下载资源:"+resc.fileName;
		yield return null;
        string name = resc.fileName.Substring(0, resc.fileName.IndexOf('.'));
        string assetBundleFile = string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, name);
        if (!File.Exists(assetBundleFile))
        {
        }
        else
			if (int.Parse(dataManager.assetResList[index].fileVersion) > PlayerPrefs.GetInt("ASSET_BUNDLE_" + dataManager.assetResList[index].fileName, 0) ||
            !DownloadResources3.getFileHash(assetBundleFile).Equals(resc.fileMd5))
            {
                // After the deletion, the re-entered call finds the bundle missing.
                File.Delete(assetBundleFile);
                yield return StartCoroutine(_Download());
            }
            else
            {
                // A bundle that is current and matches its hash counts as done.
                index += 1;
                if (index >= dataManager.assetResList.Count)
                {
                    StartCoroutine(getTextZipFile());
                }
                else
                {
                    yield return StartCoroutine(_Download());
                }
            }
    }
    private void CallBack(string path)
    {
        // Prefix "2" does nothing; any other prefix is dropped and the rest is used as the archive
        // path.
        if(!path.Substring(0,1).Equals("2")){
            string srcPath=path.Substring(1);
            string copyFileName=string.Format("{0}/{1}.assetbundle", Application.persistentDataPath, dataManager.assetResList[index].fileName.Substring(0,dataManager.assetResList[index].fileName.IndexOf('.')));
            Test.DecompressFile(srcPath, copyFileName);

            // Records the version so that _Download's version test passes for this entry.
            PlayerPrefs.SetInt("ASSET_BUNDLE_" + dataManager.assetResList[index].fileName, int.Parse(dataManager.assetResList[index].fileVersion));
            StartCoroutine(_Download());
        }
        else{
            
        }
    }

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

	/// <summary>
	/// Only opens the login scene.
	/// </summary>
	private IEnumerator getTextZipFile(){
		Application.LoadLevel("login");
        yield break;
	}

	private IEnumerator testZipFile()
    {
        yield break;
    }

    private void CallBack2(string path)
	{
		// Unpacks into TextData and opens login only if unpacking succeeds.
		if(!path.Substring(0,1).Equals("2")){
            string srcPath=path.Substring(1);
            string copyPath=string.Format("{0}/TextData/", Application.persistentDataPath);
            //解压文件          
            if (Test.UnpackFiles(srcPath, copyPath))
            {
                Application.LoadLevel("login");
            }
        }
        else{
            
        }
	}
}
