/*
 * Contribution ranking page. ShowAll posts the player and guild ids to playerGuildRanking, and
 * each reply rebuilds the list from scratch. A rebuild destroys the previous grid, creates a new
 * gridGuild under scrollView, and adds one contributionGameObject row per ranking entry.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ContributionRankPage : ManagerFinder
{
    GameObject guildGrid;
    public GameObject scrollView;
    public UILabel titleLB;

    public void ShowAll()
    {
        GuildAdministrationPostData guildAdministrationPostData = new GuildAdministrationPostData();
        guildAdministrationPostData.playerId = gameManager.dataManager.player.playerId + "";
        guildAdministrationPostData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.playerGuildRanking(this, guildAdministrationPostData, guildRankFromWWW));
    }

    public void guildRankFromWWW(GuildAdministrationReturnData returnData)
    {
        // The title is set on every reply, even when the ranking is empty and the new grid stays
        // blank.
        titleLB.text = "公会贡献排行";
        deleteAllGuild();
        guildGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(guildGrid, scrollView);
        // A null or empty ranking leaves only the empty grid. Arrangement is refreshed only when
        // rows were added.
        if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
        {
            var currentPlayers = returnData.data.rankings;
            for (var i = 0; i < currentPlayers.Count; i++)
            {
                GameObject oneGuild = Instantiate(Resources.Load("Prefabs/page/guild/contributionGameObject")) as GameObject;
                MyUtil.initOneObject(oneGuild, guildGrid);

                //名字  等级 值   周获得值

                if (gameManager.heroInfoDict.ContainsKey(currentPlayers[i].head))
                {
                    // The head image is shown only when the head key is present in heroInfoDict;
                    // other rows keep the prefab's default.
                    HeroPictrueShow.ShowHeroPictrue(currentPlayers[i].head + "_head", oneGuild.transform.FindChild("head").gameObject, true);
                }
                // A player named Ann at level 12 reads "Ann LV12"; exp and weekExp are shown as
                // plain numbers.
                oneGuild.transform.FindChild("name").GetComponent<UILabel>().text = currentPlayers[i].nickname + " LV" + currentPlayers[i].level;
                oneGuild.transform.FindChild("exp").GetComponent<UILabel>().text = currentPlayers[i].guildExp + "";
                oneGuild.transform.FindChild("weekExp").GetComponent<UILabel>().text = currentPlayers[i].weekExp + "";
            }
            CommonMethod.RefreshGridArrangement(guildGrid, 3);
        }
    }

    public void deleteAllGuild()
    {
        if (guildGrid != null)
        {
            Destroy(guildGrid);
        }
    }

    public void OnClose()
    {
        gameManager.uiController.closeThirdLayer();
    }
}
