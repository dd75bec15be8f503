/*
 * Fills one row of the guild list and sends a join request for that guild. ShowAll copies the
 * guild's name, member count, level requirement, notice and emblem into the row. A join click is
 * sent only when the guild has a nonzero id and the player meets the level requirement. The reply
 * decides the result: a nonzero guildId on the returned player switches the UI to the own-guild
 * view, and a guildId of 0 is treated as a pending application, so the button is hidden.
 */
using System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;

public class GuildListGameObject : ManagerFinder
{  
    Com.Belveza.Sgyy.JsonEntity.GuildData myGuildData;

    public UILabel nameLB;
    public UILabel numberLB;
    public UILabel needLevelLB;
    public UILabel noticeLB;

    public UIButton joinBTN;
    public UnityEngine.GameObject head;
    
    public void ShowAll(Com.Belveza.Sgyy.JsonEntity.GuildData groundData)
    {
        myGuildData = groundData;
        if (myGuildData != null)
        {
            nameLB.text = myGuildData.guildName;       
            // Example: memberNum 12 and memberMax 30 give the text "12/30".
            numberLB.text = Convert.ToString(myGuildData.memberNum) + "/" + Convert.ToString(myGuildData.memberMax);
            needLevelLB.text = Convert.ToString(myGuildData.limitLevel) + "级";
            noticeLB.text = myGuildData.guildNotice;
            Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowGuildHead(head, myGuildData.guildSymbol);
        }
    }

    public void OnClick_join()
    {
        // A missing or zero guildId means there is no guild to join, so the click does nothing.
        if (myGuildData.guildId.HasValue && myGuildData.guildId != 0)
        {
            // Both levels must be present. If either is null, the click shows the same prompt as a
            // level that is too low, such as level 10 against a limitLevel of 15.
            if (gameManager.dataManager.player.level.HasValue &&
                myGuildData.limitLevel.HasValue && gameManager.dataManager.player.level.Value >= myGuildData.limitLevel.Value)
            {
                JoinGuildPostData postData = new JoinGuildPostData();
                postData.playerId = gameManager.dataManager.player.playerId + "";
                postData.guildId = myGuildData.guildId + "";
                StartCoroutine(HttpHelper.joinGuild(this, postData, joinGuildFromWWW));
            }
            else
            {
                CommonMethod.ShowPrompt("等级未达到对方要求");
            }
        }
    }

    public void joinGuildFromWWW(GuildReturnData returnData)
    {
        // The reply's player carries the resulting guildId, and a nonzero value means the join
        // took effect immediately.
        if (returnData.data.player == null || !returnData.data.player.guildId.HasValue ||
            returnData.data.player.guildId == 0)
        {
            // A present guildId of 0 counts as an application awaiting approval. A null player or
            // a null guildId falls through with no change to the UI.
            if (returnData.data.player != null && (returnData.data.player.guildId != null &&
                                                   returnData.data.player.guildId == 0))
            {
                joinBTN.gameObject.SetActive(false);
                CommonMethod.ShowPrompt("已提交申请，请耐心等待");
            }
        }
        else
        {
            gameManager.uiController.HaveGuild();
        }
    }
}
