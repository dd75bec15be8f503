/*
 * One guild emblem cell in the emblem picker. ShowAll builds the image name from a number. A click
 * either hands that name to guild creation or posts it as the new emblem of the player's guild,
 * depending on isCreateGuild, which EditGuildHeadPage sets.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class EditGuildHeadGameObject : ManagerFinder {

    private string pictureName;
    public GameObject pictureFather;

    public bool isCreateGuild = false;
	
	public void ShowAll(int num)
    {
        // Pads to two digits: 3 becomes "gonghui03" and 12 becomes "gonghui12".
        if (num < 10)
        {
            pictureName = "gonghui0" + num;
        }
        else
        {
            pictureName = "gonghui"+num;
        }
        HeroPictrueShow.ShowGuildHead(pictureFather, pictureName);
    }

    public void OnClick()
    {
        // Does nothing until ShowAll has set a name.
        if (!string.IsNullOrEmpty(pictureName))
        {
            if (isCreateGuild)
            {
                // In create mode nothing is posted; the name goes to GuildListPage, and its create
                // flow is started.
                gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().guildHead = pictureName;
                gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().OnCick_establishGuild();
            }
            else
            {
                GuildEditHeadPostData playerEditHeadPostData = new GuildEditHeadPostData();
                playerEditHeadPostData.playerId = gameManager.dataManager.player.playerId + "";
                playerEditHeadPostData.guildId = gameManager.dataManager.player.guildId + "";
                playerEditHeadPostData.guildSymbol = pictureName;
                StartCoroutine(HttpHelper.guildEditHead(this, playerEditHeadPostData, editPlayerHeadFromWWW));
            }
        }
    }

    private void editPlayerHeadFromWWW(GuildAdministrationReturnData returnData)
    {
        // On success, the guild page is redrawn and the picker, a third-layer page, is closed.
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
        gameManager.uiController.closeThirdLayer();
    }
}
