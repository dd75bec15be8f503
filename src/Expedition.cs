/*
 * Runs the expedition screen. It requests the player's pass record, fills up to ten opponent slots
 * and reward chests, marks progress and scrolls the list to the current stop.
 * showPlayerPassFromWWW stores playerPass, currentLevel and currentReward. The click handlers
 * later compare each slot's 1-based number with these to decide whether to show info, prepare a
 * fight or claim a chest. Slot components call back into the Expedition held on the UI
 * controller's second layer. Before fight and reward requests the scroll bar value is saved in
 * RNAR.passSCValue, so the next refresh restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;
/// <summary>
/// 远征
/// </summary>
public class Expedition : ManagerFinder {

	public UILabel difficultylb;
	public UILabel currentLevellb;
	//对手位置
	public GameObject[] opponsObjs;
	//奖励位置
	public GameObject[] rewas;
	//滚动效果
	public GameObject scrollView;
	//游戏中的记忆效果
	public UIScrollBar scrollBar;
	//当前对手通关位置
	private int currentLevel;
	//当前奖励开放位置
	private int currentReward;
	/// <summary>
	/// Holds the last server record. OnHeadSpritClick and OnClickRewas compare slot numbers with
	/// its currentLevel and currentReward.
	/// </summary>
	PlayerPass playerPass = new PlayerPass();
	//打开当前对手
	PassOppo currPassOppo = new PassOppo();

	Vector3 SCpocition = new Vector3();
	float startY=-76;
	float startY1=33;
	float endY=-1026;
	/// <summary>
	/// 列表创建结束后滚动到指定位置
	/// </summary>
	/// <returns></returns>
	private IEnumerator resetViewPos()
	{
		//等待所有对手创建完毕
		yield return new WaitForSeconds(0.1f);
		// A pending chest takes priority over an opponent. If neither count is positive, toy stays
		// 0 and the list is dragged to the end value 1.
		float index = 0;
		float toy = 0;
		//根据当前关卡 还是 宝箱的位置 滚动
		if(currentReward>0)
		{
			// Each count is clamped to 10 to stay inside the ten-slot arrays. The clamp writes
			// back into the fields that OnClick_Fight reads, while playerPass keeps the server
			// values.
			if(currentReward > 10)
			{
				currentReward = 10;
			}
			 toy = rewas[currentReward -1].transform.localPosition.y;
		}
		else if (currentLevel > 0)
		{
			if(currentLevel > 10)
			{
				currentLevel = 10;
			}
			toy =  opponsObjs[currentLevel - 1].transform.localPosition.y;
		}


		// The slot's local y is divided by 1000, clamped to 0..1 and inverted for SetDragAmount.
		// For example, y = 400 gives index 0.4 and drag 0.6, while any negative y gives drag 1.
		index = toy/1000;
		
		if (index<0) {  index =0;}else if(index>1){index = 1;}
		scrollView.GetComponent<UIScrollView>().SetDragAmount(0f,1 - index,false);
	}
	
	void Start () {
		gameObject.AddComponent<UIEventController>();
	}
	


	/// <summary>
	/// 显示玩家远征记录
	/// </summary>
	/// <param name="returnData">Return data.</param>
	public void showPlayerPassFromWWW(PlayerPassReturnData returnData)
	{
		//记忆列表位置
		if (gameManager.uiController.RNAR.passSCValue >= 0)
		{
			// A saved value of -1 means no remembered position, so only values of 0 or more are
			// restored.
			scrollBar.value = gameManager.uiController.RNAR.passSCValue;
		}
		playerPass = returnData.data.playerPass;
		
		//难度
		if (returnData.data.playerPass.difficulty == 1) {
			difficultylb.text = "普通难度";
		}else if(returnData.data.playerPass.difficulty == 2){
			difficultylb.text = "困难难度";
		}else
			Debug.Log("参数错误 难度："+returnData.data.playerPass.difficulty);
		
		
		
		// Missing counts become 0, so later checks treat that kind of progress as absent.
		currentLevel = returnData.data.playerPass.currentLevel==null?0:(int)returnData.data.playerPass.currentLevel;
		currentReward = returnData.data.playerPass.currentReward==null?0:(int)returnData.data.playerPass.currentReward;
		
		// A level above 10 or a reward of 10 or more means every stage is finished. The number is
		// cleared and the parent label shows the finished text instead.
		if((returnData.data.playerPass.currentLevel!=null && returnData.data.playerPass.currentLevel>10) ||
		   (returnData.data.playerPass.currentReward!=null && returnData.data.playerPass.currentReward>=10)){
			//当前关卡全部通过之后
			currentLevellb.text = "";
			UILabel labelParent = currentLevellb.transform.parent.GetComponent<UILabel>();
			if(labelParent != null)
			{
				labelParent.text = "已通关";
			}

		}else
		{
			// A null currentLevel prints as an empty string, as Nullable.ToString does.
			currentLevellb.text = returnData.data.playerPass.currentLevel.ToString();
			UILabel labelParent = currentLevellb.transform.parent.GetComponent<UILabel>();
			if(labelParent != null)
			{
				labelParent.text = "当前关数:";
			}

		}
		
		//设置对手 头像 事件
		for(int i=0; i <returnData.data.passOppos.Count;i ++)
		{
			//显示头像 
			opponsObjs[i].transform.FindChild("GameObject").FindChild("Sprite").gameObject.SetActive(false);
			// Each returned opponent fills the slot with the same index, so opponsObjs needs at
			// least as many entries as passOppos. The head key selects the picture prefix from
			// heroInfoDict.
			string url = gameManager.heroInfoDict[returnData.data.passOppos[i].head].headPrefix;
			HeroPictrueShow.ShowHeroPictrue(url, opponsObjs[i].transform.FindChild("GameObject").FindChild("head").gameObject, true);
			opponsObjs[i].GetComponent<PlayerPassOppon>().passOppo = returnData.data.passOppos[i];
			
			
		}
		
		//显示当前进度
		if(returnData.data.playerPass.currentLevel != null && returnData.data.playerPass.currentLevel>0)
		{

			// Level n highlights opponent slot index n-1. Level 11 means no opponent is left, so
			// nothing is highlighted.
			if(returnData.data.playerPass.currentLevel.Value <= 10)
			{
				opponsObjs[returnData.data.playerPass.currentLevel.Value -1].GetComponent<PlayerPassOppon>().ShowNowOppon();
			}

			if(returnData.data.playerPass.currentLevel.Value >1)
			{
				// For level n, the arrow of chest index n-2 is hidden and the chests before the
				// current opponent show the opened sprite. For example, level 3 hides chest 2's
				// arrow and opens chests 1 and 2, while a level above 10 opens every chest.
				rewas[returnData.data.playerPass.currentLevel.Value -2].GetComponent<PlayerPassRewas>().CloseArrow();
				if(returnData.data.playerPass.currentLevel.Value > 10)
				{
					for(int i = 0; i < rewas.Length; i++)
					{
						rewas[i].transform.FindChild("GameObject").GetChild(0).GetComponent<UISprite>().spriteName = "m4_3baoxiangkai";
					}
				}else
				{
					for(int i =0; i < returnData.data.playerPass.currentLevel.Value -1; i ++)
					{
						rewas[i].transform.FindChild("GameObject").GetChild(0).GetComponent<UISprite>().spriteName = "m4_3baoxiangkai";
					}
				}
			}
		}else
		if(returnData.data.playerPass.currentReward != null && returnData.data.playerPass.currentReward>0)
		{
			// With reward n pending, chest n gets the waiting effect, chests 1 to n-1 show opened,
			// and opponent n's highlight is removed.
			rewas[returnData.data.playerPass.currentReward.Value -1].GetComponent<PlayerPassRewas>().ShowNowOppon();
			if(returnData.data.playerPass.currentReward.Value >=2)
			{
				for(int i=0; i<returnData.data.playerPass.currentReward.Value - 1;i ++)
				{

					rewas[i].transform.FindChild("GameObject").GetChild(0).GetComponent<UISprite>().spriteName = "m4_3baoxiangkai";
				}

			}


			if(returnData.data.playerPass.currentReward.Value >= 1)
			{
				opponsObjs[returnData.data.playerPass.currentReward.Value -1].GetComponent<PlayerPassOppon>().CloseArrow();
			}
		}
		
		
		// Slot numbers are 1-based and reassigned on every refresh. The click handlers compare
		// them with currentLevel and currentReward.
		for(int i = 0; i < rewas.Length ; i ++)
		{
			rewas[i].GetComponent<PlayerPassRewas>().rewasNumber = i+1;
		}
		
		for(int i = 0; i < opponsObjs.Length ; i ++)
		{
			opponsObjs[i].GetComponent<PlayerPassOppon>().opponNumber = i+1;
		}
		
		//修改时间应该修改协程的延时时间
		

		//根据通关情况定位进度位置
		StartCoroutine(resetViewPos());
		
	}
	
	/// <summary>
	/// 点击该界面刷新数据用
	/// </summary>
	public void OnClickShowAll()
	{
		// The response goes through showPlayerPassFromWWW, which redraws every slot.
		PlayerPassPostData ppd = new PlayerPassPostData ();
		ppd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.showPlayerPass(this, ppd, showPlayerPassFromWWW));
	}
	
	
	/// <summary>
	/// 关卡头像点击
	/// </summary>
	public void OnOpponentSpriteClick(PassOppo passOppo)
	{


		//打开对手信息信息，阅读，不显示操作按钮
		GameObject mgo = gameManager.uiController.showSecondLayerPage("opponentInfo_4_1_4");

		
	}
	/// <summary>
	/// 战斗头像点击
	/// </summary>
	public void OnHeadSpritClick(PassOppo passOppo1,int num)
	{
		// num is the slot's 1-based number. Slots below the current level, or up to a pending
		// chest, only show info. For example, with currentLevel 4 slots 1 to 3 show info and slot
		// 4 opens the fight; with currentReward 4 slots 1 to 4 show info. A null count makes its
		// comparison false.
		if(num< playerPass.currentLevel || num <=playerPass.currentReward)
		{
			//已经点亮的
			GameObject mgo = gameManager.uiController.showThirdLayerPage("opponentInfo_4_1_4");
			OpponentInfo oi = mgo.GetComponent<OpponentInfo>();
			oi.ShowAll(passOppo1);
		}else if(num == playerPass.currentLevel)
		{
			//当前进度打开
			OnClickShowVS( );
		}

		
		
	}
	/// <summary>
	/// 战斗
	/// </summary>
	public void OnClickShowVS()
	{
		// The scroll value is stored before the request so the later refresh can return to the
		// same place.
		PlayerPassPostData ppd = new PlayerPassPostData ();
		ppd.playerId = gameManager.dataManager.player.playerId + "";
		gameManager.uiController.RNAR.passSCValue = scrollBar.value;
		StartCoroutine(HttpHelper.prepareFight(this, ppd, showPrepareFightFromWWW));
	}
	
	/// <summary>
	/// 打开战斗界面，读取数据
	/// </summary>
	/// <param name="returnData">Return data.</param>
	void showPrepareFightFromWWW(PlayerPassReturnData returnData)
	{
		#region 遍历英雄列表 整理错误的
		// A hero code missing from heroInfoDict loses its last character once, with no second
		// lookup, so OpponentInfo receives the trimmed code.
		if(returnData.data.passOppoheros!=null)
		{
			List<PassOppoheros> list = returnData.data.passOppoheros;
			for (int i = 0; i<list.Count; i++)
			{
				if(!gameManager.heroInfoDict.ContainsKey(list[i].heroCode))
				{
				   list[i].heroCode=list[i].heroCode.Substring(0,list[i].heroCode.Length-1);
                }             
			}
		}
		#endregion
		// The whole response is kept on FightLogic.instance for the fight, and the first entry of
		// passOppos is taken as the opponent shown on the versus page.
		FightLogic.instance.playerPassReturnData = returnData;
		//设置当前对手
		currPassOppo = returnData.data.passOppos[0];//此处添加对手对战信息
		Debug.Log ("showPlayerPassFromWWW+++++++++");
		GameObject mgo = gameManager.uiController.showThirdLayerPage("opponentInfoVS_4_3_1");
		OpponentInfo oi = mgo.GetComponent<OpponentInfo>();
		oi.ShowAll(currPassOppo,returnData.data.passOppoheros);
		
		
	}
	
	/// <summary>
	/// 点击奖励
	/// </summary>
	/// <param name="num">Rewas编号, 1开始</param>
	public void OnClickRewas(int num, GameObject bx)
	{
		// Only the chest equal to currentReward can be claimed; clicks on any other chest do
		// nothing.
		if(num == playerPass.currentReward)
		{
			PlayerPassPostData ppd = new PlayerPassPostData ();
			ppd.playerId = gameManager.dataManager.player.playerId + "";
			gameManager.uiController.RNAR.passSCValue = scrollBar.value;
			StartCoroutine(HttpHelper.obtainReward(this, ppd, showPassRewasFromWWW));
			
			/*宝箱展开*/
			
			if (bx!= null)
			{
				// bx is the chest's waiting effect, which stays null until that chest's
				// ShowNowOppon has run. The opening animation plays at once, before the server
				// answers.
				bx.GetComponent<LJEffectGameObject>().ShowAll("bx_open", 10, false);
				bx.GetComponent<LJEffectGameObject>().effAndBJClose = true;
				bx.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			}
		}
		
	}
	
	void showPassRewasFromWWW(PlayerPassReturnData returnData)
	{
		
		Debug.Log ("showPlayerPassRewasFromWWW+++++++++");
		//更新玩家属性
		UpdatePlayer upp = new UpdatePlayer ();
		// Player data is updated from the response before any rewards are shown.
		upp.UpdateData (returnData.data);
		
		//在场景中打开奖励
		List<Reward> rewards = returnData.data.changeInfo.rewards;
		if(returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0){
			RewardsShowInBG.ShowAllRewardS (returnData.data.changeInfo, gameManager, null);
		}
		
		//刷新界面
		gameManager.uiController.secondLayerObject.GetComponent<Expedition>().OnClickShowAll();
	}
	
	
	/// <summary>
	/// 远征重置
	/// </summary>
	public void OnClickReset()
	{
		string mystr = "是否选择刷新远征？";
		// Confirming sends the reset request from RestPassConfirm; this method only opens the
		// popup.
		GameObject mgo = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
		mgo.AddComponent<RestPassConfirm>();
		RestPassConfirm rpc = mgo.GetComponent<RestPassConfirm>();
		rpc.ShowAll(mystr);
	}
	#region 重置显示判断
	/// <summary>
	/// 已经通关显示刷新
	/// </summary>
	public void SetPassOver()
	{
		string mystr = "已通关所有关卡，是否选择刷新远征？";
		// Opens the same popup as OnClickReset, with a message that every stage is finished.
		GameObject mgo = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
		mgo.AddComponent<RestPassConfirm>();
		RestPassConfirm rpc = mgo.GetComponent<RestPassConfirm>();
		rpc.ShowAll(mystr);
		
	}
	#endregion

	#region button
	

	// 关闭
	public void OnClose()
	{
		// Closes the screen, then lets the UI controller run its pending event hints.
		gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
	}
	/// <summary>
	/// 规则
	/// </summary>
	public void ShowRule()
	{
		string title = "远征规则";
		CommonMethod.ShowRule(Rule.passRuleInfo, title, false);
	}
	
	public void ShowDifficultyChange()
	{
		string tip = "此功能当前版本暂不开放";
		
		// Shows a tip dialog instead of changing the difficulty.
		CommonDialog.showTipDialog(tip);
	}

	#endregion

	public void OnClick_Fight()
	{
		// The run counts as finished only when both counts are at least 10. resetViewPos may
		// already have clamped them to 10.
		if (currentLevel>=10 && currentReward>=10)
		{
			CommonDialog.showTipDialog("已经通关!");
			return;
		}
		// With no pending chest, the current opponent is clicked and the call goes through
		// OnHeadSpritClick. With no current level, the pending chest is clicked and the call goes
		// through OnClickRewas.
		if (currentReward==0)
		{
			opponsObjs[currentLevel-1].GetComponent<PlayerPassOppon>().OnHeadClick();
			return;
		}
		if (currentLevel==0)
		{
			rewas[currentReward-1].GetComponent<PlayerPassRewas>().OnChestClick();
			return;
		}
	}
}
