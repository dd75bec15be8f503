/*
 * Runs the guild welfare screen. Refurbish fetches the benefit list through readyGuildBenefit, and
 * showAll rebuilds a grid of GuildWelfareGameObject rows. Each row calls back GetWelfare to claim
 * its entry. A claim reply updates the local player, shows any rewards, and then calls Refurbish
 * so each row's state is read again from the server.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;
using System.Collections.Generic;
using Nortadex.Www.System;

public class GuildWelfarePage : ManagerFinder 
{
    public UILabel exp;

    public GameObject rewards;
    private GameObject rewardGrid;

    public void showAll(GuildReturnData returnData)
    {
        // When the reply has no guildExp, the label keeps its previous text.
        if (returnData.data.guildExp.HasValue)
        {
            exp.text = "X " + returnData.data.guildExp;
        }

        // A null or empty list keeps the old rows, because deleteAllRewards runs only inside this
        // branch.
        if (returnData.data.benefit != null && returnData.data.benefit.Count>0)
        {
            deleteAllRewards();
            List<Com.Belveza.Sgyy.Http.Benefit> rewardList = returnData.data.benefit;
            rewardGrid = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
            MyUtil.initOneObject(rewardGrid, rewards);
            // Sets the row spacing of this grid to 125.
            rewardGrid.GetComponent<UIGrid>().cellHeight = 125f;
            for (int i = 0; i < rewardList.Count; i++)
            {
                Com.Belveza.Sgyy.Http.Benefit bf = rewardList[i];

                GameObject gwg = Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/guildWelfareGameObject")) as GameObject;
                MyUtil.initOneObject(gwg, rewardGrid);
                // Passing this page lets each row call GetWelfare when it is clicked.
                gwg.GetComponent<GuildWelfareGameObject>().ShowAll(bf,this);
            }
        }

    }

    public void deleteAllRewards()
    {
        if (rewardGrid != null)
        {
            UnityEngine.Object.Destroy(rewardGrid);
        }
    }

    public void Refurbish()
    {
        GuildBenefitPostData postData = new GuildBenefitPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.readyGuildBenefit(this, postData,showAll));
    }


    public void GetWelfare(String str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            GuildBenefitPostData postData = new GuildBenefitPostData();
            postData.playerId = gameManager.dataManager.player.playerId + "";
            postData.guildId = gameManager.dataManager.player.guildId + "";
            postData.benefit = str;
            // The reply to the claim goes to GuildWelfareFromWWW.
            StartCoroutine(HttpHelper.guildBenefit(this, postData, GuildWelfareFromWWW));
        }
    }

    void GuildWelfareFromWWW(GuildReturnData returnData)
    {
        UpdatePlayer updatePlayer = new UpdatePlayer();
        // The player data is updated before the rewards are shown and the list is refreshed.
        updatePlayer.UpdateData(returnData.data);
        if (returnData.data.changeInfo!= null && returnData.data.changeInfo.rewards.Count>0)
        {
            RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager,null);
        }
        // The list is refreshed after every claim reply, so the claimed row shows its new state.
        Refurbish();
    }


    public void OnClose(){
        gameManager.uiController.closeThirdLayer();
    }

}
