/*
 * Fills one panel per fate of a hero. Each panel shows up to two partner heads with quality
 * frames, plus the fate's name and intro. Partners equal to the shown hero, or with no head
 * prefix, are skipped. The hero code is kept so OnClose can reopen that hero's info page.
 */
using System;
using System.Collections.Generic;
using Nortadex.Hero;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;
using FateData = Nortadex.Hero.FateData;
using UnityEngine;

public class FateInfo : ManagerFinder {

    private string heroCode;
    //8个1号位
    public GameObject[] fates;

    public void ShowAll(List<FateData> heroFates, string heroCode1)
    {
       
        heroCode = heroCode1;
        // Picks child "Sprite1" or "Sprite2". It advances for every partner other than the hero,
        // including partners with no head, and goes back to 1 for each fate.
        int k = 1;

        // Fate i fills panel fates[i].
        for (int i = 0; i < heroFates.Count; i++)
        {
            FateData fate = heroFates[i];

            for (int j = 0; j < fate.heroCodes.Length; j++)
            {
                //不包含自己
                if (fate.heroCodes[j] != heroCode1)
                {
                    string head = string.Empty;
                    if(gameManager.heroInfoDict.ContainsKey(fate.heroCodes[j]))
                        head = gameManager.heroInfoDict[fate.heroCodes[j]].headPrefix;

                    //有人羁绊
                    if (head != null && !head.Equals(string.Empty))
                    {
                        //羁绊半圈里最多有两个羁绊 0是title
                        if (k >= 3)
                            break;

                        //显示羁绊
                        fates[i].gameObject.SetActive(true);

                        HeroPictrueShow.ShowHeroPictrue(head, fates[i].transform.FindChild("Sprite" + k).GetChild(0).gameObject, false);

                        UISprite quali = fates[i].transform.FindChild("Sprite" + k).GetComponent<UISprite>();

                        // The frame quality comes from the prop "hs_" + partner code; if that prop
                        // is missing, the frame is left unchanged.
                        if (gameManager.propDic.ContainsKey("hs_"+fate.heroCodes[j]))
                            UpgradeStar.ShowQuality(quali, gameManager.propDic["hs_"+fate.heroCodes[j]].propQuality);

                    }
                    k++;
                }
            }
            k = 1;
            //设置羁绊名字
            fates[i].transform.FindChild("name").GetComponent<UILabel>().text = fate.fateName;
            //设置羁绊介绍
            fates[i].transform.FindChild("info").GetComponent<UILabel>().text = fate.intro;
        }
       
    }

    //返回
    public void OnClose()
    {
        CommonMethod.ShowHeroInfo(heroCode);
    }
	
}
