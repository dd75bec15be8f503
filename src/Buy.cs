/*
 * Runs the purchase dialog for one shop item, either equipment or a prop. A caller opens it with
 * ShowBuyForEquip or ShowBuyForProp, which store the unit price, the currency sprite name, the
 * item code and the shop type in fields and fill the labels. The quantity starts at 1, or at 0
 * when one unit is unaffordable. OnClickAdd and OnClickMinus change num, and Update repeats either
 * one while a button is held. OnClickBuy posts the quantity to the server, and buyItemFromWWW
 * applies the reply, refreshes the shop page and closes the dialog.
 */
using Com.Belveza.Sgyy.Init;
using System;
using UnityEngine;
using Com.Belveza.Sgyy.Http;

public class Buy : ManagerFinder
{

    public UILabel lbName;  //名字
    public GameObject picture;  
    public UILabel haveNum; //拥有数量
    public UILabel currMoneyT;
    public UILabel currMoney;
    public UILabel buyNum;  //购买数量
    public UILabel buyNeedMoney;    //需要多少钱
    public UISprite buyMoneySprite;
    public UILabel info;   //物品描述
    public GameObject attribute;    //装备属性

    public UILabel topQianBi;
    public UILabel topYuanBao;

    public UIAtlas wpAtlas;    //道具图集
    public UIAtlas zbAtlas;    //装备图集

    /// <summary>
    /// Unit price. Every total shown is num times this value.
    /// </summary>
    private int buyMoney;    //购买物品需要的钱
    /// <summary>
    /// Holds the sprite name from ShowMoneyType. OnClickAdd also compares this name to choose which
    /// balance to check, so it works as the currency key after opening.
    /// </summary>
    private string moneyFromType;   //购买物品需要钱的资图名
    private String buyCode;
    /// <summary>
    /// Sent to the server as shopType.
    /// </summary>
    private int buyForType;
    /// <summary>
    /// Upper bound for num, set by SetMoreNum. While it stays 0, OnClickAdd never raises the count.
    /// </summary>
    private int moreNum = 0;
    /// <summary>
    /// Current quantity, kept equal to buyNum.text.
    /// </summary>
    private int num = 1;
    /// <summary>
    /// Hold-to-repeat state. pressed turns repeating on, isAdd picks add or minus, and sudu is the
    /// seconds elapsed.
    /// </summary>
    private bool pressed = false;
    private bool isAdd = false;
    private float sudu = 0;


    /// <summary>
    /// While held, frame time adds up in sudu. The first repeat fires after 0.6s. Resetting sudu to
    /// 0.52 makes later repeats fire about every 0.08s, for example at 0.61s, then near 0.69s.
    /// </summary>
    void Update()
    {
        if (pressed)
        {
            sudu += Time.deltaTime;
            if (sudu > 0.6F)
            {
                sudu = 0.52f;
                // Only OnPressed sets isAdd, so a hold started by OnMoreMinus repeats the minus
                // step.
                if (isAdd)
                {
                    OnClickAdd();
                }
                else
                {
                    OnClickMinus();
                }
            }
        }
    }

    /// <summary>
    /// Sets up the dialog for an equipment code. The code must be a key of gameManager.equipDic,
    /// because the entry is indexed directly.
    /// </summary>
    public void ShowBuyForEquip(String code, int money, String moneyType, int buyForType1)
    {
        SetCurrMoneyLB(moneyType);
        this.buyMoney = money;
        this.moneyFromType = ShowMoneyType(moneyType);
        this.buyCode = code;
        this.buyForType = buyForType1;

        this.ShowItemHead(code);
        this.lbName.text = gameManager.equipDic[code].equipName;
        info.gameObject.SetActive(false);
        attribute.gameObject.SetActive(true);

        // Blanks every attribute label first, so text from a previously shown item does not remain
        // when this equipment has fewer attributes.
        for (int i = 0; i < attribute.transform.childCount; i++)
        {
            attribute.transform.GetChild(i).GetComponent<UILabel>().text = string.Empty;
        }
        // Expects the attribute object to have at least as many children as there are
        // heroAttributes entries, because GetChild is indexed by i.
        for (int i = 0; i < gameManager.equipDic[code].heroAttributes.Length; i++)
        {
            attribute.transform.GetChild(i).GetComponent<UILabel>().text = "[ffc560]" + ShowEquipInfoName.ShowName(gameManager.equipDic[code].heroAttributes[i]) + "[-] +" + gameManager.equipDic[code].intValues[i];
            // For exclusive equipment, the attribute at index 3 is moved from child 3 to child 4,
            // prefixed with the exclusive hero's name. This needs a fifth child to exist.
            if (!gameManager.equipDic[code].exclusiveHeroCode.Equals(string.Empty))
            {
                if (i == 3)
                {
                    attribute.transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;
                    attribute.transform.GetChild(4).GetComponent<UILabel>().text = "[ffc560]专属[-] " + gameManager.heroInfoDict[gameManager.equipDic[code].exclusiveHeroCode].heroName + " " + ShowEquipInfoName.ShowName(gameManager.equipDic[code].heroAttributes[i]) + " +" + gameManager.equipDic[code].intValues[i];
                }
            }
        }

        if (dataManager.playerEquips.ContainsKey(code))
        {
            haveNum.text = string.Empty + dataManager.playerEquips[code].num;
        }
        else
        {
            haveNum.text = "0";
        }

        // The starting quantity is 1 if the matching balance covers one unit, otherwise 0. A
        // moneyType that matches no branch leaves buyNum.text as it was.
        if (moneyType.Equals("silver"))
        {
            if (gameManager.dataManager.player.silver.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        else if (moneyType.Equals("gold"))
        {
            if (gameManager.dataManager.player.gold.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        else if (moneyType.Equals("honor"))
        {
            if (gameManager.dataManager.player.honor.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        else if (moneyType.Equals("guild"))
        {
            if (gameManager.dataManager.player.guildPoint.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        // num is parsed back from the label, so the field and the label agree. The total becomes
        // either 0 or the unit price.
        this.num = int.Parse(buyNum.text);
        buyNeedMoney.text = string.Empty + money * int.Parse(buyNum.text);
        this.buyMoneySprite.spriteName = moneyFromType;

    }

    /// <summary>
    /// Same setup as ShowBuyForEquip, but it shows the prop's intro text in place of attributes. It
    /// has no honor branch, so for "honor" buyNum keeps its previous text.
    /// </summary>
    public void ShowBuyForProp(String code, int money, String moneyType, int buyForType1)
    {
        SetCurrMoneyLB(moneyType);
        this.buyMoney = money;
        this.moneyFromType = ShowMoneyType(moneyType);
        this.buyCode = code;
        this.buyForType = buyForType1;
        this.ShowItemHead(code);
        attribute.gameObject.SetActive(false);
        info.gameObject.SetActive(true);

        info.text = gameManager.propDic[code].intro;
        this.lbName.text = gameManager.propDic[code].propName;
        if (dataManager.playerProps.ContainsKey(code))
        {
            haveNum.text = string.Empty + dataManager.playerProps[code].num;
        }
        else
        {
            haveNum.text = "0";
        }

        if (moneyType.Equals("gold"))
        {
            if (gameManager.dataManager.player.gold.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        else if (moneyType.Equals("silver"))
        {
            if (gameManager.dataManager.player.silver.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        else if (moneyType.Equals("guild"))
        {
            if (gameManager.dataManager.player.guildPoint.Value < money)
            {
                buyNum.text = "0";
            }
            else
            {
                buyNum.text = "1";
            }
        }
        this.num = int.Parse(buyNum.text);
        buyNeedMoney.text = string.Empty + money * int.Parse(buyNum.text);
        this.buyMoneySprite.spriteName = moneyFromType;

    }


    /// <summary>
    /// Adds one unit when num is between 0 and moreNum and below 9999. If the new total is more
    /// than the balance, num is cut to the largest affordable count. Example: balance 250 and price
    /// 100 take num to 3; 300 exceeds 250, so the loop subtracts twice and num becomes 2.
    /// </summary>
    public void OnClickAdd()
    {
        int numTemp = 0, tempValue = 0;
        if (num >= 0 && num < moreNum && num < 9999)
        {
            num += 1;
        }
        else
        {
            return;
        }

        buyNum.text = string.Empty + num;
        buyNeedMoney.text = string.Empty + (num * buyMoney);
        this.buyMoneySprite.spriteName = moneyFromType;

        // Branches on the sprite name, not the currency key, so these strings must match
        // ShowMoneyType's output.
        if (moneyFromType.Equals("m0_yuanbao"))
        {
            if (gameManager.dataManager.player.gold.Value < num * buyMoney)
            {
                tempValue = gameManager.dataManager.player.gold.Value;
                // Counts how many whole units fit in the balance by repeated subtraction, which is
                // the integer quotient of balance divided by price.
                while (tempValue >= buyMoney)
                {
                    tempValue = tempValue - buyMoney;
                    numTemp++;
                }
                buyNum.text = string.Empty + numTemp;
                buyNeedMoney.text = string.Empty + (numTemp * buyMoney);
                num = numTemp;
            }
        }
        else if (moneyFromType.Equals("m0_qianbi"))
        {
            if (gameManager.dataManager.player.silver.Value < num * buyMoney)
            {
                tempValue = gameManager.dataManager.player.silver.Value;
                while (tempValue >= buyMoney)
                {
                    tempValue = tempValue - buyMoney;
                    numTemp++;
                }
                buyNum.text = string.Empty + numTemp;
                buyNeedMoney.text = string.Empty + (numTemp * buyMoney);
                num = numTemp;
            }
        }
        else if (moneyFromType.Equals("xt_gx"))
        {
            if (gameManager.dataManager.player.honor.Value < num * buyMoney)
            {
                tempValue = gameManager.dataManager.player.honor.Value;
                while (tempValue >= buyMoney)
                {
                    tempValue = tempValue - buyMoney;
                    numTemp++;
                }
                buyNum.text = string.Empty + numTemp;
                buyNeedMoney.text = string.Empty + (numTemp * buyMoney);
                num = numTemp;
            }
        }
        else if (moneyFromType.Equals("m0_ghb"))
        {
            if (gameManager.dataManager.player.guildPoint.Value < num * buyMoney)
            {
                tempValue = gameManager.dataManager.player.guildPoint.Value;
                while (tempValue >= buyMoney)
                {
                    tempValue = tempValue - buyMoney;
                    numTemp++;
                }
                buyNum.text = string.Empty + numTemp;
                buyNeedMoney.text = string.Empty + (numTemp * buyMoney);
                num = numTemp;
            }
        }
    }


    /// <summary>
    /// Lowers num but never below 1. A num of 0 stays 0. The labels are rewritten even when num did
    /// not change.
    /// </summary>
    public void OnClickMinus()
    {
        if (num > 1)
        {
            num = num - 1;
        }
        buyNum.text = "" + num;
        buyNeedMoney.text = (num * buyMoney) + "";
        this.buyMoneySprite.spriteName = moneyFromType;
    }


    /// <summary>
    /// Response handler for the buy request. It applies the returned player data, then redraws the
    /// ShopPage on the second-layer object, which must carry that component, and then closes the
    /// dialog.
    /// </summary>
    private void buyItemFromWWW(BuyItemReturnData returnData)
    {
        UpdatePlayer up=new UpdatePlayer();
        up.UpdateData(returnData.data);

        gameManager.uiController.secondLayerObject.GetComponent<ShopPage>().ShowAll();
        this.OnClose();

    }


    /// <summary>
    /// No request is sent while the label reads "0". The quantity is sent from the label text,
    /// which matches num.
    /// </summary>
    public void OnClickBuy()
    {
        if (!buyNum.text.Equals("0"))
        {
            BuyItemPostData postData = new BuyItemPostData();
            postData.playerId = gameManager.dataManager.player.playerId.Value + string.Empty;
            postData.num = buyNum.text;
            postData.shopType = buyForType + string.Empty;
            // Props are checked before equipment, so a code found in both is sent as propCode. A
            // code found in neither is sent with no item code.
            if (gameManager.propDic.ContainsKey(buyCode))
            {
                postData.propCode = buyCode;
            }
            else if (gameManager.equipDic.ContainsKey(buyCode))
            {
                postData.equipCode = buyCode;
            }
            // The request runs as a coroutine on this component, and buyItemFromWWW receives the
            // reply.
            StartCoroutine(HttpHelper.confirmBuyItem(this, postData, new HttpRequest<BuyItemReturnData>.HttpResponse(buyItemFromWWW)));
        }
        
    }

    /// <summary>
    /// Resets num to 1, then closes the third UI layer that holds this dialog.
    /// </summary>
    public void OnClose()
    {
        num = 1;
        gameManager.uiController.closeThirdLayer();
    }

    /// <summary>
    /// Maps a currency key to its sprite name. Any other key returns null.
    /// </summary>
    public string ShowMoneyType(String moneyType)
    {
        String pictureName = null;
        if (moneyType == "gold")
        {
            pictureName = "m0_yuanbao";
        }
        else if (moneyType == "silver")
        {
            pictureName = "m0_qianbi";
        }
        else if (moneyType == "honor")
        {
            pictureName = "xt_gx";
        }
        else if (moneyType == "guild")
        {
            pictureName = "m0_ghb";
        }
        return pictureName;
    }

    /// <summary>
    /// Writes the currency caption and the current balance. Unknown types leave both labels
    /// unchanged.
    /// </summary>
    public void SetCurrMoneyLB(String type)
    {
        if (type == "gold")
        {
            currMoneyT.text = "现有元宝";
            currMoney.text = gameManager.dataManager.player.gold + string.Empty;
        }
        else if (type == "silver")
        {
            currMoneyT.text = "现有银币";
            currMoney.text = gameManager.dataManager.player.silver + string.Empty;
        }
        else if (type == "honor")
        {
            currMoneyT.text = "现有功勋";
            currMoney.text = gameManager.dataManager.player.honor + string.Empty;
        }
        else if (type == "guild")
        {
            currMoneyT.text = "现有公会币";
            currMoney.text = gameManager.dataManager.player.guildPoint + string.Empty;
        }
    }

    public void OnPressed()
    {
        isAdd = true;
        pressed = true;
    }

    /// <summary>
    /// Clearing sudu makes the next hold wait the full 0.6s again.
    /// </summary>
    public void OnReleased()
    {
        pressed = false;
        isAdd = false;
        sudu = 0;
    }

    /// <summary>
    /// Sets only pressed and relies on isAdd already being false, which OnReleased ensures. It does
    /// not reset sudu.
    /// </summary>
    public void OnMoreMinus()
    {
        pressed = true;
    }

    public void SetMoreNum(int num)
    {
        this.moreNum = num;
    }

    /// <summary>
    /// Instantiates a new head prefab under picture on each call. The display type is chosen by
    /// looking up the code in propDic first, then equipDic.
    /// </summary>
    public void ShowItemHead(String code)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(go, picture.gameObject);
        AllHeadWidget heroHeadWidget = go.GetComponent<AllHeadWidget>();
        if (gameManager.propDic.ContainsKey(code))
        {
            heroHeadWidget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.None, 0);
        }
        else if (gameManager.equipDic.ContainsKey(code))
        {
            heroHeadWidget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.None, 0);
        }
    }

}
