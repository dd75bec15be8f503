/*
 * Sends commands to the server as GET URLs built by Constant.getUrl, with the payload optionally
 * Des3-encoded and then URL-escaped. sendMessage fires and forgets and applies any player update
 * in the reply. sendRequestData masks the screen, shows a waiting dialog after 1.5 seconds without
 * a reply, and then passes the parsed reply to the request's response callback or shows an error
 * dialog. Every request on this instance shares the flags and the overlay.
 */
using System;
using System.Collections;
using LitJson;
using static Message;
using UnityEngine;
using Nortadex.Www.System;

namespace mmvc.manager
{
	//MonoBehaviour可以扩为自己的Manager
	public class NetManager : MonoBehaviour {

		private static NetManager m_instance;

		/// <summary>
		/// Holds the current overlay, whether the mask, the waiting dialog or an error dialog, and
		/// the old one is destroyed before a new one is assigned.
		/// </summary>
		private GameObject netWaitDialog;

		private bool connectClose = false;//点击确定是否关闭重连窗口
		/// <summary>
		/// Cleared when a request starts and set when its reply arrives, so a reply within 1.5
		/// seconds keeps the waiting dialog from appearing.
		/// </summary>
		private bool gotDataNow = false;

		public static NetManager instance
		{
			get
			{
				return NetManager.m_instance;
			}
		}
		/// <summary>
		/// 各种Init
		/// </summary>
		void Start () {
		    NetManager.m_instance= this;
        }

        IEnumerator openUrl(string url) {
            WWW www = new WWW(url);
            yield return www;
        }
	    /// <summary>
	    /// An empty body is skipped; any other body is parsed as PlayerUpdateData and its data is
	    /// applied through UpdatePlayer.
	    /// </summary>
	    IEnumerator excuteUrl(string url)
	    {
	        WWW www = new WWW(url);
	        yield return www;

			if (!String.IsNullOrEmpty(www.text))
            {
				PlayerUpdateData updateData = JsonMapper.ToObject<PlayerUpdateData>(www.text);
				new UpdatePlayer().UpdateData(updateData.data);
            }
		}

        private void sendMessage(string command,string msg)
        {
            if(SystemManagerController.instance.upUseCBC)
                msg = Des3.CBCEncode(msg);
            // Escaping runs last so that whatever text the encoding step produced passes through
            // the query string intact.
            msg = Uri.EscapeDataString(msg);
            string url = Constant.getUrl(command, msg);
            
            StartCoroutine(excuteUrl(url));
        }
	    public void sendMessage(Message msg)
	    {
	        sendMessage(msg.command,msg.message2String());
	    }
        private IEnumerator showWaitingDialog<T>(HttpRequest<T> httpRequest)
        {
            yield return new WaitForSeconds(1.5f);
            if (!this.gotDataNow)
            {
                if (netWaitDialog != null)
                {
                    Destroy(netWaitDialog);
                }
                netWaitDialog = MyUtil.showHttpRequestWaitingDialog();
            }
        }
        public IEnumerator sendRequestData<T>(HttpRequest<T> httpRequest)
        {
            // While an error dialog is open, new requests are dropped instead of queued, and the
            // dialog's button clears this flag.
            if (connectClose)
            {
                yield break;
            }
            if (netWaitDialog != null)
            {
				Destroy(netWaitDialog);
            }
            netWaitDialog = MyUtil.showHttpRequestMask();

            gotDataNow = false;
            this.StartCoroutine(this.showWaitingDialog(httpRequest));

            // A postObject takes precedence and is serialized to JSON. Otherwise postMsg is sent
            // as is, and a null postMsg leaves the payload null, so it is neither encoded nor
            // escaped.
            string postJsonStr = (httpRequest.postObject == null) ? httpRequest.postMsg : JsonMapper.ToJson(httpRequest.postObject);
            Debug.Log(Constant.getUrl(httpRequest.command, postJsonStr));
            if (postJsonStr != null && SystemManagerController.instance.upUseCBC)
                postJsonStr = Des3.CBCEncode(postJsonStr);
            postJsonStr = postJsonStr == null ? null : Uri.EscapeDataString(postJsonStr);
            string url = Constant.getUrl(httpRequest.command, postJsonStr);
            WWW www = new WWW(url);
            yield return www;

            if (netWaitDialog != null)
            {
                Destroy(netWaitDialog);
                netWaitDialog = null;
            }

            connectClose = false;
            gotDataNow = true;

            this.StopCoroutine("showWaitingDialog");
            // A transport error offers a retry whose callback restarts this same request from the
            // beginning, mask included.
            if (!String.IsNullOrEmpty(www.error))
            {
                if(netWaitDialog != null)
                {
                    Destroy(netWaitDialog);
                }

                connectClose = true;
                netWaitDialog = MyUtil.showRedoRequestDialog(delegate
                {
                    connectClose = false;
                    netWaitDialog = null;
                    this.StartCoroutine(sendRequestData(httpRequest));

                }, null, null);

                yield break;
            }
            else
            {
                if (netWaitDialog != null)
                {
                    Destroy(netWaitDialog);
                    netWaitDialog = null;
                }
                string retStr = www.text;
                // When downUseCBC is set, the reply is decoded before parsing, mirroring upUseCBC
                // on the way out.
                if (SystemManagerController.instance.downUseCBC)
                    retStr = Des3.CBCDecode(retStr);
                Debug.Log(retStr);

                // The envelope is parsed loosely first to read errCode and errMsg, and the whole
                // text is mapped to T only when the code is 0.
                JsonData jd = JsonMapper.ToObject(retStr);
                string errMsg = (string)jd["errMsg"];
                int errCode = (int)jd["errCode"];

                if (errCode == 0)
                {
                    T retMsg = JsonMapper.ToObject<T>(retStr);
                    ReturnBaseData rbd = retMsg as ReturnBaseData;
					httpRequest.response(retMsg);

                }
                else
                {
                    if (netWaitDialog != null)
                    {
                        Destroy(netWaitDialog);
                        netWaitDialog = null;
                    }
                    switch (errCode)
                    {
                        // Code 100 returns the player to the loading scene once the dialog is
                        // confirmed.
                        case 100:
                            connectClose = true;
                            netWaitDialog = MyUtil.showRedoRequestDialog(delegate
                            {
                                connectClose = false;
                                netWaitDialog = null;
                                Application.LoadLevel("loading");

                            }, errMsg, "确定");
                            yield break;
                        // Any other code shows errMsg, or a generic message when errMsg is empty,
                        // and on confirm ends the hero's current actions if it is in one.
                        default:
                            connectClose = true;
                            netWaitDialog = MyUtil.showRedoRequestDialog(delegate
                            {
                                netWaitDialog = null;
                                connectClose = false;
                                if (ManagerFinder.instance != null && ManagerFinder.instance.hero != null && ManagerFinder.instance.hero.inActionState())
                                {
                                    ManagerFinder.instance.hero.endActions();
                                }
                            }, String.IsNullOrEmpty(errMsg) ? "未知错误" : errMsg, "确定");
                            break;
                    }
                }
            }
        }
	}
}
