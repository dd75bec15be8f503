/*
 * Third-layer page that previews breaking down one owned equipment item and starts the request.
 * ShowAll draws the item heads, the number owned, the one-star copies and the amount shown as 强化石,
 * and the cost with a coin sprite chosen by quality. OnClick_Decomposition checks the cost against
 * the player's silver or gold and opens a ConfirmEquipDecomposition popup. That popup redraws this
 * page through ShowAll after the server replies. OnClose rebuilds the bag list on the second
 * layer, keeping its scroll position, and then closes the third layer.
 */
using UnityEngine;
using Nortadex.Page;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;


public class EquipDecompositionPage : ManagerFinder
{
    private Equip equip;
    private PlayerEquip playerEquip; //这个playerEquip的数量最后会显示给用户看
    public GameObject[] equipHeads;
    public UILabel haveEquipNameLB; //装备拥有的名字
    public UILabel getEquipNameLB; //装备将要获得的名字
    public UILabel haveNumLB; //拥有的装备数量
    public UILabel getQHSNumLB; //万用x的数量
    public UILabel needMoneyLB;

    public UISprite needMoneySprite;
    public GameObject qhsPostion; //放置万用锤贴图的位置
    public UIButton BTN;

    private int starLevel;

    public void ShowAll(string equipCode)
    {
        if (!string.IsNullOrEmpty(equipCode))
        {
            // Both the item table and the player's holdings must contain the code; otherwise the
            // page closes with a prompt.
            if (gameManager.equipDic.ContainsKey(equipCode) && gameManager.dataManager.playerEquips.ContainsKey(equipCode))
            {
                equip = gameManager.equipDic[equipCode];
                playerEquip = gameManager.dataManager.playerEquips[equipCode];
                // num is compared only when set. A count of zero or less disables the button and
                // closes the page, which is the state after a decompose that used the last copy.
                if (playerEquip.num != null && playerEquip.num <= 0)
                {
                    BTN.isEnabled = false;
                    this.OnClose();
                }
                else
                {
                    BTN.isEnabled = true;
                }

                starLevel = equip.starLevel;
                for(int i= 0;i < equipHeads.Length;i ++)
                {
                    GameObject head = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
                    MyUtil.initOneObject(head, equipHeads[i]);
                    AllHeadWidget headWidget = head.GetComponent<AllHeadWidget>();
                    headWidget.ShowHead(equipCode, ItemPictureWidget.HeadPictureShowType.Equip);
                    YouWantHeadType youW = new YouWantHeadType();
                    // The first head shows the owned item at its star level. The others show star
                    // 1, matching the one-star copies listed in getEquipNameLB.
                    if (i == 0)
                    {
                        youW.starLevel = starLevel;
                    }
                    else
                    {
                        youW.starLevel = 1;
                    }
                    youW.postionFather = head;
                    youW.headType = YouWantHeadType.HeadType.Star;
                    headWidget.HeadFactory(youW);
                }

                haveNumLB.text = playerEquip.num + string.Empty + string.Empty;
                haveEquipNameLB.text = equip.equipName + " X1";
                // A star-n item lists 2^(n-1) copies: star 1 gives 1, star 3 gives 4.
                getEquipNameLB.text = equip.equipName + "X" + (1 << (starLevel - 1));

                int num = 0;
                // RETURN_QHS rows start at quality 2 and its columns at star 2, so quality 3 at
                // star 2 reads entry [1, 0].
                num = UpgradeStar.RETURN_QHS[equip.equipQuality - 2, starLevel - 2];

                getQHSNumLB.text = "强化石 X" + num;

                HeroPictrueShow.ShowPropPictrue(qhsPostion, "dj_qhs");

                // DECOMPOSITION_MONEY is also indexed from quality 2, the same index that
                // OnClick_Decomposition uses for its check.
                needMoneyLB.text = FixedNumber.DECOMPOSITION_MONEY[equip.equipQuality - 2] + string.Empty;
                if (equip.equipQuality > 3)
                {
                    needMoneySprite.spriteName = "m0_yuanbao";
                }
                else
                {
                    needMoneySprite.spriteName = "m0_qianbi";
                }
            }
            else
            {
                Warning();
            }
        }
        else
        {
            Warning();
        }
    }

    /// <summary>
    /// 分解装备出错
    /// </summary>
    private void Warning()
    {
        OnClose();
        CommonMethod.ShowPrompt("分解装备出错");
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClose()
    {
        // Before closing, the bag on the second layer is rebuilt. The scroll value is saved and
        // restored around the rebuild so the list keeps its place. The equipment list is rebuilt
        // when a category is selected, and the full list otherwise. The item stays selected only
        // while copies remain. This reads playerEquip, which ShowAll sets.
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
            if (gameManager.dataManager.playerEquips[playerEquip.equipCode].num > 0)
            {
                page.showInfoEquip(gameManager.dataManager.playerEquips[playerEquip.equipCode]);
            }
        }
        this.gameManager.uiController.closeThirdLayer();
    }

    /// <summary>
    /// 点击分解按钮
    /// </summary>
    public void OnClick_Decomposition()
    {
        // Qualities below 2 have no cost index, so they go to Warning.
        if (equip != null && equip.equipQuality > 1)
        {
            int needMoney = FixedNumber.DECOMPOSITION_MONEY[equip.equipQuality - 2];
            // Costs above 100 are checked against silver and stop with a prompt. Other costs are
            // checked against gold, and a shortfall opens the VIP shop. Example: a cost of 5000
            // with 3000 silver stops at the prompt.
            if (needMoney > 100)
            {
                if (gameManager.dataManager.player.silver < needMoney)
                {
                    CommonMethod.ShowPrompt("银币不足");
                    return;
                }
            }
            else
            {
                if (gameManager.dataManager.player.gold < needMoney)
                {

                    CommonMethod.GoToVipShop();
                    return;
                }            
            }
        }
        else
        {
            Warning();
            return;
        }

        // The popup is built from the ConfirmRecruit prefab, with ConfirmEquipDecomposition added
        // by its type name.
        if (gameManager.dataManager.playerEquips[playerEquip.equipCode].num > 0)
        {
            GameObject go = this.gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
            string text = "是否确定分解此装备";
            go.AddComponent("ConfirmEquipDecomposition");
            go.GetComponent<ConfirmEquipDecomposition>().ShowAll(text, playerEquip.equipCode);
        }
    }
}
