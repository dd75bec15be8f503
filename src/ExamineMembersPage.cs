/*
 * Lists pending applications to the player's guild. ShowAll requests approvalList; the reply
 * destroys the old grid, builds a new one under scrollView, and adds one ExamineMembersGameObject
 * row per applicant. Each row is handed this page, so an approval or rejection can trigger a fresh
 * ShowAll.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ExamineMembersPage : ManagerFinder
{
    GameObject playerGrid;
    public GameObject scrollView;
    public GameObject notPeople;

    public void ShowAll()
    {
        GuildAdministrationPostData guildAdministrationPostData = new GuildAdministrationPostData();
        guildAdministrationPostData.playerId = gameManager.dataManager.player.playerId + "";
        guildAdministrationPostData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.approvalList(this, guildAdministrationPostData, approvalListFromWWW));
    }

    public void approvalListFromWWW(GuildAdministrationReturnData returnData)
    {
        deleteAllPlayer();
        playerGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(playerGrid, scrollView);
        // The empty-list marker is hidden first and shown again only when the list is null or
        // empty, so it never appears beside rows.
        notPeople.gameObject.SetActive(false);
        if (returnData.data.guildApplyList != null && returnData.data.guildApplyList.Count > 0)
        {
            var players = returnData.data.guildApplyList;
            for (var i = 0; i < players.Count; i++)
            {
                GameObject oneRank = Instantiate(Resources.Load("Prefabs/page/guild/examineGameObject")) as GameObject;
                MyUtil.initOneObject(oneRank, playerGrid);

                oneRank.GetComponent<ExamineMembersGameObject>().ShowAll(players[i],this);

            }
            CommonMethod.RefreshGridArrangement(playerGrid, 3);
        }
        else
        {
            notPeople.gameObject.SetActive(true);
        }
    }

    public void deleteAllPlayer()
    {
        if (playerGrid != null)
        {
            Destroy(playerGrid);
        }
    }

    public void OnClose()
    {
        // MyGuildPage is reloaded before the third layer closes, so its member count and list
        // reflect any approvals made here.
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
        gameManager.uiController.closeThirdLayer();
    }
}
