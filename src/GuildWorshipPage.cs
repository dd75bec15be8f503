/*
 * Dialog for worshipping another guild member. ShowAll fills in the target's name, level and
 * remaining count, and prepares one request object that both buttons reuse. The free button sends
 * worshipType 1. The gold button sends 2 only when the player has at least 50 gold, and otherwise
 * opens the VIP shop. Each reply lowers the local count by one, updates the player and shows
 * rewards; closing refreshes the MyGuildPage beneath this dialog.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

public class GuildWorshipPage : ManagerFinder
{
    public UILabel nameLB;
    public UILabel lastTimeLB;
    public UnityEngine.GameObject head;

    Player myPlayer;
    /// <summary>
    /// Remaining worship count; both buttons refuse at 0 or below.
    /// </summary>
    int lastt = 0;

    /// <summary>
    /// Created once per component, so the ids set in ShowAll stay for later clicks and only
    /// worshipType changes on each click.
    /// </summary>
    GuildWorshipPostData p = new GuildWorshipPostData();

    public void ShowAll(Player player, int lastTime)
    {
        if (player != null)
        {
            this.myPlayer = player;
            nameLB.text = myPlayer.nickname + " LV" + myPlayer.level;
            lastTimeLB.text = lastTime + "次";
            lastt = lastTime;
            p.playerId = gameManager.dataManager.player.playerId + "";
            p.oopPlayerId = myPlayer.playerId + "";
            // The portrait is drawn only when heroInfoDict knows the target's head key.
            if (gameManager.heroInfoDict.ContainsKey(myPlayer.head))
            {
                HeroPictrueShow.ShowHeroPictrue(myPlayer.head + "_head", head,true);
            }
        }

    }

    public void OnClick_free()
    {
        if (lastt > 0)
        {
            p.worshipType = "1";
            StartCoroutine(HttpHelper.worship(this, p, GuildWorshipFromWWW));
        }
        else
        {
            CommonMethod.ShowPrompt("你今日已进行膜拜");
        }
        
    }

    public void OnClick_gold()
    {
        if (lastt > 0)
        {
            Nullable<int> playerGold = gameManager.dataManager.player.gold;
            // Example: 49 gold, or a null gold value, sends the player to the shop instead.
            if (playerGold.HasValue && playerGold.Value >= 50)
            {
                p.worshipType = "2";
                StartCoroutine(HttpHelper.worship(this, p, GuildWorshipFromWWW));
            }
            else
            {
                CommonMethod.GoToVipShop();
            }
        }
        else
        {
            CommonMethod.ShowPrompt("你今日已进行膜拜");
        }

    }

    void GuildWorshipFromWWW(GuildReturnData returnData)
    {
        
        // The count is lowered locally and is not read from the reply.
        lastt = lastt-1;
        lastTimeLB.text = lastt + "次";
        UpdatePlayer updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);
        if (returnData.data.changeInfo!= null && returnData.data.changeInfo.rewards.Count>0)
        {
            RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager,null);
        }
    }

    public void OnClose()
    {
        // The guild page underneath is refreshed before this layer closes.
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
        gameManager.uiController.closeThirdLayer();
    }
    

}
