/*
 * Builds an eight-slot lineup from the player's heroes and submits it to the server. heroCodes,
 * heroItems and the heroPictrue slot widgets share one index: a slot holds a hero code, the list
 * tile linked to it, and the head drawn in it. initHeros rebuilds the scrollable list of
 * HeroTeamInfoGameObject tiles and masks those already placed. A tile click lands in
 * OnTeamHeroGameObjClick, which uses the first free slot, or in DelectTeamHero; a slot click goes
 * to TeamHeroCommClick. OnClickChange checks the lineup, converts codes to player hero ids and
 * posts them; the response closes the page and refreshes the PointRaceInfoPage that opened it.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Nortadex.Hero;

public class PointRaceTeamInfoPage : ManagerFinder
{
    public GameObject scrollView;
    private GameObject heroGrid;
    public GameObject[] heroPictrue;
    public UILabel teamPowerValue;
    /// <summary>
    /// Current type filter for the list, where 0 means all; kept so that every rebuild reuses it.
    /// </summary>
    private int heroType = 0;
    private PointRaceInfoPage my_pointRaceInfoPage;
    public UIScrollBar scrollBar;
    public GameObject sideBarOnTeam, showHeroInfoLB;
    /// <summary>
    /// Tile linked to each slot by slot index, so removing a hero from a slot can unmask its tile.
    /// </summary>
    private HeroTeamInfoGameObject[] heroItems = new HeroTeamInfoGameObject[8];
    private string[] heroCodes = new string[8];
    /// <summary>
    /// Saved scroll position; -1 means none, and initHeros restores it only when it is above 0.
    /// </summary>
    private float barValueNum = -1;

    void Start()
    {
        // The hint label appears from level 10 up, the same threshold at which a long press on a
        // tile opens hero details.
        if (gameManager.dataManager.player.level > 9)
        {
            showHeroInfoLB.SetActive(true);
        }
        else
        {
            showHeroInfoLB.SetActive(false);
        }
    }



    public void ShowAll(PointRaceInfoPage pointRaceInfoPage)
    {
        my_pointRaceInfoPage = pointRaceInfoPage;

        // With every slot cleared, the power that initHeros writes over the emptied text is 0.
        for (int j = 0; j < heroCodes.Length; j++)
        {
            heroCodes[j] = null;
        }
        teamPowerValue.text = string.Empty;
        initHeros(heroType);

    }

    public void ShowAll(PlayerFormation playerFormation, PlayerHero[] heros, PointRaceInfoPage pointRaceInfoPage)
    {
        // An absent or empty code string is treated as an empty formation.
        if (playerFormation.playerHeroCodes == null || playerFormation.playerHeroCodes.Equals(""))
        {
            ShowAll(pointRaceInfoPage);
            return;
        }
        my_pointRaceInfoPage = pointRaceInfoPage;

        if (playerFormation.sumPowerValue != null)
        {
            // This is shown only briefly, because the computed sum written further down replaces
            // it.
            teamPowerValue.text = playerFormation.sumPowerValue + "";
        }

        // Split keeps empty pieces, so they are dropped here; for example, "a||b|" gives [a, b].
        string[] codes = playerFormation.playerHeroCodes.Split('|');
        List<string> ls = new List<string>();
        foreach (string code in codes)
        {
            if (!string.IsNullOrEmpty(code))
            {
                ls.Add(code);
            }
        }

        string[] strs = ls.ToArray();
        // Only the first eight codes fill slots; unused slots become null.
        for (int j = 0; j < heroCodes.Length; j++)
        {
            if (strs.Length > j)
            {
                heroCodes[j] = strs[j];
            }
            else
            {
                heroCodes[j] = null;
            }
        }


        // heros must list the heroes in the same order as the codes. Both heros and heroPictrue
        // need at least as many entries as there are codes.
        for (int i = 0; i < strs.Length; i++)
        {
            heroPictrue[i].gameObject.SetActive(true);
            // A code missing from heroInfoDict still occupies its slot in heroCodes, but gets no
            // head.
            if (strs[i] != null && gameManager.heroInfoDict.ContainsKey(strs[i]))
            {
                GameObject all = GameObject.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                MyUtil.initOneObject(all, heroPictrue[i].transform.GetChild(0).gameObject);
                AllHeadWidget allHead = all.GetComponent<AllHeadWidget>();
                allHead.ShowHead(strs[i], ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.Level,
                       heros[i].heroLevel.Value);
                YouWantHeadType headType = new YouWantHeadType();
                headType.starLevel = heros[i].starLevel.Value;
                headType.postionFather = all;
                headType.headType = YouWantHeadType.HeadType.Star;
                allHead.HeadFactory(headType);
            }
            heroPictrue[i].transform.FindChild("heroPictrue").localPosition = Vector3.zero;
        }
        teamPowerValue.text = ShowPowerValue().ToString();
        initHeros(heroType);

    }




    public void initHeros(int type)
    {

        // Power is recomputed from heroCodes before the list is rebuilt.
        teamPowerValue.text = ShowPowerValue().ToString();
        deleteAllHeros();
        // The old grid is destroyed and a fresh one is created on every rebuild, so tiles never
        // accumulate.
        heroGrid = GameObject.Instantiate(Resources.Load("Prefabs/page/hero/gridHero")) as GameObject;
        MyUtil.initOneObject(heroGrid, scrollView);
        heroGrid.GetComponent<UIGrid>().cellHeight = 175;

        heroType = type;
        SetSideBar.SetLabelBig(heroType, sideBarOnTeam);

        List<PlayerHero> heroNamels = new List<PlayerHero>();
        foreach (KeyValuePair<string, PlayerHero> pair in gameManager.dataManager.playerHeros)
        {
            PlayerHero playerHero = pair.Value;
            // Indexing heroInfoDict requires every owned hero code to be present there.
            HeroInfo heroInfo = gameManager.heroInfoDict[playerHero.heroCode];


            PlayerHero ph = gameManager.dataManager.playerHeros[playerHero.heroCode];
            // Type 0 keeps every hero; any other value keeps only heroes of that type.
            if (type != 0)
            {
                if (ph.heroType != type)
                {
                    continue;
                }
            }
            heroNamels.Add(playerHero);
        }

        heroNamels.Sort(new HeroListComparator());

        for (int i = 0; i < heroNamels.Count; i++)
        {
            GameObject hero_game = GameObject.Instantiate(Resources.Load("Prefabs/page/hero/heroGameObject")) as GameObject;
            MyUtil.initOneObject(hero_game, heroGrid);
            hero_game.name = string.Format("hero_{0}", (i + 1));
            HeroTeamInfoGameObject hero = hero_game.GetComponent<HeroTeamInfoGameObject>();
            hero.playerHero = heroNamels[i];
            hero.isShowHeroType = true;//是否显示英雄的类型
            // Passing this page routes the tile's clicks and long presses back here rather than to
            // HeroTeamInfo.
            hero.ShowTeamInfoGameObject(this);

            string heroId = gameManager.dataManager.playerHeros[heroNamels[i].heroCode].playerHeroId.ToString();
            // Heroes already in a slot are masked and linked to that slot. A code found in two
            // slots ends with the later index in inTeamNuber, while both heroItems entries point
            // to the same tile.
            for (int j = 0; j < heroCodes.Length; j++)
            {
                if (!string.IsNullOrEmpty(heroCodes[j]))
                {
                    if (heroCodes[j] == heroNamels[i].heroCode)
                    {
                        hero.SetHeadMask(true);
                        hero.inTeamNuber = j;
                        heroItems[j] = hero;
                    }
                }
            }
        }

        // The UIAnchor is turned off only when the grid holds more than six tiles.
        if (heroGrid.transform.childCount > 6)
        {
            heroGrid.GetComponent<UIAnchor>().enabled = false;
        }
        scrollView.GetComponent<UIScrollView>().ResetPosition();
        // The saved position is applied after ResetPosition so that the reset does not overwrite
        // it.
        if (barValueNum > 0)
        {
            scrollBar.value = barValueNum;
        }
    }

    public void deleteAllHeros()
    {
        if (heroGrid != null)
        {
            Destroy(heroGrid);
        }
    }

    public void OnClose()
    {
        // The opening page is refreshed before the third layer closes.
        if (my_pointRaceInfoPage != null)
        {
            my_pointRaceInfoPage.ShowAll();
        }
        gameManager.uiController.closeThirdLayer();
    }

    public void OnClickChange()
    {
        // The first two slots must both hold a head before anything is sent.
        if (heroPictrue[0].transform.FindChild("heroPictrue").transform.childCount == 0 ||
            heroPictrue[1].transform.FindChild("heroPictrue").transform.childCount == 0)
        {
            CommonMethod.ShowPrompt("请选择首发武将");
            return;
        }

        string codes = CommonMethod.getHeroCodes(heroCodes);

        if (string.IsNullOrEmpty(codes))
        {
            CommonMethod.ShowPrompt("争霸队伍不足8人");
            return;
        }

        // The returned string must split on '|' into at least eight codes; fewer shows the same
        // prompt as an empty result.
        string[] hs = codes.Split('|');

        if (hs.Length < 8)
        {
            CommonMethod.ShowPrompt("争霸队伍不足8人");
            return;
        }

        string[] ids = new string[hs.Length];

        for (int i = 0; i < hs.Length; i++)
        {
            // Each code must be a key in playerHeros; its playerHeroId becomes the string sent.
            ids[i] = gameManager.dataManager.playerHeros[hs[i]].playerHeroId + "";
        }

        PointRaceTeamPostData ccrp = new PointRaceTeamPostData();
        ccrp.playerId = gameManager.dataManager.player.playerId + "";
        ccrp.playerHeroIds = ids;
        // The request runs as a coroutine on this component, and pointRaceFormationFromWWW runs
        // with the response.
        StartCoroutine(HttpHelper.pointRaceFormation(this, ccrp,
            pointRaceFormationFromWWW));
    }

    private void pointRaceFormationFromWWW(PointRaceReturnData returnData)
    {
        // The response content is not inspected; the page just closes.
        OnClose();
    }


    public void OnTeamHeroOneClick()
    {
        // Slot buttons one to eight map to indexes 0 to 7.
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

    public void OnTeamHeroSixClick()
    {
        TeamHeroCommClick(5);
    }

    public void OnTeamHeroSevenClick()
    {
        TeamHeroCommClick(6);
    }

    public void OnTeamHeroEightClick()
    {
        TeamHeroCommClick(7);
    }

    private void TeamHeroCommClick(int number)
    {
        // Clicking an empty slot does nothing.
        if (heroPictrue[number].transform.FindChild("heroPictrue").transform.childCount == 0)
        {
            return;
        }
        Destroy(heroPictrue[number].transform.FindChild("heroPictrue").transform.GetChild(0).gameObject);
        heroCodes[number] = null;
        teamPowerValue.text = ShowPowerValue() + "";
        // Normally the slot's tile is unmasked. When no tile is linked, such as a slot filled by
        // ShowAll whose hero is outside the current filter, the whole list is rebuilt so the masks
        // follow heroCodes.
        if (heroItems[number] != null)
        {
            heroItems[number].SetHeadMask(false);
            heroItems[number].inTeamNuber = -1;
        }
        else
        {
            Debug.Log("出现BUG，看到这行请通知我。");
            initHeros(heroType);
        }


    }

    public void OnTeamHeroGameObjClick(string code, HeroTeamInfoGameObject heroObj)
    {
        for (int i = 0; i < heroPictrue.Length; i++)
        {
            // Takes the first slot whose head holder is empty; if every slot is full, the click
            // does nothing.
            if (heroPictrue[i].transform.FindChild("heroPictrue").transform.childCount == 0)
            {
                heroPictrue[i].gameObject.SetActive(true);
                heroCodes[i] = code;
                heroObj.inTeamNuber = i;
                heroObj.SetHeadMask(true);
                heroItems[i] = heroObj;
                teamPowerValue.text = ShowPowerValue().ToString();

                GameObject all = GameObject.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                // The head is parented to the slot's first child, while the emptiness check counts
                // children of the child named heroPictrue. These need to be the same object for
                // the slot to read as filled.
                MyUtil.initOneObject(all, heroPictrue[i].transform.GetChild(0).gameObject);
                AllHeadWidget allHead = all.GetComponent<AllHeadWidget>();
                allHead.ShowHead(code, ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.Level,
                       gameManager.dataManager.playerHeros[code].heroLevel.Value);
                YouWantHeadType headType = new YouWantHeadType();
                headType.starLevel = gameManager.dataManager.playerHeros[code].starLevel.Value;
                headType.postionFather = all;
                headType.headType = YouWantHeadType.HeadType.Star;
                allHead.HeadFactory(headType);
                return;
            }
        }
        return;
    }

    private int ShowPowerValue()
    {
        // Sums powerValue over filled slots whose code is an owned hero; for example, slots at
        // 1200 and 800 give 2000.
        int num = 0;
        for (int i = 0; i < heroCodes.Length; i++)
        {
            if (heroCodes[i] != null && gameManager.dataManager.playerHeros.ContainsKey(heroCodes[i]))
            {
                num += gameManager.dataManager.playerHeros[heroCodes[i]].powerValue.Value;
            }

        }
        return num;
    }


    //这里得嗯传取消了的那个英雄对象
    public void DelectTeamHero(int index, HeroTeamInfoGameObject heroObj)
    {
        heroCodes[index] = null;
        heroItems[index] = null;
        // The slot must hold a head, since its first grandchild is destroyed without a check.
        Destroy(heroPictrue[index].transform.GetChild(0).GetChild(0).gameObject);
        heroObj.inTeamNuber = -1;
        heroObj.SetHeadMask(false);
        teamPowerValue.text = ShowPowerValue().ToString();
    }

    public void SetBarValueNum()
    {
        if (scrollBar != null)
        {
            // Stores the current scroll position, as a long press does before opening hero
            // details, so the next initHeros can restore it.
            barValueNum = scrollBar.value;
        }
    }

    public void SetBarValueNum(float num)
    {
        if (scrollBar != null)
        {
            // The value is stored only when a scroll bar is assigned; -1 clears the saved
            // position.
            barValueNum = num;
        }
    }

    public int GetHeroType()
    {
        return heroType;
    }
}
