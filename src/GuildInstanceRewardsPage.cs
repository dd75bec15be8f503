/*
 * Reward table page for a guild instance. guildInstanceRewardFromWWW keeps the instance id,
 * replaces any earlier grid, and adds one GuildInstanceRewardGameObject row per entry of
 * guildRewards. Rows are numbered from 1 in enumeration order. OnClose uses the stored id to
 * reload and reopen the instance detail page, or closes the third layer when no id was given.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using UnityEngine;

public class GuildInstanceRewardsPage : ManagerFinder
{

    public GameObject scrollView;
    private GameObject rewardGrid;
    /// <summary>
    /// -1 means no instance, and OnClose then only closes the layer.
    /// </summary>
    private int instanceId = -1;



    /// <summary>
    /// Destroys the whole reward grid, together with its rows.
    /// </summary>
    public void deleteAllHeros()
    {
        if (rewardGrid != null)
        {
            Destroy(rewardGrid);
        }
    }

    public void guildInstanceRewardFromWWW(GuildInstanceReturnData returnData,int instanceId)
    {
        // The rank counter starts at 1 and goes up once per entry. Rank numbers therefore follow
        // enumeration order, not the dictionary keys.
        int i = 1;
        this.instanceId = instanceId;
        deleteAllHeros();
        rewardGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(rewardGrid, scrollView);
        // guildRewards must not be null, or the foreach throws.
        foreach (KeyValuePair<string,List<Reward>> fk in returnData.data.guildRewards)
        {
            List<Reward> val = fk.Value;
            ShowItem(val, i);
            i++;
        }
    }

    private void ShowItem(List<Reward> LR,int rankNum)
    {
        GameObject reward = Instantiate(Resources.Load("Prefabs/page/guild/guildRewardGameObject")) as GameObject;
        MyUtil.initOneObject(reward, rewardGrid);
        reward.GetComponent<GuildInstanceRewardGameObject>().ShowAll(LR, rankNum);
    }


    public void OnClose()
    {
        // A stored id reloads that instance, and the reply reopens the detail page in place of
        // this one.
        if (instanceId >= 0)
        {
            GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
            postData.playerId = gameManager.dataManager.player.playerId.ToString();
            postData.guildId = gameManager.dataManager.player.guildId.ToString();
            postData.instanceId = instanceId.ToString();
            StartCoroutine(HttpHelper.getGuildInstanceInfo(this, postData, getGuildInstanceInfoFromWWW));
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }

    }

    private void getGuildInstanceInfoFromWWW(GuildInstanceReturnData returnData)
    {
        GameObject info = gameManager.uiController.showThirdLayerPage("guildInstanceInfo_2_1_1");
        info.GetComponent<GuildInstanceInfoPage>().getGuildInstanceInfoFromWWW(returnData);
    }
}
