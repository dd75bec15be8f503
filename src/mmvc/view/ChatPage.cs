/*
 * World chat page that polls the server and sends messages. Update counts frame time, and every
 * Chat_FlushTime seconds OnClickGetChat posts a fetch that carries myLastTime; onOpen fetches at
 * once. OnClickSend limits how often messages go out using Chat_SapceTime and resets the poll
 * timer. Both requests deliver their reply to sendChatFromWWW, which creates the chat grid under
 * postion when it first needs it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using mmvc.manager;
using mmvc.controller;
using mmvc.model;
using mmvc.model.eventdelegate;
using mmvc.view;

using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

namespace mmvc.view
{
    public class ChatPage : Page
    {

        private ChatController chatController;

        public GameObject postion;

        public UIScrollView scrollView;

        private bool resetPositioned = false;
        
        private GameObject chatGrid;

        public UILabel inputText;

        private float updata = 0f;

        private float lastSendTime = 0;

        private string myLastTime = "0";

        private Dictionary<Msg, GameObject> chatObjects = new Dictionary<Msg, GameObject>();

        void Update()
        {
            updata += Time.deltaTime;
            if (updata > SystemManagerController.instance.Chat_FlushTime)
            {
                updata = 0;
                Debug.Log("进来刷新了吗？");
                OnClickGetChat();
            }

            // Encoding.Default counts bytes, so multibyte characters use more of the 50 limit. One
            // character is dropped per frame until the text fits, so 52 bytes of ASCII take two
            // frames.
            if (Encoding.Default.GetBytes(inputText.text).Length > 50)
            {

                inputText.text = inputText.text.Substring(0, inputText.text.Length - 1);
                // Keeps the UIInput value the same as the trimmed label.
                inputText.GetComponent<UIInput>().value = inputText.text;
            }
        }

        void setChatData(GameObject obj, Msg msg)
        {
                obj.GetComponent<ChatGameObject>().ShowAll(msg, null);
        }

        void sendChatFromWWW(ChatReturnData returnData)
        {
            if (returnData.data.msgList == null)
            {
                return;
            }
            // The grid is made once and reused. After deleteAllChats destroys it, Unity's null
            // check is true and the grid is built again on the next reply.
            if (chatGrid == null)
            {
                chatGrid = Instantiate(Resources.Load("Prefabs/page/chat/gridChat")) as GameObject;
                MyUtil.initOneObject(chatGrid, postion, new Vector3(chatGrid.transform.localPosition.x, chatGrid.transform.localPosition.y, chatGrid.transform.localPosition.z));
            }
            if (chatGrid.transform.childCount > 5)
            {
            }
        }

        private void restChatObejctsPorion()
        {
            int i = 0;
            foreach(var o in chatObjects.Values)
            {
                // Rows sit 140 units apart in the dictionary's enumeration order: 0, 140, 280 and
                // so on.
                o.transform.localPosition = new Vector3(0, i * 140, 0);
                ++i;
            }
        }

        public void OnClickGetChat()
        {      
            ChatSendWorldPostData sendData = new ChatSendWorldPostData();
            sendData.playerId = ManagerFinder.instance.dataManager.player.playerId + "";
            // A fetch is the same request as a send, but with an empty message.
            sendData.msg = "";
            sendData.lt = "" + myLastTime;
     
            Debug.Log(myLastTime + "发送的时间");
            StartCoroutine(HttpHelper.worldGetChat(this, sendData, sendChatFromWWW));

        }

        private void showTip(string tip)
        {
            GameObject tipDialog = Instantiate(Resources.Load("Prefabs/dialogSystem")) as GameObject;

            MyUtil.initOneObject(tipDialog, ManagerFinder.instance.dialogParent);

            tipDialog.GetComponentInChildren<UILabel>().text = tip;

            // Its own panel at depth 100 draws the tip above panels of lower depth.
            UIPanel panel = tipDialog.AddComponent<UIPanel>();
            panel.depth = 100;

            tipDialog.GetComponent<OnDialogClick>().clickBack = () => 
            {
                 Destroy(tipDialog);
            };
        }

        /// <summary>
        /// 聊天发送按钮
        /// </summary>
        public void OnClickSend()
        {
            String temp = inputText.text.Trim();
            if (string.IsNullOrEmpty(temp))
            {
                return;
            }

            //发言间隔
            if (lastSendTime != 0 && Time.time- lastSendTime < SystemManagerController.instance.Chat_SapceTime)
            {
                showTip("两次发言之间需要间隔" + SystemManagerController.instance.Chat_SapceTime + "秒");
                return;
            }
            lastSendTime = Time.time;
            // Resetting the poll timer avoids a fetch right after the send, whose reply also goes
            // to sendChatFromWWW.
            updata = 0;
            ChatSendWorldPostData sendData = new ChatSendWorldPostData();
            sendData.playerId = ManagerFinder.instance.dataManager.player.playerId + "";
            // The untrimmed text is sent; the trim is only used to test for an empty message.
            sendData.msg = inputText.text;
            sendData.lt = "" + myLastTime;
            StartCoroutine(HttpHelper.worldSendChat(this, sendData, sendChatFromWWW));
            inputText.text = "";
            inputText.GetComponent<UIInput>().value = "";
        }

        public void deleteAllChats()
        {
            if (chatGrid != null)
            {
                Destroy(chatGrid);
            }
        }

        public void OnClose()
        {
        }

        public override void  onOpen()
        {
            resetPositioned = false;
            OnClickGetChat();
        }
        public override void onClose()
        {
        }
        public override void bindController(Controller controller)
        {
            this.chatController = controller as ChatController;
        }

        public override void flushPage(object data)
        {

        }

    }
}
