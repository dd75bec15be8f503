/*
 * Third-layer page that exchanges copies of one equipment item for honor. ShowAll accepts only
 * star-1 items of quality 5, and sets the honor per item to 1000 for exclusive items or 750
 * otherwise. The chosen count lives only in numLB's text; the add, minus and whole buttons parse
 * it and rewrite it together with the total. OnClick_ToHonor passes the count to a
 * ConfirmEquipToHonor popup, whose reply redraws this page. OnClose rebuilds the bag list before
 * closing.
 */
using UnityEngine;
using Nortadex.Page;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class EquipToHonorPage : ManagerFinder
{
    public GameObject picture;
    public UILabel nameLB; //装备名
    public UILabel numLB; //百宝囊装备数量
    public UILabel getHonorLB; //所得功勋
    public UILabel currHonor; //当前功勋值

    private Equip equip;
    private PlayerEquip playerEquip;

    /// <summary>
    /// The honor one copy is worth; each total shown is this times the count.
    /// </summary>
    private int equipMoney;

    public void ShowAll(string equipCode)
    {
        // A missing code closes the page before the lookups below run.
        if (!gameManager.equipDic.ContainsKey(equipCode))
        {
            OnClose();
            return;
        }
        this.equip = gameManager.equipDic[equipCode];
        // playerEquips is indexed directly, so the player must hold the code as well.
        this.playerEquip = gameManager.dataManager.playerEquips[equipCode];
        // Any item other than a star-1, quality-5 one closes the page.
        if (equip.starLevel != 1 || equip.equipQuality != 5)
        {
            OnClose();
        }
        currHonor.text = gameManager.dataManager.player.honor + string.Empty;

        GameObject rightHead = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
        MyUtil.initOneObject(rightHead, picture);
        AllHeadWidget headWidget = rightHead.GetComponent<AllHeadWidget>();
        headWidget.ShowHead(equipCode, ItemPictureWidget.HeadPictureShowType.Equip);

        nameLB.text = equip.equipName;
        // The count starts at 1 when copies are owned and at 0 otherwise. equipMoney is set only
        // when copies are owned, and keeps its earlier value otherwise.
        if (gameManager.dataManager.playerEquips[equipCode].num > 0)
        {
            numLB.text = "1";
            if (string.IsNullOrEmpty(equip.exclusiveHeroCode))
            {
                getHonorLB.text = "750";
                equipMoney = 750;
            }
            else
            {
                getHonorLB.text = "1000";
                equipMoney = 1000;
            }

        }
        else
        {
            numLB.text = "0";
            getHonorLB.text = "0";
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        BagPage page = this.gameManager.uiController.secondLayerObject.GetComponent<BagPage>();
        if (page != null)
        {
            page.flag = true;
            float value = page.scrollBar.value;
            if (page.currentType > 0)
            {
                page.deleteAllProps();
                page.initEquip();
            }
            else
            {
                page.initAll();
            }
            page.scrollBar.value = value;
            // playerEquip is still null when ShowAll closed the page for an unknown code, so it is
            // checked before the item is reselected.
            if (playerEquip != null && gameManager.dataManager.playerEquips[playerEquip.equipCode].num > 0)
            {
                page.showInfoEquip(gameManager.dataManager.playerEquips[playerEquip.equipCode]);
            }
        }
        this.gameManager.uiController.closeThirdLayer();
    }

    /// <summary>
    /// 数量加1
    /// </summary>
    public void OnClickAdd()
    {
        // The count cannot pass the number of copies owned or 9999. With 4 owned at 1000 each,
        // pressing from 3 shows 4 and 4000.
        int num = int.Parse(numLB.text);
        if (num < playerEquip.num && num < 9999)
        {
            num++;
        }
        numLB.text = string.Empty + num;
        getHonorLB.text = equipMoney * num + string.Empty;
    }

    /// <summary>
    /// 数量减1
    /// </summary>
    public void OnClickMinus()
    {
        int num = int.Parse(numLB.text);
        // The count does not drop below 1 here, but a label already at 0 stays 0.
        if (num > 1)
        {
            num--;
        }
        numLB.text = string.Empty + num;
        getHonorLB.text = equipMoney * num + string.Empty;
    }

    /// <summary>
    /// 点击全部按钮
    /// </summary>
    public void OnClickWhole()
    {
        // Every owned copy is selected, capped at 9999; 9999 × 1000 = 9,999,000 still fits in an
        // int.
        if (playerEquip.num > 9999)
        {
            numLB.text = string.Empty + 9999;
            getHonorLB.text = equipMoney * 9999 + string.Empty;
            return;
        }
        numLB.text = string.Empty + playerEquip.num;
        getHonorLB.text = equipMoney * playerEquip.num + string.Empty;
    }

    public void OnClick_ToHonor()
    {
        int num = int.Parse(numLB.text);
        // Nothing is sent for a count of 0, which is the state when no copies are owned.
        if (num > 0)
        {
            GameObject go = this.gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            string text = "是否将此装备兑换成功勋";
            go.AddComponent("ConfirmEquipToHonor");
            go.GetComponent<ConfirmEquipToHonor>().ShowAll(text, playerEquip.equipCode, num);
        }
    }
}
