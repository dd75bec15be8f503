/*
 * Shows the special hero offer: ShowAll fills price, offer timer, hero card and name and the
 * reward slots from the reply. The recruit button checks VIP level and gold locally before
 * posting; the reply updates the player and opens the reward page as a type 4 recruit with the
 * stored price. Closing fetches the recruit screen data and reopens that screen with it, and
 * ShowHeroInfo fetches the hero's base data for a details popup.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class RecruitGodHero : ManagerFinder {

	public GameObject heroCard;
	public UILabel heroNameLB;
	public UILabel goldLB;

	public GameObject[] rewardSprites;
	public GameObject[] rewardLabels;

	public ItemShowDetails[] isd;

	public CommomTimeClock timeLB;

	private string heroCode;
	private int gold;
	
	public void ShowAll (RecruitGeneralsReturnData data) {
		// A null price keeps the previous value, which the recruit button compares against; the
		// label prints a null price as just 'X '.
		if (data.data.gold != null) {
			gold = data.data.gold.Value;
		}
		goldLB.text = "X " + data.data.gold;
		heroCode = data.data.heroCode;
		// Only a positive etime starts the timer; null or zero hides it.
		if (data.data.etime != null && data.data.etime > 0) {
			timeLB.gameObject.SetActive (true);
			timeLB.startTime (data.data.etime.Value);
		} else {
			timeLB.gameObject.SetActive (false);
		}
		// Name and card need the code in heroInfoDict; otherwise both keep what they showed
		// before.
		if (!string.IsNullOrEmpty (heroCode) && gameManager.heroInfoDict.ContainsKey (heroCode)) {
			heroNameLB.text = gameManager.heroInfoDict[heroCode].heroName;
			if(heroCard != null) {
				GameObject currGo = (ResourceLoader.Load(ConstantController.HERO, heroCode, true)) as GameObject;
				currGo.GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
				MyUtil.initOneObject(currGo, heroCard);
				currGo.GetComponent<UISprite>().spriteName = gameManager.heroInfoDict[heroCode].cardPrefix;
				currGo.GetComponent<UISprite>().MakePixelPerfect();
				currGo.transform.localPosition = new Vector3(14, -214, 0);
				currGo.GetComponent<UISprite> ().depth = 20;
			}
		}

		System.Collections.Generic.List<Reward> list = data.data.rewards;
		// Slot n shows reward n, so the reply may list no more rewards than rewardSprites and
		// rewardLabels hold; isd is bounds-checked instead.
		if (list.Count > 0) {
			for (int n = 0; n < list.Count; n++) {
				rewardSprites[n].gameObject.SetActive (true);
				rewardSprites[n].GetComponent<UISprite> ().spriteName = string.Empty;
				UISprite sprite = rewardSprites[n].GetComponent<UISprite>();
				UILabel label = rewardLabels[n].GetComponent<UILabel>();
				RewardsShowInBG.ShowReward(list[n], sprite, label, gameManager,
				                           rewardSprites[n].transform.parent.gameObject);
				label.text = list[n].num + "";
				if (list[n].num == 0 || list[n].num == null) {
					label.gameObject.SetActive (false);
				}
				if (n < isd.Length) {
					isd[n].ShowAll(list[n].code , list[n].type);
				}
			}
		}
	}

	public void ShowHeroInfo () {
		// Nothing is requested until ShowAll has set a hero code.
		if (!string.IsNullOrEmpty (heroCode)) {
			SysHeroInfoPostData pd = new SysHeroInfoPostData();     
			pd.playerId = gameManager.dataManager.player.playerId + "";
			pd.heroCode = heroCode;
			StartCoroutine (HttpHelper.getSysHero (this,pd , new HttpRequest<HeroListReturnData>.HttpResponse (showSysHeroFromWWW)));
		}
	}

	private void showSysHeroFromWWW (HeroListReturnData returnData) {
		if (returnData.data.sysHero != null) {
			GameObject heroInfoDetails = gameManager.uiController.showPopup ("Prefabs/page/heroInfoDetails_3_2_7");
			heroInfoDetails.GetComponent<AttributeDetails> ().ShowInfo (returnData.data.sysHero,true);
			heroInfoDetails.GetComponent<AttributeDetails> ().ShowBg (false);
		}
	}

	/**
	 * 显示规则
	 */ 
	public void ShowRule () {
		string title = "神将招募规则";
		CommonMethod.ShowRule (Rule.GOLDHERO , title , true);
	}

	/**
	 * 点击招募神将
	 */ 
	public void OnClick_recruitHero () {
		// The null checks are needed because a lifted comparison with null is false, so a null VIP
		// level or gold would otherwise pass. VIP 5 is refused; VIP 6 with gold equal to the price
		// proceeds.
		if (gameManager.dataManager.player.vipLevel == null || gameManager.dataManager.player.vipLevel < 6) {
			CommonDialog.showTipDialog("VIP6方可招募神将");

		} else {
			if (gameManager.dataManager.player.gold == null || gameManager.dataManager.player.gold < gold) {
				CommonDialog.showTipDialog("元宝不足，无法招募");
			} else {
				RecruitGeneralsPostData pd = new RecruitGeneralsPostData ();
				pd.playerId = gameManager.dataManager.player.playerId + "";
				StartCoroutine (HttpHelper.recruitSpe (this, pd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse (getGodHeroFromWWW)));
				
			}
		}
	}

	private void getGodHeroFromWWW (RecruitGeneralsReturnData data) {

		UpdatePlayer uploadPlayer = new UpdatePlayer ();
		uploadPlayer.UpdateData (data.data);

		if (data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0) {
			// Passing null for the recruit screen makes the reward page skip its free-count check;
			// gold labels the price and is reused by that page's repeat button.
			GameObject showRewardObject = gameManager.uiController.showForthLayerPage("getTheHeros_4_4_1G");
			showRewardObject.GetComponent<ShowGetRecruitmentPictrue>()
				.ShowAll(null , data.data.changeInfo.rewards , 4, gold);
		}
	}

	//关闭该页面
	public void OnClose () {
		RecruitGeneralsPostData  rgd = new RecruitGeneralsPostData();
		rgd.playerId = gameManager.dataManager.player.playerId + "";
		// Reloads the recruit screen data; recruitFromWWW below then opens recruitGenerals_4_4 as
		// the third-layer page with it.
		StartCoroutine(HttpHelper.prepareRecruit(this, rgd , new HttpRequest<RecruitGeneralsReturnData>.HttpResponse(recruitFromWWW)));
	}
	//更新天街页面碎片显示数量
	private void recruitFromWWW(RecruitGeneralsReturnData data) {
		GameObject recruitGeneralsObject = gameManager.uiController.showThirdLayerPage("recruitGenerals_4_4");
		recruitGeneralsObject.GetComponent<RecruitGenerals>().ShowAll (data);
	}
}
