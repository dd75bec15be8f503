/*
 * Builds the bag page: it fills a grid of item cells from the player's props and equipment in
 * gameManager.dataManager, and fills one shared detail panel for the selected item. deleteAllProps
 * replaces propGrid with a fresh prefab instance. initProps clears the grid before adding cells,
 * while initEquip only appends, so callers clear first and then fill. While the public flag is
 * true, the next cell added is shown in the panel; if no cell is added, the panel is cleared.
 * showInfo and showInfoEquip each set one of currentPlayerProp and currentPlayerEquip and null the
 * other, and the sell, use, decomposition and to-honor handlers act on whichever one is set.
 */
using System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

/// <summary>
/// Item definitions are read from gameManager.propDic and gameManager.equipDic, both keyed by item
/// code.
/// </summary>
public class BagPage : HintBase
{
    public GameObject scrollView;
    /// <summary>
    /// Parent of every item cell; deleteAllProps destroys it and assigns a new gridProp instance,
    /// so this field always refers to the current grid.
    /// </summary>
    public GameObject propGrid;
    public UIScrollBar scrollBar;
    public GameObject equipInfoStarPosition;

    /// <summary>
    /// The item shown in the detail panel: at most one of these two fields is non-null, and
    /// CleanItemInfoView nulls both.
    /// </summary>
    private PlayerProp currentPlayerProp;
    private PlayerEquip currentPlayerEquip;
    /// <summary>
    /// Category last passed to initProps, where 0 means all types; BagPageSideBar sets it to 4 when
    /// it shows equipment only.
    /// </summary>
    public int currentType = -1;

    public UISprite infoSprite;
    public GameObject infoSpritePostion;
    public UILabel ulName;
    public UILabel ulInfo;
    public GameObject priceContainer;
    public UILabel ulNum;
    public UILabel ulPrice;
    public GameObject sellBtn;
    public GameObject useBtn;
    /// <summary>
    /// While true, the next cell created by initProps or initEquip is shown in the detail panel and
    /// the flag is turned off; callers set it back to true before a rebuild so the first item gets
    /// selected.
    /// </summary>
    public bool flag = true;

    public GameObject decompsitionBtn; //分解按钮
    public GameObject toHonorBtn; //转为信物按钮

    public UIAtlas wpAtlas;
    public UIAtlas zbAtlas;

    public UIAtlas heroAtlas;
    /// <summary>
    /// Tab toggles; SetSideB turns all of them off and then turns on the one at the given index.
    /// </summary>
    public GameObject[] sideBar;
    public GameObject equipInfoLabelPosition;

    void Start()
    {
        base.Start();
    }
    /// <summary>
    /// 显示所有类型的背包信息
    /// </summary>
    public void initAll()
    {
        // initProps clears the grid and initEquip does not, so equipment cells come after the
        // props; with flag set, the panel shows the first prop, or the first equipment if there
        // are no props.
        initProps(0);
        initEquip();
        SetSideB(0);
    }

    public void initProps(int type)
    {
        deleteAllProps();
        currentType = type;
        foreach (var playerProp in gameManager.dataManager.playerProps)
        {
            var prop = playerProp.Value;
            // Props whose code has no definition in propDic are skipped, and so are props with a
            // null or zero count.
            if (gameManager.propDic.ContainsKey(prop.propCode))
            {
                var newProp = gameManager.propDic[prop.propCode];
                if (prop.num.HasValue && prop.num.Value > 0)
                {
                    // A type of 0 matches every prop; any other value matches only props of that
                    // propType, so initProps(2) lists only type-2 props.
                    if (newProp.propType == type || type == 0)
                    {
                        var obj = Instantiate(Resources.Load("Prefabs/page/bag/gridPropItem")) as GameObject;
                        MyUtil.initOneObject(obj, propGrid);
                        obj.name = prop.propCode;
                        var propItem = obj.GetComponent<OnPageItemClick>();
                        propItem.ShowAll(prop);
                        // Lets the cell call back into showInfo on this page when it is clicked.
                        propItem.bagPage = this;
                        if (flag)
                        {
                            showInfo(prop);
                            flag = false;
                        }
                    }
                }
            }
        }
        // No cell took the selection, so the panel would still show the previous item; it is
        // emptied instead.
        if (flag)
        {
            CleanItemInfoView();
        }
        scrollView.GetComponent<UIScrollView>().ResetPosition();
        
    }

    public void initEquip()
    {
        // Adds a cell for each owned equipment that has a definition and a positive count.
        foreach (var playerEquip in gameManager.dataManager.playerEquips)
        {
            var equip = playerEquip.Value;
            if (gameManager.equipDic.ContainsKey(equip.equipCode))
            {
                if (equip.num.HasValue && equip.num.Value > 0)
                {
                    var newEquip = gameManager.equipDic[equip.equipCode];
                    var obj = Instantiate(Resources.Load("Prefabs/page/bag/gridEquipItem")) as GameObject;
                    MyUtil.initOneObject(obj, propGrid);
                    obj.name = equip.equipCode;
                    var equipItem = obj.GetComponent<OnPageEquipItemClick>();
                    equipItem.ShowAll(equip);
                    // Clicks go through the delegate straight to showInfoEquip.
                    equipItem.equipItemClickEvent = showInfoEquip;

                    if (flag)
                    {
                        showInfoEquip(equip);
                        flag = false;
                    }
                }
            }
        }
        if (flag)
        {
            CleanItemInfoView();
        }
        // With more than 19 cells the grid's UIAnchor is disabled, and with 19 or fewer it is
        // enabled; for example, 20 cells disable it.
        if (propGrid.transform.childCount > 19)
        {
            propGrid.GetComponent<UIAnchor>().enabled = false;
        }
        else
        {
            propGrid.GetComponent<UIAnchor>().enabled = true;
        }
        scrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    //清除背包上的所有格子
    public void deleteAllProps()
    {
        // Destroying the grid removes all its cells at once; a new empty grid is then built under
        // the scroll view.
        if (propGrid != null)
        {
            Destroy(propGrid);
        }

        propGrid = Instantiate(Resources.Load("Prefabs/page/bag/gridProp")) as GameObject;
        MyUtil.initOneObject(propGrid, scrollView);
    }

    /// <summary>
    /// Puts the panel in equipment mode: the star row and attribute labels are shown, and the intro
    /// label and use button are hidden. d.equipCode must be a key in equipDic, or the lookup below
    /// throws.
    /// </summary>
    public void showInfoEquip(PlayerEquip d)
    {
        useBtn.gameObject.SetActive(false);
        equipInfoLabelPosition.gameObject.SetActive(true);
        ulInfo.gameObject.SetActive(false);
        equipInfoStarPosition.gameObject.SetActive(true);
        var equip = gameManager.equipDic[d.equipCode];
        currentPlayerEquip = d;
        currentPlayerProp = null;
        ulName.text = equip.equipName;
        infoSprite.gameObject.SetActive(true);
        infoSprite.atlas = zbAtlas;

        // Removes any hero or prop picture that showInfo left in the picture slot.
        if (infoSpritePostion.transform.childCount > 0)
        {
            for (int i = 0; i < infoSpritePostion.transform.childCount; i++)
            {
                Destroy(infoSpritePostion.transform.GetChild(i).gameObject);
            }
        }
        // Only the first child is removed, because this slot holds the single star row built
        // below.
        if (equipInfoStarPosition.transform.childCount > 0)
        {
            Destroy(equipInfoStarPosition.transform.GetChild(0).gameObject);
        }
        //显示装备图片精灵
        infoSprite.spriteName = d.equipCode.Substring(0, d.equipCode.Length-1);
        if (gameManager.equipDic.ContainsKey(d.equipCode))
        {
            // The frame sprite is m0_wpk followed by the quality, so quality 5 gives m0_wpk5.
            infoSprite.transform.parent.GetComponent<UISprite>().spriteName = "m0_wpk" + gameManager.equipDic[d.equipCode].equipQuality;
        }
        else
        {
            infoSprite.transform.parent.GetComponent<UISprite>().spriteName = "m0_wpk";
        }

        //显示装备星星
        var star = Instantiate(Resources.Load("Prefabs/page/common/star")) as GameObject;
        star.transform.SetParent(equipInfoStarPosition.transform);
        star.transform.localScale = new Vector3(1, 1, 1);
        star.transform.localPosition = Vector3.zero;
        // The star prefab needs at least five children; with a star level of 3, the first three
        // get m0_xing1 and the last two get m0_xing2.
        for (int i = 0; i < 5; i++)
        {
            if (gameManager.equipDic[d.equipCode].starLevel > i)
            {
                star.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing1";
            }
            else
            {
                star.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing2";
            }
        }
        ulNum.gameObject.SetActive(true);
        ulNum.text = "" + d.num;

        // Up to four attributes are shown, each label wrapped in NGUI colour tags; the second loop
        // writes all four entries to the first four children of equipInfoLabelPosition.
        string[] attributeName = new string[4];
        int[] attributeValue = new int[] { 0, 0, 0, 0 };
        string[] attributeLabel = new string[4];
        for (int i = 0; i < equip.heroAttributes.Length;i++)
		{
		    attributeName[i]=equip.heroAttributes[i];
		    attributeValue[i]=equip.intValues[i];
		    attributeLabel [i] = "[f9f6c1]"+ShowEquipInfoName.ShowName(attributeName [i])+"[-][ffc560] +"+attributeValue [i]+"[-]";
		}
        for (int i = 0; i < attributeLabel.Length;i++ )
        {
            equipInfoLabelPosition.transform.GetChild(i).GetComponent<UILabel>().text = attributeLabel[i];
        }

        //价格
        if (equip.sellSilverPrice != null && equip.sellSilverPrice >= 0)
        {
            priceContainer.SetActive(true);
            priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "m0_qianbi";
            ulPrice.text = "" + equip.sellSilverPrice;
        }
        else if (equip.sellGoldPrice != null || equip.sellGoldPrice >= 0)
        {
            priceContainer.SetActive(true);
            priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "m0_yuanbao";
            ulPrice.text = "" + equip.sellGoldPrice;
        }
        else
        {
            priceContainer.SetActive(false);
        }

        // Decomposition is offered only above one star, the same rule that ShowDecompsition checks
        // again.
        if (gameManager.equipDic[d.equipCode].starLevel > 1)
        {
            decompsitionBtn.gameObject.SetActive(true);
            decompsitionBtn.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            decompsitionBtn.gameObject.SetActive(false);
        }

        // To-honor is offered only for one-star equipment of quality 5, matching the check in
        // ShowToHonor.
        if (gameManager.equipDic[d.equipCode].starLevel == 1 && gameManager.equipDic[d.equipCode].equipQuality == 5)
        {
            toHonorBtn.gameObject.SetActive(true);
            toHonorBtn.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            toHonorBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the panel in prop mode: the intro text is shown, the star row and attribute labels are
    /// hidden, and only the sell button, plus use for some props, stays visible.
    /// </summary>
    public void showInfo(PlayerProp d)
    {
        equipInfoStarPosition.gameObject.SetActive(false);
        equipInfoLabelPosition.gameObject.SetActive(false);
        ulInfo.gameObject.SetActive(true);
        currentPlayerProp = d;
        currentPlayerEquip = null;
        var prop = gameManager.propDic[d.propCode];
        ulName.text = prop.propName;
        ulInfo.text = "[ffc560]" + prop.intro + "[-]";
		
        ulNum.gameObject.SetActive(true);
        ulNum.text = "" + d.num;

        //物品图标更改
        infoSprite.transform.parent.GetComponent<UISprite>().spriteName = "m0_wpk";
        if (infoSpritePostion.transform.childCount > 0)
        {
            for (int i = 0; i < infoSpritePostion.transform.childCount; i++)
            {
                Destroy(infoSpritePostion.transform.GetChild(i).gameObject);
            }
        }
        // Type-2 props show a hero portrait looked up by the prop code minus its first three
        // characters, so a 10-character code gives its last 7; an HSMask overlay at depth 4 is
        // added over it.
        if (prop.propType == 2)
        {
			infoSprite.transform.parent.GetComponent<UISprite>().spriteName = "m0_wpk" + gameManager.propDic[prop.propCode].propQuality;
			infoSprite.gameObject.SetActive(false);
			var heroPic = gameManager.heroInfoDict[d.propCode.Substring(3, d.propCode.Length-3)].headPrefix;

			HeroPictrueShow.ShowHeroPictrue(heroPic, infoSpritePostion, false);
			var ccc = Instantiate(Resources.Load("Prefabs/page/hero/HSMask")) as GameObject;
			MyUtil.initOneObject(ccc, infoSpritePostion);
			ccc.GetComponent<UISprite>().depth = 4;
        }
        else
        {
            infoSprite.gameObject.SetActive(false);
            HeroPictrueShow.ShowPropPictrue(infoSpritePostion, d.propCode);
        }

        //价格
        if (prop.sellSilverPrice != null && prop.sellSilverPrice >= 0)
        {
            priceContainer.SetActive(true);
            priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "m0_qianbi";
            ulPrice.text = "" + prop.sellSilverPrice;
        }
        else if (prop.sellGoldPrice != null || prop.sellGoldPrice >= 0)
        {
            priceContainer.SetActive(true);
            priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "m0_yuanbao";
            ulPrice.text = "" + prop.sellGoldPrice;
        }
        else
        {
            priceContainer.SetActive(false);
        }

        //按钮
        sellBtn.gameObject.SetActive(true);
        decompsitionBtn.gameObject.SetActive(false);
        toHonorBtn.gameObject.SetActive(false);
        useBtn.gameObject.SetActive(false);
        // Only type-1 props get a use button, except for the two codes excluded here.
        if (prop.propType == 1 && prop.propCode != "dj_qhs" && prop.propCode != "dj_sxd")
        {
            useBtn.gameObject.SetActive(true);
        }
    }

    private void usePropsFromWWW(Nortadex.Www.TestUseProps.ReturnData retData)
    {

    }

    /// <summary>
    /// Opens a third-layer page chosen by the prop's useType; backCity and teleport are refused
    /// when the current map forbids flying, and any other useType does nothing.
    /// </summary>
    public void OnClickUseProps()
    {
        if (currentPlayerProp != null)
        {
            var prop = gameManager.propDic[currentPlayerProp.propCode];

            if (prop.useType == "addHeroExp")
            {
                var second = gameManager.uiController.showThirdLayerPage("useCureProp_3_3_1");
                second.GetComponent<UseCurePropPage>().ShowAll(currentPlayerProp.propCode);
            }
            else if (prop.useType == "backCity")
            {
                if (ProhibitionFly("目前地图不允许使用回城符")) return;
                var second = gameManager.uiController.showThirdLayerPage("useSpecialProp_3_3_1");
                second.GetComponent<UseSpecialPropPage>().ShowAll(currentPlayerProp.propCode, this);
            }
            else if (prop.useType == "teleport")
            {
                if (ProhibitionFly("目前地图不允许使用神行符")) return;
                var second = gameManager.uiController.showThirdLayerPage("useSpecialProp_3_3_1");
                second.GetComponent<UseSpecialPropPage>().ShowAll(currentPlayerProp.propCode, this);
            }
            else if (prop.useType == "addPlayerVitality")
            {
                var second = gameManager.uiController.showThirdLayerPage("useVitalityProp_3_3_1");
                second.GetComponent<UseSpecialPropPage>().ShowAll(currentPlayerProp.propCode, this);
            }
            else if (prop.useType == "hide")
            {
                var second = gameManager.uiController.showThirdLayerPage("useSpecialProp_3_3_1");
                second.GetComponent<UseSpecialPropPage>().ShowAll(currentPlayerProp.propCode, this);
            }
        }
    }

    /// <summary>
    /// Equipment is checked first; the sell page receives the currency sprite name (m0_qianbi or
    /// m0_yuanbao) and the current scroll bar value, and type-3 props open nothing.
    /// </summary>
    public void OnClickSell()
    {
        string spriteName = "";
        if (currentPlayerEquip != null)
        {
            spriteName = priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName;
            var secondLayer = gameManager.uiController.showThirdLayerPage("sellProp_3_3_2");
            secondLayer.GetComponent<SellPropPage>().init(currentPlayerEquip, spriteName);
            secondLayer.GetComponent<SellPropPage>().srollBarValue = scrollBar.value;
        }
        else if (currentPlayerProp != null)
        {
            spriteName = priceContainer.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName;
            if (gameManager.propDic[currentPlayerProp.propCode].propType != 3) // 3为特殊类物品，无法出售
            {
                var secondLayer = gameManager.uiController.showThirdLayerPage("sellProp_3_3_2");
                secondLayer.GetComponent<SellPropPage>().init(currentPlayerProp, spriteName);
                secondLayer.GetComponent<SellPropPage>().srollBarValue = scrollBar.value;
            }
        }
    }

    public void OnClose()
    {
        gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
    }

    /// <summary>
    /// Applies the returned player data through UpdatePlayer, then closes this layer.
    /// </summary>
    private void usePropsFromWWW(Com.Belveza.Sgyy.Http.UseSpecialPropReturnData returnData)
    {
        Debug.Log("usePropsFromWWW+++++++++");
        var updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);
        OnClose();
    }

    /// <summary>
    /// t must be a valid index into sideBar.
    /// </summary>
    public void SetSideB(int t)
    {
        for (int i = 0; i < sideBar.Length;i++ )
        {
            sideBar[i].GetComponent<UIToggle>().Set(false);
        }
        sideBar[t].GetComponent<UIToggle>().Set(true);
    }
    /// <summary>
    /// Empties the panel and clears the selection, so the sell, use, decomposition and to-honor
    /// handlers do nothing until an item is shown again.
    /// </summary>
    void CleanItemInfoView()
    {
        if (infoSpritePostion.transform.childCount > 0)
        {
            for (int i = 0; i < infoSpritePostion.transform.childCount; i++)
            {
                Destroy(infoSpritePostion.transform.GetChild(i).gameObject);
            }
        }
        if (equipInfoStarPosition.transform.childCount > 0)
        {
            Destroy(equipInfoStarPosition.transform.GetChild(0).gameObject);
        }
        ulName.text = string.Empty;
        ulInfo.text = string.Empty;
        ulPrice.text = string.Empty;
        infoSprite.gameObject.SetActive(false);
        ulNum.gameObject.SetActive(false);
        equipInfoLabelPosition.gameObject.SetActive(false);
        currentPlayerEquip = null;
        currentPlayerProp = null;
    }
    /// <summary>
    /// Returns true and shows s in a prompt popup when the current map's forbidFly is "1"; a null
    /// or any other value allows flying.
    /// </summary>
    private bool ProhibitionFly(string s)
    {
        if(gameManager.grand.currMapWrapper.mapData.forbidFly != null)
        {
            if (gameManager.grand.currMapWrapper.mapData.forbidFly == "1" || gameManager.grand.currMapWrapper.mapData.forbidFly.Equals("1"))
            {
                var obj = gameManager.uiController.showPopup("Prefabs/page/prompt");
                obj.GetComponent<PromptShow>().ShowAll(s, true);
                return true;
            }
        }
        return false;
    }

    public void ShowDecompsition()
    {
        // Checks again that the selection is equipment above one star before opening the
        // decomposition page.
        if (currentPlayerEquip != null && gameManager.equipDic[currentPlayerEquip.equipCode].starLevel > 1)
        {
            var equipDiscompositon = gameManager.uiController.showThirdLayerPage("equipDecomposition");
            equipDiscompositon.GetComponent<EquipDecompositionPage>().ShowAll(currentPlayerEquip.equipCode);
        }
    }

    public void ShowToHonor()
    {
        // Nothing happens unless the selection is one-star equipment of quality 5.
        if (currentPlayerEquip == null) return;
        var m_equip = gameManager.equipDic[currentPlayerEquip.equipCode];
        if(m_equip.starLevel == 1 && m_equip.equipQuality == 5)
        {
            var equipToHonor = gameManager.uiController.showThirdLayerPage("equipToHonor");
            equipToHonor.GetComponent<EquipToHonorPage>().ShowAll(currentPlayerEquip.equipCode);
        }
    }
}
