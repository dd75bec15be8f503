/*
 * Shows one welfare reward row and forwards claims to its page. ShowAll reads a Benefit's claim
 * state, its first reward and its experience threshold into the row. A click asks the owning
 * GuildWelfarePage to claim the entry by its rewardCode.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class GuildWelfareGameObject : ManagerFinder {
    /// <summary>
    /// Stays at -1 until ShowAll runs, so OnClick_Get does nothing before then.
    /// </summary>
    private int can = -1;

    private String bifCode;

    private GuildWelfarePage guildWelfarePage;

    public UILabel moneyNum;

    public UISprite moneyType;

    public UILabel needExp;

    public UIButton pickUpBTN;

    public void ShowAll(Com.Belveza.Sgyy.Http.Benefit b, GuildWelfarePage g){
        bifCode = b.rewardCode;
        can = b.redeem.Value;
        guildWelfarePage = g;
        // Only a redeem value of 0 enables the button. Values 1 and 2 disable it with different
        // labels, and any other nonzero value disables it and keeps its current label.
        if (can != 0)
        {
            pickUpBTN.GetComponentInChildren<UISprite>().color = pickUpBTN.disabledColor;
            pickUpBTN.enabled = false;
            if (can == 2)
            {
                pickUpBTN.GetComponentInChildren<UILabel>().text = "已领取";
            }
            else if (can == 1)
            {
                pickUpBTN.GetComponentInChildren<UILabel>().text = "未达到";
            }
        }
        else
        {
            pickUpBTN.GetComponentInChildren<UISprite>().color= UnityEngine.Color.white;
            pickUpBTN.enabled = true;
        }
        // Only the first reward is shown. Its type picks the currency icon, and an unknown type
        // keeps the sprite already on the row.
        moneyNum.text = "X" + b.reward[0].num;
        needExp.text = "达到" + b.gainValue + "点领取";
        if (b.reward[0].type == "silver")
        {
            moneyType.spriteName = "m0_qianbi";
        }
        else if (b.reward[0].type == "gold")
        {
            moneyType.spriteName = "m0_yuanbao";
        }
        else if (b.reward[0].type == "guildPoint")
        {
            moneyType.spriteName = "m0_ghb";
        }
    }

    public void OnClick_Get()
    {
        // A claim is sent only when the state is 0 and both the page and the code are set.
        if (can==0 && guildWelfarePage != null &&!string.IsNullOrEmpty(bifCode))
        {
            guildWelfarePage.GetWelfare(bifCode);
        }
    }
}
