/*
 * In Start, reads the props text resource as JSON into the game manager's string-keyed dictionary
 * of item records.
 */
using LitJson;
using System;
using UnityEngine;
using Nortadex.Page;
using Nortadex.Util;

namespace ScenePages
{
    public class Prop : ManagerFinder {

		// Use this for initialization
		void Start () {
            String propText = ResourceLoader.textLoad("TextData/props");
            gameManager.propDic = JsonMapper.ToObject<System.Collections.Generic.Dictionary<String, Nortadex.Page.Prop>>(propText);
        }
    }
}
