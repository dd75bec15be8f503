/*
 * Drives the shop screen on the second layer. ShowAll posts the current shop type to the server.
 * The reply reaches shopListFromWWW, which takes the returned type, sets the side bar and the
 * balance line for that currency, then rebuilds the item grid through ShowShopList. Clicking an
 * entry leads into ShowBuy, which opens the third-layer buy page, and refurbishAll asks the player
 * to confirm a paid refresh. shopType is shared by all of these and must be set before the grid is
 * built, because each entry prices itself from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;

/// <summary>
/// Shop page.
/// </summary>
public class ShopPage : ShopFather
{

    //商店类型
    private int shopType;

    /// <summary>
    /// The grid shop list.
    /// </summary>
    private GameObject gridShopList;
    /// <summary>
    /// The scroll view.
    /// </summary>
    public GameObject scrollView;
    /// <summary>
    /// The title.
    /// </summary>
    public UILabel title;
    /// <summary>
    /// The have num.
    /// </summary>
    public UILabel haveNum;

    /// <summary>
    /// The have what.
    /// </summary>
    public UILabel haveWhat;
    /// <summary>
    /// The have what sprite.
    /// </summary>
    public UISprite haveWhatSprite;
    /// <summary>
    /// The is small two.
    /// </summary>
    private bool isSmallTwo;


    /// <summary>
    /// The side bar.
    /// </summary>
    public GameObject sideBar;

    //显示所有商店内容
    public void ShowAll()
    {
        // A type of zero or below means no shop is chosen, so the page closes instead of asking
        // for a list.
        if (this.shopType > 0)
        {
            Com.Belveza.Sgyy.Http.ShopListPostData postData = new Com.Belveza.Sgyy.Http.ShopListPostData();
            postData.playerId = this.gameManager.dataManager.player.playerId + "";
            postData.shopType = this.shopType + "";
            StartCoroutine(HttpHelper.shopList(this, postData, this.shopListFromWWW));
        }
        else
        {  
            this.OnClose();
        }


    }

    /// <summary>
    /// Sets the is small two.
    /// </summary>
    /// <param name="isSmallTwo">If set to <c>true</c> is small two.</param>
    public void SetIsSmallTwo(bool isSmallTwo)
    {
        // Stored for ShowShopList's layout, and passed on again by OnClickAdd and OnClickMinus.
        this.isSmallTwo = isSmallTwo;
    }

    /// <summary>
    /// Shops the list from www.
    /// </summary>
    public void shopListFromWWW(ShopListReturnData returnData)
    {

        // The server's type replaces the local one before anything is drawn, because ShowShopList
        // passes it to every entry to choose its price.
        shopType = returnData.data.shopType;
        if (sideBar != null)
        {
            // Type 5 enlarges side bar label 5 and type 2 enlarges label 1. Other types leave the
            // side bar as it is.
            if (this.shopType == 5)
            {
                  SetSideBar.SetLabelBig(5, sideBar); 
            }
            if (this.shopType == 2)
            {
                SetSideBar.SetLabelBig(1, sideBar);
            }
        }

        // The currency sprite is switched on only for types 3 to 6. For other types its active
        // state is left as it was.
        if (this.shopType == 3 || this.shopType == 4 || this.shopType == 5 || this.shopType == 6)
        {
            if (this.haveWhatSprite != null)
            {
                this.haveWhatSprite.gameObject.SetActive(true);
            }
        }

        //金钱商店
        if (returnData.data.shopType == 3||returnData.data.shopType==6)
        {
            // Types 3 and 6 show the gold balance, 4 shows honor, 1 and 2 show silver and 5 shows
            // guild points. Any other type blanks the whole line.
            haveWhatSprite.spriteName = "m0_yuanbao";
            haveWhat.text = "现有元宝";
            haveNum.text = this.gameManager.dataManager.player.gold + "";
            ShowShopList(returnData.data.shopList);
        }
        //功勋商店
        else if (returnData.data.shopType == 4)
        {
            haveWhatSprite.spriteName = "xt_gx";
            haveWhat.text = "现有功勋";
            haveNum.text = this.gameManager.dataManager.player.honor + "";
            ShowShopList(returnData.data.shopList);
        }
        else if (returnData.data.shopType == 1||returnData.data.shopType==2)
        {
            haveWhatSprite.spriteName = "m0_qianbi";
            haveWhat.text = "现有银币";
            haveNum.text = this.gameManager.dataManager.player.silver + "";
            ShowShopList(returnData.data.shopList);
        }
        else if (returnData.data.shopType == 5)
        {
            haveWhatSprite.spriteName = "m0_ghb";
            haveWhat.text = "现有公会币";
            haveNum.text = this.gameManager.dataManager.player.guildPoint + "";
            ShowShopList(returnData.data.shopList);
        }
        else
        {
            haveWhatSprite.spriteName = "";
            haveWhat.text = "";
            haveNum.text = "";
            ShowShopList(returnData.data.shopList);
        }
    }


    /// <summary>
    /// Shows the shop list.
    /// </summary>
    /// <param name="list">List.</param>
    public void ShowShopList(List<ItemPrice> list)
    {
        // The previous grid and all its entries are destroyed before a new grid is made, so
        // repeated calls do not stack lists.
        this.deleteAllShop();

        this.gridShopList=UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/propShop/gridpropShop")) as GameObject;
        MyUtil.initOneObject(gridShopList, this.scrollView);
        //按三个显示需要设置一下
        if (!isSmallTwo)
        {
            // The normal layout starts the grid at (-216, 344). The narrow layout has offsets only
            // for types 1 and 2, and any other type keeps the prefab position.
            this.gridShopList.transform.localPosition = new Vector3(-216, 344, 0);
        }
        else {
            if (this.isSmallTwo && this.shopType == 1)
            {
                this.gridShopList.transform.localPosition = new Vector3(-203, 393, 0);
            }
            else if (this.isSmallTwo && this.shopType == 2)
            {
                this.gridShopList.transform.localPosition = new Vector3(-203, 315, 0);
            }
        }

        // Entries whose code is missing from the prop or equipment table are skipped, so they
        // leave no gap and later entries move up.
        for (int i = 0; i < list.Count; i++)
        {
            //物品类型
            if (list[i].type == "prop")
            {
                if (list[i].code != null &&gameManager.propDic.ContainsKey(list[i].code) )
                {
                    GameObject shopObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/propShop/propShopObject")) as GameObject;
                    MyUtil.initOneObject(shopObject, gridShopList);
                    shopObject.GetComponent<ShopGameObject>().ShowAll(list[i], this.shopType);
                    // num is read through Value, so it must be present. An entry with zero or less
                    // gets ShowNone after ShowAll.
                    if (list[i].num.Value <= 0)
                    {
                        shopObject.GetComponent<ShopGameObject>().ShowNone();
                    }
                }

            }
            //装备类型
            else if (list[i].type == "equip")
            {
                if (gameManager.equipDic.ContainsKey(list[i].code))
                {
                    GameObject shopObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/equipShop/equipShopObject")) as GameObject;
                    MyUtil.initOneObject(shopObject, gridShopList);
                    shopObject.GetComponent<ShopGameObject>().ShowAll(list[i], this.shopType);
                    if (list[i].num.Value <= 0)
                    {
                        shopObject.GetComponent<ShopGameObject>().ShowNone();
                    }
                }

            }
        }


        // Children are placed four to a row, where temp is i mod 4 and j is i divided by 4. For i
        // = 9, temp is 1 and j is 2, which puts the entry at (120, -350), or at (128, -350) in the
        // narrow layout.
        for (int i = 0; i < this.gridShopList.transform.childCount; i++)
        {
            int j = 0;

            int temp = i;

            //计算需要移动的距离
            while (temp >= 4)
            {
                temp -= 4;
                j++;
            }

            if (!isSmallTwo)
            {
                this.gridShopList.transform.GetChild(i).transform.localPosition = new Vector3(temp * 120, j * -175, 0);
            }
            else
            {
                this.gridShopList.transform.GetChild(i).transform.localPosition = new Vector3(temp * 128, j * -175, 0);
            }

        }

    }


    /// <summary>
    /// Deletes all shop.
    /// </summary>
    public void deleteAllShop()
    {
        if(this.gridShopList!=null){
            UnityEngine.Object.Destroy(this.gridShopList);
        }
    }


    /// <summary>
    /// 点击关闭第二层
    /// </summary>
    public void OnClose()
    {
        this.gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
    }

    /// <summary>
    /// Raises the click add event.
    /// </summary>
    public void OnClickAdd()
    {
        // Moves to the next shop type and passes it to ClickShowShop as is, keeping the current
        // narrow flag. ShowAll closes the page for types below 1.
        this.shopType = this.shopType + 1;
        this.ClickShowShop(this.shopType, this.isSmallTwo);
    }
    /// <summary>
    /// Raises the click minus event.
    /// </summary>
    public void OnClickMinus()
    {
        this.shopType = this.shopType - 1;
        this.ClickShowShop(this.shopType, this.isSmallTwo);
    }

    /// <summary>
    /// Shows the type of the shop.
    /// </summary>
    /// <param name="type">Type.</param>
    public void ShowShopType(int type)
    {
        // Side bar picks pass false for the narrow flag, unlike OnClickAdd and OnClickMinus, which
        // keep the current flag.
        this.ClickShowShop(type, false);
    }

    /// <summary>
    /// Shows the buy.
    /// </summary>
    /// <param name="code1">Code.</param>
    /// <param name="money1">Money.</param>
    /// <param name="moneyType1">Money type.</param>
    /// <param name="moreNum">More number.</param>
    /// <param name="itemType">Item type. 1 equip 2 item</param>
    public void ShowBuy(string code1, int money1, string moneyType1, int moreNum, int itemType)
    {

        // An empty money type, which is left when an entry had no usable price, opens nothing.
        if (!string.IsNullOrEmpty(moneyType1))
        {
            GameObject showBuyObject=this.gameManager.uiController.showThirdLayerPage("buy_4_5_2");
            showBuyObject.GetComponent<Buy>().SetMoreNum(moreNum);
            // Honor purchases always use the equipment buy view with shop type 4, whatever
            // itemType is. Other currencies use itemType 1 for equipment and 2 for props, and any
            // other value opens the page without filling it.
            if (moneyType1=="honor")
            {
                showBuyObject.GetComponent<Buy>().ShowBuyForEquip(code1, money1, moneyType1, 4);
            }
            else
            {
                if (itemType == 1)
                {
                    showBuyObject.GetComponent<Buy>().ShowBuyForEquip(code1, money1, moneyType1, this.shopType); 
                }
                else if (itemType == 2)
                {
                    showBuyObject.GetComponent<Buy>().ShowBuyForProp(code1, money1, moneyType1, this.shopType); 
                }
            }
          
        }
    }

    /// <summary>
    /// Refurbishs the all.刷新商店
    /// </summary>
    public void refurbishAll()
    {
        // A missing gold value counts as 0. Below 50 the method does nothing; otherwise it opens a
        // confirmation that carries the shop type, for the same 50 gold the prompt names.
        int havegold = this.gameManager.dataManager.player.gold ?? 0;
        if (havegold >= 50)
        {
            GameObject c = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            string conitent ="是否花费50元宝刷新商店";
            c.AddComponent("ConfirmRefurbishPage");
            c.GetComponent<ConfirmRefurbishPage>().ShowAll(conitent, this.shopType);
        }
    }
}
