/*
 * One row in the applicant list. ShowAll remembers the owning ExamineMembersPage and the
 * applicant, then fills the name, level and head. The two buttons send an approval with agree set
 * to "1000" or "2000". Any reply makes the owning page reload the whole list, which replaces this
 * row.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ExamineMembersGameObject : ManagerFinder
{
    public GameObject head;
    public UILabel nameLB;
    public UILabel levelLB;
    ExamineMembersPage examineMembersPage;
    Player player;
    public void ShowAll(Player p,ExamineMembersPage e)
    {
        examineMembersPage = e;
        if (p!=null)
        {
            player = p;
            nameLB.text = player.nickname;
            levelLB.text = "LV " + player.level;
            if (player.head != null && gameManager.heroInfoDict.ContainsKey(player.head))
            {
                HeroPictrueShow.ShowHeroPictrue(player.head + "_head", head, true);
            }
        }
    }

    public void guildApprovalFromWWW(GuildAdministrationReturnData returnData)
    {
        examineMembersPage.ShowAll();
    }

    public void OnClick_confirm()
    {
        approval("1000");
    }
    public void OnClick_cance()
    {
        approval("2000");
    }

    void approval(string agree)
    {
        GuildApprovalPostData guildApprovalPostData = new GuildApprovalPostData();
        guildApprovalPostData.playerId = gameManager.dataManager.player.playerId + "";
        guildApprovalPostData.guildId = gameManager.dataManager.player.guildId + "";
        // oopPlayerId is the applicant, while playerId and guildId are the reviewer's own.
        guildApprovalPostData.oopPlayerId = player.playerId + "";
        guildApprovalPostData.agree = agree;
        StartCoroutine(HttpHelper.approval(this, guildApprovalPostData, guildApprovalFromWWW));
    }
}
