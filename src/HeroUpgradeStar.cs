/*
 * Hero star-up page. ShowAll sends the player back to hero info at five stars or more and enables
 * decompose only from two stars. It fills the heroHead slots, giving the first two the current and
 * next star level and masking the rest. It also reads the star-up pill and soul stone costs from
 * the UpgradeStar tables by quality and star. OnConfirmClick checks the bag against these costs,
 * posts the request and disables the button until the reply comes back. The reply updates player
 * data, redraws the page and plays an effect.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class HeroUpgradeStar : HintBase {
	public UILabel SXD_num;
	public UILabel HS_Name;
	public UILabel currSXD_num;
	public UILabel currHeroHS_num;
	//星级显示
	public GameObject[] heroHead;
	//英雄魂石显示
	public GameObject propHead;
	//升级按钮
	public GameObject upStarBT;
	//分解按钮
	public GameObject decomposeBtn;
	/// <summary>
	/// Set by ShowAll as "hs_" plus the hero code; OnConfirmClick uses it as the bag key for soul
	/// stones.
	/// </summary>
	private string HS_Code;
	private int heroId;
	private string heroCode;
	/// <summary>
	/// Costs set in ShowAll from the UpgradeStar tables; OnConfirmClick compares bag counts against
	/// them.
	/// </summary>
	private int HS_needNum;
	private int SXD_needNum;
	private GameObject effectObj;

	public void ShowAll(PlayerHero playerHero){
		if (playerHero.starLevel>=5) {
			OnClose ();
			return;
		}
		//----如果主角小于2星级，無法分解
		if (playerHero.starLevel<2) {
			// Tinting the sprite and disabling the component together grey the button out; the
			// else branch restores both because ShowAll runs again after each star-up.
			UIButton branchBtn=decomposeBtn.GetComponent<UIButton> ();
			branchBtn.GetComponentInChildren<UISprite> ().color = branchBtn.disabledColor;
			branchBtn.enabled=false;
		}else{
			UIButton branchBtn=decomposeBtn.GetComponent<UIButton> ();
			branchBtn.GetComponentInChildren<UISprite> ().color = Color.white;
			branchBtn.enabled=true;
		}
		//----end
		this.heroCode = playerHero.heroCode;
		heroId = playerHero.playerHeroId.Value;
		int heroQuality = playerHero.heroQuality.Value;
		DeleteAllHead ();
		for (int tempI = 0; tempI < heroHead.Length; tempI++) {
			GameObject go = (GameObject)Instantiate (Resources.Load ("Prefabs/page/common/allHead"));
			MyUtil.initOneObject (go, heroHead [tempI].gameObject);
			AllHeadWidget go1 = go.GetComponent<AllHeadWidget> ();
			go1.ShowHead (heroCode,
				ItemPictureWidget.HeadPictureShowType.hero,
				ItemPictureWidget.HeadNumType.None, 0);
			// Slot 0 shows the current star and slot 1 the next; for example, a 3-star hero shows
			// 3 and 4.
			if (tempI < 2) {
				YouWantHeadType youWantHeadType = new YouWantHeadType ();
				youWantHeadType.starLevel = playerHero.starLevel.Value + tempI;
				youWantHeadType.postionFather = go;
				youWantHeadType.headType = YouWantHeadType.HeadType.Star;
				go1.HeadFactory (youWantHeadType);
			} else {
				GameObject temp = (GameObject)Instantiate (Resources.Load ("Prefabs/page/hero/HSMask"));
				MyUtil.initOneObject (temp, go);
				temp.GetComponent<UISprite> ().depth = 40;
			}
		}

		GameObject go2 = (GameObject)Instantiate (Resources.Load ("Prefabs/page/common/allHead"));
		MyUtil.initOneObject (go2, propHead.gameObject);

		AllHeadWidget go3 = go2.GetComponent<AllHeadWidget> ();
		go3.ShowHead ("dj_sxd", ItemPictureWidget.HeadPictureShowType.Prop,
			ItemPictureWidget.HeadNumType.None, 0);
		HS_Code = "hs_" + playerHero.heroCode;

		// The tables start at quality 2 and star 1, so quality 3 at star 2 reads index [1, 1]. A
		// lower quality or star, or a null star, goes to the else branch.
		if (playerHero.starLevel != null && heroQuality >=2 && playerHero.starLevel >= 1) {
			SXD_num.text = "[5e0000]升星丹[-]" + "   X" + UpgradeStar.SXD [heroQuality - 2, playerHero.starLevel.Value - 1];
			SXD_needNum = UpgradeStar.SXD [heroQuality - 2, playerHero.starLevel.Value - 1];
			HS_Name.text = "[5e0000]" + gameManager.heroInfoDict [playerHero.heroCode].heroName + "魂石[-] " 
				+ " [f9f6c1] X" + UpgradeStar.HS [heroQuality - 2, playerHero.starLevel.Value - 1] + "[-]";
			HS_needNum = UpgradeStar.HS [heroQuality - 2, playerHero.starLevel.Value - 1];
		} else {
			SXD_num.text = string.Empty;
			HS_needNum = 0;
			Debug.LogError ("参数错误：英雄品质:" + heroQuality + "英雄星级：" + playerHero.starLevel);
		}

		// A missing key shows zero instead of throwing.
		if (gameManager.dataManager.playerProps.ContainsKey ("dj_sxd")) {
			currSXD_num.text ="[5e0000]背包已有[-]" + "   " + gameManager.dataManager.playerProps ["dj_sxd"].num + "";
		} else {
			currSXD_num.text = "[5e0000]背包已有[-]" + "   0";
		}
		if (gameManager.dataManager.playerProps.ContainsKey ("hs_" + heroCode)) {
			currHeroHS_num.text =  "[5e0000]背包已有[-]" + "   " + gameManager.dataManager.playerProps ["hs_" + heroCode].num + "";
		} else {
			currHeroHS_num.text = "[5e0000]背包已有[-]" + "   0";
		}
	}
	/// <summary>
	/// http
	/// </summary>
	public void OnConfirmClick(){
		string SXDCode = "dj_sxd";
		// If either item is missing from the bag, nothing happens and no prompt is shown.
		if (gameManager.dataManager.playerProps.ContainsKey(HS_Code) && gameManager.dataManager.playerProps.ContainsKey(SXDCode))
		{
			int HSNum = this.HS_needNum; 
			int SXDNum = this.SXD_needNum; 

			if (gameManager.dataManager.playerProps [HS_Code].num >= HSNum && gameManager.dataManager.playerProps[SXDCode].num >= SXDNum) {
				HeroUpgradeStarPostData data=new HeroUpgradeStarPostData();
				data.playerId=gameManager.dataManager.player.playerId + "";
				data.playerHeroId=heroId + "";
				StartCoroutine(HttpHelper.heroUpStar(this, data, heroUpStarFromWWW));
				// Stays disabled until heroUpStarFromWWW enables it again, which blocks repeat
				// requests while one is pending.
				upStarBT.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				string noHSOrSXD = "升星丹或魂石不足，无法升星";
				// Soul stones are checked first, so when both fall short the soul stone warning is
				// shown.
				if (gameManager.dataManager.playerProps[HS_Code].num < HSNum)
				{
					noHSOrSXD = WarningInterface.NOHS; ;
				}
				else if (gameManager.dataManager.playerProps[SXDCode].num < SXDNum)
				{
					noHSOrSXD = WarningInterface.NOSXD;
				}
				CommonMethod.ShowPrompt(noHSOrSXD);
			}
		}
	}
	private void heroUpStarFromWWW(HeroUpgradeStarReturnData returnData){
		upStarBT.GetComponent<UIButton> ().isEnabled = true;
		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData (returnData.data);
		// Redraws from the updated hero; at five stars ShowAll closes the page instead.
		ShowAll (gameManager.dataManager.playerHeros [heroCode]);
		effectObj = ShowLJEffect.ShowEffect (heroHead [0].gameObject, "superStar", 10, false);
	}
	/// <summary>
	/// 返回详细信息。
	/// </summary>
	public void OnClose(){
		CommonMethod.ShowHeroInfo (heroCode);
	}

	/// <summary>
	/// 删除之前选择的
	/// </summary>
	public void DeleteAllHead(){
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
		// during the loop and every child is removed.
		for (int tempI = 0; tempI < heroHead.Length; tempI++) {
			if (heroHead [tempI].transform.childCount > 0) {
				for (int tempJ = 0; tempJ < heroHead [tempI].transform.childCount; tempJ++) {
					Destroy (heroHead [tempI].transform.GetChild (tempJ).gameObject);
				}
			}
		}
		if (propHead.transform.childCount > 0) {
			// Only the first child of propHead is removed; ShowAll adds one per call.
			Destroy (propHead.transform.GetChild (0).gameObject);
		}
	}

	public void ShowDecompose(){
		// heroCode stays empty until ShowAll has run; the decomposition page opens on the second
		// layer.
		if (!string.IsNullOrEmpty (heroCode)) {
			GameObject page= gameManager.uiController.showSecondLayerPage ("heroDecomposition");
			page.GetComponent<HeroDecompositionPage>().ShowAll(heroCode);
		}
	}
}
