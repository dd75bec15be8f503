/*
 * Search-by-id panel. It sends the typed guild id, and when the reply contains a guild it replaces
 * the list page's rows with that single guild. The panel hides itself in both cases, and a miss
 * also shows a not-found prompt.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class InputGuildIdPage: ManagerFinder
{
    public UIInput idLB;
    
    private String id;
    
    public void OnCick_Search()
    {
        id = idLB.value;
        // Empty input sends no request.
        if (!string.IsNullOrEmpty(id))
        {
            GuildSearchPostData postData = new GuildSearchPostData();
            postData.playerId = gameManager.dataManager.player.playerId + "";
            postData.guildId = id;
            StartCoroutine(HttpHelper.searchGuild(this, postData, guildListFromWWW));
        }
    }
	
    void guildListFromWWW(GuildReturnData returnData)
    {
        // A guild counts as found only when both myGuild and its guildId are present.
        if (returnData.data.myGuild!=null && returnData.data.myGuild.guildId.HasValue)
        {
            gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().ShowSearchGuild(returnData.data.myGuild);
            OnClose();
        }
        else
        {
            OnClose();
            CommonMethod.ShowPrompt("查找的公会不存在");
        }
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
