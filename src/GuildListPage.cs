/*
 * Drives the guild browsing screen. It requests the guild list, rebuilds a grid of
 * GuildListGameObject rows from the reply, and switches between three sub-panels for creating a
 * guild, searching by id and choosing an emblem. Every refill first calls deleteAllGuild, which
 * hides the sub-panels and destroys the previous grid, so only one grid sits under scrollView at a
 * time. The id search panel calls ShowSearchGuild to replace the list with a single guild.
 */
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildListPage : ManagerFinder
{
    private GameObject guildGrid;
    public GameObject scrollView;
    public GameObject establishGuild;
    public GameObject inputGuildId;
    public GameObject editGuildHead;

    public string guildHead;

    public void ShowAll()
    {
        GuildListPostData postData = new GuildListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.guildList(this, postData, guildListFromWWW));
    }

    public void guildListFromWWW(GuildReturnData returnData)
    {
        deleteAllGuild();
        // A new grid is created even when the reply holds no guilds, which leaves an empty list on
        // screen.
        guildGrid = Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(guildGrid, scrollView);
        if (returnData.data.guildList != null && returnData.data.guildList.Count > 0)
        {
            List<Com.Belveza.Sgyy.JsonEntity.GuildData> listGuildData = returnData.data.guildList;
            for (var i = 0; i < listGuildData.Count; i++)
            {
                GameObject gj = Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/guildGameObject")) as GameObject;
                MyUtil.initOneObject(gj,guildGrid);
                // Each row receives its own GuildData and handles its own join click.
                gj.GetComponent<GuildListGameObject>().ShowAll(listGuildData[i]);
            }
        }
    }

    public void ShowSearchGuild(Com.Belveza.Sgyy.JsonEntity.GuildData myGuild)
    {
        deleteAllGuild();
        guildGrid = Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        MyUtil.initOneObject(guildGrid, scrollView);
        GameObject gj = Instantiate(UnityEngine.Resources.Load("Prefabs/page/guild/guildGameObject")) as GameObject;
        MyUtil.initOneObject(gj, guildGrid);
        gj.GetComponent<GuildListGameObject>().ShowAll(myGuild);
    }

    public void deleteAllGuild()
    {
        // ShowType(0) matches no case, so it only hides all three sub-panels.
        ShowType(0);
        if (guildGrid != null)
        {
            // Destroying the grid also removes the row objects parented under it.
            UnityEngine.Object.Destroy(guildGrid);
        }
    }

    public void OnCick_establishGuild()
    {
        // Level 15 is the minimum needed to create a guild; below that only a prompt is shown.
        if (gameManager.dataManager.player.level.Value >= 15)
        {
            ShowType(1);
            // When guildHead is non-empty it is passed to ShowHead, so an emblem chosen earlier
            // reappears; otherwise the create panel starts through ShowAll.
            if (!string.IsNullOrEmpty(guildHead))
            {
                establishGuild.GetComponent<EstablishGuildPage>().ShowHead(guildHead);
            }
            else
            {
                establishGuild.GetComponent<EstablishGuildPage>().ShowAll();
            }
        }
        else
        {
            Com.Belveza.Sgyy.Init.CommonMethod.ShowPrompt("等级不够15级，无法创建公会");
        }
    }

    public void OnCick_findById()
    {
        ShowType(2);
    }

    public void OnClose()
    {
        // The second UI layer is closed first, and then the pending UI event hints are run.
        gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
    }

    public void ShowEditHead()
    {
        ShowType(3);
        editGuildHead.GetComponent<EditGuildHeadPage>().ShowAll();
        // isCreateGuild is set after ShowAll, marking the emblem editor as being used for guild
        // creation.
        editGuildHead.GetComponent<EditGuildHeadPage>().isCreateGuild = true;
    }

    /// <summary>
    /// 1 shows the create panel, 2 the id search and 3 the emblem editor. All three are hidden
    /// first, so at most one is visible at a time.
    /// </summary>
    void ShowType(int type)
    {
        editGuildHead.SetActive(false);
        establishGuild.SetActive(false);
        inputGuildId.SetActive(false);

        switch (type)
        {
            case 1:
                establishGuild.SetActive(true);
                break;
            case 2:
                inputGuildId.SetActive(true);
                break;
            case 3:
                editGuildHead.SetActive(true);
                break;
        }
    }
    
}
