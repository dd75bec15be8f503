/*
 * A popup for selling a chosen quantity of one prop or one piece of equipment. One of the two init
 * overloads fills the labels, sets isEquip and picks the unit price: silver first, gold as
 * fallback. The plus, minus and whole buttons then keep lbNum and lbTotalPrice in step, capping
 * the count at the owned amount and at 9999. Holding a button repeats the step from Update.
 * Selling posts the count and disables the button until the reply. The reply updates player data,
 * and closing rebuilds the bag page to reselect the item and restore its scroll position.
 */
using UnityEngine;
using Nortadex.Page;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class SellPropPage : HintBase {
    /// <summary>
    /// init sets one of these two items; isEquip says which one the buttons and the sale use.
    /// </summary>
    PlayerProp playerProp;
    PlayerEquip playerEquip;

    public UILabel lbName;
    public UILabel lbInfo;
    public UISprite moneyTypeAllPic;
    public UISprite moneyTypePic;
    public UILabel lbNum;
    public UILabel lbTotalPrice;
    public UILabel lbPrice;

    public GameObject spPictrue;
    public GameObject sellBT;

    /// <summary>
    /// Bag scroll position, set from outside and written back to the rebuilt bag list on close.
    /// </summary>
    public float srollBarValue;

    void Start()
    {
        base.Start();
    }
    bool pressed = false;
    bool isAdd = false;
    /// <summary>
    /// Hold timer for auto-repeat, in seconds.
    /// </summary>
    float sudu = 0;
    void Update() 
    {
        if (pressed)
        {
            // The first repeat fires after 0.6 s of holding. Resetting to 0.52 makes each later
            // repeat come about every 0.08 s.
            if ((sudu += Time.deltaTime) > 0.6f) {
                sudu = 0.52f;
                // isAdd picks the direction. Only OnPressed sets it true, so any other hold steps
                // down.
                if (isAdd)
                {
                    OnClickAdd();
                }
                else {
                    OnClickMinus();
                }
            }
        }
    }

    public void OnClose() {
        // A sale changes item counts, so the bag page behind this popup is rebuilt before the
        // popup closes.
        BagPage secondLayer = gameManager.uiController.secondLayerObject.GetComponent<BagPage>();
        secondLayer.flag = true;
        secondLayer.deleteAllProps();
        // currentType 4 is the equipment view (it calls initEquip); other positive values are
        // prop-type lists, and 0 or less is the all-items view.
        if (secondLayer.currentType>0) {
            if (secondLayer.currentType== 4)
            {
                secondLayer.deleteAllProps();
                secondLayer.initEquip();
                // The item is reselected only if some of it remain after the sale.
                if (playerEquip != null && gameManager.dataManager.playerEquips[playerEquip.equipCode].num > 0)
                {
                    secondLayer.showInfoEquip(gameManager.dataManager.playerEquips[playerEquip.equipCode]);
                    secondLayer.scrollBar.value = srollBarValue;
                }
            }
            else {
                // If some of the prop remain, its type list is rebuilt and it is reselected; if
                // all were sold, the whole bag is shown instead.
                if (playerProp != null && gameManager.dataManager.playerProps[playerProp.propCode].num > 0) {
                    secondLayer.initProps(gameManager.propDic[playerProp.propCode].propType);
                    secondLayer.showInfo(gameManager.dataManager.playerProps[playerProp.propCode]);
                    CommonMethod.RefreshGridArrangement(secondLayer.propGrid, 19);
                    secondLayer.scrollBar.value = srollBarValue;
                }
                else {
                    secondLayer.initAll();
                }
            }
        } else {
            // All-items view: the bag is rebuilt first, then the prop (or else the equipment) is
            // reselected if any remain.
            secondLayer.initAll();
            if (playerProp != null && gameManager.dataManager.playerProps[playerProp.propCode].num > 0)
            {
                secondLayer.showInfo(gameManager.dataManager.playerProps[playerProp.propCode]);
                secondLayer.scrollBar.value = srollBarValue;
            }
            else if (playerEquip != null && gameManager.dataManager.playerEquips[playerEquip.equipCode].num > 0) {
                secondLayer.showInfoEquip(gameManager.dataManager.playerEquips[playerEquip.equipCode]);
                secondLayer.scrollBar.value = srollBarValue;
            }
        }

        // The third layer closes only after the bag is rebuilt.
        gameManager.uiController.closeThirdLayer();
    }

    bool isEquip = false;

    public void init(PlayerProp playerProp, string moneyType)
    {
        this.playerProp = playerProp;
        isEquip = false;
        // The count starts at 1, so the total starts equal to the unit price.
        lbNum.text = "1";
        moneyTypeAllPic.spriteName = moneyType;
        moneyTypePic.spriteName = moneyType;
        Prop prop = gameManager.propDic[playerProp.propCode];
        lbName.text = prop.propName;
        lbInfo.text = prop.intro;
        // A new head widget is created under spPictrue on each init.
        GameObject head = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(head, spPictrue);
        AllHeadWidget allHeadWidget = head.GetComponent<AllHeadWidget>();
        allHeadWidget.ShowHead(playerProp.propCode, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, playerProp.num.Value); 
        // Silver wins if it is present and not negative, otherwise gold is used; a price of 0 is
        // still accepted. If neither price is set, only an error is logged and the price labels
        // keep their earlier text.
        if ((prop.sellSilverPrice != null && prop.sellSilverPrice >= 0) || (prop.sellGoldPrice != null && prop.sellGoldPrice >= 0))
        {
            if (prop.sellSilverPrice != null && prop.sellSilverPrice >= 0) {
                // For example, a silver price of 50 shows 50 in both labels, because the count is
                // 1.
                lbPrice.text = "" + prop.sellSilverPrice;
                lbTotalPrice.text = "" + prop.sellSilverPrice;
            } else if (prop.sellGoldPrice != null && prop.sellGoldPrice >= 0) {
                lbPrice.text = ""+prop.sellGoldPrice;
                lbTotalPrice.text = ""+prop.sellGoldPrice;
            }
           
        }
        else
        {
            Debug.LogError("出售没有价值的物品");
        }
    }

    public void init(PlayerEquip playerEquip, string moneyType)
    {
        this.playerEquip = playerEquip;
        moneyTypeAllPic.spriteName = moneyType;
        moneyTypePic.spriteName = moneyType;
        isEquip = true;
        lbNum.text = "1";
        Equip equip = gameManager.equipDic[playerEquip.equipCode];
        lbName.text = equip.equipName;
        // Equipment shows no description text.
        lbInfo.text = "";
        GameObject head = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(head, spPictrue);
        AllHeadWidget allHeadWidget = head.GetComponent<AllHeadWidget>();
        allHeadWidget.ShowHead(playerEquip.equipCode, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, playerEquip.num.Value);
        if ((equip.sellSilverPrice != null && equip.sellSilverPrice >= 0) || (equip.sellGoldPrice != null && equip.sellGoldPrice >= 0))
        {
            if (equip.sellSilverPrice != null && equip.sellSilverPrice >= 0)
            {
                lbPrice.text = "" + equip.sellSilverPrice;
                lbTotalPrice.text = "" + equip.sellSilverPrice;
            }
            else if (equip.sellGoldPrice != null && equip.sellGoldPrice >= 0)
            {
                lbPrice.text = "" + equip.sellGoldPrice;
                lbTotalPrice.text = "" + equip.sellGoldPrice;
            }

        }
        else
        {
            Debug.LogError("出售没有价值的物品");
        }
    }
    //+
    public void OnClickAdd()
    {
        // The label is the only store of the chosen quantity, so every step parses it back.
        int num = int.Parse(lbNum.text);
        if (isEquip)
        {
            // Steps up only while below both the owned count and 9999; with 3 owned and 3 chosen,
            // it stays at 3.
            if (playerEquip.num != null && num < playerEquip.num && num < 9999) {
                num++;
            }
            lbNum.text = "" + num;
            // Total is unit price times count, for example 50 × 3 = 150.
            lbTotalPrice.text = int.Parse(lbPrice.text) * num + "";
        }
        else
        {
            if (playerProp.num != null && num < playerProp.num && num < 9999)
            {
                num++;
            }
            lbNum.text = "" + num;
            Prop prop = gameManager.propDic[playerProp.propCode];
            lbTotalPrice.text = "" + num * int.Parse(lbPrice.text);
        }
    }
    //-
    public void OnClickMinus()
    {
        int num = int.Parse(lbNum.text);
        if (isEquip)
        {
            // The count never drops below 1.
            if (num > 1)
            {
                num--;
            }
            lbNum.text = "" + num;
            lbTotalPrice.text = int.Parse(lbPrice.text) * num + "";
        }
        else
        {
            if (num > 1)
            {
                num--;
            }
            lbNum.text = "" + num;
            Prop prop = gameManager.propDic[playerProp.propCode];
            lbTotalPrice.text = "" + num * int.Parse(lbPrice.text);
        }
    }
    //全部卖出
    public void OnClickWhole()
    {
        if (isEquip)
        {
            // Whole picks the owned count, capped at 9999; with 12000 owned it shows 9999 and 9999
            // times the price.
            if (playerEquip.num != null && playerEquip.num > 9999)
            {
                lbNum.text = "" + 9999;
                lbTotalPrice.text = int.Parse(lbPrice.text) * 9999 + "";
            }
            else
            {
                lbNum.text = "" + playerEquip.num;
                lbTotalPrice.text = int.Parse(lbPrice.text) * playerEquip.num + "";
            }
        }
        else
        {
            if (playerProp.num != null && playerProp.num > 9999)
            {
                lbNum.text = "" + 9999;
                lbTotalPrice.text = "" + 9999 * int.Parse(lbPrice.text);
            }
            else
            {
                lbNum.text = "" + playerProp.num;
                lbTotalPrice.text = "" + playerProp.num * int.Parse(lbPrice.text);
            }

        }
    }
    private void sellPropsFromWWW(SellReturnData returnData)
    {
        UpdatePlayer updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);
        // The button is re-enabled only when a reply arrives; OnClose then rebuilds the bag.
        sellBT.GetComponent<UIButton>().isEnabled = true;
        OnClose();
    } 
    //出售
    public void OnClickSell()
    {
        // A count of "0" sends nothing.
        if (!lbNum.text.Equals("0"))
        {
            
            if (isEquip)
            {
                SellEquipPostData sellEquipPostData = new SellEquipPostData();
                sellEquipPostData.playerId = gameManager.dataManager.player.playerId + "";
                sellEquipPostData.playerEquipId = playerEquip.playerEquipId + "";
                // The quantity is sent exactly as the label text.
                sellEquipPostData.num = lbNum.text;
                StartCoroutine(HttpHelper.sell(this, sellEquipPostData, sellPropsFromWWW));
                // Disabled right after the request starts, so a second sale cannot be sent while
                // one is pending.
                sellBT.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                SellPropPostData sellPropPostData = new SellPropPostData();
                sellPropPostData.playerId = gameManager.dataManager.player.playerId + "";
                sellPropPostData.playerPropId = playerProp.playerPropId + "";
                sellPropPostData.num = lbNum.text;
                StartCoroutine(HttpHelper.sell(this, sellPropPostData, sellPropsFromWWW));
                sellBT.GetComponent<UIButton>().isEnabled = false;
            }
            
        }
    }

    public void OnPressed() { 
        // Starts upward auto-repeat, which Update performs while pressed stays true.
        isAdd = true;
        pressed = true;
    }
    /// <summary>
    /// Stops the repeat and resets the timer, so the next hold waits the full 0.6 s again.
    /// </summary>
    public void OnReleased() {
        pressed = false;
        isAdd = false;
        sudu = 0;
    }
    public void OnMoreMinus() {
        // Starts the repeat without touching isAdd. isAdd is false after any release, so this
        // steps down.
        pressed = true;
    }
}
