/*
 * Loads the equipment table once. On Start, if the game manager has no equipment dictionary yet,
 * the TextData/equip text is parsed with LitJson into a string-keyed dictionary of
 * Nortadex.Page.Equip. Later instances find it set and skip the load.
 */
using System.Collections.Generic;
using LitJson;
using Nortadex.Page;
using UnityEngine;

namespace ScenePages
{
    public class Equip : ManagerFinder
    {
        void Start()
        {        
            if (gameManager.equipDic == null)
            {
                string equipString = ResourceLoader.textLoad("TextData/equip");
                gameManager.equipDic = JsonMapper.ToObject<Dictionary<string,Nortadex.Page.Equip>>(equipString);
            }
        }
    }
}
