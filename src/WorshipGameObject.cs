/*
 * One member row on MyGuildPage. ShowAll stores the member, the remaining worship count and the
 * owning page, then fills the level, name, head and role label. Clicking the row lets a player
 * whose guildRole is above zero fetch another member's info and then open the appointment page for
 * that member. The worship button either opens the worship page for another member or, on the
 * player's own row, asks MyGuildPage to claim the reward.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class WorshipGameObject : ManagerFinder
{
    Player myPlayer;
    MyGuildPage myGuildPage;
    public UILabel levelLB;
    public UILabel nameLB;
    public UILabel jobLB;
    public GameObject head;
    public GameObject worshipBTN;
    public int worshipLeft;

    public void ShowAll(Player player, int worshipLeft,MyGuildPage myGuildPage)
    {
        this.myPlayer = player;
        this.worshipLeft = worshipLeft;
        this.myGuildPage = myGuildPage;
        levelLB.text = "LV" + myPlayer.level;
        nameLB.text = myPlayer.nickname;
        if (gameManager.heroInfoDict.ContainsKey(myPlayer.head))
        {
            HeroPictrueShow.ShowHeroPictrue(myPlayer.head + "_head", head, true);
        }

        // Role 1 shows 长老 (elder) and role 2 shows 会长 (president); any other value, including
        // null, leaves the label empty.
        if (myPlayer.guildRole == 1)
        {
            jobLB.text = "长老";
        }
        else if (myPlayer.guildRole == 2)
        {
            jobLB.text = "会长";
        }
        else
        {
            jobLB.text = "";
        }

    }

    public void OnClick()
    {
        if (gameManager.dataManager.player.guildRole != null && gameManager.dataManager.player.guildRole > 0)
        {
            // Clicks on the player's own row do nothing here.
            if (myPlayer.playerId != gameManager.dataManager.player.playerId)
            {
                GuildPlayerInfoPostData guildPlayerInfoPostData = new GuildPlayerInfoPostData();
                guildPlayerInfoPostData.playerId = gameManager.dataManager.player.playerId + "";
                // Here guildId comes from the member shown rather than from the local player.
                guildPlayerInfoPostData.guildId = myPlayer.guildId + "";
                guildPlayerInfoPostData.oopPlayerId = myPlayer.playerId + "";
                StartCoroutine(HttpHelper.guildPlayerInfo(this, guildPlayerInfoPostData, guildPlayerInfoFromWWW));
            }
        }
    }

    public void guildPlayerInfoFromWWW(GuildAdministrationReturnData returnData)
    {
        GameObject guildAppointmentPage =gameManager.uiController.showThirdLayerPage("guildAppointment_2_7");
        guildAppointmentPage.GetComponent<GuildAppointmentPage>().ShowAll(myPlayer, returnData);

    }
    public void OnClick_worship()
    {
        if (gameManager.dataManager.player.playerId != myPlayer.playerId)
        {
            GameObject guildWorship = gameManager.uiController.showThirdLayerPage("guildWorship_2_8");
            // The worship count passed on is the one captured when the row was built.
            guildWorship.GetComponent<GuildWorshipPage>().ShowAll(myPlayer, worshipLeft);
        }
        else
        {
            myGuildPage.GetWorshipReward(this);
            
        }
    }
}
