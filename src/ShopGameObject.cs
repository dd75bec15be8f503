/*
 * Shows one shop entry. ShopPage creates it from a prefab and calls ShowAll with an ItemPrice and
 * the current shop type. ShowAll builds the item head, picks a currency, writes the price into the
 * money label and stores the currency name in type. ShowNone may follow for entries with no count
 * left. On click, OnObjectClick reads the price back from the label and passes it, with type and
 * the stored entry, to ShopPage.ShowBuy on the second layer, so ShowAll must run first.
 */
using System;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;

/// <summary>
/// Item object.
/// </summary>
public class ShopGameObject : ManagerFinder {
    /// <summary>
    /// The money.
    /// </summary>
    public UILabel money;

    /// <summary>
    /// The money pictrue.
    /// </summary>
    public UISprite moneyPictrue;
    /// <summary>
    /// The have none.
    /// </summary>
    public GameObject haveNone;

    /// <summary>
    /// The colli.
    /// </summary>
    public GameObject colli;

    /// <summary>
    /// The type.
    /// </summary>
    public string type;

    /// <summary>
    /// Entry given to ShowAll. OnObjectClick reads its code and num, so it stays null until ShowAll
    /// runs.
    /// </summary>
    ItemPrice my_itemPrice;



    /// <summary>
    /// Raises the object click event.
    /// 点击ICON 表示进入购买
    /// </summary>
    public void OnObjectClick()
    {
        // The price is parsed back from the label text that ShowAll wrote, and int.Parse throws
        // unless the label holds a plain integer.
        int price = int.Parse(money.text);

        // A code found in the prop table is bought as a prop (item type 2), and any other code
        // goes the equipment way (item type 1), which matches ShopPage.ShowBuy.
        if (gameManager.propDic.ContainsKey(this.my_itemPrice.code))
        {
            //在第二层显示物品
            gameManager.uiController.secondLayerObject.GetComponent<ShopPage>().ShowBuy(my_itemPrice.code, price, type, (int)this.my_itemPrice.num, 2);
        }
        else
        {
            //在第二层显示装备
            gameManager.uiController.secondLayerObject.GetComponent<ShopPage>().ShowBuy(my_itemPrice.code, price, type, (int)this.my_itemPrice.num, 1);
        }

    }

    /// <summary>
    /// Shows all.
    /// </summary>
    /// <param name="itemPrice">Item price.</param>
    /// <param name="shopType">现在的商店类型</param>
    public void ShowAll(ItemPrice itemPrice, int shopType)
    {
        my_itemPrice = itemPrice;
        // Each call to ShowAll instantiates a new head widget under this entry.
        GameObject head=UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(head, this.gameObject);
        AllHeadWidget allHead=head.GetComponent<AllHeadWidget>();
        if (my_itemPrice.type == "prop")
        {
            // A positive num shows the count on the head, while zero or less shows no number.
            if (my_itemPrice.num > 0)
            {
                allHead.ShowHead(my_itemPrice.code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, (int)my_itemPrice.num);
            }
            else
            {
                allHead.ShowHead(my_itemPrice.code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.None, 0);
            }
        }
        else if (my_itemPrice.type == "equip")
        {
            if (my_itemPrice.num > 0)
            {
                allHead.ShowHead(my_itemPrice.code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, (int)my_itemPrice.num);
            }
            else
            {
                allHead.ShowHead(my_itemPrice.code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.None, 0);
            }

            // Equipment heads also get a star badge from the equipment table's star level, so the
            // code must be a key there.
            YouWantHeadType youWant = new YouWantHeadType();
            youWant.starLevel = gameManager.equipDic[my_itemPrice.code].starLevel;
            youWant.postionFather = head;
            youWant.headType = YouWantHeadType.HeadType.Star;
            allHead.HeadFactory(youWant);
        }

 


        // The shop type chooses the price. Type 4 uses the equipment honor price, type 5 the guild
        // price, and any other type the gold price with silver as fallback. A null or zero price
        // is skipped. When nothing matches, money, the sprite and type keep their earlier values,
        // and ShopPage.ShowBuy ignores an empty type.
        if (shopType == 4)
        {
            if (gameManager.equipDic[my_itemPrice.code].honorPrice!=null&&gameManager.equipDic[my_itemPrice.code].honorPrice != 0)
            {
                money.text = gameManager.equipDic[my_itemPrice.code].honorPrice + "";
                moneyPictrue.spriteName = "xt_gx";
                type = "honor";
            }
        }
        else if (shopType == 5)
        {
            if (my_itemPrice.type == "prop")
            {
                if (gameManager.propDic[my_itemPrice.code].guildPrice!=null&&gameManager.propDic[my_itemPrice.code].guildPrice != 0)
                {
                    money.text = gameManager.propDic[my_itemPrice.code].guildPrice + "";
                    moneyPictrue.spriteName = "m0_ghb";
                    type = "guild";
                }
            }
            else if (my_itemPrice.type == "equip")
            {
                if (gameManager.equipDic[my_itemPrice.code].guildPrice!=null&&gameManager.equipDic[my_itemPrice.code].guildPrice != 0)
                {
                    money.text = gameManager.equipDic[my_itemPrice.code].guildPrice + "";
                    moneyPictrue.spriteName = "m0_ghb";
                    type = "guild";
                }
            }
        }
        else
        {
            // Gold wins over silver. An item with gold 20 and silver 5000 is listed as 20 with the
            // gold sprite.
            if (my_itemPrice.type == "prop")
            {
                if (gameManager.propDic[my_itemPrice.code].goldPrice!=null&&gameManager.propDic[my_itemPrice.code].goldPrice != 0)
                {
                    money.text = gameManager.propDic[my_itemPrice.code].goldPrice + "";
                    moneyPictrue.spriteName = "m0_yuanbao";
                    type = "gold";
                }
                else if (gameManager.propDic[my_itemPrice.code].silverPrice!=null&&gameManager.propDic[my_itemPrice.code].silverPrice != 0)
                {
                    money.text = gameManager.propDic[my_itemPrice.code].silverPrice + "";
                    moneyPictrue.spriteName = "m0_qianbi";
                    type = "silver";
                }
            }
            else if (my_itemPrice.type == "equip")
            {
                if (gameManager.equipDic[my_itemPrice.code].goldPrice!=null&&gameManager.equipDic[my_itemPrice.code].goldPrice != 0)
                {
                    money.text = gameManager.equipDic[my_itemPrice.code].goldPrice + "";
                    moneyPictrue.spriteName = "m0_yuanbao";
                    type = "gold";
                }
                else if (gameManager.equipDic[my_itemPrice.code].silverPrice!=null&&gameManager.equipDic[my_itemPrice.code].silverPrice != 0)
                {
                    money.text = gameManager.equipDic[my_itemPrice.code].silverPrice + "";
                    moneyPictrue.spriteName = "m0_qianbi";
                    type = "silver";
                }
            }
        }
    }

    /// <summary>
    /// Shows the none.
    /// </summary>
    public void ShowNone()
    {
        // Shows the empty marker and hides the colli object. ShopPage calls this for entries whose
        // num is zero or less.
        haveNone.SetActive(true);
        colli.SetActive(false);
    }
}
