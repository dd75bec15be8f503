/*
 * Compares a candidate equipment item with the one the hero wears in the same slot and lets the
 * player swap them. ShowAll is the entry point. It records the hero, item and quality, draws both
 * item heads, and fills up to four attribute rows per side. Each candidate row is marked with a
 * sprite chosen by comparing values. OnClickChange posts the hero and item ids through
 * HttpHelper.change; its callback applies the returned data with UpdatePlayer and then calls
 * OnClose. OnClose opens the equipChange_3_2_2 page and hands it the slot type and quality that
 * ShowAll stored, so ShowAll must run before either button.
 */
using UnityEngine;
using System.Collections.Generic;
using Nortadex.Page;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;

public class ChangeEquip : HintBase
{
    public string heroCode;
    public string equipCode;
    public GameObject leftEquip;
    public GameObject rightEquip;
    /// <summary>
    /// ShowAll indexes rows 0 to 3 directly, so each of the four label and sprite arrays needs at
    /// least four elements. Each label also needs a child named Label, which holds the value text.
    /// </summary>
    public UISprite[] leftEquipSprite;
    public UISprite[] rightEquipSprite;
    public UILabel[] leftEquipLabel;
    public UILabel[] rightEquipLabel;

    /// <summary>
    /// ShowAll sets this to the item's equipType. OnClose reads it and falls back to 1 when it is
    /// still 0 or negative, as it is before ShowAll has run.
    /// </summary>
    private int type; //类型
    /// <summary>
    /// The quality given to ShowAll, passed unchanged to EquipShow.ShowEquipInfo when the page
    /// closes.
    /// </summary>
    private int currQuality; //当前品阶

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClose()
    {
       
        // playerHeros is indexed directly, so heroCode must be a key that ShowAll received.
        PlayerHero hero = gameManager.dataManager.playerHeros[heroCode];
        if (type <= 0)
        {
            Debug.Log("装备类型异常：" + type);
            type = 1;
        }
        // Closing returns to the equipment display for the same slot: the fourth-layer page is
        // created and told which slot type, hero and quality to show.
        GameObject equipShowIn = gameManager.uiController.showForthLayerPage("equipChange_3_2_2");
        EquipShow equipShow = equipShowIn.GetComponent<EquipShow>();
        equipShow.ShowEquipInfo(type, hero,currQuality);
    }

    /// <summary>
    /// 页面显示
    /// </summary>
    /// <param name="heroCode1"></param>
    /// <param name="equipCode2"></param>
    public void ShowAll(string heroCode1, string equipCode2,int quality)
    {
        currQuality = quality;
        heroCode = heroCode1;
        equipCode = equipCode2;
        // By content, addList and addValueList end up holding the worn item's attribute names and
        // values, and deleteList and deleteValueList hold the candidate's. Each pair is
        // index-aligned, so position k of a name list and its value list describe the same
        // attribute.
        List<string> addList = new List<string>();
        List<string> deleteList = new List<string>();
        List<int> addValueList = new List<int>();
        List<int> deleteValueList = new List<int>();
        // equipDic is indexed directly, so equipCode must be a key of it.
        Equip equip = gameManager.equipDic[equipCode];
        // Every row on both sides is cleared first, so nothing from an earlier ShowAll call stays
        // visible when the new item has fewer attributes.
        for (int i = 0; i < 4; i++)
        {
            leftEquipLabel[i].text = string.Empty;
            leftEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
            leftEquipSprite[i].spriteName = string.Empty;
            rightEquipLabel[i].text = string.Empty;
            rightEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
            rightEquipSprite[i].spriteName = string.Empty;
        }

        //put on head
        GameObject rightHead = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
        // The candidate's icon goes under the right panel's equipSprite child, with a star overlay
        // at the item's starLevel.
        MyUtil.initOneObject(rightHead, rightEquip.transform.FindChild("equipSprite").gameObject);
        AllHeadWidget headWidget = rightHead.GetComponent<AllHeadWidget>();
        headWidget.ShowHead(equipCode, ItemPictureWidget.HeadPictureShowType.Equip);
        YouWantHeadType youW = new YouWantHeadType();
        youW.starLevel = equip.starLevel;
        youW.postionFather = rightHead;
        youW.headType = YouWantHeadType.HeadType.Star;
        headWidget.HeadFactory(youW);
        //end
        
        PlayerHero hero = gameManager.dataManager.playerHeros[heroCode];
        //实例化装备icon
        string equipInit = null;
        // Slot types 1 to 6 map onto the hero's field for that slot. Any other type leaves
        // equipInit null, which takes the branch that shows no comparison.
        if (equip.equipType == 1)
        {
            equipInit = hero.initEquipCodeWeapon;
        }
        else if (equip.equipType == 2)
        {
            equipInit = hero.initEquipCodeArmor;
        }
        else if (equip.equipType == 3)
        {
            equipInit = hero.initEquipCodeHelmet;
        }
        else if (equip.equipType == 4)
        {
            equipInit = hero.initEquipCodeAmulet;
        }
        else if (equip.equipType == 5)
        {
            equipInit = hero.initEquipCodeBook;
        }
        else if (equip.equipType == 6)
        {
            equipInit = hero.initEquipCodeHorse;
        }
        // Stored for OnClose even when the type is outside 1 to 6.
        type = equip.equipType;
        if (equipInit != null)
        {
            Equip init = gameManager.equipDic[equipInit];

            //put on head
            GameObject leftHead = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
            MyUtil.initOneObject(leftHead, leftEquip.transform.FindChild("equipSprite").gameObject);
            AllHeadWidget headWidget1 = leftHead.GetComponent<AllHeadWidget>();
            headWidget1.ShowHead(equipInit, ItemPictureWidget.HeadPictureShowType.Equip);
            YouWantHeadType youW1 = new YouWantHeadType();
            youW1.starLevel = init.starLevel;
            youW1.postionFather = leftHead;
            youW1.headType = YouWantHeadType.HeadType.Star;
            headWidget1.HeadFactory(youW1);
            //end

            for (int i = 0; i < init.heroAttributes.Length; i++)
            {
                // heroAttributes and intValues are read in parallel, so intValues needs at least
                // as many entries as heroAttributes.
                addList.Add(init.heroAttributes[i]);
                addValueList.Add(init.intValues[i]);
            }
            for(int i =0 ;i < equip.heroAttributes.Length;i ++)
            {
                deleteList.Add(equip.heroAttributes[i]);
                deleteValueList.Add(equip.intValues[i]);
            }
            // The fourth attribute is the item's exclusive bonus. When exclusiveHeroCode names
            // another hero, that entry is removed, so a bonus that does not apply to this hero is
            // neither shown nor compared. RemoveAt(3) needs at least four attributes.
            if (init.exclusiveHeroCode != heroCode && !init.exclusiveHeroCode.Equals(string.Empty))
            {
                addList.RemoveAt(3);
                addValueList.RemoveAt(3);
            }
            if (equip.exclusiveHeroCode != heroCode && !equip.exclusiveHeroCode.Equals(string.Empty))
            {
                deleteList.RemoveAt(3);
                deleteValueList.RemoveAt(3);
            }

            // When the bonus stat repeats one of the first three, the pair is summed, e.g. attack
            // 50 plus bonus attack 20 gives 70, so the bonus row compares the total. Without a
            // repeat, each side holds its bonus value alone.
            int Right = 0;
            int Left = 0;
            if (addList.Count == 4)
            {
                Right = addValueList[3];
                for (int i = 0; i < 3; i++)
                {
                    if (addList[3] == addList[i])
                    {
                        Right = addValueList[3] + addValueList[i];
                    }
                }
            }
            if (deleteList.Count == 4)
            {
                Left = deleteValueList[3];
                for (int i = 0; i < 3; i++)
                {
                    if (deleteList[3] == deleteList[i])
                    {
                        Left = deleteValueList[3] + deleteValueList[i];
                    }
                }
            }

            // First pass over the candidate's attributes. Row i on the right gets the attribute's
            // name and the sprite m0_jiantoulv as soon as any worn attribute has a different name.
            // Its value text is shown only when the value is positive. Rows whose name matches a
            // worn attribute are rewritten by the second pass.
            for (int i = 0; i < deleteList.Count; i++)
            {
                for (int j = 0; j < addList.Count; j++)
                {
                    if (deleteList[i] == addList[j])
                    {
                        continue;
                    }
                    rightEquipLabel[i].text = Com.Belveza.Sgyy.Init.ShowEquipInfoName.ShowName(deleteList[i]);
                    rightEquipSprite[i].spriteName = "m0_jiantoulv";
                    if (equip.intValues[i] > 0)
                    {
                        rightEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = " +" + deleteValueList[i];
                    }
                    else
                    {
                        rightEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                    }
                }
            }
            // Second pass over the worn attributes. For each candidate attribute with the same
            // name, value is the candidate figure minus the worn one, using the totals Left and
            // Right at index 3. Example: worn attack 50 against candidate attack 80 gives 30, so
            // the right row gets m0_jiantoulv and " +80". A candidate attack of 40 gives -10 and
            // m0_jiantouhong. Equal values clear the right sprite.
            for (int i = 0; i < addList.Count; i++)
            {
                bool flag = false;
                for (int j = 0; j < deleteList.Count; j++)
                {
                    if (addList[i] == deleteList[j])
                    {
                        flag = true;
                        leftEquipSprite[i].spriteName = string.Empty;
                        leftEquipLabel[i].text = Com.Belveza.Sgyy.Init.ShowEquipInfoName.ShowName(addList[i]);
                        rightEquipLabel[j].text = Com.Belveza.Sgyy.Init.ShowEquipInfoName.ShowName(deleteList[j]);
                        int value;
                        if (i == 3 && j == 3)
                        {
                            value = Left - Right;
                        }
                        else if (i == 3)
                        {
                            value = deleteValueList[j] - Right;
                        }
                        else if (j == 3)
                        {
                            value = Left - addValueList[i];
                        }
                        else
                        {
                            value = deleteValueList[j] - addValueList[i];
                        }

                        if (value > 0)
                        {
                            rightEquipSprite[j].spriteName = "m0_jiantoulv";
                            rightEquipLabel[j].transform.FindChild("Label").GetComponent<UILabel>().text = " +" + deleteValueList[j];
                        }
                        else if (value < 0)
                        {
                            rightEquipSprite[j].spriteName = "m0_jiantouhong";
                            rightEquipLabel[j].transform.FindChild("Label").GetComponent<UILabel>().text = " +" + deleteValueList[j];
                        }
                        else
                        {
                            rightEquipSprite[j].spriteName = string.Empty;
                        }
                    }
                    // This check runs on each inner iteration. The left sprite ends as
                    // m0_jiantouhong when no candidate attribute shares the name, and empty once
                    // one does. With no candidate attributes the inner loop never runs, so the
                    // left rows stay blank.
                    if (!flag)
                    {
                        leftEquipSprite[i].spriteName = "m0_jiantouhong";
                    }
                    leftEquipLabel[i].text = Com.Belveza.Sgyy.Init.ShowEquipInfoName.ShowName(addList[i]);
                    if (addValueList[i] > 0)
                    {
                        leftEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = " +" + addValueList[i];
                    }
                    else
                    {
                        leftEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                    }
                }
            }
        }
        else if (equipInit == null)
        {
            // The hero has nothing in this slot. The left side stays empty, and every candidate
            // attribute is listed with m0_jiantoulv and its value.
            for (int i = 0; i < 4; i ++)
            {
                leftEquipLabel[i].text = string.Empty;
                leftEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
            }
            for (int i = 0; i < 4; i ++)
            {
                if (i < equip.heroAttributes.Length)
                {
                    rightEquipLabel[i].text = Com.Belveza.Sgyy.Init.ShowEquipInfoName.ShowName(equip.heroAttributes[i]);
                    rightEquipSprite[i].spriteName = "m0_jiantoulv";
                    rightEquipLabel[i].transform.FindChild("Label").GetComponent<UILabel>().text = "+" + equip.intValues[i];
                }
                else
                {
                    rightEquipLabel[i].text = string.Empty;
                    rightEquipSprite[i].spriteName = string.Empty;
                }
            }
            // An exclusive bonus for another hero is hidden here by deactivating row 3's label and
            // sprite, rather than by removing it from a list.
            if (equip.exclusiveHeroCode != heroCode && !equip.exclusiveHeroCode.Equals(string.Empty))
            {
                rightEquipLabel[3].gameObject.SetActive(false);
                rightEquipSprite[3].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 替换装备
    /// </summary>
    private void changeEquipFromWWW(ChangeEquipReturnData returnData)
    {
        // The server's data is applied first; OnClose then returns to the slot display.
        UpdatePlayer upPlayer = new UpdatePlayer();
        upPlayer.UpdateData(returnData.data);
        OnClose();
    }

    //换装备
    public void OnClickChange()
    {
        // Ids are sent as strings, and appending string.Empty converts the numeric ids. equipCode
        // and the array fields of the post data are left unset here.
        ChangeEquipPostData toChage = new ChangeEquipPostData();
        toChage.playerId = gameManager.dataManager.player.playerId + string.Empty;
        toChage.playerHeroId = gameManager.dataManager.playerHeros[heroCode].playerHeroId + string.Empty;
        toChage.playerEquipId = gameManager.dataManager.playerEquips[equipCode].playerEquipId + string.Empty;
        StartCoroutine(HttpHelper.change(this, toChage, changeEquipFromWWW));
    }
}
