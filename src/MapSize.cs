using UnityEngine;
using Nortadex.Map;
using System.Collections.Generic;
using LitJson;

public class MapSize : ManagerFinder {

	// Use this for initialization
	void Start () {
        //读取mapSize.txt
        string mapSizeText = ResourceLoader.textLoad("TextData/mapSize");
        // Keyed by map name; replaces any earlier dictionary on each Start.
        gameManager.mapSizeDic = JsonMapper.ToObject<Dictionary<string, Nortadex.Map.Size>>(mapSizeText);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
