/*
 * Runs the chat screen, whose tab ids 0 to 3 are world, guild, private and blacklist; they share
 * one input line and one scroll view. Update polls the selected tab on a timer through
 * OnClickGetChat, which sends that tab's time cursor. Each reply handler stores the new cursor,
 * appends one row object per message, trims the tab to its newest 50 messages and lays the rows
 * out again. All three chat tabs put their rows into one shared grid, and showTab only toggles
 * which tab's rows are active; the blacklist gets its own grid, rebuilt on each visit. OnClickSend
 * checks and posts a message, and the reply goes through the same handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class Chat : ManagerFinder
{

    public GameObject postion;
    public UIScrollView scrollView;
    /// <summary>
    /// False until a chat reply has reset the scroll view once; after that, a reply that brings
    /// others' messages into a tab holding more than 5 rows leaves the scroll position alone.
    /// </summary>
    private bool resetPositioned = false;
    /// <summary>
    /// Created by the first chat reply and shared by all three chat tabs; rows of hidden tabs stay
    /// in it but are deactivated.
    /// </summary>
    private GameObject chatGrid;
    public GameObject guildRedDot;
    public GameObject privateRedDot;

    /// <summary>
    /// Per-tab time cursors, sent as lt and replaced by each reply's lastTime; suffix 1 is world, 2
    /// guild and 3 private, the same as for myMsg and chatObjects below.
    /// </summary>
    private string myLastTime1 = "0";
    private string myLastTime2 = "0";
    private string myLastTime3 = "0";

    private GameObject blackListGrid;

    /// <summary>
    /// Messages in arrival order, oldest first; a message's index here sets its row's vertical
    /// position and decides which rows get trimmed.
    /// </summary>
    private List<Msg> myMsg1 = new List<Msg>();
    private List<Msg> myMsg2 = new List<Msg>();
    private List<Msg> myMsg3 = new List<Msg>();

    /// <summary>
    /// Row object for each message; Dictionary.Add in the handlers throws if an incoming message is
    /// already a key.
    /// </summary>
    private Dictionary<Msg, GameObject> chatObjects1 = new Dictionary<Msg, GameObject>();
    private Dictionary<Msg, GameObject> chatObjects2 = new Dictionary<Msg, GameObject>();
    private Dictionary<Msg, GameObject> chatObjects3 = new Dictionary<Msg, GameObject>();

    public GameObject sendGameObject;
    public UILabel inputText;
    public UILabel toNickName;

    /// <summary>
    /// Seconds since the last poll; OnClickSend resets it so that a poll does not follow right
    /// after a send.
    /// </summary>
    private float updata = 0f;

    public GameObject[] sideBar;

    void Start()
    {
        resetPositioned = false;
        gameManager.hero.stopWalk();
        // Red dots show pending guild and private counts from RNAR; they are cleared only when the
        // matching tab is opened in showTab.
        if (gameManager.uiController.RNAR.gmsgNum > 0)
        {
            guildRedDot.SetActive(true);
        }
        if (gameManager.uiController.RNAR.pmsgNum > 0)
        {
            privateRedDot.SetActive(true);
        }
        // Opening on tab 0 makes the first world request.
        onTabSelect(0);
    }

    /// <summary>
    /// Set by every tab selection and cleared by the first row layout afterwards, so that layout
    /// also resets the scroll view.
    /// </summary>
    bool isClickToogle = false;
    /// <summary>
    /// Checks only the toggle at num and unchecks the others, hides the target nickname label, then
    /// switches the content through showTab.
    /// </summary>
    public void onTabSelect(int num)
    {
        isClickToogle = true;
        for (int i = 0; i < sideBar.Length; ++i)
        {
            if (i == num)
            {
                sideBar[i].GetComponent<UIToggle>().Set(true);
            }
            else
            {
                sideBar[i].GetComponent<UIToggle>().Set(false);
            }
        }
        toNickName.gameObject.SetActive(false);
        showTab(num);
    }

    private Msg currPrivateMsg;

    public void SetCurrPrivateMsg(Msg msg)
    {
        currPrivateMsg = msg;
        inputText.text = "@" + currPrivateMsg.nickname;
    }

    private int tabindex = 0;
    private bool isBlackList = false;

    /// <summary>
    /// Hiding every tab's rows first and then showing only the chosen tab keeps the shared grid
    /// showing a single tab; id 3 shows none of them and hides the send controls.
    /// </summary>
    private void showTab(int id)
    {
        // The blacklist grid is rebuilt from a new request on each visit, so any earlier one is
        // destroyed here.
        if (blackListGrid != null)
        {
            GameObject.Destroy(blackListGrid);
            blackListGrid = null;
        }
        inputText.text = string.Empty;
        inputText.GetComponent<UIInput>().value = string.Empty;
        foreach (var item in chatObjects1.Values)
        {
            item.SetActive(false);
        }
        foreach (var item in chatObjects2.Values)
        {
            item.SetActive(false);
        }
        foreach (var item in chatObjects3.Values)
        {
            item.SetActive(false);
        }
        tabindex = id;

        // isBlackList stops the timed polling in Update while the blacklist is shown.
        if (id == 3)
        {
            isBlackList = true;
            sendGameObject.SetActive(false);
        }
        else
        {
            isBlackList = false;
            sendGameObject.SetActive(true);
        }

        if (tabindex == 0)
        {
            foreach (var item in chatObjects1.Values)
            {
                item.SetActive(true);
            }
        }
        else if (tabindex == 1)
        {
            foreach (var item in chatObjects2.Values)
            {
                item.SetActive(true);
            }
            guildRedDot.SetActive(false);
        }
        else if (tabindex == 2)
        {
            foreach (var item in chatObjects3.Values)
            {
                item.SetActive(true);
            }
            privateRedDot.SetActive(false);
        }
        scrollView.ResetPosition();
        // Requests right away instead of waiting for the poll timer; the cursor check in the
        // callback decides whether the reply is applied.
        OnClickGetChat();
    }

    void Update()
    {
        // The += runs before the isBlackList test, so the timer keeps growing on the blacklist
        // tab, and the first frame after leaving it polls at once if Chat_FlushTime has passed.
        if ((updata += Time.deltaTime) > SystemManagerController.instance.Chat_FlushTime && !isBlackList)
        {
            updata = 0;
            OnClickGetChat();
        }


        // Removes one character per frame while the text is over 50 bytes in Encoding.Default;
        // e.g. a pasted 53-byte text of one-byte characters loses three characters over three
        // frames.
        if (System.Text.Encoding.Default.GetBytes(inputText.text).Length > 50)
        {
            inputText.text = inputText.text.Substring(0, inputText.text.Length - 1);
            inputText.GetComponent<UIInput>().value = inputText.text;
        }
        
        

        // On the private tab, puts the "@nickname" prefix back while the field is unfocused and
        // blank, so the chosen target stays visible.
        if (!inputText.GetComponent<UIInput>().isSelected && currPrivateMsg != null && tabindex == 2 && string.IsNullOrEmpty( inputText.text.Trim()))
        {
            inputText.text = "@" + currPrivateMsg.nickname;
        }
    }

    private void setChatData(GameObject obj, Msg msg)
    {
        obj.GetComponent<ChatGameObject>().ShowAll(msg, this);
        obj.name = msg.ToString();
    }

    private void setBlackListObjData(GameObject obj, Player player)
    {
        obj.GetComponent<ChatGameObject>().ShowBlackListObj(player, this);
    }

    private void flush()
    {
    }

    /// <summary>
    /// Applies a guild reply: stores lastTime as the next cursor, appends a row per message that is
    /// active only while tab 1 is shown, trims to 50 and lays the rows out again. The world and
    /// private handlers take the same steps with their own lists.
    /// </summary>
    private void sendChatFromWWW_guild(ChatReturnData returnData)
    {

        // A reply without msgList changes nothing, not even the cursor.
        if (returnData.data.msgList == null)
        {
            return;
        }
        if (chatGrid == null)
        {
            chatGrid = Instantiate(Resources.Load("Prefabs/page/chat/gridChat")) as GameObject;
            MyUtil.initOneObject(chatGrid, postion, new Vector3(chatGrid.transform.localPosition.x,
              chatGrid.transform.localPosition.y, chatGrid.transform.localPosition.z));

        }
        // Counts new messages written by someone other than this player, matched by nickname.
        int isShow = 0;

        myLastTime2 = returnData.data.lastTime;
        if (returnData.data.msgList != null)
        {
            List<Msg> list = returnData.data.msgList;
            int currIndex = chatObjects2.Count;


            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].nickname != dataManager.player.nickname)
                {
                    isShow++;
                }
                myMsg2.Add(list[i]);
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/chat/chatGameObject")) as GameObject;
                MyUtil.initOneObject(obj, chatGrid);
                chatObjects2.Add(list[i], obj);
                setChatData(obj, list[i]);
                obj.SetActive(tabindex == 1);
            }
        }

        // Keeps the newest 50: e.g. with 53 messages, entries 0 to 2 lose their row objects and
        // dictionary keys, then RemoveRange drops the same three from the list. The loop bound
        // stays 3 because the list only shrinks after the loop.
        if (myMsg2.Count > 50)
        {
            for (int i = 0; i < myMsg2.Count - 50; i++)
            {
                GameObject.Destroy(chatObjects2[myMsg2[i]]);
                chatObjects2.Remove(myMsg2[i]);
            }
            myMsg2.RemoveRange(0, myMsg2.Count - 50);
        }
        restChatObejctsPorion(myMsg2, chatObjects2);
        // The scroll view is reset on the first reply, and whenever a reply has no one else's
        // message or the tab holds 5 or fewer; otherwise the current position is kept.
        if (resetPositioned && isShow > 0 && myMsg2.Count > 5)
        {

        }
        else
        {
            scrollView.ResetPosition();
            resetPositioned = true;
        }
    }

    /// <summary>
    /// World-tab version of sendChatFromWWW_guild, using set 1 and tab 0.
    /// </summary>
    private void sendChatFromWWW_world(ChatReturnData returnData)
    {

        if (returnData.data.msgList == null)
        {
            return;
        }
        if (chatGrid == null)
        {
            chatGrid = Instantiate(Resources.Load("Prefabs/page/chat/gridChat")) as GameObject;
            MyUtil.initOneObject(chatGrid, postion, new Vector3(chatGrid.transform.localPosition.x,
              chatGrid.transform.localPosition.y, chatGrid.transform.localPosition.z));

        }
        int isShow = 0;

        myLastTime1 = returnData.data.lastTime;
        if (returnData.data.msgList != null)
        {
            List<Msg> list = returnData.data.msgList;
            int currIndex = chatObjects1.Count;


            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].nickname != dataManager.player.nickname)
                {
                    isShow++;
                }
                myMsg1.Add(list[i]);
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/chat/chatGameObject")) as GameObject;
                MyUtil.initOneObject(obj, chatGrid);
                chatObjects1.Add(list[i], obj);
                setChatData(obj, list[i]);
                obj.SetActive(tabindex == 0);
            }
        }

        if (myMsg1.Count > 50)
        {
            for (int i = 0; i < myMsg1.Count - 50; i++)
            {
                GameObject.Destroy(chatObjects1[myMsg1[i]]);
                chatObjects1.Remove(myMsg1[i]);
            }
            myMsg1.RemoveRange(0, myMsg1.Count - 50);
        }
        restChatObejctsPorion(myMsg1, chatObjects1);

        if (resetPositioned && isShow > 0 && myMsg1.Count > 5)
        {

        }
        else
        {
            scrollView.ResetPosition();
            resetPositioned = true;
        }
    }

    /// <summary>
    /// Private-tab version using set 3 and tab 2; here a message counts toward isShow when its type
    /// is not 4, not by nickname.
    /// </summary>
    private void sendChatFromWWW_private(ChatReturnData returnData)
    {

        if (returnData.data.msgList == null)
        {
            return;
        }
        if (chatGrid == null)
        {
            chatGrid = Instantiate(Resources.Load("Prefabs/page/chat/gridChat")) as GameObject;
            MyUtil.initOneObject(chatGrid, postion, new Vector3(chatGrid.transform.localPosition.x,
              chatGrid.transform.localPosition.y, chatGrid.transform.localPosition.z));

        }
        int isShow = 0;

        myLastTime3 = returnData.data.lastTime;
        if (returnData.data.msgList != null)
        {
            List<Msg> list = returnData.data.msgList;
            int currIndex = chatObjects3.Count;


            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].type != 4)
                {
                    isShow++;
                }
                myMsg3.Add(list[i]);
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/chat/chatGameObject")) as GameObject;
                MyUtil.initOneObject(obj, chatGrid);
                chatObjects3.Add(list[i], obj);
                setChatData(obj, list[i]);
                obj.SetActive(tabindex == 2);
            }
        }

        if (myMsg3.Count > 50)
        {
            for (int i = 0; i < myMsg3.Count - 50; i++)
            {
                GameObject.Destroy(chatObjects3[myMsg3[i]]);
                chatObjects3.Remove(myMsg3[i]);
            }
            myMsg3.RemoveRange(0, myMsg3.Count - 50);
        }
        restChatObejctsPorion(myMsg3, chatObjects3);

        if (resetPositioned && isShow > 0 && myMsg3.Count > 5)
        {

        }
        else
        {
            scrollView.ResetPosition();
            resetPositioned = true;
        }

    }

    /// <summary>
    /// Builds one row per blacklisted player in a grid of its own, 140 units apart by index; no row
    /// is kept in a dictionary, so showTab just destroys the whole grid.
    /// </summary>
    private void showBlackListFromWWW(ChatReturnData returnData)
    {
        if (returnData.data.blacklist == null)
        {
            return;
        }
        if (blackListGrid == null)
        {
            blackListGrid = Instantiate(Resources.Load("Prefabs/page/chat/gridChat")) as GameObject;
            MyUtil.initOneObject(blackListGrid, postion);

        }
        if (returnData.data.blacklist != null)
        {
            List<Player> list = returnData.data.blacklist;
       

            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/page/chat/chatGameObject")) as GameObject;
                MyUtil.initOneObject(obj, blackListGrid);
                setBlackListObjData(obj, list[i]);
                obj.transform.localPosition = new Vector3(0, i*140, 0);
            }
        }
        scrollView.ResetPosition();

    }

    /// <summary>
    /// Places rows by list index at y = i * 140, so with 50 messages the oldest sits at 0 and the
    /// newest at 49 * 140 = 6860. Each message in msgs needs a row in chatObjects.
    /// </summary>
    private void restChatObejctsPorion(List<Msg> msgs,Dictionary<Msg, GameObject> chatObjects)
    {

        int i = 0;
        float h = (msgs.Count-1) * 140;
       
        foreach (var item in msgs)
        {
            chatObjects[item].transform.localPosition = new Vector3(0, i * 140, 0);
            
            i++;
        }

        //只有点击切换侧栏时才运行
        if (isClickToogle)
        {
            scrollView.ResetPosition();

            isClickToogle = false;
        }

    }

    /// <summary>
    /// Polls the active tab with an empty msg and that tab's cursor. A chat reply is applied only
    /// if the cursor still equals the one sent, so if two requests left with the same cursor and
    /// the first reply moved it, the second reply is dropped. A blacklist reply is applied only
    /// while tab 3 is still open.
    /// </summary>
    public void OnClickGetChat()
    {
        if (tabindex == 1)
        {
            // With no guild id, or guild id 0, no guild request is sent.
            if (!gameManager.dataManager.player.guildId.HasValue || gameManager.dataManager.player.guildId.Value == 0)
            {
                return;
            }
        }

        if (tabindex == 0)
        {
            ChatSendWorldPostData postData = new ChatSendWorldPostData();
            postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            postData.msg = string.Empty;
            postData.lt = myLastTime1;
            StartCoroutine(HttpHelper.worldGetChat(this, postData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (postData.lt == myLastTime1) sendChatFromWWW_world(d); })));
        }
        else if (tabindex == 1)
        {
            ChatSendGuildPostData guildPostData = new ChatSendGuildPostData();
            guildPostData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            guildPostData.guildId = gameManager.dataManager.player.guildId.ToString();
            guildPostData.msg = string.Empty;
            guildPostData.lt = string.Empty + myLastTime2;
            StartCoroutine(HttpHelper.guildGetChat(this, guildPostData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (guildPostData.lt == myLastTime2) sendChatFromWWW_guild(d); })));

        }
        else if (tabindex == 2)
        {

            ChatPrivatePostData privatePostData = new ChatPrivatePostData();
            privatePostData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            // Polling sends no counterpart id; only OnClickSend fills oopPlayerId.
            privatePostData.oopPlayerId = string.Empty;
            privatePostData.msg = string.Empty;
            privatePostData.lt = string.Empty + myLastTime3;
            StartCoroutine(HttpHelper.privateChat(this, privatePostData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (privatePostData.lt == myLastTime3) sendChatFromWWW_private(d); })));
      }
      else if (tabindex == 3)
        {
            BlackListPostData blackPostData = new BlackListPostData();
            blackPostData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            StartCoroutine(HttpHelper.showBlacklist(this, blackPostData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (tabindex == 3) showBlackListFromWWW(d); })));
        }
    }

    /// <summary>
    /// Shows a text dialog under dialogParent; the added UIPanel at depth 100 draws it above the
    /// chat, and its click callback destroys it.
    /// </summary>
    private void showTip(string tip)
    {
        GameObject tipDialog = (GameObject)Instantiate(Resources.Load("Prefabs/dialogSystem"));
        MyUtil.initOneObject(tipDialog, gameManager.dialogParent);
        tipDialog.GetComponentInChildren<UILabel>().text = tip;
        UIPanel panel = tipDialog.AddComponent<UIPanel>() as UIPanel;
        panel.depth = 100;
        tipDialog.GetComponent<OnDialogClick>().clickBack = delegate ()
            {
                Destroy(tipDialog);
            };
    }
  

    /// <summary>
    /// Checks run in this order: blank text, guild membership on tab 1, send cooldown, player level
    /// below 10, then a private target that is valid and not the player. The trimmed text is used
    /// only for the checks; the untrimmed inputText.text is what gets posted.
    /// </summary>
    public void OnClickSend()
    {
        string textMsg = inputText.text.Trim();
        if (string.IsNullOrEmpty(textMsg))
        {
            return;
        }
        if (tabindex == 1)
        {
            if (!gameManager.dataManager.player.guildId.HasValue ||gameManager.dataManager.player.guildId.Value == 0)
            {
                showTip("你还没有加入公会");
                return;
            }
        }
        // lastSendTime 0 means nothing has been sent yet, so the first message skips the cooldown;
        // e.g. with Chat_SapceTime 5 and the last send at 12.0 s, a send at 15.0 s is refused.
        if (lastSendTime != 0 && Time.time - lastSendTime < SystemManagerController.instance.Chat_SapceTime)
        {
            showTip("两次发言之间需要间隔"+ SystemManagerController.instance.Chat_SapceTime+"秒");
            return;
        }
        if (gameManager.dataManager.player.level.Value < 10)
        {
            showTip("主公等级到达10级后方可发言");
            return;
        }

        if (tabindex == 2)
        {
            // A target needs a playerId of at least 1.
            if (currPrivateMsg == null || (!currPrivateMsg.playerId.HasValue || 
                currPrivateMsg.playerId.Value < 1))
            {
                CommonMethod.ShowPrompt("请选择私聊对象");
                return;
            }
            if (currPrivateMsg.playerId == gameManager.dataManager.player.playerId)
            {
                CommonMethod.ShowPrompt("无法与自己聊天");
                return;
            }
        }


        // Timestamp and poll timer are set only after all checks pass. The reply goes to the same
        // handler as polling, so the player's own message shows up through the normal append path,
        // or with the next poll when another reply has moved the cursor first.
        lastSendTime = Time.time;
        updata = 0;
        if (tabindex == 0)
        {
            ChatSendWorldPostData postData = new ChatSendWorldPostData();
            postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            postData.msg = inputText.text;
            postData.lt = myLastTime1;
            StartCoroutine(HttpHelper.worldSendChat(this, postData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (postData.lt == myLastTime1) sendChatFromWWW_world(d); })));
        }
        else if(tabindex == 1)
        {
            ChatSendGuildPostData guildPostData = new ChatSendGuildPostData();
            guildPostData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            guildPostData.msg = inputText.text;
            guildPostData.lt = myLastTime2;
            guildPostData.guildId = gameManager.dataManager.player.guildId.ToString();
            StartCoroutine(HttpHelper.guildSendChat(this, guildPostData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (guildPostData.lt == myLastTime2) sendChatFromWWW_guild(d); })));
        }
        else if (tabindex == 2)
        {

           
            ChatPrivatePostData privatePostData = new ChatPrivatePostData();
            privatePostData.playerId = gameManager.dataManager.player.playerId + string.Empty;
            privatePostData.msg = inputText.text;
            privatePostData.lt = myLastTime3;
            privatePostData.oopPlayerId = currPrivateMsg.playerId + string.Empty;
            StartCoroutine(HttpHelper.privateChat(this, privatePostData, new HttpRequest<ChatReturnData>.HttpResponse(d => { if (privatePostData.lt == myLastTime3) sendChatFromWWW_private(d); })));
        }
        // Clears both the label and the UIInput value so they stay in step, as showTab does.
        inputText.text = string.Empty;
        inputText.GetComponent<UIInput>().value = string.Empty;
    }

    /// <summary>
    /// Destroys the shared grid that holds the chat rows of all three tabs.
    /// </summary>
    public void deleteAllChats()
    {
        if (chatGrid != null)
        {

            Destroy(chatGrid);
        }
    }

    /// <summary>
    /// If the second UI layer holds a FightBossPage, it is shown again before this third-layer page
    /// closes.
    /// </summary>
    public  void OnClose()
    {
        if (gameManager.uiController.secondLayerObject != null)
        {
            FightBossPage fbp = gameManager.uiController.secondLayerObject.GetComponent<FightBossPage>();
            if (fbp != null)
            {
                gameManager.uiController.ShowFightBoss();

            }
            
        }

        gameManager.uiController.closeThirdLayer();
    }

    /// <summary>
    /// Time.time of the last send that passed all checks; 0 until the first one.
    /// </summary>
    private float lastSendTime = 0;

    
    /// <summary>
    /// Turns Java epoch milliseconds into a DateTime by adding ms * 10000 ticks to 1970-01-01; e.g.
    /// 1500 gives 15,000,000 ticks, 1970-01-01 00:00:01.5. The result is DateTimeKind.Unspecified,
    /// with no time-zone conversion.
    /// </summary>
    public System.DateTime GetTime(long JAVA_Time)
    {
        long lTime = JAVA_Time;
        System.DateTime staticTime = new System.DateTime(1970, 1, 1);
        long junTime = staticTime.Ticks;
        //获取从1970.1.1.0:0:0开始经过的刻度数,将参数1毫秒换为10000刻度
        long getTime = junTime + lTime * 10000;
        //dt2为经过刻度数换成的时间
        System.DateTime dt2 = new System.DateTime(getTime);

        return dt2;
    }

    /// <summary>
    /// Hands the check to CommonMethod with the same 50 limit as the byte check in Update.
    /// </summary>
    public void JudgeInputLenght()
    {
        CommonMethod.JudgeInputLenght(inputText.GetComponentInChildren<UIInput>(), 50);
    }
}
