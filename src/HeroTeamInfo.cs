/*
 * Drives a team-selection panel. The player fills up to five slots from a scrollable, sorted list
 * of owned heroes and sees, slot by slot, the army restraint against an enemy line-up and fate
 * highlights. The slot array heroCodes is the shared state: the ShowAll variants and the entry
 * methods (arena, expedition, instance, guild instance, tower) fill or clear it from a stored
 * PlayerFormation, initHeros then builds the list and masks heroes already in slots, and the click
 * handlers add or remove codes while keeping heroItems, the head pictures and the power total in
 * step. The entry methods rebind the start button to their own handler, which joins the non-empty
 * slots with '|', mostly stores them with dataManager.flushPlayerFormations under a mode key, and
 * then requests a fight, starts one or enters the instance. onHeroUp shows restraint marks only
 * once ShowFightHeros has set the enemy codes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Nortadex.Hero;
using Com.Belveza.Sgyy.Fight;
using static Com.Belveza.Sgyy.Fight.Util;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using FateData = Com.Belveza.Sgyy.Fight.FateData;

public class HeroTeamInfo : HintBase
{
	/// <summary>
	/// Per-slot restraint markers, indexed like heroCodes: spriteKZ flashes when a restraint
	/// exists, and onHeroUp then swaps it for spriteEnemyBkz when my slot restrains the enemy, or
	/// spriteMyBkz when the enemy restrains mine.
	/// </summary>
	public UISprite[] spriteKZ;
	public UISprite[] spriteMyBkz;
	public UISprite[] spriteEnemyBkz;
	/// <summary>
	/// Per-slot fate highlights; checkHeroFate fades them in for slots whose hero gains a fate from
	/// the newly added hero, and hides them again after a delay.
	/// </summary>
	public UISprite[] spriteMyFate;
	public GameObject scrollView;
	private GameObject heroGrid;
	/// <summary>
	/// Five team slot frames, each holding a child named heroPictrue whose child count is the
	/// empty-slot test in TeamHeroCommClick and OnTeamHeroGameObjClick. Frames above a slot limit
	/// are deactivated by ShowInstanceTeam or SetTeamLimt and are then skipped when adding.
	/// </summary>
	public GameObject[] heroPictrue;
	public GameObject[] fightHeroPictrue;
    
	public UILabel teamName;
	public UILabel teamPowerValue;
	public UILabel fightTeamPowerValue;
	public GameObject startToFight;

    //Pvp战斗 参
	private PlayerPvp fightPlayerPvp;
    public bool isArena = false;
    public bool isExpedition = false;
    /// <summary>
    /// Enemy line-up from ShowFightHeros, compared position by position with heroCodes in onHeroUp;
    /// while it is null no restraint mark is shown.
    /// </summary>
    private string[] enemyHeroCodes;
    //-------------------------------
    //更换一个队伍中的英雄
    //更新当前阵型刷新阵型
    private PlayerFormation PlayerFM;

    /// <summary>
    /// Own arena rank, sent with the PvP match request.
    /// </summary>
    private int myRank;
    public GameObject sideBarOnTeam;
    public bool isChangeTeam = false;

    public GameObject HWBGSprite;
    /// <summary>
    /// List item linked to each slot, so removing a hero from a slot can unmask its list entry
    /// without rebuilding the list; initHeros refills the links whenever it rebuilds.
    /// </summary>
    public HeroTeamInfoGameObject[] heroItems = new HeroTeamInfoGameObject[5];
	/// <summary>
	/// Team slots 0 to 4; null or empty means an empty slot. Every save, power total and restraint
	/// check reads this array.
	/// </summary>
	private string[] heroCodes = new string[5];

    public UIScrollBar scrollBar;
    public GameObject showHeroInfoLB;
    /// <summary>
    /// Saved scroll bar value; -1, or any value not above 0, leaves initHeros with the reset scroll
    /// position.
    /// </summary>
    private float barValueNum = -1;
    /// <summary>
    /// Hero list filter passed to initHeros; 0 lists every type.
    /// </summary>
    private int heroType;
    /// <summary>
    /// Required hero side for instance and tower teams; 0 turns the side check in initHeros off.
    /// </summary>
    private int heroSide;
    private int heroMaxNum = 5;
    /// <summary>
    /// playerHeroId strings, not hero codes, of banned heroes; initHeros masks their list items.
    /// </summary>
    private List<string> liminateHeroIdList;

    /// <summary>
    /// When set, OnClickChange hands heroCodes to it instead of sending a save request, and
    /// CloseThis calls it with null.
    /// </summary>
    public delegate_object onPageCloseEvent;
    /// <summary>
    /// False when the instance difficulty differs from the stored one; ChangeInstanceTeam then
    /// deletes the formation stored for the old difficulty before saving.
    /// </summary>
    private bool isLastTeam = true;
    private string instanceType;
    private string instanceDiff;
    private string leaderHero;
    /// <summary>
    /// Hero that must be in an instance or tower team; it is only replaced by a non-empty value, so
    /// otherwise it keeps the value from an earlier setup.
    /// </summary>
    private string mustNeedHeroCode;

    /// <summary>
    /// Formation key built as 'guildTeam' plus the team type, e.g. type 2 gives guildTeam2.
    /// </summary>
    private string guildTeamType;
    private int guildInstanceId;

	void Start () 
	{
        // Starts with every hero type listed, refreshes the restraint marks for the current slots
        // and hides all fate highlights. The hero info label appears only above player level 9, so
        // level 10 shows it and level 9 hides it.
        heroType = 0;
        flushHerosKZ();
        checkHeroFate(null);

        if (gameManager.dataManager.player.level != null && gameManager.dataManager.player.level > 9)
        {
            showHeroInfoLB.SetActive(true);
        }
        else
        {
            showHeroInfoLB.SetActive(false);
        }
	}

    // 远征显示出战武将
    public void ShowAll(bool isExpedition, string heroCodes, string powerValue)
    {
        // Expedition entry: the enemy is shown only when codes are given, expedition mode binds
        // the start button to ReadyToPassFight, and the stored pass formation is loaded, or an
        // empty team if there is none.
        this.isExpedition = isExpedition;
        if (!string.IsNullOrEmpty(heroCodes))
        {
            ShowFightHeros(heroCodes, powerValue);
        }
        if (isExpedition)
        {
            // Clearing onClick first stops handlers bound by an earlier entry method from firing
            // along with this one.
            startToFight.gameObject.GetComponent<UIButton>().onClick.Clear(); EventDelegate e = new EventDelegate(this, "ReadyToPassFight");
            EventDelegate.Add(startToFight.gameObject.GetComponent<UIButton>().onClick, e);
        }
        PlayerFormation playerFormation = dataManager.getPlayerFormation("pass");
        if (playerFormation != null)
        {
            ShowAll(playerFormation);
        }
        else
        {
            ShowAll();
        }
    }

	public void ShowAll()
	{
        // Empties all five slots and the power label, then rebuilds the list, so no hero is masked
        // as being in the team.
        for(int i=0;i<5;i++)
        {
            heroCodes[i] = null;
        }
        teamPowerValue.text = string.Empty;
        initHeros(heroType);
	}

    public void ShowAll(PlayerPvp playerPvp, int myRank, bool isArena)
	{
        // Arena entry: loads the pvp formation (pass when isArena is false), packs its codes into
        // the leading slots, shows the opponent line-up and binds the start button to
        // OnReadyToFightClick.
        for (int i = 0; i < 5; i++)
        {
            heroCodes[i] = null;
        }
		teamPowerValue.text = string.Empty;

		Debug.Log ("--------------------isArena " + isArena);

        PlayerFormation playerFormation = dataManager.getPlayerFormation(isArena ? "pvp" : "pass");
        if (playerFormation != null)
        {
			int index = 0;
            // Empty parts are skipped, so codes are packed forward, e.g. 'a||b' fills slots 0 and
            // 1 with a and b.
            string[] temp = playerFormation.playerHeroCodes.Split('|');
            temp = ChangeHeroCodes(temp);

            for (int i = 0; i < temp.Length; i++)
            {
                if (!string.IsNullOrEmpty(temp[i]))
                {
                    heroCodes[index++] = temp[i];
                }
            }
        }

		if (playerPvp.playerFormation != null)
        {
			// The opponent's stored formation becomes the enemy line-up, with its summed power
			// shown.
			ShowFightHeros(playerPvp.playerFormation.playerHeroCodes, playerPvp.playerFormation.sumPowerValue + string.Empty);
		}

		fightPlayerPvp = playerPvp;
		this.myRank = myRank;
		this.isArena = isArena;

		startToFight.gameObject.GetComponent<UIButton>().onClick.Clear();
    	EventDelegate e = new EventDelegate (this, "OnReadyToFightClick");
		EventDelegate.Add(startToFight.gameObject.GetComponent<UIButton>().onClick, e);

        // ShowAll(PlayerFormation) fills heroCodes again from the same formation and builds the
        // slot heads; without a formation only the list is built.
        if (playerFormation != null)
        {
            ShowAll(playerFormation);
        }
        else
        {
            initHeros(heroType);
        }
	}

    public void ShowAll(PlayerFormation playerFormation, List<string> liminateHeroIdList=null)
    {
        // Shows a stored formation in the slots. The codes are split on '|', empty parts are
        // dropped, ChangeHeroCodes corrects them, the first five go into slots 0 upward and the
        // rest of the slots are set to null. A head with its star level is then built for each
        // known code, and the list, restraint marks and fate highlights are refreshed before the
        // base Start runs. A null or empty code string falls back to ShowAll().
        this.liminateHeroIdList = liminateHeroIdList;
 
        // The button reads 'save team' only when a team is being changed outside an expedition.
        if (startToFight != null && !isExpedition && isChangeTeam)
        { 
            startToFight.transform.FindChild("Label").GetComponent<UILabel>().text = "保存阵容";
        }
        PlayerFM = playerFormation;

        if (playerFormation.playerHeroCodes == null || playerFormation.playerHeroCodes.Equals(string.Empty))
        {
            ShowAll();
            return;
        }
        if (playerFormation.sumPowerValue != null)
        {
            teamPowerValue.text = playerFormation.sumPowerValue + "";
        }

        string[] temp;
        temp = playerFormation.playerHeroCodes.Split('|');
        List<string> tempHeroList = new List<string>();
        Debug.Log("---------------temp " + playerFormation.playerHeroCodes);
        foreach (string s in temp)
        {
            if (!string.IsNullOrEmpty(s))
            {
                tempHeroList.Add(s);
            }
            
        }

        List<string> tempNewList = tempHeroList;

        string[] tempCodes = tempNewList.ToArray();
        tempCodes = ChangeHeroCodes(tempCodes);

        // In an expedition, a hero whose passTroopsNumber is 0 leaves its slot null, so it is
        // neither drawn nor counted in the power total.
        if (isExpedition)
        {
            for (int i = 0; i < tempCodes.Length; i++)
            {
                if (gameManager.dataManager.playerHeros.ContainsKey(tempCodes[i]))
                {
                    if (gameManager.dataManager.playerHeros[tempCodes[i]].passTroopsNumber.Value == 0)
                    {
                        tempCodes[i] = null;
                    }
                }
            }

        }

        // Slots beyond the formation's length are cleared, e.g. three codes leave slots 3 and 4
        // null.
        for (int i = 0; i < 5; i++)
        {                   
            if (tempCodes.Length > i)
            {
                heroCodes[i] = tempCodes [i];  
            }
            else
            {
                heroCodes[i] = null;
            }
			Debug.Log ("---------------heroCodes[i " + heroCodes[i]);
        }

        // A frame is activated for every code position, including positions nulled above, which
        // stay without a head.
        for (int i = 0; i < tempCodes.Length; i++)
        {
            heroPictrue[i].gameObject.SetActive(true);
            if (tempCodes[i] != null && gameManager.heroInfoDict.ContainsKey(tempCodes[i]))
            {
                GameObject heroRim = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                // The head goes under the frame's first child; TeamHeroCommClick later finds it
                // there through the child count.
                MyUtil.initOneObject(heroRim, heroPictrue[i].transform.GetChild(0).gameObject);
                AllHeadWidget headWidget = heroRim.GetComponent<AllHeadWidget>();
                headWidget.ShowHead(tempCodes[i], ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.None, 0);
                YouWantHeadType headType = new YouWantHeadType();
                headType.starLevel = gameManager.dataManager.playerHeros[tempCodes[i]].starLevel.Value;
                headType.postionFather = heroRim;
                headType.headType = YouWantHeadType.HeadType.Star;
                headWidget.HeadFactory(headType);
            }
            heroPictrue[i].transform.FindChild("heroPictrue").localPosition = Vector3.zero;
        }
        // The total from ShowPowerValue replaces the sumPowerValue written above, so only slotted
        // heroes count.
        teamPowerValue.text = ShowPowerValue().ToString();
        initHeros(heroType);
        flushHerosKZ();
        checkHeroFate(null);
        base.Start();
    }

    //--------------------------------------------------------

	public void initHeros(int type)
	{
		// Rebuilds the hero list from scratch. The old grid is destroyed and a new one created,
		// owned heroes matching type (0 for all) are sorted with HeroListComparator, and one item
		// is added for each. An item is masked when its hero is banned or already in a slot. For
		// side-limited teams, heroes with another side or no side are also masked and their
		// buttons disabled.
		teamPowerValue.text = ShowPowerValue().ToString();

        deleteAllHeros();
        heroGrid = Instantiate(Resources.Load("Prefabs/page/hero/gridHero")) as GameObject;
        MyUtil.initOneObject(heroGrid, scrollView);
        heroGrid.GetComponent<UIGrid>().cellHeight = 175f;
		// Stores the filter so later rebuilds, such as the one in TeamHeroCommClick, and the side
		// bar use the same type.
		heroType = type;
        SetSideBar.SetLabelBig(heroType,sideBarOnTeam);
        List<PlayerHero> tempList = new List<PlayerHero>();
        foreach (KeyValuePair<string, PlayerHero> kvp in gameManager.dataManager.playerHeros)
        {
            PlayerHero temp = kvp.Value;
            HeroInfo heroInfo = gameManager.heroInfoDict[temp.heroCode];
            PlayerHero playerHero = gameManager.dataManager.playerHeros[temp.heroCode];
            if (type != 0 && playerHero.heroType != type)
            {
                continue;
            }
            tempList.Add(temp);
        }
        tempList.Sort(new HeroListComparator());
        for (int i = 0; i < tempList.Count; i++)         
        {
            GameObject teamInfoObj = Instantiate(Resources.Load("Prefabs/page/hero/heroGameObject")) as GameObject;
            MyUtil.initOneObject(teamInfoObj, heroGrid);
            teamInfoObj.name = string.Format("hero_{0}", ((i + 1)));
            HeroTeamInfoGameObject teamInfoObjScript = teamInfoObj.GetComponent<HeroTeamInfoGameObject>();
            teamInfoObjScript.playerHero = tempList[i];
            teamInfoObjScript.isShowHeroType = true;

            // In an expedition, heroes with no troops left get a cover and a disabled button, so
            // they cannot be added.
            if (isExpedition)
            {
                teamInfoObjScript.ShowPassTeamInfoGameObject();
                if (gameManager.dataManager.playerHeros[tempList[i].heroCode].passTroopsNumber == 0)
                {
                    GameObject mask = Instantiate(Resources.Load("Prefabs/page/hero/dieHero")) as GameObject;
                    MyUtil.initOneObject(mask, teamInfoObj);
                    mask.GetComponent<UISprite>().depth = 6;
                    teamInfoObj.GetComponent<UIButton>().enabled = false;
                }
            }
            else
            {
                teamInfoObjScript.ShowTeamInfoGameObject(null);
            }
            string playerHeroId = gameManager.dataManager.playerHeros[tempList[i].heroCode].playerHeroId.ToString();
            // A banned hero is only masked; it is never linked to a slot, so heroItems is not set
            // for it.
            if (liminateHeroIdList != null && liminateHeroIdList.IndexOf(playerHeroId) != -1)
            {
                teamInfoObjScript.SetHeadMask(true);
            }
            else
            {
                // Links the item to its slot so later removals can unmask it; heroItems is filled
                // only here and in the add and remove handlers.
                for (int ii = 0; ii < heroCodes.Length; ii++)
				{
					if (!string.IsNullOrEmpty(heroCodes [ii]) && heroCodes [ii] == tempList [i].heroCode)
					{
						teamInfoObjScript.SetHeadMask (true);
						teamInfoObjScript.inTeamNuber = ii;
						heroItems [ii] = teamInfoObjScript;
					}
				}
            }

            if (heroSide != 0)
            {
                PlayerHero temp = tempList[i];
                if (temp.heroSide == null || temp.heroSide != heroSide)
                {
                    teamInfoObjScript.SetHeadMask(true);
                    teamInfoObj.GetComponent<UIButton>().enabled = false;
                }
            }
        }
        // With more than six items the anchor is turned off, so it no longer holds the grid in
        // place while it scrolls.
        if (heroGrid.transform.childCount > 6)
        {
            heroGrid.GetComponent<UIAnchor>().enabled = false;
        }
        scrollView.GetComponent<UIScrollView>().ResetPosition();
        // Restores the scroll position saved with SetBarValueNum.
        if (barValueNum > 0)
        {
            scrollBar.value = barValueNum;
        }
	}

    /// <summary>
    /// Destroys the grid together with every hero item under it.
    /// </summary>
    public void deleteAllHeros()
    {
        if (heroGrid != null)
        {
            Destroy(heroGrid);
        }
    }
    public void OnClose()
    {
        // Closing the panel runs the same save path as the save button.
        OnClickChange();
    }

    public void CloseThis()
	{
        // Notifies the caller with null before the third layer closes, so a cancelled close
        // differs from the team passed by OnClickChange.
        if (onPageCloseEvent != null)
        {
            onPageCloseEvent(null);
        }
		gameManager.uiController.closeThirdLayer ();
	}
	
	public void SetTeamName(string str)
	{
		teamName.text = str;
	}
    
    private void changeHeroTeamAddFromWWW(HeroTeamInfoAddReturnData returnData)
    {
        // After a new team is created, player data is updated from the reply, the team overview in
        // the second layer is refreshed and this panel closes.
        UpdatePlayer updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);

        gameManager.uiController.secondLayerObject.GetComponent<HeroTeam>().ShowAll();
        gameManager.uiController.closeThirdLayer ();

    }
    private void changeHeroTeamUpdateFromWWW(HeroTeamInfoUpdataReturnData returnData)
    {
        //更换队伍成功   //界面cell队伍不变化
        for (int i =0;i < returnData.data.formations.Count ;i++)
        {
            if (returnData.data.formations[i].scene.Value == 1)
            {
                UpdatePlayer updatePlayer = new UpdatePlayer();
                updatePlayer.UpdateData(returnData.data);
                gameManager.uiController.secondLayerObject.GetComponent<HeroTeam>().ShowAll();
                gameManager.uiController.closeThirdLayer();
                return;
            }
            else if (returnData.data.formations[i].scene.Value == 2)
            {
                gameManager.uiController.closeSecondLayer();
                gameManager.uiController.showArena();

                return;
            }

        }

    }
    
	public void OnClickChange()
    {
		string heroCodeString = CommonMethod.getHeroCodes (heroCodes);
        if (onPageCloseEvent != null)
        {
            if (string.IsNullOrEmpty(heroCodeString))
            {
                DangerousOperation();
                return;
            }
            onPageCloseEvent(heroCodes);
            gameManager.uiController.closeThirdLayer();
        }
        else 
        {
            if (string.IsNullOrEmpty(heroCodeString))
            {
                // With no stored formation, an empty team is discarded and nothing is sent.
                if (PlayerFM == null || PlayerFM.playerFormationId == null)
                {
                    gameManager.uiController.closeThirdLayer();
                    return;
                }
                // A formation whose id is 0 continues past this check to the update request below.
                if (PlayerFM.playerFormationId != 0)
                {
                    DangerousOperation();
                    return;
                }
            }
            // CommonMethod.getHeroCodes gives a '|'-joined code string; each part is mapped to its
            // playerHeroId for the request.
            string[] heroCodeArray = heroCodeString.Split('|');
            if (PlayerFM == null || PlayerFM.playerFormationId==null)
            {
                Debug.Log("进来了ADD");
                HeroTeamInfoAddPostData postData = new HeroTeamInfoAddPostData();
                postData.playerId = gameManager.dataManager.player.playerId + "";
                postData.playerHeroIds = new string[heroCodeArray.Length];
                for (int i = 0; i < heroCodeArray.Length; i++)
                {
                    // The add path looks each code up directly, while the update path below skips
                    // codes that are not owned and leaves their entries null.
                    postData.playerHeroIds[i] = gameManager.dataManager.playerHeros[heroCodeArray[i]].playerHeroId.Value + "";
                }

                StartCoroutine( HttpHelper.changeHeroTeamAdd(this, postData,changeHeroTeamAddFromWWW));

            }
            else if (PlayerFM != null && PlayerFM.playerFormationId != null)
            {
                Debug.Log("进的UPADTE");
                HeroTeamInfoUpdataPostData postData = new HeroTeamInfoUpdataPostData();
                postData.playerHeroIds = new string[heroCodeArray.Length];
                postData.playerId = gameManager.dataManager.player.playerId + "";
                postData.playerFormationId = PlayerFM.playerFormationId + "";
                for (int i = 0; i < heroCodeArray.Length; i++)
                { 
                    if(gameManager.dataManager.playerHeros.ContainsKey(heroCodeArray[i]))
                    {
                        postData.playerHeroIds[i] = gameManager.dataManager.playerHeros[heroCodeArray[i]].playerHeroId.Value + "";
                    }
                }
                StartCoroutine(HttpHelper.changeHeroTeamUpdata(this, postData, changeHeroTeamUpdateFromWWW));
            }
        }
	}

	public void OnTeamHeroOneClick()
	{
		// The five slot handlers map the slot buttons to indices 0 to 4.
		TeamHeroCommClick(0);
	}

	public void OnTeamHeroTwoClick()
	{
		TeamHeroCommClick(1);
	}

	public void OnTeamHeroThreeClick()
	{
		TeamHeroCommClick(2);
	}

	public void OnTeamHeroFourClick()
	{
		TeamHeroCommClick(3);
	}

	public void OnTeamHeroFiveClick()
	{
		TeamHeroCommClick(4);
	}

    public void flushHerosKZ()
    {
        // Recomputes the restraint mark for every slot, e.g. after the enemy or the team changes.
        for (int i = 0; i < 5; i++) { onHeroUp(i, heroCodes[i]); }
    }

    private void checkHeroFate(String heroup)
    {
        // Called with the code of the hero just added; with null or empty it only hides all fate
        // highlights. Otherwise FateData.getFates returns a flag per team code, and each flagged
        // slot fades in over 0.5 seconds and is hidden again after the delay, with its tween
        // removed.
        if (string.IsNullOrEmpty(heroup))
        {
            for (int i = 0; i < heroCodes.Length; i++) { spriteMyFate[i].gameObject.SetActive(false); }
            return;
        }
        Dictionary<String, bool> result = FateData.getFates(heroCodes, heroup);
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (!string.IsNullOrEmpty(heroCodes[i]) && result.ContainsKey(heroCodes[i]) && result[heroCodes[i]])
            {
                spriteMyFate[i].gameObject.SetActive(true);
                TweenAlpha ta = TweenAlpha.Begin(spriteMyFate[i].gameObject, 0.5f, 1f); ta.from = 0f; ta.style = UITweener.Style.Once;
                // The lambda captures j, a fresh copy per iteration; in a C# for loop every
                // closure shares i and would see its final value.
                int j = i;
                ActionDelayTime adt = ActionDelayTime.creat(spriteMyFate[j].gameObject, 1, delegate()
                {
                    spriteMyFate[j].gameObject.SetActive(false);
                    Destroy(spriteMyFate[j].GetComponent<TweenAlpha>());
                });
            }
            else { spriteMyFate[i].gameObject.SetActive(false); }
        }
    }


    public void onHeroUp(int index, string code)
    {
		// Compares the hero in a slot with the enemy at the same position. armyRestraint above 1
		// gives kz 1, below 1 gives -1, and exactly 1, a missing code or an unknown hero gives 0.
		// Any fate highlight still showing for the slot is cancelled first.
		if (index < spriteMyFate.Length && spriteMyFate [index].gameObject.activeSelf) {
			Destroy (spriteMyFate [index].GetComponent<TweenAlpha> ());
			spriteMyFate [index].gameObject.SetActive (false);
		}
        // Without restraint sprites there is nothing more to show.
        if (spriteKZ == null || spriteKZ.Length == 0) return;
        int kz = 0;
        if (!string.IsNullOrEmpty(code) && enemyHeroCodes != null && enemyHeroCodes.Length > index)
        {
            String enemy = enemyHeroCodes[index];
            if (!string.IsNullOrEmpty(enemy))
            {
                HeroInfo hi_my = gameManager.heroInfoDict.ContainsKey(code) ? gameManager.heroInfoDict[code] : null;
                HeroInfo hi_enemy = gameManager.heroInfoDict.ContainsKey(enemy) ? gameManager.heroInfoDict[enemy] : null;
                if (hi_my != null && hi_enemy != null)
                {
                    double gz = FightFormula.armyRestraint(hi_my.armyType, hi_enemy.armyType);
                    if (gz > 1) { kz = 1; }
                    else if (gz < 1) { kz = -1; }
                }
            }
        }
        // With no restraint, all three markers are hidden and any running fade is removed.
        if (kz == 0) {
            TweenAlpha ta = spriteKZ[index].GetComponent<TweenAlpha>();
            if (ta != null) { Destroy(ta); }
            spriteKZ[index].gameObject.SetActive(false);
            spriteEnemyBkz[index].gameObject.SetActive(false);
            spriteMyBkz[index].gameObject.SetActive(false);
        }
        else if (kz == 1) { spriteKZ[index].gameObject.SetActive(true); spriteKZ[index].spriteName = "m2_kezhi1"; spriteEnemyBkz[index].gameObject.SetActive(false); spriteMyBkz[index].gameObject.SetActive(false); }
        else if (kz == -1) { spriteKZ[index].gameObject.SetActive(true); spriteKZ[index].spriteName = "m2_kezhi2"; spriteEnemyBkz[index].gameObject.SetActive(false); spriteMyBkz[index].gameObject.SetActive(false); }
        // The marker fades in over 0.5 seconds; when the fade ends it hides and leaves
        // spriteEnemyBkz for kz 1 or spriteMyBkz for kz -1. onFinished is cleared first so that
        // only this handler runs.
        if (kz != 0)
        {
            TweenAlpha ta = TweenAlpha.Begin(spriteKZ[index].gameObject, 0.5f, 1f); ta.onFinished.Clear(); ta.from = 0f;
            ta.onFinished.Add(new EventDelegate(
           delegate()
           {
               spriteKZ[index].gameObject.SetActive(false);
               if (kz == 1) 
               { 
                   spriteEnemyBkz[index].gameObject.SetActive(true); 
               }
               else if (kz == -1) 
               { 
                   spriteMyBkz[index].gameObject.SetActive(true); 
               }
           }));

        }
    }

	private void TeamHeroCommClick(int number)
    {
        // Removes the hero from a slot; out-of-range indices and empty slots are ignored. The head
        // is destroyed, the frame sprite reset, the code cleared, the restraint mark and power
        // total updated and the list item unmasked. If the slot had no linked list item, the whole
        // list is rebuilt to bring the masks back in line.
        if (number < 0 || number > 4 || heroPictrue[number].transform.FindChild("heroPictrue").transform.childCount == 0)
        {
            return;
        }
		Destroy(heroPictrue[number].transform.FindChild ("heroPictrue").transform.GetChild (0).gameObject);
		heroPictrue[number].GetComponent<UISprite>().spriteName = "m0_wjk5";
		heroCodes[number] = null;
		onHeroUp(number, null);
		teamPowerValue.text = ShowPowerValue()+string.Empty;
		
		if(heroItems[number] != null)
		{
			heroItems[number].SetHeadMask(false);
			heroItems[number].inTeamNuber = -1;
		}
		else
		{
			//出现BUG，请记录
			Debug.Log("出现BUG，看到这行请通知我。");
			initHeros(heroType);
		}
	}

    public void OnTeamHeroGameObjClick(string code, HeroTeamInfoGameObject heroObj) 
	{
        // Adds a clicked list hero to the first slot that is active and has no head; when every
        // active slot is full, nothing changes. The fate check runs after the code is stored,
        // because getFates reads heroCodes.
        for (int i = 0; i < 5; i++)
        {
            if (heroPictrue[i].transform.FindChild("heroPictrue").transform.childCount == 0 && heroPictrue[i].activeSelf) 
			{			
				heroCodes[i] = code;
				onHeroUp(i, code);
                checkHeroFate(code);
				heroObj.inTeamNuber = i;
				heroObj.SetHeadMask(true);
				heroItems[i] = heroObj;
				teamPowerValue.text = ShowPowerValue().ToString();
				GameObject heroRim = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;	
				MyUtil.initOneObject(heroRim,heroPictrue[i].transform.GetChild(0).gameObject);
                AllHeadWidget headWidget = heroRim.GetComponent<AllHeadWidget>();
                headWidget.ShowHead(code, ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.None, 0);
                YouWantHeadType headType = new YouWantHeadType();
                headType.starLevel = gameManager.dataManager.playerHeros[code].starLevel.Value;
                headType.postionFather = heroRim;
                headType.headType = YouWantHeadType.HeadType.Star;
                headWidget.HeadFactory(headType);
				// Stops at the first free slot, so one click fills one slot.
				break;
			}
        }
    }

    private int ShowPowerValue()
    {
        // Sums the powerValue of owned heroes in the slots; empty or unknown codes add nothing, so
        // an empty team gives 0.
        int value = 0;
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (heroCodes[i] != null && gameManager.dataManager.playerHeros.ContainsKey(heroCodes[i]))
            {
                value += gameManager.dataManager.playerHeros[heroCodes[i]].powerValue.Value;
            }
        }
        return value;
    }

    //-- 开始匹配对手--//
    public void OnReadyToFightClick()
    { 
        // Saves the slots as the pvp formation, then sends the PvP match request with both
        // players' ids and ranks and the playerHeroIds of the owned heroes in the slots. A '|'
        // follows every listed hero not in the last slot, e.g. heroes in slots 0 and 2 give
        // 'a|c|'.
        Debug.Log("On readytoFight");

		string heroCodeString = string.Empty;

        // The UI state is set before the empty-team check, so it stays set even when the warning
        // is shown.
        gameManager.uiState = GameManagerController.UIState.PVP_START;

        OnReadyToFightPostData postData = new OnReadyToFightPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.rank = myRank + "";
        postData.oppoPlayerId = fightPlayerPvp.playerId.Value + "";
		postData.oppoRank = fightPlayerPvp.currentRank.Value + "";
		
		List<string> tempList = new List<string> ();
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (heroCodes[i] != null && !heroCodes[i].Equals(string.Empty) && gameManager.dataManager.playerHeros.ContainsKey(heroCodes[i]))
            {
                tempList.Add (heroCodes[i]);
                heroCodeString += heroCodes[i];
                if (i < heroCodes.Length - 1)
				{
                    heroCodeString += "|";   
                }
            }
        }
        postData.playerHeroIds = new string[tempList.Count];
        for (int i = 0; i < tempList.Count; i++)
        {
            postData.playerHeroIds[i] = gameManager.dataManager.playerHeros[tempList[i]].playerHeroId + "";
        }

		// An empty team shows the warning; nothing is saved or sent.
		if (string.IsNullOrEmpty (heroCodeString)) 
        {
            DangerousOperation();
			return;
		}

        PlayerFormation playerFormation = new PlayerFormation();
        playerFormation.playerHeroCodes = heroCodeString;
        // Saving under pvp lets the arena entry load this team next time.
        dataManager.flushPlayerFormations("pvp", playerFormation);
		//请求Pvp匹配
        StartCoroutine(HttpHelper.fight_Pvp(this, postData, ReadyToFightFromWWW)); 
    }

    //得到Pvp匹配对手请求
    private void ReadyToFightFromWWW (ReturnData returnData)
    {
        // Hands the fight result and the reply to FightLogic, which plays the PvP fight.
        Debug.Log("readyFightFromWWW+++++++++");
        FightLogic.instance.result = returnData.data.fightEnd.result;
        FightLogic.instance.startPvpFight(gameManager, dataManager, returnData);
    }

    public void ReadyToPassFight()       
    {
        // Saves the slots as the pass formation and starts the expedition fight through
        // FightLogic, with no request made here; an empty team shows the warning instead.
        PlayerFormation playerFormation = new PlayerFormation();
		playerFormation.playerHeroCodes = CommonMethod.getHeroCodes(heroCodes);
		
		if (playerFormation.playerHeroCodes == null || playerFormation.playerHeroCodes.Equals(string.Empty))
		{
           DangerousOperation();
			return;
		}
        dataManager.flushPlayerFormations("pass", playerFormation);
        FightLogic.instance.startPassFight(gameManager, dataManager);
     }

    private void ReadyToPassFightFromWWW(PlayerPassReturnData returnData)
    {
        // Refreshes the expedition page in the second layer and closes this panel.
        Debug.Log("readyPassFightFromWWW+++++++++");
        Debug.Log("远征战斗结束");
        gameManager.uiController.secondLayerObject.GetComponent<Expedition>().OnClickShowAll();
        CloseThis();
    }

    public void DelectTeamHero(int index, HeroTeamInfoGameObject heroObj)
    {
        // Removes the hero at index for a caller holding its list item: the slot link is cleared,
        // the head under the frame's first child destroyed, the item unmasked and the power total
        // updated.
        heroCodes[index] = null;
        onHeroUp(index, null);
        heroItems[index] = null;
        Destroy(heroPictrue[index].transform.GetChild(0).GetChild(0).gameObject);
        heroPictrue[index].GetComponent<UISprite>().spriteName = "m0_wjk5";
        heroObj.inTeamNuber = -1;
        heroObj.SetHeadMask(false);
        teamPowerValue.text = ShowPowerValue().ToString();
    }
	public string[] ChangeHeroCodes(string[] tempCodes)
	{
		// Corrects codes in place and returns the same array. Any non-empty code not found among
		// the owned heroes loses its last character, e.g. 'abc1' becomes 'abc'. Only one character
		// is removed, whether or not the shortened code is owned.
		for (int i = 0; i < tempCodes.Length; i++) 
		{
			if(!gameManager.dataManager.playerHeros.ContainsKey(tempCodes [i]))
			{
				//原始的没有++例[0]169.0	 [1 ] 172.0   [2]174.1  [3]178.0
				if(!string.IsNullOrEmpty(tempCodes[i]))
				{
					tempCodes[i] = tempCodes[i].Substring(0,tempCodes[i].Length-1);
				}
			}
		}
		return tempCodes;
	}

    public void ShowFightHeros(string heros,string powerValue)
    {
        // Stores the corrected enemy codes for onHeroUp, while the enemy heads are drawn from the
        // raw string. In an expedition the enemy power is shown as '?'.
        enemyHeroCodes = ChangeHeroCodes(heros.Split('|'));

		if (!isExpedition)
        {
			fightTeamPowerValue.text = powerValue;
		}else{
			fightTeamPowerValue.text = "?";
		}
        CommonMethod.ShowFightHeros(fightHeroPictrue, heros, true);
    }

    public void ShowInstanceTeam(int heroSide, int num, string mustHeroCode, string type, string diff, string leaderHero = null, string banHero = null)
    {
        // Instance entry: stores the side, slot count and banned and required heroes, and hides
        // the frames above num. It loads the formation saved for this instance type, cut to num
        // heroes, only when it was saved for the same difficulty, and binds the start button to
        // ChangeInstanceTeam.
        this.heroSide = heroSide;
        heroMaxNum = num;
        if (!string.IsNullOrEmpty(banHero))
        {
            // Banned codes are converted to playerHeroId strings; codes that are not owned are
            // skipped.
            liminateHeroIdList = new List<string>();
            string[] tempArray = banHero.Split('|');
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (gameManager.dataManager.playerHeros.ContainsKey(tempArray[i]))
                {
                    liminateHeroIdList.Add(gameManager.dataManager.playerHeros[tempArray[i]].playerHeroId.ToString());
                }
            }
        }
        instanceType = type;
        instanceDiff = diff;
        this.leaderHero = leaderHero;
        if (!string.IsNullOrEmpty(mustHeroCode))
        {
            mustNeedHeroCode = mustHeroCode;
        }
        // Hides frames from the top down, e.g. num 3 hides frames 4 and 3, and num 5 hides none.
        for (int i = 5; i > num; i--)
        {
            heroPictrue[i - 1].gameObject.SetActive(false);
        }
        // getPFKey returns the difficulty last saved for this type; an empty result means none
        // yet, so the current difficulty is recorded at once.
        string diffString = dataManager.getPFKey(type);
        if (!string.IsNullOrEmpty(diffString))
        {
            if (diff.Equals(diffString))
            {
                PlayerFormation playerFormation = dataManager.getPlayerFormation(instanceType + diffString);
                if (playerFormation == null)
                {
                    ShowAll();
                }
                else 
                {
                    playerFormation = GetLimitTeam(playerFormation, num);
                    if (playerFormation != null)
                    {
                        ShowAll(playerFormation);
                    }
                    else 
                    {
                        ShowAll();
                    }                    
                }
            }
            else
            {
                // A different difficulty starts with an empty team and marks the old formation for
                // removal in ChangeInstanceTeam.
                isLastTeam = false;
                ShowAll();
            }
        }
        else
        {
            dataManager.setPFKey(instanceType, instanceDiff);
            ShowAll();
        }
        startToFight.gameObject.GetComponent<UIButton>().onClick.Clear();
        EventDelegate e = new EventDelegate(this, "ChangeInstanceTeam");
        EventDelegate.Add(startToFight.gameObject.GetComponent<UIButton>().onClick, e);
        if (startToFight != null)
         {
			 startToFight.transform.FindChild ("Label").GetComponent<UILabel> ().text = "开启副本";
		}
    }
    public void ChangeInstanceTeam()
    {
        // Joins the non-empty slots into 'a|b|c' and checks the required hero. It then saves the
        // formation under type plus difficulty, records it as the current instance team, and
        // enters the instance with leaderHero or, if already inside one, closes the panel. With no
        // required hero, any one filled slot passes the check.
        bool isContainMustHero = false;
        PlayerFormation tempPlayerFormation = new PlayerFormation();
        tempPlayerFormation.playerHeroCodes = string.Empty;
        List<string> tempList = new List<string>();
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (string.IsNullOrEmpty(heroCodes[i]))
            {
                continue;
            }
            tempList.Add(heroCodes[i]);
            if (string.IsNullOrEmpty(mustNeedHeroCode))
            {
                isContainMustHero = true;
            }
            else if(heroCodes[i]==mustNeedHeroCode)
            {
                if (heroCodes[i].Equals(mustNeedHeroCode))
                {
                    isContainMustHero = true;
                }
            }
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            if (i < tempList.Count - 1)
            {
                tempPlayerFormation.playerHeroCodes = tempPlayerFormation.playerHeroCodes + tempList[i] + "|";
            }
            else
            {
                tempPlayerFormation.playerHeroCodes += tempList[i];
            }
        }
        // The required-hero prompt comes before the empty-team check, so an empty team with a
        // required hero shows this prompt instead of the warning.
        if (!isContainMustHero && !string.IsNullOrEmpty(mustNeedHeroCode))
        {
            string tips = "缺少必上的武将";
            // The message uses the hero's name when it is known, otherwise the fixed text.
            if (gameManager.heroInfoDict.ContainsKey(mustNeedHeroCode))
            {
                tips = gameManager.heroInfoDict[mustNeedHeroCode].heroName + WarningInterface.MUST_NEEDHERO;
            }
            GameObject temp = gameManager.uiController.showPopup("Prefabs/page/prompt");
            temp.GetComponent<PromptShow>().ShowAll(tips, true);
            return;
        }
        if (tempPlayerFormation.playerHeroCodes == null || tempPlayerFormation.playerHeroCodes.Equals(string.Empty))
        {
            DangerousOperation();
            return;
        }

        string teamTestType = instanceType + instanceDiff;

        // On a difficulty change, the formation under the old key is deleted and the new
        // difficulty recorded before the save below.
        if (!isLastTeam)
        {
            string instanceDiffType = dataManager.getPFKey(instanceType);
            dataManager.delectPFKey(instanceType + instanceDiffType);
            dataManager.setPFKey(instanceType, instanceDiff);
            isLastTeam = true;
        }
        dataManager.flushPlayerFormations(teamTestType, tempPlayerFormation);
        gameManager.currInstanceTeam = teamTestType;

        if (!gameManager.isInInstance)
        {
            gameManager.uiController.EnterInstance(leaderHero);
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
    }

    private void DangerousOperation()
    {
        // Shows the shared warning prompt on the fourth layer; the save and start handlers use it
        // when no hero is chosen.
        string tips = WarningInterface.HEROTEAMINFO;
        GameObject temp = gameManager.uiController.showForthLayerPage("prompt");
        temp.GetComponent<PromptShow>().ShowAll(tips);
    }

    public void SetButtonName(string name)
    {
        // Sets the start button label, but only when the button exists.
        if (startToFight != null)
        {
            startToFight.transform.FindChild("Label").GetComponent<UILabel>().text = name;
        }
    }

    public void ShowGuildInstanceTeam(string fightHeros, int type, int instanceId)
    {
        // Guild instance entry: shows the enemy with a power of 0, binds the start button to
        // StarGuildInstanceFight and loads the formation saved under the guild team key.
        ShowFightHeros(fightHeros, 0+"");
        startToFight.gameObject.GetComponent<UIButton>().onClick.Clear();
        EventDelegate eventD = new EventDelegate(this, "StarGuildInstanceFight");
        EventDelegate.Add(startToFight.gameObject.GetComponent<UIButton>().onClick, eventD);
        if (startToFight != null)
        {
            startToFight.transform.FindChild("Label").GetComponent<UILabel>().text = "开始战斗";
        }
        guildInstanceId = instanceId;
        guildTeamType = "guildTeam" + type;
        PlayerFormation fromationData = dataManager.getPlayerFormation(guildTeamType);
        if (fromationData == null)
        {
            ShowAll();
        }
        else 
        {
            ShowAll(fromationData);
        }
    }

    public void StarGuildInstanceFight()
    {
        // Saves the non-empty slots under the guild team key and records the key and instance id
        // on RNAR, then asks the server to start the guild instance fight; an empty team shows the
        // warning.
        PlayerFormation tempPlayerFormation = new PlayerFormation();
        tempPlayerFormation.playerHeroCodes = string.Empty;
        List<string> tempList = new List<string>();
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (string.IsNullOrEmpty(heroCodes[i]))
            {
                continue;
            }
            tempList.Add(heroCodes[i]);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            if (i < tempList.Count - 1)
            {
                tempPlayerFormation.playerHeroCodes = tempPlayerFormation.playerHeroCodes + tempList[i] + "|";
            }
            else
            {
                tempPlayerFormation.playerHeroCodes += tempList[i];
            }
        }

        if (tempPlayerFormation.playerHeroCodes == null || tempPlayerFormation.playerHeroCodes.Equals(string.Empty))
        {
            DangerousOperation();
            return;
        }
        string teamTestType = guildTeamType;
        dataManager.flushPlayerFormations(teamTestType, tempPlayerFormation);
        gameManager.uiController.RNAR.guildInstanceCurrTeam = teamTestType;
        gameManager.uiController.RNAR.guildInstanceId = guildInstanceId;
        GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
        postData.playerId = gameManager.dataManager.player.playerId+"";
        postData.instanceId = guildInstanceId+"";
        postData.guildId = gameManager.dataManager.player.guildId+"";
        StartCoroutine(HttpHelper.guildInstanceFight(this, postData, guildInstanceFightFromWWW));
    }

    private void guildInstanceFightFromWWW(GuildInstanceReturnData returnData)
    {
        // A non-empty waitMsg is shown as a tip and no fight starts.
        if (!string.IsNullOrEmpty(returnData.data.waitMsg))
        {
            CommonDialog.showTipDialog(returnData.data.waitMsg);
            return;
        }

        PlayerFormation tempFormationData = dataManager.getPlayerFormation(guildTeamType);
        // Returned enemies are copied with the encounter code into a ReturnHeroListData, and the
        // fight starts with the formation just saved; when no enemies are returned, no fight
        // starts.
        if (returnData.data.enemyHeros != null && returnData.data.enemyHeros.Count > 0)
        {
            ReturnHeroListData tempReturnData = new ReturnHeroListData();
            tempReturnData.data = new FightReturnData();
            tempReturnData.data.enemyHeros = new List<HeroData>();
            tempReturnData.data.enemyHeros = returnData.data.enemyHeros;
            tempReturnData.data.encounterCode = returnData.data.encounterCode;
            FightLogic.instance.startFight(FightEnterType.GuildInstance, tempReturnData, gameManager, tempFormationData);            
        }
    }

    public void ShowTowerTeam(string fightHeros, int? num = null, int? heroSide = null, string mustHeroCode = null, string banHero = null)
    {
        // Tower entry: shows the enemy, binds StarTowerFight, shows the enemy power as '?' and
        // applies the limits and the saved tower formation through SetTeamLimt.
        ShowFightHeros(fightHeros, "0");
        startToFight.gameObject.GetComponent<UIButton>().onClick.Clear();
        EventDelegate eventD = new EventDelegate(this, "StarTowerFight");
        EventDelegate.Add(startToFight.gameObject.GetComponent<UIButton>().onClick, eventD);
        if (startToFight != null)
        {
            startToFight.transform.FindChild("Label").GetComponent<UILabel>().text = "开始战斗";
        }
        fightTeamPowerValue.text = "?";
        SetTeamLimt("tower", num, heroSide, mustHeroCode, banHero);
    }

    public void StarTowerFight()
    {
        // Builds the team as the guild fight does but saves it under the 'tower' key and adds the
        // required-hero check, which here runs after the empty-team check.
        PlayerFormation tempPlayerFormation = new PlayerFormation();
        tempPlayerFormation.playerHeroCodes = string.Empty;
        bool isContainMustHero = false;
        List<string> tempList = new List<string>();
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (string.IsNullOrEmpty(heroCodes[i]))
            {
                continue;
            }
            tempList.Add(heroCodes[i]);
            if (string.IsNullOrEmpty(mustNeedHeroCode))
            {
                isContainMustHero = true;
            }
            else if (heroCodes[i] == mustNeedHeroCode && heroCodes[i].Equals(mustNeedHeroCode))
            {
                isContainMustHero = true;
            }
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            if (i < tempList.Count - 1)
            {
                tempPlayerFormation.playerHeroCodes = tempPlayerFormation.playerHeroCodes + tempList[i] + "|";
            }
            else
            {
                tempPlayerFormation.playerHeroCodes += tempList[i];
            }
        }

        if (tempPlayerFormation.playerHeroCodes == null || tempPlayerFormation.playerHeroCodes.Equals(string.Empty))
        {
            DangerousOperation();
            return;
        }
        if (!isContainMustHero)
        {
            CommonMethod.ShowPrompt("缺少必上武将");
            return;
        }
        string teamTestType = "tower";
        dataManager.flushPlayerFormations(teamTestType, tempPlayerFormation);
        TowerPostData postData = new TowerPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.towerFight(this, postData, towerFightFromWWW));
    }

    private void towerFightFromWWW(TowerReturnData returnData)
    {
        // Starts the tower fight with the returned enemies and the saved tower formation; no
        // enemies means no fight.
        PlayerFormation tempFormationData = dataManager.getPlayerFormation("tower");
        if (returnData.data.enemyHeros != null && returnData.data.enemyHeros.Count > 0)
        {
            ReturnHeroListData tempReturnData = new ReturnHeroListData();
            tempReturnData.data = new FightReturnData();
            tempReturnData.data.enemyHeros = new List<HeroData>();
            tempReturnData.data.enemyHeros = returnData.data.enemyHeros;
            tempReturnData.data.encounterCode = returnData.data.encounterCode;
            FightLogic.instance.startFight(FightEnterType.Tower, tempReturnData, gameManager, tempFormationData);
        }
    }

    private void SetTeamLimt(string teamName, int? num = null, int? heroSide = null, string mustHeroCode = null, string banHero = null)
    {
        // Applies optional limits: the side and required hero only when given, and banned heroes
        // converted from codes to playerHeroId strings. A slot count applies only from 1 to 4, so
        // null, 0 or 5 keep all five frames. The saved formation is then shown, cut to the count
        // when one applies.
        if (heroSide.HasValue)
        {
            this.heroSide = heroSide.Value;
        }
        if (!string.IsNullOrEmpty(mustHeroCode))
        {
            mustNeedHeroCode = mustHeroCode;
        }
        if (!string.IsNullOrEmpty(banHero))
        {
            liminateHeroIdList = new List<string>();
            string[] tempArray = banHero.Split('|');
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (gameManager.dataManager.playerHeros.ContainsKey(tempArray[i]))
                {
                    liminateHeroIdList.Add(gameManager.dataManager.playerHeros[tempArray[i]].playerHeroId.ToString());
                }
            }
        }
        bool isLimitNum = num.HasValue && num.Value > 0 && num.Value < 5;
        if (isLimitNum)
        {
            for (int i = 5; i > num.Value; i--)
            {
                heroPictrue[i - 1].gameObject.SetActive(false);
            }
        }
        PlayerFormation playerFormation = dataManager.getPlayerFormation(teamName);
        if (playerFormation == null)
        {
            ShowAll();
        }
        else if (isLimitNum)
        {
            playerFormation = GetLimitTeam(playerFormation, num.Value);
            if (playerFormation != null)
            {
                ShowAll(playerFormation);
            }
            else
            {
                ShowAll();
            }
        }
        else
        {
            ShowAll(playerFormation);
        }
    }

    private PlayerFormation GetLimitTeam(PlayerFormation pf, int num)
    {
        // Keeps the first num codes, rewriting playerHeroCodes on the object passed in. E.g.
        // 'a|b|c|d' with num 2 becomes 'a|b'. A string with num or fewer parts is returned
        // unchanged, and num 0 with a longer string gives null.
        if (pf == null)
        {
            return null;
        }
        string[] tempArray = pf.playerHeroCodes.Split('|');
        List<string> tempList = new List<string>();
        if (tempArray.Length > num)
        {
            for (int i = 0; i < num; i++)
            {
                tempList.Add(tempArray[i]);
            }
        }
        else
        {
            return pf;
        }
        if (tempList.Count > 0)
        {
            string heroCodeString = string.Empty;
            for (int i = 0; i < tempList.Count; i++)
            {
                if (i < tempList.Count - 1)
                {
                    heroCodeString = heroCodeString + tempList[i] + "|";
                }
                else
                {
                    heroCodeString += tempList[i];
                }
            }
            pf.playerHeroCodes = heroCodeString;
            return pf;
        }
        return null;
    }

    public void SetBarValueNum()
    {
        // Saves the current scroll position so the next initHeros restores it.
        if (scrollBar != null)
        {
            barValueNum = scrollBar.value;
        }
    }

    public void SetBarValueNum(float num)
    {
        // Saves the given position, but only when the scroll bar exists.
        if (scrollBar != null)
        {
            barValueNum = num;
        }
    }

    public int GetHeroType()
    {
        return heroType;
    }
}
