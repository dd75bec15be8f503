/*
 * Drives one row of the chat list, shown either as a message through ShowAll or as a blacklist
 * entry through ShowBlackListObj. It keeps the message, the blacklisted player and the owning Chat
 * for later clicks. Message type decides behaviour: for types 1 to 3, OnInfoClick turns a click
 * into an HTTP request for a fight record, a mine video or a guild search. The callbacks for those
 * requests start a replay or open the guild list. Types 4 and 5 are private messages. Removing a
 * blacklist entry posts to the server and then reloads the Chat blacklist tab.
 */
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;
using Nortadex.Page;

public class ChatGameObject : ManagerFinder
{

    /// <summary>
    /// Set by ShowAll and left null for blacklist rows, so OnInfoClick and ShowPrivateMsg do
    /// nothing there.
    /// </summary>
    Msg my_msg;


    public UILabel nameLB;

    public UILabel levelLB;

    public UILabel infoLB;

    public UILabel timeLB;

    public GameObject head;

    public GameObject removeBLBtn;

    /// <summary>
    /// Set only by ShowBlackListObj; RemoveBlackList does nothing while it is null.
    /// </summary>
    Player my_blPlayer;

    public UILabel privateNameLB;

    Chat my_chat;

    public void OnInfoClick()
    {
        if (my_msg != null)
        {
            // Type 1 carries a PvP record id; the post data holds ids as strings, hence the
            // concatenation with string.Empty.
            if (my_msg.type == 1 && my_msg.playerRecordId!=null)
            {
                PvpShowFightPostData data = new PvpShowFightPostData();
                data.playerId = gameManager.dataManager.player.playerId + string.Empty;
                data.playerRecordId = my_msg.playerRecordId + string.Empty;
                StartCoroutine(HttpHelper.fight_watchRecord(this, data, PvpShowFightFromWWW));
            }
            else if (my_msg.type == 2 && my_msg.mineId != null)
            {
                EnemyVideoPostData data = new EnemyVideoPostData();
                data.id = my_msg.mineId + string.Empty;
                data.playerId = gameManager.dataManager.player.playerId + string.Empty;

                StartCoroutine(HttpHelper.getMineVideo(this, data, enemyVideoFromWWW));
            }
            else if (my_msg.type == 3)//加入公会
            {

                // Joining needs a guild id on the message and a local player whose guildId is 0;
                // otherwise a prompt to leave the current guild is shown.
                if (my_msg.guildId != null && gameManager.dataManager.player.guildId == 0)
                {
                    // Below level 16 no search is sent and a level prompt is shown instead.
                    if (gameManager.dataManager.player.level >= 16)
                    {
                        GuildSearchPostData data = new GuildSearchPostData();
                        data.playerId = gameManager.dataManager.player.playerId + string.Empty;
                        data.guildId = my_msg.guildId + string.Empty;

                        StartCoroutine(HttpHelper.searchGuild(this, data, guildListFromWWW));
                    }
                    else
                    {
                        CommonMethod.ShowPrompt("主公等级需达到16级");
                    }
                }
                else
                {
                    CommonMethod.ShowPrompt("您需要退出当前公会方可加入");
                }
            }


        }

    }

    private void guildListFromWWW(GuildReturnData returnData)
    {

        // Opens the guild list page only when the search returned a guild with an id; any other
        // result shows nothing.
        if (returnData.data.myGuild != null)
        {
            if (returnData.data.myGuild.guildId != null)
            {
                gameManager.uiController.showSecondLayerPage("guildList_1");
                gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().ShowSearchGuild(returnData.data.myGuild);
            }
        }
    }
    private void PvpShowFightFromWWW(ReturnDataX returnData)
    {
        Debug.Log("readyFightFromWWW+++++++++");
        // Both replay callbacks hand the returned fight record to FightLogic in watch-record mode.
        FightLogic.instance.startWatchFight(gameManager, returnData.data.fightRecord, FightEnterType.WatchRecord);


    }
    private void enemyVideoFromWWW(EnemyVideoReturnData returnData)
    {
        FightLogic.instance.startWatchFight(gameManager, returnData.data.fightRecord, FightEnterType.WatchRecord);
    }
    public void ShowAll(Msg msg, Chat chat)
    {
        my_msg = msg;
        my_chat = chat;
       

        // The message's head must be a key of heroInfoDict for the portrait lookup.
        HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[my_msg.head].headPrefix, head, true);
        // Name and level are cleared first so that private messages show only the private heading.
        nameLB.text = string.Empty;
        levelLB.text = string.Empty;
        if (msg.type == 4)
        {
            // Type 4 is a message the local player sent and type 5 one received; both put the
            // other player's nickname in the private heading.
            privateNameLB.text ="我对"+ my_msg.nickname + "说";
        }
        else if (msg.type == 5)
        {
            privateNameLB.text = my_msg.nickname + "对我说";
        }
        else
        {
            nameLB.text = my_msg.nickname;
            levelLB.text = "LV " + my_msg.level;
        }
      
        // The text is wrapped in an NGUI colour tag that ends at the closing [-].
        infoLB.text = "[dbc1a6]" + my_msg.msg + "[-] ";
        timeLB.text = my_msg.time;
        if (msg.type != null && msg.type > 0)
        {
            // Only types 1 to 3 get a click collider and yellow text, matching the cases
            // OnInfoClick handles.
            if (my_msg.type != null && my_msg.type < 4)
            {
                infoLB.GetComponent<Collider2D>().enabled = true;
                infoLB.color = Color.yellow;
            }


        }


    }

    /// <summary>
    /// 监听世界聊天人物时点击私聊按钮
    /// </summary>
    public void ShowPrivateMsg()
    {

        if (my_chat != null && my_msg!=null)
        {
            // Private messages open that conversation in Chat directly.
            if (my_msg.type==4 || my_msg.type==5)//判断是私聊消息时，跳转到该对方的私聊消息
            {
                my_chat.SetCurrPrivateMsg(my_msg);
                return;
            }

            // Other messages open a confirm popup, except the local player's own messages.
            if (my_msg.playerId != null && my_msg.playerId != gameManager.dataManager.player.playerId)//显示自己的消息不弹出。
            {

                GameObject privatePage = ManagerFinder.instance.uiController.showPopup("Prefabs/page/ConfirmShowPrivateMsg");

                privatePage.GetComponent<ConfirmShowPrivateMsgPage>().ShowAll(my_msg, my_chat);
            }
        }


    }


    /// <summary>
    /// 查看黑名单列表
    /// </summary>
    public void ShowBlackListObj(Player player, Chat chat)
    {

        my_blPlayer = player;
        my_chat = chat;

        HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[player.head].headPrefix, head, true);
        nameLB.text = player.nickname;
        levelLB.text = "LV" + player.level;
        infoLB.text = "[dbc1a6]公会： " +player.guildName + "[-] ";
        // The remove button is shown only on blacklist rows.
        removeBLBtn.gameObject.SetActive(true);




    }
     /// <summary>
     /// 移出黑名单
     /// </summary>
    public void RemoveBlackList()
    {
        if (my_blPlayer!=null)
        {
            BlackListPostData data = new BlackListPostData();
            data.playerId = gameManager.dataManager.player.playerId + string.Empty;
            data.blackId = my_blPlayer.playerId + string.Empty;
            StartCoroutine(HttpHelper.removeBlacklist(this, data, removeBlackListFromWWW));
        }
       
    }
    private void removeBlackListFromWWW(ChatReturnData returnData)
    {
        // Tab 3 is the blacklist tab, so reselecting it reloads the list.
        my_chat.onTabSelect(3);
    }
}
