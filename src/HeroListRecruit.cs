/*
 * Shows one hero soul-stone prop in the hero list and handles recruiting from it. ShowAll must run
 * first because it stores the prop and list and derives heroCode. OnHeroClick then uses heroCode
 * to look up the hero name, the stone requirement and the player's count. The requirement comes
 * from HeroRecruit.HS, indexed by the prop quality minus two. OnHeroClick either reports how many
 * stones are missing or opens the confirm popup.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class HeroListRecruit : ManagerFinder
{
    private string heroCode;

    public PlayerProp playerProp;

    private HeroList heroList;

    public HeroListRecruit()
    {
    }

    public void OnHeroClick()
    {
        if (this.heroList != null)
        {
            this.heroList.SetBarValueNum();
        }
        string heroName = this.gameManager.heroInfoDict[this.heroCode].heroName;
        string propCode = "hs_" + this.heroCode;
        // Quality 2 maps to HS[0] and quality 3 to HS[1].
        int need = HeroRecruit.HS[this.gameManager.propDic[propCode].propQuality - 2];
        string tipMsg = WarningInterface.RecruitHero(need, heroName);
        int? num = this.gameManager.dataManager.playerProps[propCode].num;
        // A null count skips this check and goes straight to the confirm popup. With 7 stones and
        // a need of 10, the tip reports 3 more.
        if (num != null && num < need)
        {
            int num1 = this.gameManager.dataManager.playerProps[propCode].num.Value;
            string msg = "还需要" + (need - num1) + "个魂石方可招募此武将";
            CommonDialog.showTipDialog(msg);
            return;
        }
        GameObject recruitObj = this.gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
        recruitObj.AddComponent<ConfirmShow>();
        recruitObj.GetComponent<ConfirmShow>().ShowAll(tipMsg, propCode);
    }

    public void ShowAll(PlayerProp playerProp, HeroList heroList)
    {
        this.heroList = heroList;
        this.playerProp = playerProp;
        // Drops the first three characters, which is the prefix that OnHeroClick adds back as
        // "hs_".
        this.heroCode = playerProp.propCode.Substring(3, playerProp.propCode.Length - 3);
        GameObject headObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(headObj, base.transform.gameObject);
        AllHeadWidget allHeadWidget = headObj.GetComponent<AllHeadWidget>();
        allHeadWidget.ShowHead(playerProp.propCode, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, playerProp.num.Value);
        YouWantHeadType youWantHeadType = new YouWantHeadType();
        youWantHeadType.name = this.gameManager.heroInfoDict[this.heroCode].heroName;
        youWantHeadType.postionFather = headObj;
        // Fill fraction of the bar; for example, 5 stones of 10 gives 0.5. num must have a value
        // here, since .Value is read.
        youWantHeadType.barValue = (float)playerProp.num.Value / (float)HeroRecruit.HS[this.gameManager.propDic[playerProp.propCode].propQuality - 2];
        youWantHeadType.headType = YouWantHeadType.HeadType.Name_Bar;
        allHeadWidget.HeadFactory(youWantHeadType);
        int? num = playerProp.num;
        // Below the requirement, the bar shows "count/need" in green; otherwise it shows the fixed
        // ready label on a red bar.
        if (num != null && num < HeroRecruit.HS[this.gameManager.propDic[playerProp.propCode].propQuality - 2])
        {
            allHeadWidget.SetBarTabel(string.Concat(new object[] { playerProp.num, "/", HeroRecruit.HS[this.gameManager.propDic[playerProp.propCode].propQuality - 2] }));
            allHeadWidget.SetBarColor(BarWidget.BarShowType.GreemBar);
            return;
        }
        allHeadWidget.SetBarTabel("可合成");
        allHeadWidget.SetBarColor(BarWidget.BarShowType.RedBar);
    }
}
