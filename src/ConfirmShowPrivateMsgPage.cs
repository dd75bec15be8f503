/*
 * Popup opened from a chat row that shows the sender's portrait, name and level and offers to open
 * their private conversation or blacklist them. ShowAll must run first to supply the message and
 * the Chat.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ConfirmShowPrivateMsgPage : ManagerFinder
{

    public GameObject picture;
    public UILabel nameLB;
    public UILabel levelLB;
   
    Chat chat;
    Msg my_msg;

    public void ShowAll(Msg msg, Chat chat)
    {
        // A null message closes the popup at once.
        if (msg != null)
        {
            my_msg = msg;
            nameLB.text = msg.nickname;
            levelLB.text = "LV" + msg.level;

            HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[msg.head].headPrefix, picture, true);
            this.chat = chat;
        }
        else
        {
            OnClose();
        }

       

    }
    /// <summary>
    /// 查看对方发的消息记录
    /// </summary>
    public void OnClick_ShowMsg()
    {
        if (chat!=null)
        {
            // The popup closes before Chat selects this message and switches to tab 2, the private
            // tab.
            OnClose();
            chat.SetCurrPrivateMsg(my_msg);
            chat.onTabSelect(2);
        }

      
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
    }
    /// <summary>
    /// 加入黑名单
    /// </summary>
    public void JoinBlackList()
    {
        // Reads my_msg, so it assumes ShowAll received a message; the popup closes only after the
        // server replies.
        BlackListPostData data = new BlackListPostData();
        data.playerId = gameManager.dataManager.player.playerId + string.Empty;
        data.blackId = my_msg.playerId + string.Empty;
        StartCoroutine(HttpHelper.joinBlacklist(this, data, joinBlackListFromWWW));
    }
    private void joinBlackListFromWWW(ChatReturnData returnData)
    {
        OnClose();
    }
}
