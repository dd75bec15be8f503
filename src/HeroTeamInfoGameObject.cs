/*
 * Drives one hero tile used both in a plain hero list and in team-building pages. The owner picks
 * a mode. ShowHeroListGameObject makes a click open hero details and may light a red dot.
 * ShowTeamInfoGameObject or ShowPassTeamInfoGameObject make a click add the hero to a lineup or,
 * once the tile is masked, remove it. The grey mask (haveMask) and inTeamNuber are the state the
 * team page reads and writes to know whether and where the hero sits. Clicks go to the
 * PointRaceTeamInfoPage passed in, or to the HeroTeamInfo on the UI controller's third layer when
 * none was given.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Http;
public class HeroTeamInfoGameObject : ManagerFinder
{
    public PlayerFormation playerFormation;
    public PlayerHero playerHero;
    public UILabel teamName;
    /// <summary>
    /// True while the grey mask is shown; it decides whether a click adds the hero or removes it.
    /// </summary>
    private bool haveMask;
    private GameObject headMask;//英雄头头像上蒙的灰色
    /// <summary>
    /// Set only by ShowPassTeamInfoGameObject; ShowAll then draws a troop bar instead of the hero
    /// name.
    /// </summary>
    private bool isPassTeam;
    public bool isShowHeroType;//选择武将界面是否显示英雄的类型。
    private PointRaceTeamInfoPage my_pointRaceTeamInfoPage;
    public UISprite redDot;
    public GameObject heroPicture;
    /// <summary>
    /// Seconds the current press has been held; reset on release or once the long press fires.
    /// </summary>
    private float tempshijian;
    private bool pressed = false;

    //*********从争霸里面带过来的东西戳这里******//
    public int inTeamNuber = -1;
    /// <summary>
    /// True only in team mode, the only mode in which a long press opens hero details.
    /// </summary>
    private bool isInTeam;
    //*********************************//
    private HeroList heroList;





    public void OnTeamInfoGameObjClick()
    {
        HeroTeamInfoGameObject hero = transform.GetComponent<HeroTeamInfoGameObject>();
        // An unmasked tile is not yet in the lineup, so the click asks the page to place the hero.
        if (!haveMask)
        {
            if (my_pointRaceTeamInfoPage != null)
            {
                my_pointRaceTeamInfoPage.OnTeamHeroGameObjClick(playerHero.heroCode, hero);
            }
            else
            {
                gameManager.uiController.thirdLayerObject.GetComponent<HeroTeamInfo>().OnTeamHeroGameObjClick(
                playerHero.heroCode, hero);
            }
        }
        else
        {
            // A masked tile without a slot index is ignored.
            if (inTeamNuber >= 0)
            {
                if (my_pointRaceTeamInfoPage != null)
                {
                    my_pointRaceTeamInfoPage.DelectTeamHero(inTeamNuber, hero);
                }
                else
                {
                    gameManager.uiController.thirdLayerObject.GetComponent<HeroTeamInfo>().DelectTeamHero(inTeamNuber, hero);
                }
            }
        }
    }

    void Update()
    {
        if (gameManager.dataManager.player.level > 9)
        {
            if (isInTeam)
            {
                if (pressed)
                {
					// The timer is incremented before the comparison, so details open on the first
					// frame the press has lasted over 0.6 seconds. The scroll position is saved
					// first so the list can return to it.
					if ((tempshijian += Time.deltaTime) > 0.6f && playerHero != null)
                    {
                        tempshijian = 0;
                        CommonMethod.ShowHeroInfo(playerHero.heroCode);
                        if (my_pointRaceTeamInfoPage != null)
                        {
                            my_pointRaceTeamInfoPage.SetBarValueNum();
                        }
                        else
                        {
                            gameManager.uiController.thirdLayerObject.GetComponent<HeroTeamInfo>().SetBarValueNum();
                        }
                        pressed = false;
                    }
                }
            }
        }
    }

    public void OnPressed()
    {
        pressed = true;
    }

    public void OnReleased()
    {
        pressed = false;
        tempshijian = 0;
    }

    public void ShowAll()
    {
        GameObject all = GameObject.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(all, heroPicture);
        AllHeadWidget allHead = all.GetComponent<AllHeadWidget>();

        if (isShowHeroType)
        {
            allHead.ShowHead(playerHero.heroCode, ItemPictureWidget.HeadPictureShowType.hero_type, ItemPictureWidget.HeadNumType.Level, playerHero.heroLevel.Value);
        }
        else
        {
            allHead.ShowHead(playerHero.heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.Level, playerHero.heroLevel.Value);
        }
        YouWantHeadType headType = new YouWantHeadType();
        headType.starLevel = playerHero.starLevel.Value;
        headType.postionFather = all;
        if (isPassTeam)
        {
            // The troop count is scaled so 10000 fills the bar; for example, 2500 gives 0.25.
            headType.barValue = playerHero.passTroopsNumber.Value / 10000.0f;
            headType.headType = YouWantHeadType.HeadType.Star_Bar;
        }
        else
        {
            // The name comes from heroInfoDict, so the hero code must be a key there.
            headType.name = gameManager.heroInfoDict[playerHero.heroCode].heroName;
            headType.headType = YouWantHeadType.HeadType.Name_Star;
        }
        allHead.HeadFactory(headType);
    }

    public void ShowHeroListGameObject(PlayerHero playerHero, HeroList heroList)
    {
        this.playerHero = playerHero;
        this.heroList = heroList;

        // Red dot for a possible star upgrade. The HS and SXD tables are indexed by quality minus
        // 2 and star minus 1; for example, quality 3 at star 2 reads [1, 1]. So quality must be at
        // least 2 and star at least 1.
        if (playerHero.starLevel < 5)
        {
            int hsNum = UpgradeStar.HS[playerHero.heroQuality.Value - 2, playerHero.starLevel.Value - 1];
            int sxdNum = UpgradeStar.SXD[playerHero.heroQuality.Value - 2, playerHero.starLevel.Value - 1];
            if (gameManager.dataManager.playerProps.ContainsKey("hs_" + playerHero.heroCode) &&
                gameManager.dataManager.playerProps.ContainsKey("dj_sxd"))
            {
                if (gameManager.dataManager.playerHeros[playerHero.heroCode].starLevel.Value < 5
                    && gameManager.dataManager.playerProps["hs_" + playerHero.heroCode].num >= hsNum
                    && gameManager.dataManager.playerProps["dj_sxd"].num >= sxdNum)
                {
                    redDot.gameObject.SetActive(true);
                }
            }
        }

        // Second red-dot condition: the hero is below the player's level and at least one of the
        // four listed props is held.
        if (playerHero.heroLevel < gameManager.dataManager.player.level)
        {
            Dictionary<string, PlayerProp> playerProps = gameManager.dataManager.playerProps;
            if ((playerProps.ContainsKey("dj_txd") && playerProps["dj_txd"].num > 0) ||
                (playerProps.ContainsKey("dj_yxd") && playerProps["dj_yxd"].num > 0) ||
                (playerProps.ContainsKey("dj_jxd") && playerProps["dj_jxd"].num > 0) ||
                (playerProps.ContainsKey("dj_zxd") && playerProps["dj_zxd"].num > 0))
            {
                redDot.gameObject.SetActive(true);
            }
        }

        // Each call adds another click delegate; none are removed here.
        transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(ShowHeroAttribute));
        isInTeam = false;
        ShowAll();
    }

    public void ShowTeamInfoGameObject(PointRaceTeamInfoPage p = null)
    {
        transform.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnTeamInfoGameObjClick));
        my_pointRaceTeamInfoPage = p;
        isInTeam = true;
        ShowAll();
    }

    public void ShowPassTeamInfoGameObject()
    {
        // Must be set before ShowTeamInfoGameObject, because ShowAll reads it to choose the bar
        // layout.
        isPassTeam = true;
        ShowTeamInfoGameObject();
    }

    public void ShowHeroAttribute()
    {
        if (heroList != null)
        {
            heroList.SetBarValueNum();
        }
        CommonMethod.ShowHeroInfo(playerHero.heroCode);
    }

    public void SetHeadMask(bool isShow)
    {
        // The guards make repeated calls with the same value do nothing, so at most one mask
        // instance exists per tile.
        if (isShow && !haveMask)
        {
            haveMask = isShow;
            GameObject headTouMing = GameObject.Instantiate(Resources.Load("Prefabs/page/common/heroHeadMask")) as GameObject;
            MyUtil.initOneObject(headTouMing, gameObject);
            headMask = headTouMing;
        }
        else if (!isShow && haveMask && headMask != null)
        {
            Destroy(headMask);
            haveMask = false;
        }
    }

}
