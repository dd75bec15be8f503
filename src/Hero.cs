/*
 * In Start, reads the hero and fate definitions from text resources as JSON into the shared game
 * manager. It then shows the player's head picture, using the head prefix of the hero entry that
 * matches the player's head code.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using Nortadex.Hero;

namespace ScenePages
{
    public class Hero : ManagerFinder {

        public GameObject playerHead;

        // Use this for initialization
        void Start () {
            //读取hero.text
            string heroInfoText = ResourceLoader.textLoad("TextData/hero");
            // The player-head lookup below indexes this dictionary, so it must be filled first,
            // and it throws if the player's head code is not one of its keys.
            gameManager.heroInfoDict = JsonMapper.ToObject<Dictionary<string, HeroInfo>>(heroInfoText);

            //读取fates.text
            String fateDataText = ResourceLoader.textLoad("TextData/fates");
            gameManager.fateDataList = JsonMapper.ToObject<List<FateData>>(fateDataText);

            //player head
            string picPrefix = gameManager.heroInfoDict[gameManager.dataManager.player.head].headPrefix;

            Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowHeroPictrue(picPrefix, playerHead, true);

        }
    }
}
