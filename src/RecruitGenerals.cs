/*
 * Drives the recruit screen: refurbishAll requests the screen state and ShowAll applies it,
 * setting the free count and either marking the single paid recruit free or starting its
 * countdown. Each recruit button stores its kind in type, checks count or gold locally, then posts
 * the player id; recruitFromWWW updates the player, reloads the screen and opens the reward page
 * with that type so its repeat button can send the same recruit.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

/**
 * 招募英雄界面
 */ 
public class RecruitGenerals : HintBase {

	public GameObject freeBT;
	public GameObject oneGoldBT;
	public UILabel oneGoldLB;
	public UILabel timeLB;
	public UILabel freeLastNum;
	
	public int freeNum;
	public bool isFreeOneGold;

	private int type;

	// Use this for initialization
	void Start () {
		base.Start ();
	}

	private void recruitFromWWW (RecruitGeneralsReturnData data) {
		UpdatePlayer uploadPlayer = new UpdatePlayer ();
		uploadPlayer.UpdateData (data.data);

		//这里是强制去刷新需要改变的数据
		refurbishAll ();

		// The reward page opens only when the reply lists at least one reward.
		if (data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0) {
			// type tells the reward page what to repeat: 1 free, 2 single paid, 3 ten paid.
			GameObject showRewardObject = gameManager.uiController.showForthLayerPage("getTheHeros_4_4_1G");
			showRewardObject.GetComponent<ShowGetRecruitmentPictrue>()
				.ShowAll(this , data.data.changeInfo.rewards , type);
			if(freeNum <= 0) {
				freeBT.GetComponent<UIButton>().isEnabled = false;
			}
		};
		
	}

	//点击免费招募
	public void OnFreeRecruitClick () {

		// Stops on the local count, so no request is sent once the free recruits are used up.
		if (freeNum <= 0) {
			CommonMethod.ShowPrompt("今日已无免费招募次数");
			return;
		}
		type = 1;

		RecruitGeneralsPostData  rgd = new RecruitGeneralsPostData();
		rgd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.freeRecruit(this, rgd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse(recruitFromWWW)));
	}

	//关闭该页面
	public void OnClose () {
		gameManager.uiController.secondLayerObject.GetComponent<HeroList> ().initHeros (0);
		gameManager.uiController.closeThirdLayer ();
	}

	//点击一元宝招募
	public void OnOneGoldRecruitClick () {
		type = 2;
		// The 200-gold check is skipped while isFreeOneGold is set; type is already set even when
		// the player is sent to the VIP shop.
		if (gameManager.dataManager.player.gold.Value<200 && !isFreeOneGold) {
			GoToVipShop ();
			return;
		}

		RecruitGeneralsPostData  rgd = new RecruitGeneralsPostData();
		rgd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.oneGoldRecruit(this, rgd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse(recruitFromWWW)));
	}

	//点击十元宝招募
	public void OnTenGoldRecruitClick () {
		type = 3;
		if (gameManager.dataManager.player.gold.Value<1800) {
			GoToVipShop ();
			return;
		}

		RecruitGeneralsPostData  rgd = new RecruitGeneralsPostData();
		rgd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.recruitTenTime(this, rgd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse(recruitFromWWW)));
	}

	//设置免费招募的次数
	public void setFreeNum (int num) {
		freeNum = num;
		freeLastNum.text = num + "";
		// Zero or less disables the free button; a positive count does not enable it here.
		if(num <= 0){
			freeBT.GetComponent<UIButton>().isEnabled = false;
		}
	}

	#region 数据刷新(包括返回时)
	/**
	 * 请求招募英雄界面数据
	 */ 
	public void ShowAll(RecruitGeneralsReturnData data) {
		setFreeNum (data.data.freeRecurit.Value);

		//如果金币招募开启
		if (data.data.goldRecurit == 0) {
			//如果时间等于0-表示可以点击
			oneGoldLB.text = "免费";
			isFreeOneGold = true;
			timeLB.gameObject.SetActive(false);
		} else {
			oneGoldLB.text = "200";
			isFreeOneGold = false;
			timeLB.GetComponent<FreeTimeClock>().startTime(data.data.goldRecurit.Value);
		}
	}

	public void GoToVipShop () {
		CommonMethod.GoToVipShop ();
	}
	#endregion
	
	/**
	 * 从网络中刷新招募
	 */ 
	public void refurbishAll () {
		/* 设置prepareRecruitPostData */
		RecruitGeneralsPostData  rgd = new RecruitGeneralsPostData();
		rgd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.prepareRecruit(this, rgd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse(ShowAll)));
	}

	//一键领取神将的点击事件
	public void GetGodHero () {
		RecruitGeneralsPostData pd = new RecruitGeneralsPostData ();
		pd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.getSpeHero (this,pd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse (getGodHeroFromWWW)));
	}

	private void getGodHeroFromWWW (RecruitGeneralsReturnData data) {
		GameObject godHeroInfo = gameManager.uiController.showThirdLayerPage ("godHeroInfo");
		godHeroInfo.GetComponent<RecruitGodHero> ().ShowAll (data);
	}



}
