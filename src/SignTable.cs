/*
 * Shows the monthly sign-in calendar and claims its rewards. OnClickShowAll asks for the sign-in
 * info, and getSigninInfoFromWWW rebuilds the grid from the returned table, masking claimed days
 * and highlighting the current one. A cell click comes in through SigninGameObject: most days open
 * a preview prompt, while the first or current day sends a claim. The claim's reply updates the
 * player, shows the rewards and calls OnClickShowAll again. isSignin, mySignin and signinDay hold
 * the last reply for the click handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;


/// <summary>
/// Sign table.
/// </summary>
public class SignTable : ManagerFinder {
    /// <summary>
    /// The scroll view.
    /// </summary>
    public GameObject scrollView;
    /// <summary>
    /// The signin grid.
    /// </summary>
    private GameObject signinGrid;

    /// <summary>
    /// The signin games.
    /// </summary>
    public List<GameObject> signinGames = new List<GameObject>();
    /// <summary>
    /// The title.
    /// </summary>
    public UILabel title;
    /// <summary>
    /// The wp atlas.
    /// </summary>
    public UIAtlas wpAtlas;
    /// <summary>
    /// The zb atlas.
    /// </summary>
    public UIAtlas zbAtlas;

    /// <summary>
    /// The I catlas.
    /// </summary>
    public UIAtlas ICAtlas;

    /// <summary>
    /// The is signin.
    /// </summary>
    private bool isSignin;
    /// <summary>
    /// My signin.
    /// </summary>
    private Dictionary<string, Reward> mySignin = new Dictionary<string, Reward>();

    /// <summary>
    /// The signin day.
    /// </summary>
    private int signinDay;


    /// <summary>
    /// Gets the signin info from www.
    /// </summary>
    /// <param name="returnData">Return data.</param>
    public void getSigninInfoFromWWW(SigninReturnData returnData)
    {
        // Refreshed from each reply. While true, OnClickGetReward sends no claim.
        this.isSignin = returnData.data.isSigned;
        this.ShowTitle(returnData.data.month);
        // The old grid, with every cell under it, is destroyed before a new one is made, and the
        // cell list is cleared below so it holds only the new grid's cells.
        this.deleteAllSignins();
        this.signinGrid=UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/signin/gridSignin")) as GameObject;
        MyUtil.initOneObject(this.signinGrid, this.scrollView);
        int i = 1;


        //初始化
        if (this.signinGames.Count > 0)
        {
            signinGames.Clear();
        }


        // Kept so OnClickGetReward can find a reward's type and code by a cell's key. signinDays
        // is read through Value, so it must be present.
        this.mySignin = returnData.data.signinTable;
        this.signinDay = returnData.data.signinDays.Value;

        // With more than 16 rewards, the grid's anchor is switched off so it no longer places the
        // grid.
        if (this.mySignin.Count > 16)
        {
            signinGrid.GetComponent<UIAnchor>().enabled = false;
        }

        // Days are numbered in the table's enumeration order, so the first pair is day 1 with
        // signinNum 0. A nonzero isRedeem masks the cell. The cell whose day equals signinDay gets
        // the edge effect while it is unredeemed, so signinDays 3 highlights the third cell.
        foreach (var reward in returnData.data.signinTable)
        {
            Reward sr = reward.Value;
            GameObject signinGame =UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/signin/signinGameObject")) as GameObject;
            MyUtil.initOneObject(signinGame, this.signinGrid);
            this.signinGames.Add(signinGame);
            signinGame.transform.FindChild("time").GetComponent<UILabel>().text = "第" + i + "天";
            if (sr.isRedeem != 0)
            {
                signinGame.transform.FindChild("mask").gameObject.SetActive(true);
            }
            if(i == this.signinDay)
            {
                if(sr.isRedeem==0){
                    GameObject edge=ShowLJEffect.ShowEffect(signinGame.transform.FindChild("pictrue").gameObject,"eff_edge",5,true);
                }
            }

            // SigninGameObject passes this key, zero-based index and count back into
            // OnClickGetReward.
            signinGame.transform.GetComponent<SigninGameObject>().rewardCode = reward.Key;
            signinGame.transform.GetComponent<SigninGameObject>().signinNum = i - 1;
            signinGame.transform.GetComponent<SigninGameObject>().rewardNum = (int)sr.num;
            UISprite showPictrue = signinGame.transform.FindChild("pictrue").GetChild(0).GetComponent<UISprite>();
            UILabel showNum = signinGame.transform.FindChild("pictrue").GetChild(0).FindChild("num").GetComponent<UILabel>();
            //给物品赋初始化值
            RewardsShowInBG.ShowReward(sr, showPictrue, showNum, gameManager, signinGame.transform.FindChild("pictrue").gameObject);
            // The count label is written after ShowReward, so it shows sr.num whatever that call
            // set.
            showNum.text = sr.num + "";
            i = i + 1;    
        }

    }

    /// <summary>
    /// Raises the click show all event.
    /// 可以签到了
    /// </summary>
    public void OnClickShowAll()
    {
        // Also called after each claim, so the table and isSignin match the server.
        SigninPostData postData = new SigninPostData();
        postData.playerId = this.gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.getSigninInfo(this, postData, this.getSigninInfoFromWWW));
    }

    /// <summary>
    /// Deletes all signins.
    /// </summary>
    public void deleteAllSignins()
    {
        // Destroy removes the grid at the end of the frame, and the new grid made right after is a
        // separate object.
        if (this.signinGrid != null)
        {
            UnityEngine.Object.Destroy(this.signinGrid);
        }
    }


    /// <summary>
    /// Raises the close event.
    /// </summary>
    public void OnClose()
    {
        // Closes the second layer and then runs pending UI event hints, the same pair
        // ShopPage.OnClose uses.
        this.gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
    }

    /// <summary>
    /// Raises the click get reward event.
    /// </summary>
    /// <param name="rewardCode">Reward code.</param>
    /// <param name="num">Number.</param>
    /// <param name="rewardNum">Reward number.</param>
    public void OnClickGetReward(string rewardCode, int num, int rewardNum)
    {
        //第num天
        if (num > 0 && num != signinDay - 1)
        {
            // Reached for every cell except the first (num 0) and today's (num equal to signinDay
            // - 1). The prompt names the day that unlocks the reward, so num 4 gives day 5, along
            // with the reward and rewardNum. Currency types use fixed sprite names and the
            // silver_gold head, while equip, prop and hero rewards take their name and picture
            // from their tables.
            GameObject prompting = gameManager.uiController.showPopup("Prefabs/page/promptTypeOne");
            string rewardInfo = null;
            string rewardCode1 = null;
            string remake = "本月第" + (num + 1) + "次可领取此奖励";
            ItemPictureWidget.HeadPictureShowType headType=ItemPictureWidget.HeadPictureShowType.silver_gold;
            if (mySignin[rewardCode].type.Equals("silver"))
            {
                rewardInfo = "银币X" + rewardNum;
                rewardCode1 = "xt_yinbi";
            }
            else if (mySignin[rewardCode].type.Equals("gold"))
            {
                rewardInfo = "元宝X" + rewardNum;
                rewardCode1 = "xt_yuanbao";
            }
            else if (mySignin[rewardCode].type.Equals("vitality"))
            {
                rewardInfo = "体力X" + rewardNum;
                rewardCode1 = "xt_tili";
            }
            else if (mySignin[rewardCode].type.Equals("taskPoint"))
            {
                rewardInfo = "令牌X" + rewardNum;
                rewardCode1 = "xt_lingpai";
            }
            else if (mySignin[rewardCode].type.Equals("honorPoint"))
            {
                rewardInfo = "功勋X" + rewardNum;
                rewardCode1 = "xt_gongxun";
            }
            else if (mySignin[rewardCode].type.Equals("exp"))
            {
                rewardInfo = "经验X" + rewardNum;
                rewardCode1 = "xt_jingyan";
            }
            else if (mySignin[rewardCode].type.Equals("equip"))
            {
                rewardInfo = this.gameManager.equipDic[mySignin[rewardCode].code].equipName + "X" + rewardNum;
                rewardCode1 = mySignin[rewardCode].code;
                headType = ItemPictureWidget.HeadPictureShowType.Equip;
            }
            else if (mySignin[rewardCode].type.Equals("prop"))
            {
                rewardInfo = this.gameManager.propDic[mySignin[rewardCode].code].propName + "X" + rewardNum;
                rewardCode1 = mySignin[rewardCode].code;
                headType = ItemPictureWidget.HeadPictureShowType.Prop;
            }
            else if (mySignin[rewardCode].type.Equals("hero"))
            {
                rewardInfo = this.gameManager.heroInfoDict[mySignin[rewardCode].code].heroName + "一位";
                rewardCode1 = mySignin[rewardCode].code;
                headType = ItemPictureWidget.HeadPictureShowType.hero;
            }
            prompting.GetComponent<PromptShow>().ShowAll(remake,rewardInfo,rewardCode1,headType);
        }
        else
        {
            // After today is signed, clicking the first or current cell does nothing.
            if (this.isSignin)
            {
                return;
            }
            // Only the player id and the cell's reward code are sent, and the reply goes to
            // getSigninRewardFromWWW.
            GetSigninRewardPostData postData = new GetSigninRewardPostData();
            postData.playerId = this.gameManager.dataManager.player.playerId + "";
            postData.rewardCode = rewardCode;
            StartCoroutine(HttpHelper.getSigninReward(this, postData, this.getSigninRewardFromWWW));
        }
    }
    /// <summary>
    /// 请求服务器返回领取奖励
    /// </summary>
    private void getSigninRewardFromWWW(SigninReturnData returnData)
    {

        // Player data is updated from the reply before rewards are shown.
        UpdatePlayer update = new UpdatePlayer();
        update.UpdateData(returnData.data);
        List<Reward> rewardList = returnData.data.changeInfo.rewards;
        // Rewards are shown only for a non-null, non-empty list.
        if (returnData.data.changeInfo.rewards != null)
        {
           if (returnData.data.changeInfo.rewards.Count > 0)
            {
                RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, this.gameManager, null);
            } 
        }
       
        this.OnClickShowAll();

    }
    /// <summary>
    /// 显示签到的月份
    /// </summary>
    /// <param name="month"></param>
    private void ShowTitle(string month)
    {
        // Only the exact strings 1月 to 12月 are mapped. Anything else leaves temp empty, so the
        // title reads just 签到.
        string temp = string.Empty;
        switch (month)
        {
            case "1月":
                temp = "一月";
                break;
            case "2月":
                temp = "二月";
                break;
            case "3月":
                temp = "三月";
                break;
            case "4月":
                temp = "四月";
                break;
            case "5月":
                temp = "五月";
                break;
            case "6月":
                temp = "六月";
                break;
            case "7月":
                temp = "七月";
                break;
            case "8月":
                temp = "八月";
                break;
            case "9月":
                temp = "九月";
                break;
            case "10月":
                temp = "十月";
                break;
            case "11月":
                temp = "十一月";
                break;
            case "12月":
                temp = "十二月";
                break;
            default:
                break;
        }
        this.title.text = temp + "签到";

    }


}
