/*
 * Guild instance list page. ShowAll requests the player's guild instances, and
 * gotoGuildInstanceFromWWW rebuilds a fresh grid under scrollView with one entry per instance. The
 * detail page calls that public handler when it closes. Every rebuild destroys the previous grid
 * first, so entries never pile up.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using UnityEngine;



public class GuildInstanceListPage : ManagerFinder
{

    /// <summary>
    /// The only reference to the current grid. Each rebuild replaces it and destroys the old grid.
    /// </summary>
    private GameObject guildInstanceGrid;
    public GameObject scrollView;
    // 显示所有的公会副本
    public void ShowAll()
    {
        GuildInstancePostData postData = new GuildInstancePostData();
        postData.playerId = gameManager.dataManager.player.playerId.ToString();
        postData.guildId = gameManager.dataManager.player.guildId.ToString();
        StartCoroutine(HttpHelper.gotoGuildInstance(this, postData, gotoGuildInstanceFromWWW));
    }

    public void gotoGuildInstanceFromWWW(GuildInstanceReturnData returnData)
    {
        // Destroy takes effect at the end of the frame, so the old and new grids briefly coexist.
        // Nothing else refers to the old one.
        deleteAllInstance();

        guildInstanceGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(guildInstanceGrid, scrollView);
        // An empty or missing list leaves an empty grid, and its arrangement is not refreshed.
        if (returnData.data.guildInstanceList != null && returnData.data.guildInstanceList.Count > 0)
        {
            List<GuildInstanceData> LIN = returnData.data.guildInstanceList;
            for (int i = 0; i < LIN.Count; i++)
            {
                GameObject GIG = Instantiate(Resources.Load("Prefabs/page/guild/guileInstanceGameObject")) as GameObject;
                MyUtil.initOneObject(GIG, guildInstanceGrid);
                GIG.GetComponent<GuildInstanceGameObject>().ShowAll(LIN[i]);
            }
            CommonMethod.RefreshGridArrangement(guildInstanceGrid, 5);
        }
    }

    // 删除所有的GuildInstance物体
    public void deleteAllInstance()
    {
        if (guildInstanceGrid != null)
        {
            Destroy(guildInstanceGrid);
        }
    }

    public void OnClose()
    {
        gameManager.uiController.closeThirdLayer();
    }
}
