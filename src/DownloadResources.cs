/*
 * Downloads, unpacks and verifies the update archives listed in dataManager.assetResList, one
 * entry at a time, while a slider and label show progress. Start sums the declared sizes and asks
 * the player to confirm, which starts DownloadFile for the entry at index. HttpDown reports bytes
 * through downSizeEvent, and Update polls the shared downSize field to detect the end of a file.
 * Update then runs onCallBack, which unpacks the archive, checks MD5 hashes and either moves index
 * forward and calls DownloadFile again or stops with a message. When index passes the last entry,
 * game data is loaded and the login scene opens.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using mmvc.manager;
using LitJson;
using System.IO;
using System.Security.Cryptography;
using Nortadex.Www.GetAllInfo;
using ICSharpCode.SharpZipLib;

public class DownloadResources : ManagerFinder {
    public UILabel labelTip;
    public UILabel labelSize;

    private int index;
    private bool isStart;

    public UISlider slider;
    /// <summary>
    /// Starts at -1 so that the first assignment to currentSize, even 0, passes the equality check
    /// and draws the slider and label.
    /// </summary>
    private int m_currentSize=-1;
    /// <summary>
    /// Bytes received for the current file, summed by downSizeEvent; -1 marks that the file has
    /// finished, and Update resets it to 0.
    /// </summary>
    private int downSize=0;
    private WWW currWWW;
    /// <summary>
    /// Sum of the declared fileSize of all finished entries; adding downSize to it gives overall
    /// progress.
    /// </summary>
    private int finishSize=0;
    private int total=0;

    private void Start()
    {
        foreach (Nortadex.Www.GetAllInfo.Resc res in dataManager.assetResList)
        {
            total += res.fileSize;
        }
        // Confirming starts the chain at index 0, and declining quits the application.
        CommonDialog dialog = CommonDialog.showDialog("发现新资源，本次共要更新\n [fff954]" + getFlostSize(total) + "M[-], 是否继续？", 
	    new CommonDialog.Button("确定", delegate(object data)
	    {
            StartCoroutine(DownloadFile());
	                        
	    }), new CommonDialog.Button("退出", delegate(object data)
	    {
            Application.Quit();

        })
	    );
    }

    /// <summary>
    /// Converts bytes to megabytes rounded to two places; for example, 1572864 bytes gives 1536 KB
    /// and then 1.5.
    /// </summary>
    private float getFlostSize(int size)
    {       
        float b=size/1024f;
        float m=b/1024f;
        return (float)Math.Round(m, 2);
    }

    private void Update()
    {
        // At the end of a file, its declared fileSize is counted rather than the bytes received.
        // downSize is reset before the coroutine starts so later frames don't repeat this step.
        // The "0" prefix tells onCallBack to unpack.
        if (downSize == -1)
        {
            finishSize += dataManager.assetResList[index].fileSize; 
            downSize = 0;
			StartCoroutine(onCallBack("0"+Application.persistentDataPath + "/" + dataManager.assetResList[index].fileName));
        }
        currentSize = finishSize + downSize; 
    }
    private IEnumerator DownloadFile()
    {
        // Ends the chain that onCallBack continues after each verified entry.
        if (index >= dataManager.assetResList.Count)
        {
            mmvc.manager.DataManager.instance.loadAllDatas();
            Application.LoadLevel("login");
            yield break;
        }
        Nortadex.Www.GetAllInfo.Resc resc = dataManager.assetResList[index];
        // Rejects names that resolve outside persistentDataPath, such as "../x.zip", before any
        // request is made.
        if (!isInsideDirectory(Application.persistentDataPath, resc.fileName))
        {
            onError("文件下载失败，请退出游戏，检查网络和磁盘空间，再重试!");
            yield break;
        }
        labelTip.text="更新资源中...";
		yield return new WaitForSeconds(0.1f);

        HttpDown hd = new HttpDown();
        // The download runs asynchronously, and progress and completion arrive only through
        // downSizeEvent; the coroutine ends here without waiting.
        hd.AsyDownLoad(string.Format("{0}{1}/VersionsController/download?fileName="+resc.fileName, Nortadex.Www.System.Constant.url_server, Nortadex.Www.System.Constant.game_str), Application.persistentDataPath + "/", resc.fileName, downSizeEvent);
    }

    private static bool isInsideDirectory(string baseDir, string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }
        // Adds a trailing separator so that, with base "/data", a path under "/data2/" is not
        // accepted by the prefix test.
        string basePath = Path.GetFullPath(baseDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    private void downSizeEvent(bool fail, int size)
    {
        // -1 is the completion signal that Update acts on; any other value adds bytes to the
        // running count.
        if (size == -1)
        {
            downSize = -1;
        }
        else
        {
            downSize += size;            
        }
    }

    private IEnumerator downloadFromWWW(string path,string file)
    {       
        Debug.Log("downloadFromWWW " + file);
        currWWW = new WWW(path + file);
        yield return new WaitForSeconds(0.1f);
       
        yield return currWWW;
        Debug.Log("downloadFromWWW rrrrr" + currWWW.bytesDownloaded);
        if (string.IsNullOrEmpty(currWWW.error))
        {
                while (!currWWW.isDone)
                {                    
                    currentSize = finishSize + currWWW.bytesDownloaded;
                    yield return null;
                }
        }
        FileStream targetFs = File.Create(Application.persistentDataPath + "/" + file);
        targetFs.Write(currWWW.bytes,0,currWWW.bytes.Length);              
		targetFs.Close();
        
        Debug.Log("File.Create "+targetFs.Name);
        finishSize += currWWW.size;
        currentSize = finishSize + currWWW.bytesDownloaded;

        currWWW = null;

        StartCoroutine(onCallBack("0"+Application.persistentDataPath + "/" + file));
    }
    private void CallBack(string path)
	{
	}

    private int currentSize
    {
        set
        {
            // Skips the UI work when the value has not changed, which is most frames of Update.
            if (m_currentSize == value) return;
            slider.value = (float)value/total;
            m_currentSize = value;
            labelSize.text = getFlostSize(m_currentSize) + "/" + getFlostSize(total) + "m";
        }
    }
    private void downloadCount(string count)
    {

    }
	
	
	private IEnumerator onCallBack(string path){        
		Nortadex.Www.GetAllInfo.Resc resc = dataManager.assetResList[index];
        // The first character chooses the action: "0" unpacks and verifies, "1" deletes the file
        // and fetches the same entry again, and anything else reports a download error.
        if(path.Substring(0,1).Equals("0")){//解压
            string srcPath=path.Substring(1);
            String directory = Application.persistentDataPath + "/assets";
            labelTip.text = "正在解压缩...";
			yield return new WaitForSeconds(0.1f);
            if (Test.UnpackFiles(srcPath, directory + "/"))
            {
				//校验md5值
				string md5FilePath=string.Format("{0}/{1}.txt",directory,resc.fileName.Substring(0,resc.fileName.IndexOf('.')));
				// The list file takes the archive name up to its first dot, so "ui.zip" gives
				// assets/ui.txt. Its own hash must equal fileMd5, and then each listed file must
				// exist and match its recorded md5.
				if(File.Exists(md5FilePath) && getFileHash(md5FilePath).Equals(resc.fileMd5)){
					List<DownloadFileDescription> desList=JsonMapper.ToObject<List<DownloadFileDescription>>(LoadFile(md5FilePath));
					foreach(DownloadFileDescription desc in desList){
						string textFile=string.Format("{0}/{1}",directory,desc.file);
						if(!File.Exists(textFile) || !getFileHash(textFile).Equals(desc.md5)){
							onError(string.Format("文件{0}校验错误，请卸载后再重新安装!",desc.file));
							yield break;
						}
					}
				}
				else{
                    labelTip.text = md5FilePath + ":" + getFileHash(md5FilePath) + ":" + resc.fileMd5;
					onError(string.Format("文件校验{0}错误，请卸载后再重新安装!",resc.fileName));
					yield break;
				}
				//校验文件完毕
				File.Delete(srcPath);
				
				//下载下一个文件
				index += 1;
				// index moves forward only after verification passes, so the error paths above
				// leave the failed entry as the current one.
				StartCoroutine(DownloadFile());
            }
            else
            {
                onError("文件下载失败，请退出游戏，检查网络和磁盘空间，再重试!");
            }
        }
		else if(path.Substring(0,1).Equals("1")){//校验错误
			string srcPath=path.Substring(1);
            // index is unchanged, so DownloadFile requests the same entry again.
            File.Delete(srcPath);  
			StartCoroutine(DownloadFile());
		}
		else{//下载出错
			onError("文件下载失败，请退出游戏，检查网络和磁盘空间，再重试!");
			yield break;
		}
	}
	
	/// <summary>
	/// Returns null if the file can't be opened, and otherwise its whole text.
	/// </summary>
	public static string LoadFile(string path){
		StreamReader sr=null;
		try{
			sr=File.OpenText(path);
		}
		catch(Exception){
			return null;
		}
		using(sr){
			return sr.ReadToEnd();
		}
	}
	
	private void onError(string str)
	{
		labelTip.text=str;
	}
	
	/// <summary>
	/// Reads the whole file and returns its MD5 as 32 lowercase hex characters. A missing file
	/// returns an empty string, and other I/O errors propagate.
	/// </summary>
	public static string getFileHash(string filePath){  
 		try{
  			FileStream file = new FileStream(filePath, System.IO.FileMode.Open);  
  			int len = (int)file.Length;  
  			byte[] bytes = new byte[len];  
  			file.Read(bytes, 0, len);  
  			file.Close();  
  			MD5 md5 = new MD5CryptoServiceProvider();  
  			Byte[] temp = md5.ComputeHash(bytes);  
  			string returnStr=string.Empty;  
  			foreach(byte element in temp){  
  				returnStr+=element.ToString("x2");  
  			}  
  			return returnStr;
 		}catch(FileNotFoundException){
  			return string.Empty;
 		}
	}  
}
