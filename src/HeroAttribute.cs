/*
 * Shows the detail page for one owned hero. ShowAll looks the hero up in the player data and
 * rebuilds its card, equipment cells, stats, star row, skill icons and fate labels, then sets the
 * star-up and level-up indicators. Buttons open fourth-layer pages for details, life story,
 * equipment, strategy, star-up, level-up and fates, and each page is handed the current hero.
 * Previous and next step through a sorted list of hero codes, wrapping at both ends, and redraw
 * through ShowAll. Equip-all and unequip-all send the chosen items to the server; the reply
 * updates local data and triggers a redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using Nortadex.Hero;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Nortadex.Page;


public class HeroAttribute : HintBase
{
	public UISprite upHeroStar;
	public UISprite upHeroLevel;
	public UILabel heroLevel;
	public GameObject heroExp;
	public UILabel powerValue;
	public UILabel armyType;
	public UILabel maxTroopsNumber;
	public UILabel strength;
	public UILabel intelligence;
	public UILabel leadership;
	public UILabel speed;
	/// <summary>
	/// One star sprite per entry; ShowAll lights as many entries as the hero's star level.
	/// </summary>
	public GameObject[] START;
	/// <summary>
	/// Six equipment slots, in the same order as GetBodyEquip.
	/// </summary>
	public GameObject[] cells;
	/// <summary>
	/// ShowSkill places the i-th skill into entry i, so there must be at least as many entries as
	/// the hero has skills.
	/// </summary>
	public GameObject[] skills;
	/// <summary>
	/// ShowFates hides and fills the first four labels.
	/// </summary>
	public UILabel[] fates;
	
	public string heroCode;
	public GameObject heroCardPosition;
	GameObject heroCard;
	public GameObject armyRule;
	public UIAtlas uiAtlas;
	public UIAtlas zbAtlas;
	public UIAtlas iconAtlas;
	public PlayerHero playerHero;
	/// <summary>
	/// ShowFates fills this with the fates that include the current hero, and ShowFateInfo hands it
	/// to the fate page.
	/// </summary>
	List<FateData> heroFates;
	/// <summary>
	/// Order of heroes for previous and next navigation; setHeroCodeList builds it once, the first
	/// time ShowAll finds it empty.
	/// </summary>
	public List<string> heroCodeList=new List<string> ();
	int heroType;
	/// <summary>
	/// Position of the current hero in heroCodeList; it is -1 when the code is not in the list.
	/// </summary>
	int heroInListNumber;

	void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// Draws the hero first, then overwrites the index that ShowAll looked up with the given list
	/// position and stores t.
	/// </summary>
	public void ShowAll (string code,int t,int heroInList)
	{
		ShowAll (code);
		heroType = t;
		heroInListNumber = heroInList;
	}

	public void ShowAll (string code)
	{
		heroCode = code;
		if(heroCodeList.Count==0)
		{
			setHeroCodeList();
		}
		heroInListNumber=heroCodeList.IndexOf (code);

		playerHero = gameManager.dataManager.playerHeros [code];

		// Removes the previous card. Unity defers Destroy to the end of the frame, so childCount
		// stays stable while this loop runs.
		if (heroCardPosition.transform.childCount > 0)
		{
			for (int i = 0; i < heroCardPosition.transform.childCount; i++)
			{
				Destroy (heroCardPosition.transform.GetChild (i).gameObject);
			} 
		}
		ShowCard (heroCode);
		ShowEquipOnCell ();
		heroLevel.text = "LV" + playerHero.heroLevel;
		// Fill ratio of the experience bar; for example, 30 out of 120 gives 0.25.
		heroExp.GetComponent<UISlider> ().value = (float)playerHero.exp.Value / playerHero.expUpgrade.Value;
		powerValue.text = playerHero.powerValue + string.Empty;

		// With star level 3 and five entries, indices 0 to 2 get the first sprite name and indices
		// 3 and 4 get the second.
		for (int i = 0; i < START.Length; i++)
		{
			if (playerHero.starLevel > i)
			{
				START [i].GetComponent<UISprite> ().spriteName = "m0_xing1";
			}
			else
			{
				START [i].GetComponent<UISprite> ().spriteName = "m0_xing2";
			}
		}

		int army = gameManager.dataManager.playerHeros [heroCode].armyType.Value;

		// Army types 1 to 4 each get a text label; any other value blanks the label and logs an
		// error.
		switch (army)
		{
		case 1:
			armyType.text = "枪兵";
			break;
		case 2:
			armyType.text = "骑兵";
			break;
		case 3:
			armyType.text = "盾兵";
			break;
		case 4:
			armyType.text = "弓兵";
			break;
		default:
			armyType.text = string.Empty;
			Debug.LogError ("兵种类型出错！");
			break;
		}

		maxTroopsNumber.text = playerHero.maxTroopsNumber + string.Empty;
		strength.text = playerHero.strength + string.Empty;
		intelligence.text = playerHero.intelligence + string.Empty;
		leadership.text = playerHero.leadership + string.Empty;
		speed.text = playerHero.speed + string.Empty;

		JudgeCanUpStar (heroCode);
		// Old skill icons are removed here, before ShowSkill attaches the new ones.
		DelectAllHead ();

		ShowSkill (playerHero.skills);

		ShowFates ();
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public void OnClose ()
	{
		// With no third layer, the page was opened from the hero list. The list type is read
		// before the layer closes, then the list is rebuilt with that type so it reflects changes
		// made here.
		if(gameManager.uiController.thirdLayerObject==null)
		{
			int type = gameManager.uiController.secondLayerObject.GetComponent<HeroList>().heroListHeroType;
			gameManager.uiController.closeThirdLayer ();
			gameManager.uiController.secondLayerObject.GetComponent<HeroList>().initHeros(type);
		}
		else
		{
			// Opened from a team page on the main screen, no second layer is open.
			FightBossPage  bossPage = gameManager.uiController.secondLayerObject != null ? gameManager.uiController.secondLayerObject.GetComponent<FightBossPage>() : null;
			// A boss page in the second layer is left as it is; any other second-layer page is
			// shown again, along with the third layer, before the fourth layer closes.
			if(bossPage==null && gameManager.uiController.secondLayerObject != null)
			{
				gameManager.uiController.secondLayerObject.gameObject.SetActive(true);
			}
			gameManager.uiController.thirdLayerObject.gameObject.SetActive (true);
			gameManager.uiController.closeForthLayer ();
			// Each team page type that may sit in the third layer reloads its heroes.
			HeroTeamInfo control=gameManager.uiController.thirdLayerObject.GetComponent<HeroTeamInfo> ();
			if(control!=null)
				control.initHeros (control.GetHeroType ());
			PointRaceTeamInfoPage point = gameManager.uiController.thirdLayerObject.GetComponent<PointRaceTeamInfoPage>();
			if(point!=null)
				point.initHeros (point.GetHeroType ());
		}
		// Frees assets left behind by the destroyed cards and icons.
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// 详细
	/// </summary>
	public void OnDetailsClick ()
	{
		GameObject heroInfoDetails = gameManager.uiController.showForthLayerPage ("heroInfoDetails_3_2_7");
		heroInfoDetails.GetComponent<AttributeDetails> ().ShowAll (heroCode);

	}

	/// <summary>
	/// 武将过往事迹
	/// </summary>
	public void OnHeroLifeClick ()
	{
		GameObject HeroLife = gameManager.uiController.showForthLayerPage ("heroLife_3_2_8");
		HeroLife.GetComponent<HeroLife> ().ShowAll (heroCode);
	}


	/// <summary>
	/// 显示武将基本属性
	/// </summary>
	public void ShowCard (string code)
	{
		// A fresh card prefab is created under heroCardPosition; ShowAll destroys the previous
		// card before calling this.
		heroCard = Instantiate (Resources.Load ("Prefabs/page/common/heroCard")) as GameObject;
		heroCard.transform.SetParent (heroCardPosition.transform);
		heroCard.transform.localPosition = Vector3.zero;
		heroCard.transform.localScale=new Vector3(1,1,1);
		
		heroCard.transform.FindChild ("heroName").GetComponent<UILabel> ().text = gameManager.heroInfoDict [heroCode].heroName;
		GameObject heroImage = ResourceLoader.Load (ConstantController.HERO, heroCode, true) as GameObject;
		
		if (heroImage != null)
		{
			heroImage.GetComponent<UISprite>().pivot= UIWidget.Pivot.Bottom;
			MyUtil.initOneObject(heroImage,heroCard);
			heroImage.GetComponent<UISprite>().spriteName = gameManager.heroInfoDict [heroCode].cardPrefix;
			heroImage.GetComponent<UISprite>().MakePixelPerfect();
			heroImage.transform.localPosition = new Vector3(-61,-214,0);
			heroImage.GetComponent<UISprite>().depth =20;
		}
		// Quality, type and side each select a sprite by appending their number; for example,
		// quality 3 gives m0_kapai3.
		int quality = (int)gameManager.dataManager.playerHeros [heroCode].heroQuality;
		heroCard.transform.FindChild ("bg").GetComponent<UISprite> ().spriteName = "m0_kapai" + quality;
		
		// This local hides the heroType field, which keeps the value passed to ShowAll.
		int heroType = (int)gameManager.dataManager.playerHeros [heroCode].heroType;
		heroCard.transform.FindChild ("heroType").GetComponent<UISprite> ().spriteName = "m0_lx" + heroType;
		
		int heroSide = (int)gameManager.dataManager.playerHeros [heroCode].heroSide;
		heroCard.transform.FindChild ("heroSide").GetComponent<UISprite> ().spriteName = "m0_sl" + heroSide;
		
	}

	/// <summary>
	/// 显示技能信息
	/// </summary>
	/// <param name="strSkills">String skills.</param>
	public void ShowSkill (string strSkills)
	{
		// A null or empty skill string shows no skills.
		if (strSkills == null || strSkills.Equals (string.Empty))
		{
			return;
		}
		// Entries are separated by '|', and the last character of each entry is read as its level;
		// an entry ending in 3 has level 3.
		string[] skillsList = strSkills.Split ('|');
		for (int i = 0; i < skillsList.Length; i++)
		{
			string item = skillsList [i];
			int level = int.Parse (item.Substring (item.Length - 1));

			GameObject heroHead = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
			MyUtil.initOneObject (heroHead, skills [i]);
			AllHeadWidget heroAllHead = heroHead.GetComponent<AllHeadWidget> ();
			heroAllHead.ShowHead (item, ItemPictureWidget.HeadPictureShowType.skill,
				ItemPictureWidget.HeadNumType.Level, level);
			// The first skill is always open. Skill i needs hero level 5*2^i, which is 10, 20 and
			// 40 for i = 1, 2 and 3. Below that level a grey mask covers the icon and its number
			// is set to 0.
			if (i > 0)
			{
				if ((int)gameManager.dataManager.playerHeros [heroCode].heroLevel < 5*(1<<i))
				{
					
					GameObject hui=Instantiate (Resources.Load ("Prefabs/page/common/heroHeadMask")) as GameObject;
					MyUtil.initOneObject(hui,heroHead);
					
					heroAllHead.thisHead.GetComponent<ItemPictureWidget>().SetNumLb (0);
				}
			}
		} 
	}

	/// <summary>
	/// 显示武将缘分
	/// </summary>
	public void ShowFates ()
	{
		// j counts the labels used so far, up to four.
		int j = 0;
		heroFates = new List<FateData> ();
		// All labels are hidden first so that fates of a previously shown hero do not remain.
		for (int i = 0; i < 4; i++)
		{
			fates [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < gameManager.fateDataList.Count; i++)
		{
			for (int k = 0; k < gameManager.fateDataList[i].heroCodes.Length; k++)
			{
				if (gameManager.fateDataList[i].heroCodes [k] == heroCode)  
				{
					// Once four labels are used, the scan of this fate's hero codes stops.
					if (j >= 4)
					{
						break;
					}
					string item = gameManager.fateDataList [i].fateName;
					fates [j].gameObject.SetActive (true);
					fates [j].text = item;
					heroFates.Add (gameManager.fateDataList [i]);
					j++;
				}
			}
		}
	}

	/// <summary>
	/// 显示身上的装备
	/// </summary>
	public void ShowEquipOnCell ()
	{
		List<string> playerEquips = GetBodyEquip ();

		// Only the first child of each cell is destroyed before a new icon is added.
		for (int i = 0; i < 6; i++)
		{
			if (cells [i].transform.childCount > 0)
			{
				Destroy (cells [i].transform.GetChild (0).gameObject);
			}

			if (!string.IsNullOrEmpty (playerEquips [i]))
			{
				GameObject hero = Instantiate (Resources.Load ("Prefabs/page/common/allHead")) as GameObject;
				
				MyUtil.initOneObject (hero, cells [i].gameObject);
				AllHeadWidget heroHead = hero.GetComponent<AllHeadWidget> ();
				heroHead.ShowHead (playerEquips [i], ItemPictureWidget.HeadPictureShowType.Equip,
					ItemPictureWidget.HeadNumType.None, 0);
				
				YouWantHeadType heroType = new YouWantHeadType ();
				// The equipment's star level is the last digit of its code.
				heroType.starLevel = int.Parse (playerEquips [i].Substring (playerEquips [i].Length - 1));
				heroType.postionFather = hero;
				heroType.headType = YouWantHeadType.HeadType.Star;
				heroHead.HeadFactory (heroType);
				
			}
		}
	}

	/// <summary>
	/// 显示武将装备信息
	/// </summary>
	/// <param name="type">Type.</param>
	public void ShowEquipChange (int type)
	{
		// type is the slot number 1 to 6 from the equipment cells, matching the order of
		// GetBodyEquip.
		GameObject equipChange = gameManager.uiController.showForthLayerPage ("equipChange_3_2_2");
		equipChange.GetComponent<EquipShow> ().ShowEquipInfo (type, playerHero,0);
	}

	/// <summary>
	/// 显示武将兵法
	/// </summary>
	public void ShowStrategyInfo ()
	{
		GameObject strategyInfo = gameManager.uiController.showForthLayerPage ("strategyInfo3_2_3");
		strategyInfo.GetComponent<StrategyInfo> ().ShowAll (playerHero);
	}

	/// <summary>
	/// 升星
	/// </summary>
	public void ShowHeroUpgradeStar ()
	{
		string heroHS = "hs_" + playerHero.heroCode;
		string itemXZD = "dj_sxd";
		int questility = (int)gameManager.dataManager.playerHeros [playerHero.heroCode].heroQuality;
		
		// The star-up page opens only while the hero is below five stars.
		if (playerHero.starLevel < 5)
		{
			GameObject heroUpgradeStar = gameManager.uiController.showForthLayerPage ("heroUpgradeStar3_2_5");
			
			heroUpgradeStar.GetComponent<HeroUpgradeStar> ().ShowAll (playerHero);
		}
	}

	/// <summary>
	/// 判断武将是否可以升星 （升级中）
	/// </summary>
	/// <param name="heroCode1">HeroCode1.</param>
	public void JudgeCanUpStar (string heroCode1)
	{
		//先判断星级

		if (gameManager.dataManager.playerHeros [heroCode1].starLevel < 5)
		{
			int dj_sxd_num = 0;
			int hs_num = 0;
			string heroHS = "hs_" + heroCode1;
			
			const string itemXZD = "dj_sxd";
			int questility = (int)gameManager.dataManager.playerHeros [heroCode1].heroQuality;
			int starlevel = (int)gameManager.dataManager.playerHeros [heroCode1].starLevel;
			if (gameManager.dataManager.playerProps.ContainsKey (heroHS))
			{
				hs_num = gameManager.dataManager.playerProps [heroHS].num.Value;
			}
			if (gameManager.dataManager.playerProps.ContainsKey (itemXZD))
			{
				dj_sxd_num = gameManager.dataManager.playerProps [itemXZD].num.Value;
			}
			
			// Required counts come from tables indexed by quality minus 2 and star level minus 1,
			// so quality must be at least 2. For example, quality 3 at two stars reads entry [1,
			// 1].
			int needHs_num = UpgradeStar.HS [questility - 2, starlevel - 1];
			int needSxd_num = UpgradeStar.SXD [questility - 2, starlevel - 1];
			// When both items are held in sufficient numbers, the star-up button is highlighted
			// and its tween restarts. Otherwise the plain sprite is shown, its colour is reset and
			// the tween stops.
			if (hs_num >= needHs_num && dj_sxd_num >= needSxd_num)
			{
				upHeroStar.spriteName = "m0_jiafaguang";
				upHeroStar.MakePixelPerfect ();
				upHeroStar.GetComponent<UITweener> ().enabled = true;
				upHeroStar.GetComponent<UITweener> ().ResetToBeginning ();
				
			}
			else
			{
				upHeroStar.spriteName = "m0_jia";
				upHeroStar.MakePixelPerfect ();
				upHeroStar.color = Color.white;
				upHeroStar.GetComponent<UITweener> ().enabled = false;
			}


			//再判断等级

			Dictionary<string, PlayerProp> props = gameManager.dataManager.playerProps;
			bool canAddLevel = false;
			// Level-up is offered only while the hero is below the player's level and at least one
			// of the four listed props has a count above zero. This part reads the playerHero
			// field rather than heroCode1.
			if (playerHero.heroLevel < gameManager.dataManager.player.level)
			{
				
				if (props.ContainsKey ("dj_txd") && props ["dj_txd"].num > 0)
				{
					canAddLevel = true;
				}
				else if (props.ContainsKey ("dj_yxd") && props ["dj_yxd"].num > 0)
				{
					canAddLevel = true;
				}
				else if (props.ContainsKey ("dj_jxd") && props ["dj_jxd"].num > 0)
				{
					canAddLevel = true;
				}
				else if (props.ContainsKey ("dj_zxd") && props ["dj_zxd"].num > 0)
				{
					canAddLevel = true;
				}
				
				if (canAddLevel)
				{
					upHeroLevel.spriteName = "m0_jiafaguang";
					upHeroLevel.MakePixelPerfect ();
					upHeroLevel.GetComponent<UITweener> ().enabled = true;
					upHeroLevel.GetComponent<UITweener> ().ResetToBeginning ();
				}
				else
				{
					upHeroLevel.spriteName = "m0_jia";
					upHeroLevel.MakePixelPerfect ();
					upHeroLevel.color = Color.white;
					upHeroLevel.GetComponent<UITweener> ().enabled = false;
				}
				
				
			}
			else  //到达等级上限
			{
				upHeroLevel.spriteName = "m0_jia";
				upHeroLevel.MakePixelPerfect ();
				upHeroLevel.color = Color.white;
				upHeroLevel.GetComponent<UITweener> ().enabled = false;
				
			}
		}
	}

	/// <summary>
	/// 武将升级
	/// </summary>
	public void ShowUpHeroLevel ()
	{
		GameObject heroUpgradeLevel = gameManager.uiController.showForthLayerPage ("heroUpgradeLevel_3_2_4");
		heroUpgradeLevel.GetComponent<HeroUpgradeLevel> ().ShowAll (heroCode);
	}

	/// <summary>
	/// 武将缘分信息
	/// </summary>
	public void ShowFateInfo ()
	{
		// heroFates is created by ShowFates, so ShowAll must have run first; nothing opens when
		// the hero has no fates.
		if (heroFates.Count <= 0)
		{
			return;
		}
		GameObject fateInfo = gameManager.uiController.showForthLayerPage ("fateInfo_3_2_6");
		
		fateInfo.GetComponent<FateInfo> ().ShowAll (heroFates, heroCode);
	}

	/// <summary>
	/// 增加武将编号
	/// </summary>
	public void  AddHeroListNum()
	{
		// Steps forward and wraps from the last hero to the first; with 5 heroes, index 4 goes to
		// 0.
		if (heroInListNumber < heroCodeList.Count - 1)
		{
			heroInListNumber++;
			ShowAll (heroCodeList [heroInListNumber]);
		}
		else if (heroInListNumber == heroCodeList.Count - 1)
		{
			heroInListNumber = 0;
			ShowAll (heroCodeList [heroInListNumber]);
		}
		// Frees assets from the card and icons destroyed during the redraw.
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// 减少武将编号
	/// </summary> 
	public void  minusHeroListNum()
	{
		// Steps back and wraps from the first hero to the last; with 5 heroes, index 0 goes to 4.
		if (heroInListNumber > 0)
		{
			heroInListNumber--;
			ShowAll (heroCodeList [heroInListNumber]);
		}
		else if (heroInListNumber == 0)
		{
			heroInListNumber= heroCodeList.Count - 1;
			ShowAll (heroCodeList [heroInListNumber]);
		}
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Replaces the navigation list with the heroes' codes in the given order.
	/// </summary>
	public void  setHeroCodeList(List<PlayerHero>  lph)
	{
		heroCodeList.Clear ();
		for(int i=0;i<lph.Count;i++)
		{
			heroCodeList.Add (lph[i].heroCode);
		}
	}

	public void setHeroCodeList()
	{
		// Collects every owned hero and sorts them with HeroListComparator, so navigation follows
		// that order.
		List<PlayerHero> lph = new List<PlayerHero>();
		foreach (KeyValuePair < string, PlayerHero > item in gameManager.dataManager.playerHeros)
		{
			PlayerHero re = item.Value;
			lph.Add(re);
		}
		lph.Sort(new Com.Belveza.Sgyy.Init.HeroListComparator());
		setHeroCodeList(lph);
	}

	/// <summary>
	/// 删除武将技能
	/// </summary>
	public void DelectAllHead ()
	{
		// Clears the first child of each skill slot so that ShowSkill can attach new icons.
		for (int i = 0; i < skills.Length; i++)
		{
			if (skills [i].transform.childCount > 0)
			{
				Destroy (skills [i].transform.GetChild (0).gameObject);
			}
		}
	}

	/// <summary>
	/// 异步返回装备信息
	/// </summary>
	/// <param name="returnData">Return data.</param>
	
	private void changeEquipFromWWW (ChangeEquipReturnData returnData)
	{
		// Reply callback for both equip-all and unequip-all. It applies the returned data to the
		// local player data and then redraws the current hero.
		UpdatePlayer updatePlayer = new UpdatePlayer ();
		updatePlayer.UpdateData (returnData.data);
		
		ShowAll (playerHero.heroCode);
	}

	/// <summary>
	/// 一键装备
	/// </summary>
	public void OnClickPutOnAll ()
	{
		List<string> currentEquip = new List<string> ();
		List<string> playerEquips = GetBodyEquip ();
		for (int i = 0; i < playerEquips.Count; i++)
		{
			
			// For each empty slot i, slot type i+1 asks GetCanPutOnEquip for the best fitting bag
			// item; only those results are sent, as player equipment ids.
			if (string.IsNullOrEmpty (playerEquips [i]) && !string.IsNullOrEmpty (GetCanPutOnEquip ((i + 1))))
			{
				currentEquip.Add (GetCanPutOnEquip ((i + 1)));
			}
		}
		// No request is made when nothing can be equipped.
		if (currentEquip.Count < 1)
		{
			return;
		}
		string[] changeEquips = new string[currentEquip.Count];
		for (int i = 0; i < currentEquip.Count; i++)
		{
			changeEquips [i] = currentEquip [i];
		}
		ChangeEquipPostData changeEquip = new ChangeEquipPostData ();
		changeEquip.playerHeroId = gameManager.dataManager.playerHeros [heroCode].playerHeroId + string.Empty;
		changeEquip.playerId = gameManager.dataManager.player.playerId + string.Empty;
		changeEquip.playerEquipIds = changeEquips;
		// The request runs as a coroutine, and changeEquipFromWWW handles the reply.
		StartCoroutine (HttpHelper.putOnAll (this,changeEquip, changeEquipFromWWW));
		
	}

	/// <summary>
	/// 一键卸装
	/// </summary>
	public void OnClickPutOfAll ()
	{
		List<string> currentEquip = new List<string> ();
		List<string> playerEquips = GetBodyEquip ();
		
		for (int i = 0; i < playerEquips.Count; i++)
		{
			// Every worn item is sent, as equipment codes rather than player equipment ids.
			if (!string.IsNullOrEmpty (playerEquips [i]))
			{
				currentEquip.Add (playerEquips [i]);
			}
		}
		if (currentEquip.Count < 1)
		{
			return;
		}
		string[] changeEquips = new string[currentEquip.Count];
		for (int i = 0; i < currentEquip.Count; i++)
		{
			changeEquips [i] = currentEquip [i];
		}
		ChangeEquipPostData changeEquip = new ChangeEquipPostData ();
		changeEquip.playerHeroId = gameManager.dataManager.playerHeros [heroCode].playerHeroId + string.Empty;
		changeEquip.playerId = gameManager.dataManager.player.playerId + string.Empty;
		changeEquip.equipCodes = changeEquips;
		
		StartCoroutine (HttpHelper.putOffAll (this,changeEquip, changeEquipFromWWW));
		
	}

	/// <summary>
	/// 获取身上装备列表
	/// </summary>
	/// <returns>The body equip.</returns>
	public List<string> GetBodyEquip ()
	{
		List<string> playerEquips = new List<string> ();
		
		// The order is weapon, armor, helmet, amulet, book, horse. Empty slots keep their entry so
		// that indices stay aligned with cells and slot numbers.
		playerEquips.Add (playerHero.initEquipCodeWeapon);
		playerEquips.Add (playerHero.initEquipCodeArmor);
		playerEquips.Add (playerHero.initEquipCodeHelmet);
		playerEquips.Add (playerHero.initEquipCodeAmulet);
		playerEquips.Add (playerHero.initEquipCodeBook);
		playerEquips.Add (playerHero.initEquipCodeHorse);
		return playerEquips;
	}

	/// <summary>
	/// 返回背包装备
	/// </summary>
	/// <returns>The can put on equip.</returns>
	/// <param name="num">Number.</param>
	public string GetCanPutOnEquip (int num)
	{
		string equipCode = null;
		// Hero types outside 0 to 6 get no suggestion.
		if (( int )playerHero.heroType > 6|| ( int )playerHero.heroType < 0)
		{
			return null;
		}

		foreach (KeyValuePair < string, PlayerEquip > pe in gameManager.dataManager.playerEquips)
		{
			PlayerEquip tmpEE = pe.Value;
			
			Nortadex.Page.Equip tmpE = gameManager.equipDic [tmpEE.equipCode];
			// Among owned items with a count above 0 and the requested slot type, keeps the one
			// with the highest magical value for hero types above 2, and the highest physical
			// value otherwise. Ties keep the first item found. For example, a type 4 hero with
			// weapons of magical value 10 and 15 gets the 15.
			if (tmpEE.num > 0 && tmpE.equipType == num)
			{
				if (string.IsNullOrEmpty (equipCode))
				{
					equipCode = tmpEE.equipCode;
				}
				else
				{
					
					if ((int)playerHero.heroType > 2 && gameManager.equipDic [equipCode].magicalValue < tmpE.magicalValue)
					{
						equipCode = tmpEE.equipCode;
					}
					if ((int)playerHero.heroType <= 2 && gameManager.equipDic [equipCode].physicalValue < tmpE.physicalValue)
					{
						equipCode = tmpEE.equipCode;
					}
				}
			}
		}
		if (string.IsNullOrEmpty (equipCode))
		{
			return null;
		}
		// Returns the chosen item's player equipment id as a string, or null when nothing fits.
		return gameManager.dataManager.playerEquips [equipCode].playerEquipId + string.Empty;
		
	}

	/// <summary>
	/// 显示兵种规则
	/// </summary>
	public void ShowArmyRule ()
	{

		armyRule.SetActive (true);
	}

	/// <summary>
	/// 隐掉兵种规则
	/// </summary>
	public void CloseArmyRule ()
	{
		armyRule.SetActive (false);
	}

}
