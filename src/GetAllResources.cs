/*
 * Starts the game's resource setup and ends by loading either the "login" scene or the "download"
 * scene. At start it sets the zip code page to UTF-8, plays a music cue and branches on mode. It
 * can go straight to login, unpack the zips bundled in streaming assets one at a time into
 * persistentDataPath/assets, or ask the server for resource entries and compare them with local
 * files. Unpacking and checking run on worker threads, which only set fields; Update polls those
 * fields each frame so the follow-up callbacks and scene loads run on the main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using UnityEngine;
using LitJson;
using Nortadex.Www.GetAllInfo;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;

public class GetAllResources : ManagerFinder {

	/// <summary>
	/// Folder under persistentDataPath where zips are unpacked and where checkFiles looks for
	/// files.
	/// </summary>
	public const string AssetBundlePath="assets";

	public Com.Belveza.Sgyy.Fight.ProgressBar progressBar;
	
	/// <summary>
	/// Chooses the path Start takes; with StreamAndNet, the server check runs after the last
	/// bundled zip is handled.
	/// </summary>
	public DownLoadMode mode=DownLoadMode.StreamAndNet;
	
	/// <summary>
	/// Zip names without ".zip", looked up in streamingAssetsPath and unpacked in array order.
	/// </summary>
	public string[] streamZipFiles;
	private int fileIndex;
	private int index;
    private bool checkOver;
	/// <summary>
	/// pendingFinish, pendingFile and decompressOver are written by the unpack thread and read by
	/// Update.
	/// </summary>
	private FinishEvent pendingFinish;
	private string pendingFile;
	private volatile bool decompressOver;
	private void Start () {
		// Makes SharpZipLib read zip entry names as UTF-8.
		ZipConstants.DefaultCodePage=Encoding.UTF8.CodePage;
		musicManager.Play("game_begin");
		switch(mode){
		case DownLoadMode.None:
			gotoLoginScence();
			break;
		case DownLoadMode.Stream:
			StartCoroutine(loadStreamFiles());
			break;
		case DownLoadMode.StreamAndNet:
			StartCoroutine(loadStreamFiles());
			break;
		case DownLoadMode.Net:
			checkUpdate();
			break;
		}
	}

	private void gotoLoginScence(){
		// Data is loaded before the scene load is started.
		mmvc.manager.DataManager.instance.loadAllDatas();
		Application.LoadLevelAsync("login");
	}
	
	private void checkUpdate(){
       string value = string.Empty;
        value = "andriod";

        // The callback stores the server's resource version; an empty resc list means nothing to
        // check, so login follows.
        StartCoroutine(HttpHelper.getAllInfo(this, new PostData(value), delegate(ReturnData data)
        {
            SystemManagerController.instance.resVersion = data.data.version;
            if (data.data.resc.Count > 0)
            {
                checkFiles(data.data.resc);                
            }
            else{
				gotoLoginScence();
			}

        }));
	}

	private IEnumerator loadStreamFiles(){
		progressBar.setValue(0);
		yield return new UnityEngine.WaitForSeconds(0.5f);
		try{
			if(streamZipFiles!=null && streamZipFiles.Length>0){
				fileIndex=0;
				// With 3 files, (fileIndex+1)*100/Length gives 33, 66 and 100 as each file starts
				// (integer division).
				progressBar.setValue(100,(fileIndex+1)*100/streamZipFiles.Length,1);
				fileIndex=0;
				// Later files are started from onDecompressFileFinish, so only one unpack runs at
				// a time.
				StartCoroutine(DecompressLocalFile(streamZipFiles[fileIndex],onDecompressFileFinish));
			}
			else{
				progressBar.setValue(1);
				if(mode==DownLoadMode.StreamAndNet){
		            checkUpdate();
		        }
		        else{
		            gotoLoginScence();
		        }
			}
		}
		catch(Exception e){
			Debug.Log(e);
		}
	}

	/// <summary>
	/// Runs once per file, whether it was unpacked, skipped or failed to read, so the chain always
	/// moves on.
	/// </summary>
	private void onDecompressFileFinish(string file){
		fileIndex++;
		if(fileIndex < streamZipFiles.Length){
			progressBar.setValue(100,(fileIndex+1)*100/streamZipFiles.Length,1);
			StartCoroutine(DecompressLocalFile(streamZipFiles[fileIndex],onDecompressFileFinish));
		}
		else{
			if(mode==DownLoadMode.StreamAndNet){
	            checkUpdate();
	        }
	        else{
	            gotoLoginScence();
	        }
		}
	}
				
	private IEnumerator DecompressLocalFile(string fileName, FinishEvent finishevent)
    {
		
		string dirName = string.Format("{0}/{1}",Application.persistentDataPath,AssetBundlePath);
		string downloadFileName=string.Format("{0}/{1}.zip",Application.streamingAssetsPath,fileName);
        string copyFileName=string.Format("{0}/{1}.zip",Application.persistentDataPath,fileName);
        // An existing folder with the zip's name counts as already unpacked: any leftover copied
        // zip is deleted and the callback runs at once.
        if(Directory.Exists(dirName + "/" + fileName)){
			if (File.Exists(copyFileName))
            {
                File.Delete(copyFileName);
            }
			finishevent(fileName);
            yield break;
		}
        float time=UnityEngine.Time.realtimeSinceStartup;
		// Read through WWW rather than File, because streamingAssetsPath can point inside the app
		// package on some platforms.
		WWW sourceFs = new WWW(downloadFileName);

		yield return sourceFs;
		if (string.IsNullOrEmpty(sourceFs.error)){
			while (!sourceFs.isDone)
			{
 				yield return null;
			}
			byte[] data=sourceFs.bytes;
			sourceFs.Dispose();
			copyFile(data,copyFileName,dirName,finishevent,fileName);
			data=null;
		}
		else{
			finishevent(fileName);
		}
    }
    /// <summary>
    /// Writes the zip into persistentDataPath, then unpacks it on a new thread and leaves the
    /// callback for Update.
    /// </summary>
    private void copyFile(byte[] bytes, string copyFileName, string dir,FinishEvent finishevent,string filename){
		float time=UnityEngine.Time.realtimeSinceStartup;
        try
        {
			FileStream targetFs = File.Create(copyFileName);                   
			targetFs.Write(bytes,0,bytes.Length);                
			targetFs.Close();

            new Thread(new ThreadStart(delegate()
            {
				bool result=DecompressFile(copyFileName, dir);
				
				pendingFinish=finishevent;
				pendingFile=filename;
				// decompressOver is the volatile flag and is written last, so Update sees
				// pendingFinish and pendingFile already set.
				decompressOver=true;
				
            })).Start();

        }catch(Exception e){
            Debug.Log(e);
        }
    }
	
	/// <summary>
	/// Unpacks into desdir with a trailing slash and then deletes the zip; the result is always
	/// true.
	/// </summary>
	private bool DecompressFile(string srcFile,string desdir){
		Test.UnpackFiles(srcFile,desdir+"/");
		if(File.Exists(srcFile)){
			File.Delete(srcFile);
		}
		
		
		return true;
	}
	

    /// <summary>
    /// On a worker thread, fills dataManager.assetResList with the entries that need downloading.
    /// For "ui.zip" the list file is assets/ui.txt, the name up to the first '.'. An entry is added
    /// if that file is missing or its hash differs from fileMd5, or if any file it lists is missing
    /// or has a different md5. The break ensures an entry is added at most once.
    /// </summary>
    private void checkFiles(List<Resc> rList)
    {
        Thread th = new Thread(new ThreadStart(delegate()
        {
			dataManager.assetResList = new List<Resc>();
            for (int i = 0; i < rList.Count; i++)
            {
                Resc resc = rList[i];
                string assetDir = Application.persistentDataPath + "/assets";
                string md5FilePath=string.Format("{0}/{1}.txt",assetDir,resc.fileName.Substring(0,resc.fileName.IndexOf('.')));

				if(File.Exists(md5FilePath) && DownloadResources.getFileHash(md5FilePath).Equals(resc.fileMd5)){
					List<DownloadFileDescription> desList=JsonMapper.ToObject<List<DownloadFileDescription>>(DownloadResources.LoadFile(md5FilePath));
					foreach(DownloadFileDescription desc in desList){
						string textFile=string.Format("{0}/{1}",assetDir,desc.file);
						if(!File.Exists(textFile) || !DownloadResources.getFileHash(textFile).Equals(desc.md5)){
							dataManager.assetResList.Add(resc);
							break;
						}
					}
				}
				else{
                    dataManager.assetResList.Add(resc);
                }
            }
            // Update reads this flag and chooses the next scene.
            checkOver = true;
        }));
        th.Start();
    }

    void Update()
    {
        if (decompressOver)
        {
            // The flag is cleared before the callback, so a callback that starts the next unpack
            // can set it again.
            decompressOver = false;
            pendingFinish(pendingFile);
        }
        if (checkOver)
        {
            if (dataManager.assetResList.Count > 0)
            {
                // Resources are missing or changed, so the download scene takes over.
                Application.LoadLevelAsync("download");
            }
            else
            {
                gotoLoginScence();
            }
            checkOver = false;
        }
    }
	
	public enum DownLoadMode{
		None,
		Stream,
		StreamAndNet,
		Net
	}
	
	public delegate void FinishEvent(string file);
}
