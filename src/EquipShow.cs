/*
 * Lets the player browse owned equipment for one slot of a hero, filter it by quality, and see or
 * remove the item the hero wears in that slot. The three-argument ShowEquipInfo must come first,
 * because it sets playerHero, which every later step reads. Each rebuild destroys the old list
 * grid, refreshes the bottom panel for the worn item, and then spawns one list entry per matching
 * equip; those entries call back into OnWeaponObjectClick. The slot arrows, the quality button and
 * the unequip reply all rebuild through ShowEquipInfo. bodyEquipCode is set by the bottom panel
 * and gates unequip and star upgrade.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;
using Nortadex.Page;

/// <summary>
/// 装备穿取界面
/// </summary>
public class EquipShow : HintBase
{
    public GameObject scrollView;

    private GameObject equipGrid;
    /// <summary>
    /// Slot types run from 1 to 6: weapon, armor, helmet, amulet, book and horse, as mapped in
    /// OnBottomPanelShow.
    /// </summary>
    public int currentType;                                                                 //当前的装备类型

    public GameObject infoLabel;                                                             //装备属性
    public GameObject star;                                                                  //星级
    public UILabel equipName;
    public UISprite equipSprite;
    public UISprite equipBG;
    public PlayerHero playerHero;
    public string tempEquipCode;
    /// <summary>
    /// Quality filter from 0 to 5; 0 lists every quality.
    /// </summary>
    private int currentQuality;
    public UILabel currentQualityLB;
    public GameObject putOffBT;
    /// <summary>
    /// Code of the item worn in the current slot, or null when the slot is empty. Unequip and star
    /// upgrade do nothing while it is null.
    /// </summary>
    private string bodyEquipCode;
    /// <summary>
    /// Lets ShowEquipInfo run the base Start only on the first build, because this class's own
    /// Start does not call it.
    /// </summary>
    private bool ifFirst = true;

    void Start()
    {
        currentQuality = 0;
    }

    public void deleteAllEquips()
    {
        if (equipGrid != null)
        {
            Destroy(equipGrid);
        }
    }

    /// <summary>
    /// 外部调用显示装备列表
    /// </summary>
    public void ShowEquipInfo(int type, PlayerHero playerHero, int quality)
    {
        this.playerHero = playerHero;
        // The hero is stored before the rebuild because both the list filter and the bottom panel
        // read it.
        ShowEquipInfo(type, quality);
        RefreshQualityLB(quality);
    }

    public void ShowEquipInfo(int type, int quality)
    {
        currentType = type;
        currentQuality = quality;
        // The previous grid is destroyed before a new one is made, so repeated calls don't stack
        // lists.
        deleteAllEquips();
        OnBottomPanelShow();

        equipGrid = Instantiate(UnityEngine.Resources.Load("Prefabs/page/equipChange/gridEquip")) as GameObject;
        MyUtil.initOneObject(equipGrid, scrollView);

        var playerEquipsList = new List<PlayerEquip>();
        // An owned equip is kept only if its code is in equipDic, its type matches the slot, its
        // count is above zero, and the quality filter is 0 or matches. For example, with quality 3
        // only quality-3 items of this slot remain.
        foreach (var keyValuePairs in gameManager.dataManager.playerEquips)
        {
            var playerEquip = keyValuePairs.Value;
            if (gameManager.equipDic.ContainsKey(playerEquip.equipCode))
            {
                var equip = gameManager.equipDic[playerEquip.equipCode];
                if (equip.equipType == type)
                {
                    if (playerEquip.num != null && playerEquip.num > 0)
                    {
                        if (quality == 0 || equip.equipQuality == quality)
                        {
                            playerEquipsList.Add(playerEquip);
                        }
                    }
                }
            }
        }
        // The filtered list is passed with the hero's type to CommonMethod.ShowEquipByPower, and
        // the returned list sets the order shown.
        playerEquipsList = CommonMethod.ShowEquipByPower(playerEquipsList, playerHero.heroType.Value);

        for (var i = 0; i < playerEquipsList.Count; i++)
        {
            var weaponObject = Instantiate(UnityEngine.Resources.Load("Prefabs/page/equipChange/weaponObject")) as GameObject;
            MyUtil.initOneObject(weaponObject, equipGrid);
            // Each put-on button is named with its one-based position, so the first entry's button
            // is btnPutOn_1.
            weaponObject.GetComponent<OnWeaponObjectClick>().btnPutOn.name = "btnPutOn_" + (i + 1);
            weaponObject.GetComponent<OnWeaponObjectClick>().ShowAll(playerEquipsList[i]);
        }
        // More than three entries turn the grid's anchor off; three or fewer turn it back on.
        if (equipGrid.transform.childCount > 3)
        {
            equipGrid.GetComponent<UIAnchor>().enabled = false;
        }
        else
        {
            equipGrid.GetComponent<UIAnchor>().enabled = true;
        }
        if (ifFirst)
        {
            ifFirst = false;
            base.Start();
        }
    }

    public void OnLeftClick()
    {
        // Stepping left from slot 1 wraps to slot 6. Every slot change resets the quality filter
        // to all.
        currentType--;
        if (currentType < 1)
        {
            currentType = 6;
        }
        currentQuality = 0;
        currentQualityLB.text = "所有";
        ShowEquipInfo(currentType, 0);

    }

    public void OnRightClick()
    {
        // Stepping right from slot 6 wraps back to slot 1.
        currentType++;
        if (currentType > 6)
        {
            currentType = 1;
        }
        currentQuality = 0;
        currentQualityLB.text = "所有";
        ShowEquipInfo(currentType, 0);
    }

    public void OnClose()
    {
        CommonMethod.ShowHeroInfo(playerHero.heroCode);
    }

    /// <summary>
    /// 装备列表底部label
    /// </summary>
    public void OnBottomPanelShow()
    {
        string equipCode = null;
        // Any type outside 1 to 6 leaves equipCode null, so the panel is shown as empty.
        switch (currentType)
        {
            case 1:
                equipCode = playerHero.initEquipCodeWeapon;
                break;
            case 2:
                equipCode = playerHero.initEquipCodeArmor;
                break;
            case 3:
                equipCode = playerHero.initEquipCodeHelmet;
                break;
            case 4:
                equipCode = playerHero.initEquipCodeAmulet;
                break;
            case 5:
                equipCode = playerHero.initEquipCodeBook;
                break;
            case 6:
                equipCode = playerHero.initEquipCodeHorse;
                break;
            default:
                UnityEngine.Debug.Log("装备类型错误");
                break;
        }
        //判断英雄的装备栏是否有装备
        if (equipCode == null || equipCode.Equals(string.Empty))
        {
            // For an empty slot, the name, picture overlay, attribute labels and all five stars
            // are cleared. The background uses the sprite numbered by slot, and bodyEquipCode is
            // cleared so unequip does nothing.
            equipName.text = string.Empty;
            equipName.transform.GetChild(0).gameObject.SetActive(false);
            equipSprite.spriteName = "m0_wpk1";
            equipSprite.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Empty;
            for (var i = 0; i < infoLabel.transform.childCount; i++)
            {
                infoLabel.transform.GetChild(i).GetComponent<UILabel>().text = string.Empty;
            }
            for (var i = 0; i < 5; i++)
            {
                star.transform.GetChild(i).gameObject.SetActive(false);
            }
            equipBG.spriteName = "m0_zbdi" + currentType;
            bodyEquipCode = null;
        }
        else
        {
            // The worn code must exist in the equip table. The overlay sprite name is the code
            // without its last character; ShowEquipUpgradeStar reads that last character as the
            // star digit.
            var equip = gameManager.gameManager.equipDic[equipCode];
            equipName.text = equip.equipName;
            equipName.transform.GetChild(0).gameObject.SetActive(true);
            equipSprite.transform.GetChild(0).GetComponent<UISprite>().spriteName = equipCode.Substring(0, equipCode.Length - 1);
            bodyEquipCode = equipCode;
            equipBG.spriteName = string.Empty;
            //取得装备的颜色
            equipSprite.spriteName = "m0_wpk" + gameManager.equipDic[equipCode].equipQuality;

            // Up to four attribute names and values are gathered. The equip must have no more than
            // four attributes and at least as many intValues as attributes.
            var nameArray = new string[4];
            var valueArray = new int[4];
            var nameItemArray = new string[4];
            var basenew = new int[4];
            for (var i = 0; i < equip.heroAttributes.Length; i++)
            {
                nameArray[i] = equip.heroAttributes[i];
                valueArray[i] = equip.intValues[i];
                basenew[i] = valueArray[i];
                nameItemArray[i] = ShowEquipInfoName.ShowName(nameArray[i]);
            }

            // Label 4 holds the exclusive-hero line and is cleared first, so an item without one
            // shows nothing there.
            infoLabel.transform.GetChild(4).GetComponent<UILabel>().text = string.Empty;

            for (var i = 0; i < 4; i++)
            {
                if (!string.IsNullOrEmpty(nameItemArray[i]))
                {
                    infoLabel.transform.GetChild(i).GetComponent<UILabel>().text = "[f9f6c1]" + nameItemArray[i] + "[-][ffc560] +" + basenew[i] + "[-]";
                    // When the fourth attribute comes with an exclusive hero, it moves to label 4
                    // and label 3 is cleared. The line uses two colours when this hero is the
                    // exclusive one and a single colour otherwise. The hero name stays empty if
                    // the code is not in heroInfoDict.
                    if (i == 3 && !equip.exclusiveHeroCode.Equals(string.Empty))
                    {
                        String name = string.Empty;
                        if (gameManager.heroInfoDict.ContainsKey(equip.exclusiveHeroCode))
                        {
                            name = gameManager.heroInfoDict[equip.exclusiveHeroCode].heroName;
                        }
                        if (playerHero.heroCode == equip.exclusiveHeroCode)
                        {
                            infoLabel.transform.GetChild(4).GetComponent<UILabel>().text = "[f9f6c1]专属[-][ffc560] " + name + "[-] [f9f6c1]" + nameItemArray[i] + "[-][ffc560] +" + basenew[i] + "[-]";
                        }
                        else
                        {
                            infoLabel.transform.GetChild(4).GetComponent<UILabel>().text = "[bfb3b3]专属 " + name + " " + nameItemArray[i] + " +" + basenew[i] + "[-]";
                        }
                        infoLabel.transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;
                    }
                }
                else
                {
                    infoLabel.transform.GetChild(i).GetComponent<UILabel>().text = string.Empty;
                }
            }
            // Stars fill from the left: with starLevel 3, stars 0 to 2 get m0_xing1 and stars 3
            // and 4 get m0_xing2.
            for (var i = 0; i < 5; i++)
            {
                star.transform.GetChild(i).gameObject.SetActive(true);
                if (equip.starLevel > i)
                {
                    star.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing1";
                }
                else
                {
                    star.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing2";
                }
            }

            equipSprite.spriteName = "m0_wpk" + equip.equipQuality;
        }
    }

    /// <summary>
    /// 玩家点击装备列表物品时调用该方法显示装备信息
    /// </summary>
    public void OnWeaponObjectClick(string equipCode)
    {
        // Opens the change-confirmation page on the fourth layer and passes along the hero, the
        // equip code and the current quality filter.
        var equipChangeConfirmObj =
            gameManager.uiController.showForthLayerPage("equipChangeConfirm_3_2_2_2");
        equipChangeConfirmObj.GetComponent<ChangeEquip>().ShowAll(playerHero.heroCode, equipCode, currentQuality);
    }

    /// <summary>
    /// 玩家点击卸下
    /// </summary>
    public void OnPutOff()
    {
        // Nothing is worn in this slot, so there is nothing to remove.
        if (bodyEquipCode == null) return;
        var postData = new ChangeEquipPostData();
        postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
        postData.playerHeroId = playerHero.playerHeroId + string.Empty;
        var equip = new Nortadex.Page.Equip();
        // The code that is sent is read again from the hero's slot for currentType, using the same
        // mapping as the bottom panel.
        switch (currentType)
        {
            case 1:
                equip.equipCode = playerHero.initEquipCodeWeapon;
                break;
            case 2:
                equip.equipCode = playerHero.initEquipCodeArmor;
                break;
            case 3:
                equip.equipCode = playerHero.initEquipCodeHelmet;
                break;
            case 4:
                equip.equipCode = playerHero.initEquipCodeAmulet;
                break;
            case 5:
                equip.equipCode = playerHero.initEquipCodeBook;
                break;
            case 6:
                equip.equipCode = playerHero.initEquipCodeHorse;
                break;
            default:
                UnityEngine.Debug.Log("装备类型错误");
                break;
        }
        UnityEngine.Debug.Log("装备类型错误" + equip.equipCode);
        postData.equipCode = equip.equipCode + string.Empty;
        StartCoroutine(HttpHelper.putOff(this, postData, putOffEquipFromWWW));
        // The button stays disabled until the reply callback runs, so repeat clicks are blocked
        // while the request is pending.
        putOffBT.GetComponent<UIButton>().isEnabled = false;
    }

    //脱下装备的回调方法
    private void putOffEquipFromWWW(ChangeEquipReturnData returnData)
    {
        // The reply re-enables the button and applies the returned data. It then rebuilds from the
        // refreshed hero, taken from playerHeros by code, keeping the same slot and quality.
        putOffBT.GetComponent<UIButton>().isEnabled = true;
        var updatePlay = new UpdatePlayer();
        updatePlay.UpdateData(returnData.data);
        var currentHero = gameManager.dataManager.playerHeros[playerHero.heroCode];
        ShowEquipInfo(currentType, currentHero, currentQuality);
        // bodyEquipCode is cleared after the rebuild, so unequip and upgrade do nothing until the
        // panel is shown again.
        bodyEquipCode = null;
    }

    public void ShowEquipUpgradeStar()
    {
        if (bodyEquipCode != null)
        {
            // The last character of the worn code is read as the star level, so a code ending in 3
            // gives 3. A star above the quality, or quality 1, shows one warning; star 5 shows the
            // five-star warning. Otherwise, for example star 3 at quality 4, the upgrade page
            // opens.
            var equipStar = int.Parse(bodyEquipCode.Substring(bodyEquipCode.Length - 1));
            if (equipStar > gameManager.equipDic[bodyEquipCode].equipQuality || gameManager.equipDic[bodyEquipCode].equipQuality == 1)
            {
                var mob = WarningInterface.STARBIGQ;
                var prompt = gameManager.uiController.showPopup("Prefabs/page/prompt");
                prompt.GetComponent<PromptShow>().ShowAll(mob, true);
            }
            else if (equipStar + 1 > 5)
            {
                var mob = WarningInterface.EQUIP_FIVESTAR;
                var prompt = gameManager.uiController.showPopup("Prefabs/page/prompt");
                prompt.GetComponent<PromptShow>().ShowAll(mob, true);
            }
            else if (equipStar <= gameManager.equipDic[bodyEquipCode].equipQuality && equipStar + 1 <= 5)
            {
                var equipUpgradeStar = gameManager.uiController.showForthLayerPage("equipUpgradeStar3_2_2_1");
                equipUpgradeStar.GetComponent<EquipUpgradeStar>().ShowAll(bodyEquipCode, playerHero.heroCode, currentType, currentQuality);
            }
        }
    }

    public void SetQuality()
    {
        // Each press steps the filter through 0, 1 and so on to 5 and back to 0, updates the label
        // from QualityName, and rebuilds the list.
        currentQuality++;
        if (currentQuality >= 6)
        {
            currentQuality = 0;
        }
        currentQualityLB.text = QualityName.QUALITYNAME[currentQuality] + string.Empty;
        ShowEquipInfo(currentType, currentQuality);
    }

    public void RefreshQualityLB(int quality)
    {
        // quality indexes QUALITYNAME directly, so it must be a valid index; 0 to 5 are the values
        // used here.
        currentQualityLB.text = QualityName.QUALITYNAME[quality] + string.Empty;
    }
}
