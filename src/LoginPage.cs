/*
 * Drives login from start to entering the game. Start points requests at the main server and
 * resets data; with an SDK it logs in automatically, otherwise it pre-fills the saved passport. A
 * successful login, either the SDK callback or the button, shows the notice. Closing the notice
 * calls login, whose checkLogin response feeds showServerList; that checks the version, builds
 * server rows and preselects the last server. OnOpenGameClick switches to the chosen game server
 * and calls startGame, and loginResult then either asks for a name or loads the player and a
 * scene. passportid, userData and channelUId carry state between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using LitJson;
using UnityEngine;

public class LoginPage : ManagerFinder
{

	public GameObject inputNameObject;
	public GameObject loginContent;
	public GameObject serverList;
	public GameObject createNameContent;
	public GameObject setLogin;
	public GameObject notice;
	public UILabel noticeTitle;
	public UILabel noticeInfo;
	public UIInput etUserName;
	public UIInput createNameInput;
	public GameObject Dice;
	private bool first;
	public GameObject effectPostion;
	public GameObject effectPostionSetName;

	[HideInInspector] public string passportid; // 通行证name
	public UIButton btnLogin;
	public ServerWidget serverWidgetPre;
	public UILabel labelLastServer;
	public UILabel label_version;

	LoginUserData userData;
	string channelUId;
	List<ServerWidget> serverWidgetList = new List<ServerWidget>();
	public ServerWidget selectServerWidget;

	void Start()
	{
		label_version.text = ("版本:" + SystemManagerController.instance.codeVersion + "-" + SystemManagerController.instance.resVersion);

        AltsMgr.instance.creatRoundMask();
        musicManager.Play("game_begin");
        // The main server address is used until OnOpenGameClick switches to the chosen game
        // server.
        Constant.game_str = SystemManagerController.instance.MainServerProName;
        Constant.url_server = SystemManagerController.instance.MainServerUrl;
        dataManager.initData();
        // With an SDK the name field and button are hidden; the button reappears only on
        // LoginFail.
        if(SdkMgr.instance.sdkType != SdkType.None)
        {
            inputNameObject.SetActive(false);
            btnLogin.gameObject.SetActive(false);
            StartCoroutine(startLogin_sdk());
        }
        else if( etUserName != null)
        {
            etUserName.value = PlayerPrefs.GetString(ConstantController.PASSPORT_ID);
        }
		effectPostion.SetActive(true);
	}

    private IEnumerator startLogin_sdk()
    {
        yield return new WaitForSeconds(0.1f);

        Debug.Log("SdkType.YiJie setLoginBack "+SdkMgr.instance.sdkType);
        SdkMgr.instance.sdk.login(delegate(SdkEvent se, object data){
            Debug.Log("--------cxxxxx----login back "+se);
            if(se == SdkEvent.LoginFail)
            {
                btnLogin.gameObject.SetActive(true);
            }
            else if(se== SdkEvent.LoginSuccess)
            {
                Debug.Log("--------cxxxxx----login back data="+data);
                
                userData = new LoginUserData();
                // The SDK returns a string array of at least four values, in the order app, sdk,
                // uin, sess.
                string [] strs = (string[]) data;

                userData.app = strs[0];
                userData.sdk = strs[1];
                userData.uin = strs[2];
                userData.sess = strs[3];

                // uin is copied into the input so that CloseNotice later sends it through login.
                passportid = userData.uin;
                etUserName.value = passportid;

                SdkMgr.instance.sdk.sdkName = userData.sdk;
                ShowNotice();
            }
        });
    }
	//登录服务器返回的数据，显示服务器列表
	void showServerList(ServerListData list)
	{
		// Any mismatch with the local code version stops the flow before the list is built. With a
		// download URL the dialog offers download or quit; without one it offers quit only.
		if (list.data.version != SystemManagerController.instance.codeVersion)
		{
			if (!string.IsNullOrEmpty(list.data.downloadURL))
			{
				CommonDialog.showDialog("版本已更新至" + list.data.version + ", 新版本大小约" + list.data.size + "M,是否前去下载？",
					new CommonDialog.Button("确定", delegate(object data)
				{
					Application.OpenURL(list.data.downloadURL);
					Application.Quit();
					return;
				}), new CommonDialog.Button("退出", delegate(object data)
				{
					Application.Quit();
					return;
				}));
				return;
			}
			else
			{
				CommonDialog.showDialog("版本已更新至" + list.data.version + "\n请更新至最新版本", new CommonDialog.Button("退出", delegate(object data)
				{
					Application.Quit();
					return;
				}));
				return;
			}
		}
		passportid = list.data.passportId;

		// The scene's template row is reused as slot 0. Extra rows are cloned under the same
		// parent, each 90 units lower, so row 2 sits 180 below the template.
		if (serverWidgetList.Count == 0)
		{
			serverWidgetList.Add(serverWidgetPre);
		}
		int servCount = list.data.serverList.Length;
		for (int i = 0; i < servCount; i++)
		{
			if (serverWidgetList.Count > i)
			{
				serverWidgetList[i].gameObject.SetActive(true);
				serverWidgetList[i].serverData = list.data.serverList[i];
				serverWidgetList[i].loginPage = this;
			}
			else
			{
				GameObject widget = (GameObject)Instantiate(serverWidgetPre.gameObject);
				MyUtil.initOneObject(widget, serverWidgetPre.transform.parent.gameObject);
				widget.transform.localPosition = new Vector3(serverWidgetPre.transform.localPosition.x, serverWidgetPre.transform.localPosition.y - (90 * i), serverWidgetPre.transform.localPosition.z);
				widget.GetComponent<ServerWidget>().serverData = list.data.serverList[i];
				widget.GetComponent<ServerWidget>().loginPage = this;
				serverWidgetList.Add(widget.GetComponent<ServerWidget>());
			}
		}
		// Hides rows left over from a longer earlier list.
		for (int i = servCount; i < serverWidgetList.Count; i++)
		{
			serverWidgetList[i].gameObject.SetActive(false);
		}
		// The last server is stored per passport under this key, which OnOpenGameClick writes.
		string key = passportid + "_" + FixedString.DEFAULTSERVER;
		string lastLoadServerCode = PlayerPrefs.GetString(key);
		if (servCount > 0)
		{
			if (!string.IsNullOrEmpty(lastLoadServerCode))
			{
				int lastLoadIndex = -1;
				// Scans every row, including hidden ones, and the last match wins. With no match
				// or no saved code, the first server is selected and the label shows 无.
				for (int i = 0; i < serverWidgetList.Count; i++)
				{
                    string serURL = serverWidgetList[i].serverData.serCode;
					if (serURL == lastLoadServerCode && serURL.Equals(lastLoadServerCode))
					{
						lastLoadIndex = i;
					}
				}
				if (lastLoadIndex >= 0)
				{
					selectServer(serverWidgetList[lastLoadIndex].serverData);
					labelLastServer.text = serverWidgetList[lastLoadIndex].serverData.serName;
				}
				else
				{
					selectServer(serverWidgetList[0].serverData);
					labelLastServer.text = "无";
				}
			}
			else
			{
				selectServer(serverWidgetList[0].serverData);
				labelLastServer.text = "无";
			}
		}
		setLogin.gameObject.SetActive(true);
		ShowLJEffect.ShowEffect(effectPostion, "login", 5, true);
	}

	private void loginResult(LoginReturnData data)
	{
		// The session id is stored first, even for accounts that still need a name.
		GameManagerController.jsessionid = data.data.jsessionid;
		// A null player means no character exists on this server, so the name form is shown;
		// OnOpenGameClick then sends the chosen nickname.
		if (data.data.player == null)
		{
			//显示容易取个名字
			createNameContent.SetActive(true);
			GreateName();
			serverList.SetActive(false);
			loginContent.SetActive(false);
			setLogin.SetActive(false);
			return;
		}
		//载入个人信息
		Player player = data.data.player;
		player.passportId = passportid;
		dataManager.player = data.data.player;
		//引导 判断语句
		if (player.syncPosition!=null && (int)player.syncPosition == 1)//1表示已经跳转服务器，不记入本地文件
		{
			dataManager.player.recordPosition = player.birthPosition;
		}
		else if (!PlayerPrefs.GetString(string.Format("{0}_{1}_{2}", player.passportId, player.playerId, ConstantController.CURRENT_POS)).Equals(string.Empty) &&
		         !PlayerPrefs.GetString(string.Format("{0}_{1}_{2}", player.passportId, player.playerId, ConstantController.CURRENT_MAP_TAG)).Equals(string.Empty))
		{
			dataManager.player.recordPosition = string.Format("{0}:{1}", PlayerPrefs.GetString(string.Format("{0}_{1}_{2}", player.passportId, player.playerId, ConstantController.CURRENT_MAP_TAG)),
			PlayerPrefs.GetString(string.Format("{0}_{1}_{2}", player.passportId, player.playerId, ConstantController.CURRENT_POS)));
		}
		// The saved position is "x,y". A negative coordinate, such as "-1,5", means a battle spot,
		// so birthPosition replaces any value set above.
		string recordPos = PlayerPrefs.GetString(string.Format("{0}_{1}_{2}", player.passportId, player.playerId, ConstantController.CURRENT_POS));
		if (!string.IsNullOrEmpty(recordPos))
		{
			string[] tempPos = recordPos.Split(',');
			int recordPosInX = int.Parse(tempPos[0]);
			int recordPosInY = int.Parse(tempPos[1]);
			if (recordPosInX < 0 || recordPosInY < 0)
			{ //记录位置在战斗中间
				dataManager.player.recordPosition = player.birthPosition;//战场后的城镇 
			}
		}
		//保存上次登录的玩家ID
		PlayerPrefs.SetString(ConstantController.PLAYER_ID, player.playerId.ToString());

		// tasks arrives as a JSON string and is parsed into a code-to-int map.
		dataManager.taskOrderDic = JsonMapper.ToObject<Dictionary<string, int>>(player.tasks);


        dataManager.guildSkillsList = data.data.guildSkillsList;

		// Heroes, props, equipment and formations are keyed by their codes or ids.
		foreach (PlayerHero hero in data.data.heros)
		{
			dataManager.playerHeros.Add(hero.heroCode, hero);
		}
		foreach (PlayerProp prop in data.data.props)
		{
			dataManager.playerProps.Add(prop.propCode, prop);
		}

		foreach (PlayerEquip equip in data.data.equips)
		{
			dataManager.playerEquips.Add(equip.equipCode, equip);
		}

		foreach (PlayerFormation formation in data.data.formations)
		{
			dataManager.PlayerFormation.Add((int)formation.playerFormationId, formation);
		}
		// Runs after all formations have been added.
		dataManager.loadPlayerFormations();
		if (SdkMgr.instance.sdk != null)
		{
			SdkMgr.instance.sdk.setRoleData(player.playerId.ToString(), player.nickname, player.level + "", "1", "黄巾之乱");
		}
		//设置剧情
		dataManager.loadLevelStory();
		// A pending level story sends the player to the tutorial level instead of main.
		if (dataManager.checkLevelStory() != null)
		{
			//新手引导
			Application.LoadLevel("level_1");
		}
		else
		{
			Application.LoadLevel("main");
		}
	}

	
	/// <summary>
	/// Empty ids are ignored. Only the no-SDK branch sets channelUId; SDK logins leave it null for
	/// startGame. YiJie needs userData from the SDK callback, UC sends passportid rather than uid,
	/// and other SDK types send an empty object.
	/// </summary>
	public void login(string uid)
	{
		if (string.IsNullOrEmpty(uid)) return;

		channelUId = null;
		Dictionary<string, string> dict = new Dictionary<string, string>();
		switch (SdkMgr.instance.sdkType)
		{
                case SdkType.None:
                {
			        dict.Add("channel", "belveza");
			        dict.Add("channelUId", uid);
			        channelUId = uid;
                }
			    break;
                case SdkType.YiJie:
                {
                    dict.Add("channel", "yj");
                    dict.Add("app", userData.app);
                    dict.Add("sdk", userData.sdk);
                    dict.Add("sess", userData.sess);
                    dict.Add("uin", uid);
                }
			    break; 
                 case SdkType.UC:
                {
                    dict.Add("channel", "uc");
                    dict.Add("sid", passportid);
                }
				break; 
		}
        // The response goes to showServerList.
        HttpHelper.commonRequest<ServerListData>(this, LoginConstant.checkLogin, JsonMapper.ToJson(dict), showServerList);
	}
	
	public void ShowNotice(){
		//显示公告
		LoginNoticePostData dataNotice = new LoginNoticePostData();
		StartCoroutine(HttpHelper.loginNotice(this, dataNotice, showNoticeFromWWW));
	}
	
	public void showNoticeFromWWW(LoginReturnData returnData)
	{
		//显示
		notice.gameObject.SetActive(true);
		noticeTitle.text = returnData.data.title;
		noticeInfo.text = returnData.data.content;
	}
	
	//公告界面显示
	public void CloseNotice()
	{
		// Closing the notice continues the flow by logging in with the current input value.
		notice.gameObject.SetActive(false);
		loginContent.SetActive(false);
		login(etUserName.value);
	}

	public void selectServer(ServerListData.ServerData sd)
	{
		// Assigning through the widget's setter refreshes the selected-server labels.
		selectServerWidget.serverData = sd;
		serverList.SetActive(false);
	}

	public void showServerListUI()
	{
		serverList.SetActive(true);
	}

	public void SetLoginOpenGame()
	{
	}

	public void OnLoginClick()
	{
        Debug.Log("OnLoginClick");
        // YiJie retries SDK login, and its button only shows after a failure. Every other type,
        // including UC, takes the typed-name path.
        if(SdkMgr.instance.sdkType == SdkType.YiJie)
        {
            btnLogin.gameObject.SetActive(false);
            StartCoroutine(startLogin_sdk());
        }
        else
        {
            Debug.Log("OnLoginClick etUserName.value="+etUserName.value);
            if (string.IsNullOrEmpty(etUserName.value))
            {
                return;
            }
            // Saved so that Start can pre-fill the name next time.
            PlayerPrefs.SetString(ConstantController.PASSPORT_ID, etUserName.value);
            ShowNotice();
        }
	}

	public void GreateName()
	{
		// The dice animation restarts on every call after the first.
		if (first)
		{
			Dice.GetComponent<TweenPosition>().enabled = true;
			Dice.GetComponent<TweenRotation>().enabled = true;
			Dice.GetComponent<TweenPosition>().ResetToBeginning();
			Dice.GetComponent<TweenRotation>().ResetToBeginning();

		}
		first = true;
		// Random.Range with int bounds excludes the maximum, so the indices run from 0 to
		// Length-2.
		int adjNum = UnityEngine.Random.Range(0, NickNameData.ADJ_ARRAY.Length - 1);
		int nouNum = UnityEngine.Random.Range(0, NickNameData.NOUN_ARRAY.Length - 1);
		string str;
		// Nouns shorter than 3 characters get 的 placed before them.
		if (NickNameData.NOUN_ARRAY[nouNum].Length < 3)
		{
			str = "的" + NickNameData.NOUN_ARRAY[nouNum];
		}
		else
		{
			str = NickNameData.NOUN_ARRAY[nouNum];
		}
		string name = NickNameData.ADJ_ARRAY[adjNum] + str;
		createNameInput.value = name;
	}

	public void OnOpenGameClick()
	{
		// Servers with status 0 are under maintenance and cannot be entered.
		if(selectServerWidget.serverData.serStatus == 0)
		{
			CommonDialog.showTipDialog("服务器维护中");
			return;
		}
		if (selectServerWidget.serverData != null)
		{
			//登录请求地址
			Constant.url_server = "http://" + selectServerWidget.serverData.httpIp + ":" + selectServerWidget.serverData.httpPort + "/";
		}
		Constant.game_str = SystemManagerController.instance.GameServerProName;


        LoginPostData registData = new LoginPostData();
        registData.passportId = passportid + "";
		registData.serCode = selectServerWidget.serverData.serCode;
		registData.channelUid = channelUId;
		registData.nickname = createNameInput.value;
		// startGame runs as a coroutine, so the server choice below is saved right away, before
		// any response arrives.
		StartCoroutine(HttpHelper.startGame(this, registData,loginResult));
		

		//保存选择的server
		if (PlayerPrefs.HasKey(passportid + "_" + FixedString.DEFAULTSERVER))
		{
			PlayerPrefs.DeleteKey(passportid + "_" + FixedString.DEFAULTSERVER);
		}
		PlayerPrefs.SetString(passportid + "_" + FixedString.DEFAULTSERVER, selectServerWidget.serverData.serCode);
	}

	public void JudgeInputLenght()
	{
		// Caps the nickname input at 10.
		CommonMethod.JudgeInputLenght(createNameInput, 10);
	}
}
