/*
 * Hero level-up page where the player feeds experience items to a hero. ShowAll reads the hero's
 * level and experience and builds one row for each owned item whose use type is addHeroExp. It
 * locks the rows if the hero is already capped at the player's level. Each tap or held tick runs
 * ateOne, which advances the level bar locally using the LevelUp.HERO thresholds. eatExperience
 * then posts the accumulated count in one request, and the reply updates the stored player data.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Nortadex.Page;

public class HeroUpgradeLevel : HintBase {
	public GameObject scrollView;
	private GameObject experienceGrid;
	public UISprite levelSprite;
	public UILabel levelLB;
	public UILabel expLB;
	public UILabel heroName;
	public GameObject heroPicture;
	int level = 1;
	/// <summary>
	/// Counts items eaten locally since the last post; eatExperience sends this count and then
	/// resets it.
	/// </summary>
	int useNumber;
	/// <summary>
	/// Experience still to apply in ateOne; set per item and reduced by each level crossed.
	/// </summary>
	int expNumber;
	/// <summary>
	/// Becomes false once the cap is reached; ShowAll does not set it back.
	/// </summary>
	private bool canContinue=true;
	private GameObject effectObj;
	int nowExp;
	public string heroCode;
	void Start () {
		base.Start ();
	}
	public void ShowAll(string heroCode1){
		PlayerHero playerHero = gameManager.dataManager.playerHeros [heroCode1];
		this.heroCode = heroCode1;
		// Nullable .Value throws if exp or expUpgrade is null.
		levelSprite.GetComponent<UISlider> ().value =
			(float)playerHero.exp.Value / (float)playerHero.expUpgrade.Value;
		level = playerHero.heroLevel.Value;
		nowExp = playerHero.exp.Value;
		levelLB.text = "LV" + level;
		expLB.text = playerHero.exp + "/" + playerHero.expUpgrade;
		heroName.text = gameManager.heroInfoDict [playerHero.heroCode].heroName;
		GameObject go = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
		MyUtil.initOneObject (go, heroPicture);

		AllHeadWidget go1 = go.GetComponent<AllHeadWidget> ();
		go1.ShowHead (heroCode, ItemPictureWidget.HeadPictureShowType.hero,
			ItemPictureWidget.HeadNumType.None, 0);

		deleteAllExperience ();
		experienceGrid = Instantiate (Resources.Load ("Prefabs/page/heroUpgradeLevel/gridUpHeroLevel")) as GameObject;
		MyUtil.initOneObject (experienceGrid, scrollView);
		foreach (var item in gameManager.dataManager.playerProps) {
			PlayerProp playerProp = item.Value;
			if (gameManager.propDic [playerProp.propCode].useType == "addHeroExp") {
				if (playerProp.num > 0) {
					Prop prop = gameManager.propDic [playerProp.propCode];
					GameObject temp = Instantiate (Resources.Load ("Prefabs/page/heroUpgradeLevel/ExperienceGameObject")) as GameObject;
					MyUtil.initOneObject (temp, experienceGrid);
					temp.GetComponent<HeroUpgradeLevelGameObject> ().ShowAll (playerProp);
				}

			}
		}

		// With more than four rows the grid's UIAnchor is switched off; four or fewer rows keep it
		// anchored.
		if (experienceGrid.transform.childCount > 4) {
			experienceGrid.GetComponent<UIAnchor> ().enabled = false;
		} else {
			experienceGrid.GetComponent<UIAnchor> ().enabled = true;
		}

		// A hero above the player's level, or at that level with full experience, cannot take
		// more, so every row is disabled. Lifted comparisons on a null heroLevel are false, which
		// skips both branches.
		if (playerHero.heroLevel > gameManager.dataManager.player.level) {
			endAllExperience ();
		} else if(playerHero.heroLevel == gameManager.dataManager.player.level){
			if (playerHero.expUpgrade != null) {
				if (nowExp >= playerHero.expUpgrade) {
					endAllExperience ();
				}
			}
		}
	}

	/// <summary>
	/// 直接使用时操作
	/// </summary>
	/// <param name="num">吃的经验数目</param>
	/// <param name="code">道具编码</param>
	public void onClickOne (int num, string code) {
		if (!this.canContinue) {
			return;
		}
		// A tap applies one item and posts at once, so useNumber here also includes any held ticks
		// not yet sent.
		expNumber = num;
		useNumber++;
		ateOne ();
		eatExperience(code);
	}

	/// <summary>
	/// 长按时操作1颗吃的
	/// </summary>
	/// <param name="num">吃的经验数目</param>
	public void onClickTwo (int num) {
		if (!this.canContinue) {
			return;
		}
		// Held ticks only change the local display; the row's OnReleased later posts the whole
		// count.
		expNumber = num;
		useNumber++;
		ateOne ();

	}

	/// <summary>
	/// 销毁所有可使用的经验
	/// </summary>
	public void deleteAllExperience () {
		if (experienceGrid != null) {
			Destroy (experienceGrid);
		}
	}
	/// <summary>
	/// 结束点击
	/// </summary>
	public void endAllExperience () {
		this.canContinue = false;
		// Disables each row's button; experienceGrid must already exist, which ShowAll ensures
		// before calling this.
		for (int tempI = 0; tempI < experienceGrid.transform.childCount; tempI++) {
			experienceGrid.transform.GetChild (tempI).GetComponent<HeroUpgradeLevelGameObject> ().upBTN.GetComponent<UIButton> ().isEnabled = false;
		}
	}

	public void OnClose(){
		CommonMethod.ShowHeroInfo (heroCode);
	}

	/// <summary>
	/// 吃了一颗经验所有操作
	/// </summary>
	public void ateOne(){
		// Loops while the gain crosses thresholds. Example: level 3, nowExp 80, threshold 100,
		// item worth 150. The first pass carries 130 and moves to level 4 with nowExp 0. If level
		// 4 needs 200, the second pass stops at 130/200. At the player's level a gain that reaches
		// the threshold fills the bar and locks the rows, and the leftover experience is dropped.
		int tempLevel = level;
		while(true){
			if (level == gameManager.dataManager.player.level && nowExp + expNumber >=LevelUp.HERO[level]) {
				endAllExperience ();
				levelSprite.GetComponent<UISlider> ().value = 1;
				levelLB.text = "LV" + level;
				expLB.text = LevelUp.HERO[level] + "/" + LevelUp.HERO[level];
				break;
			}else if(nowExp + expNumber >= LevelUp.HERO[level]){
				expNumber = (int)(nowExp + expNumber - LevelUp.HERO[level]);
				nowExp = 0;
				levelSprite.GetComponent<UISlider> ().value = 1;
				expLB.text = LevelUp.HERO[level] + "/" + LevelUp.HERO[level];
				++level;

				levelLB.text = "LV" + level;
			}else{
				nowExp = nowExp + expNumber;
				levelSprite.GetComponent<UISlider> ().value = (float)nowExp / (float)LevelUp.HERO[level];
				levelLB.text = "LV" + level;
				expLB.text = nowExp + "/" + LevelUp.HERO[level];
				break;
			}
		}

		// The scale tween and upgrade effect play only when this call gained at least one level.
		if (level>tempLevel) {
			levelLB.GetComponent<TweenScale> ().enabled = true;
			levelLB.GetComponent<TweenScale> ().ResetToBeginning ();
			ShowEff ();
		}
	}

	/// <summary>
	/// Hands the returned data to UpdatePlayer so the stored player data matches the server; the
	/// page's bar is not redrawn here.
	/// </summary>
	private void upHeroLevelFromWWW(HeroUpgradeLevelReturnData returnData){
		Debug.Log ("UpHeroLevelFromWWW+++++++++");
		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData (returnData.data);
	}

	/// <summary>
	/// 吃经验到http服务器.
	/// </summary>
	/// <param name="code">Code.</param>
	public void eatExperience(string code){
		// Nothing is posted when no item was eaten since the last request, for example on a
		// release after the cap stopped all ticks.
		if (useNumber == 0) {
			return;
		} 
		HeroUpgradeLevelPostData data = new HeroUpgradeLevelPostData ();
		data.playerId = gameManager.dataManager.player.playerId + "";
		// The item code must still be a key in playerProps, or the indexer throws.
		data.playerPropId = gameManager.dataManager.playerProps [code].playerPropId.Value + "";
		data.playerHeroId = gameManager.dataManager.playerHeros [heroCode].playerHeroId.Value + "";
		data.num = useNumber + "";
		// The next post carries only items eaten after this one.
		useNumber = 0;
		StartCoroutine (HttpHelper.addHeroExp (this, data, upHeroLevelFromWWW));
	}

	/// <summary>
	/// Reuses the first effect object from ShowLJEffect instead of creating a new one on every
	/// level-up.
	/// </summary>
	private void ShowEff(){
		if (effectObj==null) {
			effectObj =ShowLJEffect.ShowEffect (heroPicture.gameObject, "upgrade", 10, false);
		} else {
			effectObj.GetComponent<LJEffectGameObject> ().ShowAll ("upgrade", 10, false);
		}
	}
}
