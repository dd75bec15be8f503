/*
 * Static helpers load text and asset-bundle objects from persistentDataPath/assets, with Resources
 * as the fallback for text. Text taken from Resources is AES-decrypted when
 * SystemManagerController's textAssetEncode flag is set. Objects loaded from bundles are cached by
 * name in assetHash, so each bundle file is read at most once while its object stays cached.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
public class ResourceLoader {
	/// <summary>
	/// Keyed by object name only, so the same name under two shortPaths returns whichever was
	/// loaded first.
	/// </summary>
	public static Hashtable assetHash = new Hashtable();
	public static string textLoadFromResources(string shortPath){
 
		TextAsset json = Resources.Load(shortPath) as TextAsset;
		if(json != null){
			if(SystemManagerController.instance.textAssetEncode){
				return AESHelper.AESDecrypt(json.text);
			}
			else{
				return json.text;
			}
		}
		return null;
		
	}
    public static string textLoad(string shortPath)
    {
        // Looks for persistentDataPath/assets/<shortPath>.txt first.
        string path = string.Format("{0}/{1}.txt", Application.persistentDataPath + "/assets", shortPath);
        if (!File.Exists(path))
        {
            Debug.Log(string.Format("找不到文件{0}.txt", shortPath));
            TextAsset json = Resources.Load(shortPath) as TextAsset;
            if (json != null)
            {
                if (SystemManagerController.instance.textAssetEncode)
                {
                    return AESHelper.AESDecrypt(json.text);
                }
                else
                {
                    return json.text;
                }
            }
        }
        // Also reached when the Resources fallback finds nothing, with the missing path.
        return DownloadResources.LoadFile(path);
    }
	
    public static UnityEngine.Object Load(string shortPath, string name,bool cloneObject=true)
    {
		UnityEngine.Object obj=null;
		// A cache hit skips the file check and the bundle load.
		if(assetHash[name]!=null)
		{
			obj=assetHash[name] as UnityEngine.Object;
		}
		else
		{
	            string path = string.Format("{0}/{1}/{2}.assetbundle", Application.persistentDataPath + "/assets", shortPath, name);
	            Debug.Log("path=" + path);
	            if (!File.Exists(path))
	            {
	                NGUIDebug.Log(string.Format("找不到文件{0}/{1}.assetbundle", shortPath, name));
	                return null;
	            }
	            // The bundle is not unloaded; its object is kept in the cache.
	            AssetBundle bundle = AssetBundle.CreateFromFile(path);
	            obj = bundle.Load(name);
	            if (obj == null)
	            {
	                return null;
	            }
	            assetHash.Add(name, obj);
		}
        // The clone is cast to GameObject, so assets of other types give null unless cloneObject
        // is false.
        if (cloneObject){
			return UnityEngine.Object.Instantiate(obj) as GameObject;
		}
		return obj;
    }


}
