/*
 * Keeps the main screen's announcement bar and red-dot indicators current by polling the server.
 * Start fetches notices and reminds once, counts unread tasks and sets the hero dot. Update then
 * polls on timers, but only while no second layer or popup is open. Both kinds of response go to
 * showNoticeAndRemindFromWWW, which updates player data, starts the notice cycle and toggles each
 * indicator from its count. The class also holds state read by other screens, such as passSCValue.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class RefreshNoticeAndRemind : ManagerFinder
{
	//定时刷新用
	private float time = 0.0f;
	private float remindTime = 0.0f;


	//龙珠事件指示中的3个PAMS粉色心形按钮
	public UISprite PAMS;

	//左侧任务按钮
	public UISprite daily;
	public UISprite achieve;

	//左侧竞技场
	public UISprite pvp;

	//左侧邮箱
	public UISprite mail;

	//左侧签到
	public UISprite signin;

	//左侧矿山
	public UISprite mine;

	//左侧公会地下冲
	public UISprite boss;

	//左侧聊天
	public UISprite msg;

	//背景屏(带有提示和刷新功能)
	public GameObject noticeInBG;
	public GameObject redMoneyBtn;

	//左侧
	public int unReadMain_Sub_TaskNum = 0;    //未读的主线任务和支线任务
	public int dailyNum = 0;
	public int achieveNum = 0;
	public int pvpNum = 0;
	public int mailNum = 0;
	public int signinNum = 0;
	public int mineNum = 0;
	public int bossIsFightNum = 0;
	public UISprite heroListDot;

	public int redPacket=0;

	public int gmsgNum = 0;
	public int pmsgNum = 0;

	public string guildInstanceCurrTeam;//下一次开始战斗前获取boss队伍
	public int guildInstanceId = -1;
	public UIAtlas zbAtlas;
	public UIAtlas ICAtlas;

	/// <summary>
	/// Holds the current notice list, and count is the index of the next notice StarShowTween will
	/// show.
	/// </summary>
	private List<string> myNotice = new List<string>();
	private int count = 0;
	public string pointRaceHeroCodes;


	/// <summary>
	/// Holds the saved expedition scroll bar value. -1 means none: Expedition skips restoring it,
	/// and a pass reset writes -1 back.
	/// </summary>
	public float passSCValue = -1;//记忆远征List的下滑值
	/// <summary>
	/// This field is static, so setting it stops both polls on every instance until it is cleared.
	/// </summary>
	public static bool puaseNotice;
	void Start () {

		OnClickShowAll();
		unReadMain_Sub_TaskNum = dataManager.getUnReadTask(1) + dataManager.getUnReadTask(2);
		ShowHeroListDot();
	}
	
	/// <summary>
	/// Runs every frame. While paused or while a second layer or popup is open, the timers are held
	/// at zero and the announcement bar is hidden, so neither poll fires.
	/// </summary>
	void Update () {
		if (puaseNotice || gameManager.uiController.secondLayerObject != null || gameManager.uiController.popupObject != null) {
			time = 0;
			remindTime = 0;
			noticeInBG.gameObject.SetActive(false);
			return;
		}
		// The notice poll fires after roughly 5 seconds of real time, and only while the bar is
		// hidden.
		if ((time += UnityEngine.Time.deltaTime) > 5.0f && gameManager.uiController.secondLayerObject==null && gameManager.uiController.popupObject==null && !noticeInBG.gameObject.activeSelf)
		{
			time = 0;
			OnClickShowNotice();
		}
		// The 30-second remind poll keeps its own timer, so notice polls do not delay it.
		if ((remindTime += UnityEngine.Time.deltaTime) > 30.0f)
		{
			remindTime = 0;
			OnClickShowRemind();
		}
	}

	/// <summary>
	/// The dot is lit on the first hero that either sits below the player's level while the player
	/// holds a positive count of any of the four listed props, or can upgrade its star. If no hero
	/// matches, the dot is hidden.
	/// </summary>
	public void ShowHeroListDot()
	{
		foreach(KeyValuePair<string,PlayerHero> kv in gameManager.dataManager.playerHeros)
		{
			PlayerHero ph = kv.Value;

			if(ph.heroLevel<gameManager.dataManager.player.level)
			{
				if(gameManager.dataManager.playerProps.ContainsKey("dj_txd")
				   &&gameManager.dataManager.playerProps["dj_txd"].num>0)
				{
					heroListDot.gameObject.SetActive(true);
					return;
				}
				else if(gameManager.dataManager.playerProps.ContainsKey("dj_yxd")
				   &&gameManager.dataManager.playerProps["dj_yxd"].num>0)
				{
					heroListDot.gameObject.SetActive(true);
					return;
				}
				else if(gameManager.dataManager.playerProps.ContainsKey("dj_jxd")
				   &&gameManager.dataManager.playerProps["dj_jxd"].num>0)
				{
					heroListDot.gameObject.SetActive(true);
					return;
				}
				else if(gameManager.dataManager.playerProps.ContainsKey("dj_zxd")
				   &&gameManager.dataManager.playerProps["dj_zxd"].num>0)
				{
					heroListDot.gameObject.SetActive(true);
					return;
				}
			}else
			{
				if(gameManager.dataManager.playerProps.ContainsKey("hs_"+ph.heroCode)
				   &&gameManager.dataManager.playerProps.ContainsKey("dj_sxd"))
				{
					if(ph.starLevel.Value<5)
					{
						// The upgrade tables are indexed by quality minus 2 and star minus 1. For
						// example, quality 3 at star 2 reads HS[1,1] and SXD[1,1], so quality must
						// be at least 2 and star at least 1.
						int toPiece=UpgradeStar.HS[ph.heroQuality.Value-2,ph.starLevel.Value-1];
						int toProps=UpgradeStar.SXD[ph.heroQuality.Value-2,ph.starLevel.Value-1];

						if(gameManager.dataManager.playerProps["hs_"+ph.heroCode].num>=toPiece
						   &&gameManager.dataManager.playerProps["dj_sxd"].num>=toProps)
						{
							heroListDot.gameObject.SetActive(true);
							return;
						}
					}
				}
			}
		}
		heroListDot.gameObject.SetActive(false);
	}
	/// <summary>
	/// 刷新主线任务 和 支线任务 红点数量
	/// </summary>
	public void flushMainAndSubTask(){
		// Only recomputes the count. flushTaskUnread reads it to update the daily sprite.
		unReadMain_Sub_TaskNum = dataManager.getUnReadTask(1) + dataManager.getUnReadTask(2);
	}
	/// <summary>
	/// 用于刷新每日或者成就点之后红点数量的改变
	/// </summary>
	public void flushTaskUnread(){
		if(dailyNum>0||achieveNum>0||unReadMain_Sub_TaskNum>0){
			daily.gameObject.SetActive(true);
		}else
		{
			daily.gameObject.SetActive(false);
		}
	}

	void showNoticeAndRemindFromWWW(NoticeAndRemindReturnData returnData)
	{
		//更新玩家属性
		UpdatePlayer upp = new UpdatePlayer ();
		upp.UpdateData (returnData.data);		

		// A non-empty notice list replaces the old one, restarts from its first entry and shows
		// the bar.
		if(returnData.data.notice != null && returnData.data.notice.Count > 0)
		{
			count = 0;
			//刷新条数
			myNotice = returnData.data.notice;
			//刷新文本内容
			noticeInBG.gameObject.SetActive(true);
			StarShowTween();
		}

		//是否地下冲开启
		if(returnData.data.bossIsFight != null)
		{
			// A null value keeps the previous boss state.
			bossIsFightNum = (int)returnData.data.bossIsFight;
		}

		//双旦活动开启和开启红包按钮
		if(returnData.data.redPacket != null){
			redPacket = (int)returnData.data.redPacket;
			// The red packet prompt opens only when the count is positive, its button is not
			// already shown and no second layer is open.
			if(redPacket>0 && !redMoneyBtn.activeSelf && gameManager.uiController.secondLayerObject == null)//secondLayerObject==null即为当前为主页状态
			{
				gameManager.uiController.ShowRedPacketBefore();
			}
		}
		
		//刷新数量
		if(returnData.data.remind != null)
		{
			// Each count is read with Value, so the response must carry all eight of them.
			dailyNum = returnData.data.remind.daily.Value;
			achieveNum = returnData.data.remind.achieve.Value;
			pvpNum = returnData.data.remind.pvp.Value;
			mailNum = returnData.data.remind.mail.Value;
			signinNum = returnData.data.remind.signin.Value;
			mineNum = returnData.data.remind.mine.Value;
			pmsgNum = returnData.data.remind.pmsg.Value;
			gmsgNum = returnData.data.remind.gmsg.Value;

			//刷新左侧
			Remind remind = returnData.data.remind;
			flushTaskUnread ();  //刷新任务红点
			if(remind.pvp!=null && remind.pvp>0){
				pvp.gameObject.SetActive(true);
			}else
			{
				pvp.gameObject.SetActive(false);
			}
			
			if(remind.mail!=null && remind.mail>0){
				PAMS.gameObject.SetActive(true);
				mail.gameObject.SetActive(true);
			}else
			{
				mail.gameObject.SetActive(false);
			}
			
			if(remind.signin!=null && remind.signin>0){
				PAMS.gameObject.SetActive(true);
				signin.gameObject.SetActive(true);
			}else
			{
				signin.gameObject.SetActive(false);
			}
			
			if(bossIsFightNum>0){
				boss.gameObject.SetActive(true);
			}else
			{
				boss.gameObject.SetActive(false);
			}
			
			// PAMS is hidden only when signin, mail and active are all at most 0 and there is no
			// boss fight. A null among those three makes its comparison false, so PAMS keeps its
			// current state.
			if(remind.signin<=0
			   &&remind.mail<=0
			   &&remind.active<=0
			   &&bossIsFightNum<=0)
			    {
					PAMS.gameObject.SetActive(false);
			    }

			if(remind.mine!=null && remind.mine>0){
				mine.gameObject.SetActive(true);
			}else
			{
				mine.gameObject.SetActive(false);
			}

			if(pmsgNum>0||gmsgNum>0){
				msg.gameObject.SetActive(true);
			}else
			{
				msg.gameObject.SetActive(false);
			}
		}
	}
	//主动调用的拉取服务器提示数量和公告的方法

	public void OnClickShowAll()
	{
		OnClickShowNotice();
		OnClickShowRemind();
	}
	public void OnClickShowNotice()
	{
		NoticeAndRemindPostData npd = new NoticeAndRemindPostData ();
		npd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.showNotice(this, npd, showNoticeAndRemindFromWWW));
	}
	public void OnClickShowRemind()
	{
		NoticeAndRemindPostData npd = new NoticeAndRemindPostData ();
		npd.playerId = gameManager.dataManager.player.playerId + "";
		// Both requests use the same handler, which checks each part of the response for null, so
		// a notice reply and a remind reply can each update only what they carry.
		StartCoroutine(HttpHelper.showRemind(this, npd, showNoticeAndRemindFromWWW));
	}

	/// <summary>
	/// 公告的动态展示
	/// </summary>
	public void StarShowTween(){
		// Once every notice has been shown, the method requests fresh notices instead of showing
		// one. Otherwise it sets the label text, restarts the position and alpha tweens, and
		// advances count.
		if(count == myNotice.Count){

			OnClickShowNotice();
			return;
		}
		noticeInBG.transform.FindChild("Label").GetComponent<UILabel>().text = myNotice[count];
		noticeInBG.transform.FindChild("Label").GetComponent<TweenPosition>().ResetToBeginning();
		noticeInBG.transform.FindChild("Label").GetComponent<TweenPosition>().Play();
		noticeInBG.transform.FindChild("Sprite").GetComponent<TweenAlpha>().enabled = true;
		noticeInBG.transform.FindChild("Sprite").GetComponent<TweenAlpha>().ResetToBeginning();
		noticeInBG.transform.FindChild("Sprite").GetComponent<TweenAlpha>().Play();
		count++;

	}
}
