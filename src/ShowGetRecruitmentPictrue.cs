/*
 * Reward page shown after a recruit. ShowAll builds a grid with one hidden cell per reward and
 * plays a box-opening effect; when it ends, a looping box replaces it and ShowGetItem starts
 * revealing cells one by one, each through an effect whose end calls ShowGetItem again, while
 * Baffle covers the page. Hero rewards open a popup instead and pause the chain. OverEffect stops
 * the sequence and reveals all cells, and the repeat button sends the same kind of recruit again.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

public class ShowGetRecruitmentPictrue : HintBase{
	private List<GameObject> listHead = new List<GameObject>();
	/// <summary>
	/// 放gridRecruitm的位置
	/// </summary>
	public GameObject scrollView;

	/// <summary>
	/// 实例化的一排招募物品的地方
	/// </summary>
	private GameObject gridRecruitment;

	/// <summary>
	/// 这是黄金显示图标（免费招募不显示）
	/// </summary>
	public UISprite gold;

	/// <summary>
	/// 招募按钮的文字
	/// </summary>
	public UILabel againButtom;

	public UIAtlas hero;

	/// <summary>
	/// 再次招募按钮
	/// </summary>
	public GameObject againBT;

	/// <summary>
	/// 防止点击并使特效提前停止
	/// </summary>
	public GameObject Baffle;

	private int number;

	/// <summary>
	/// 政府类型的再招募（1：免费招募  2：金币1次   3：金币10次   ）
	/// </summary>
	private int againType;

	/// <summary>
	/// 这是宝箱的特效位置
	/// </summary>
	public GameObject bxPostion;

	/// <summary>
	/// 这一次共获得多少个招募物品
	/// </summary>
	private int rewardCount;

	/// <summary>
	/// 表示特效是否结束
	/// </summary>
	private bool isOverEffect;

	/// <summary>
	/// 是否是打开界面后第一次展示物品
	/// </summary>
	private bool isFirst;

	/// <summary>
	/// 服务器返回的掉落列表
	/// </summary>
	private List<Reward> listReward;

	/// <summary>
	/// 记录神将招募显示的花费
	/// </summary>
	private int godHeroMoneyNum;

	/// <summary>
	/// showBoxEffect destroys the previous box effect before making a new one, so only one exists
	/// at a time.
	/// </summary>
	private GameObject boxEffect;
	
	void Start () {
		base.Start ();
	}

	public UILabel label_addGive;

	//type = 1 普通免费表示免费再次招募
	//type = 2 普通金币20表示物品金币再次招募
	//type = 3 普通金币90表示物品金币再次招募
	//type = 4 神将招募
	public void ShowAll(RecruitGenerals recruitGenerals , List<Reward> listReward , int type , int moneyNum = 400) {
		// The bonus label is only for an 11th cell; with 10 or fewer rewards it stays hidden.
		if(listReward.Count<=10){
			label_addGive.gameObject.SetActive(false);
		}
		// moneyNum, 400 by default, only matters for type 4: it labels the price and is kept for
		// the repeat recruit.
		godHeroMoneyNum = moneyNum;
		againType = type;
		if (type == 1) {
			gold.gameObject.SetActive(false);
			againButtom.text = "免费招募";
		} else if (type == 2) {
			gold.gameObject.SetActive(true);
			gold.transform.GetChild(0).GetComponent<UILabel>().text = 200 + "";
			againButtom.text = "再招一次";
		} else if (type == 3) {
			gold.gameObject.SetActive(true);
			gold.transform.GetChild(0).GetComponent<UILabel>().text = 1800 + "";
			againButtom.text = "再招十次";
		} else if(type == 4) {
			gold.gameObject.SetActive(true);
			gold.transform.GetChild(0).GetComponent<UILabel>().text = moneyNum + "";
			againButtom.text = "招募神将";
		} else {
			Debug.Log ("招募的花费错误");
		}

		/**
		 * 去实例化多条物品显示的Grid
		 **/ 
		gridRecruitment = Instantiate (Resources.Load ("Prefabs/page/recruitment/gridRecruitment")) as GameObject;
		MyUtil.initOneObject (gridRecruitment , scrollView);


		//需要判断是不是免费的次数用完了
		if (recruitGenerals != null && recruitGenerals.freeNum <= 0 && againType == 1) {
			againBT.GetComponent<UIButton>().isEnabled = false;
		}

		this.listReward = listReward;
		for (int i= 0 ; i < listReward.Count; i ++) {
			//添加装着招募物品的背景		
			GameObject mPropItem = Instantiate(Resources.Load("Prefabs/page/bag/gridPropItem")) as GameObject;
			MyUtil.initOneObject (mPropItem , gridRecruitment);
			//初始化一个头像挂在gridPropItem上
			GameObject allHead = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
			MyUtil.initOneObject (allHead , mPropItem);
			AllHeadWidget allHeadScript = allHead.GetComponent<AllHeadWidget> ();
			if(listReward[i].type == "hero"){
				allHeadScript.ShowHead(listReward[i].code, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None ,0);
				
				//初始化并设置星星
				//这里应用的是星星类
				YouWantHeadType wantHeadType  = new YouWantHeadType();
				// Star level comes from the player's own copy of the hero, or 1 if none is held.
				if(gameManager.dataManager.playerHeros.ContainsKey(listReward[i].code)){
					wantHeadType.starLevel = gameManager.dataManager.playerHeros[listReward[i].code].starLevel.Value;
				}else{
					wantHeadType.starLevel = 1;
				}
				wantHeadType.postionFather = allHead;
				wantHeadType.headType = YouWantHeadType.HeadType.Star;
				allHeadScript.HeadFactory(wantHeadType);
			}
			else if(listReward[i].type == "equip"){
				allHeadScript.ShowHead(listReward[i].code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, (int)listReward[i].num);
			}
			else{
				allHeadScript.ShowHead(listReward[i].code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, (int)listReward[i].num);
			}
			// Child 0 starts hidden; ShowGetItem or ShowAllItem turns it on to reveal the reward.
			mPropItem.transform.GetChild(0).gameObject.SetActive(false);
			listHead.Add(mPropItem);
			// Five cells per row: with 10 rewards x starts at 25 - 5*60 = -275 and steps 120 up to
			// 205, and y is 20 + 10/5*77 = 174 for row one and 41 for row two; a single reward
			// sits at (-35, 20).
			int totalCount = 25 - (listReward.Count > 5?5:listReward.Count) * 60;
			int firstCountY = 20 + listReward.Count / 5 * 77;
			mPropItem.transform.localPosition = new Vector3(totalCount + i%5 * 120,firstCountY - i/5 * 133,0);
			// An 11th reward is moved to a fixed spot below the grid and the bonus label goes
			// under its hidden child, so both appear together; the label's local position is set
			// before the reparent, which keeps its world position.
			if(i == 10) {
				label_addGive.gameObject.SetActive(true);
				label_addGive.text = "十次招募额外获得";
				label_addGive.transform.localPosition = new Vector3(-495,-100,0);
				label_addGive.transform.parent = mPropItem.transform.GetChild(0).transform;
				mPropItem.transform.localPosition = new Vector3(120 , -100 , 0);
			}
		}
		
		showBoxEffect (false);

		// Queues one more bx_open play on the effect; the addOver callback then swaps in the
		// looping box and starts the reveal.
		EffParameter eff = new EffParameter ();
		eff.effectName = "bx_open";
		eff.speed = 12;
		eff.ShowBJ = true;
		eff.LS = new Vector3 (1.5f, 1.5f, 1);
		LJEffectGameObject ljEffect = boxEffect.GetComponent<LJEffectGameObject> ();
		ljEffect.nextPlays.Add (eff);
		
		ljEffect.addOver (() => {
			showBoxEffect (true);
			ShowGetItem();

		});
	}

	/// <summary>
	/// 只是删除gridRecruitment，再次招募按钮并不起效，但是外部还提供此方法
	/// </summary>
	public void deleteAllRecruitment () {
		if (gridRecruitment != null) {
			Destroy (gridRecruitment);
		}
	}

	#region 再次招募按钮
	public void OnClickAgain() {
		// Types 1 to 3 go through the RecruitGenerals component on the third-layer object, so that
		// screen must still be open; type 4 repeats the special recruit from here, any other value
		// closes the page, and every path that does not return disables the button.
		if (againType == 1) {
			//判断免费招募是否还有次数
			if (gameManager.uiController.thirdLayerObject.GetComponent<RecruitGenerals>().freeNum <= 0) {
				CommonMethod.ShowPrompt("今日已无免费招募次数");
				return;
			}
			gameManager.uiController.thirdLayerObject.GetComponent<RecruitGenerals>().OnFreeRecruitClick();
		} else if (againType == 2) {
			gameManager.uiController.thirdLayerObject.GetComponent<RecruitGenerals>().OnOneGoldRecruitClick();
		} else if (againType == 3) {
			gameManager.uiController.thirdLayerObject.GetComponent<RecruitGenerals>().OnTenGoldRecruitClick();
		}else if (againType == 4) {
			RecruitGeneralsPostData pd = new RecruitGeneralsPostData ();
			pd.playerId = gameManager.dataManager.player.playerId + "";
			StartCoroutine (HttpHelper.recruitSpe (this, pd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse (getGodHeroFromWWW)));
		} else {
			gameManager.uiController.closeForthLayer();
		}
		//无论冲哪一次招募都要关闭都要关闭领取按钮
		againBT.GetComponent<UIButton>().isEnabled = false;
	}
	#endregion
	
	/**
	 * 点击取消按钮
	 */ 
	public void OnClickCancel () {
		// Any popup left open is destroyed and its reference cleared before the page closes.
		if (gameManager.uiController.popupObject != null) {
			Destroy (gameManager.uiController.popupObject);
			gameManager.uiController.popupObject = null;
		}
		gameManager.uiController.closeForthLayer ();
	}
	#region 特效管理
	/// <summary>
	/// 开箱效果播完显示道具
	/// </summary>
	public void ShowGetItem() {
		//当点击展示全部的时候是不能继续显示的
		if(isOverEffect) {
			return;
		}
		// Call k reveals cell k-1, whose effect just ended, then starts cell k: with 3 rewards the
		// calls run for counts 0 to 3, revealing nothing, then cells 0, 1 and 2, and the last one
		// hides the Baffle.
		if(rewardCount == 0) {

		} else if(rewardCount >= 1 && rewardCount <= listReward.Count) {
			listHead[rewardCount-1].transform.GetChild (0).gameObject.SetActive (true);
		}
		if(rewardCount < listReward.Count) {
			SetBaffle(true);
			// Hero and heroToStone rewards are revealed at once and shown in a popup without an
			// end callback, so the chain waits until ShowGetItem is called again; the counter is
			// advanced here because the return skips the one at the end.
			if(listReward[rewardCount].type == "hero" || listReward[rewardCount].type == "heroToStone") {
				listHead[rewardCount].transform.GetChild(0).gameObject.SetActive(true);
				GameObject showHeroObject = gameManager.uiController.showPopup("Prefabs/page/getTheHeroShow_4_4_2");
				if(listReward[rewardCount].type == "heroToStone") {
					showHeroObject.GetComponent<GetTheHeroShow>().ShowAll(listReward[rewardCount].code, true , (int)listReward[rewardCount].num);
				} else {
					showHeroObject.GetComponent<GetTheHeroShow>().ShowAll(listReward[rewardCount].code, true);
				}
				rewardCount ++;
				gameManager.uiController.SetAllCollShow();
				return;
			}
			// getItem plays at double scale on the current cell; its end destroys the effect and
			// calls back in to reveal the cell and go on.
			GameObject eff = ShowLJEffect.ShowEffect(listHead[rewardCount], "getItem" , 8, false);
			eff.transform.localScale = new Vector3(2f,2f,1f);
			eff.GetComponent<LJEffectGameObject>().addOver(() => {
				Destroy(eff);
				ShowGetItem();
			});
		} else {
			SetBaffle(false);
		}

		// Runs right after the callback is registered, so when that callback fires the counter
		// already points past the cell it reveals.
		rewardCount ++;
	}

	/// <summary>
	/// 设置是否显示Baffle
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void SetBaffle(bool isShow) {
		Baffle.SetActive (isShow);
	}

	/// <summary>
	/// 结束特效（点击展示全部显示道具）
	/// </summary>
	public void OverEffect() {
		// Effects already playing are not stopped; their callbacks return at the isOverEffect
		// check in ShowGetItem.
		isOverEffect = true;
		ShowAllItem ();
	}

	/// <summary>
	/// 显示盒子的特效
	/// </summary>
	/// <param name="loop">If set to <c>true</c> loop.</param>
	private void showBoxEffect (bool loop) {
		
		//销毁之前的宝箱特效
		if (boxEffect != null) { Destroy (boxEffect); }
		
		boxEffect = ShowLJEffect.ShowEffect (bxPostion, "bx_open", 12, loop);
		boxEffect.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		boxEffect.GetComponent<LJEffectGameObject> ().bj.gameObject.SetActive (true);
	}

	/// <summary>
	/// 显示所有物品
	/// </summary>
	private void ShowAllItem () {

		SetBaffle(false);
		for (int i = 0; i < listHead.Count; i ++){
			listHead[i].transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	#endregion
	

	private void getGodHeroFromWWW (RecruitGeneralsReturnData data) {

		UpdatePlayer uploadPlayer = new UpdatePlayer ();
		uploadPlayer.UpdateData (data.data);

		// A repeated special recruit opens a new page of type 4 with the same stored price.
		if (data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0) {

			GameObject showRewardObject = gameManager.uiController.showForthLayerPage("getTheHeros_4_4_1G");
			showRewardObject.GetComponent<ShowGetRecruitmentPictrue>()
				.ShowAll(null , data.data.changeInfo.rewards , 4, godHeroMoneyNum);
		}
	}
}
