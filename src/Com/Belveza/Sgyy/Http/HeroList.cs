/*
 * Builds the scrolling hero roster: owned heroes filtered by type and sorted, followed by
 * recruitable props, all as children of a freshly instantiated grid under scrollView. initHeros
 * replaces the grid and then calls initProps, which appends to that same grid, so initProps needs
 * heroGrid to exist. The scroll bar position is saved in barValueNum before the recruit page opens
 * and is restored by initProps when the list is long. ShowAllHeros replaces the grid with system
 * heroes fetched from the server. The Http namespace below holds the request and response types
 * for these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Nortadex.Hero;
using Nortadex.Page;
using mmvc.manager;

public class HeroList : HintBase
{
	public GameObject scrollView;
	
	public UIAtlas heroAtlas;
	
	public HeroAttribute heroAttribute;

	private GameObject heroGrid;

	public ConfirmShow confirmRecruit;

    public GameObject[] sideBar;
	
	/// <summary>
	/// Type last passed to initHeros, where 0 means all types. ConfirmShow reads it to rebuild the
	/// list after a recruit.
	/// </summary>
	public int heroListHeroType = 0;
    
    public UIScrollBar scrollBar;
    /// <summary>
    /// -1 means no saved position; initProps restores it only when it is above 0, so a saved 0 is
    /// also ignored.
    /// </summary>
    public float barValueNum = -1;

    /// <summary>
    /// Owned heroes in their displayed order, refilled by initHeros and returned by GetLPH.
    /// </summary>
    private List<PlayerHero> lph = new List<PlayerHero>();
	
	// Use this for initialization
	void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
    
    //设置下方按钮状态
    public void SetSideB(int t)
    {
        // Turns on only the toggle at index t and turns every other one off. A t outside the array
        // leaves all toggles off.
        for (int b = 0; b < sideBar.Length; b++)
        {
            if (b == t)
            {
                sideBar[t].GetComponent<UIToggle>().Set(true);
            }
            else
            {
                sideBar[b].GetComponent<UIToggle>().Set(false);
            }
        }
    }
	public void initHeros(int type)
	{
        heroListHeroType = type;
        SetSideB(type);
		// The old grid is destroyed and a new one created, so no rows from a previous filter
		// remain.
		deleteAllHeros();
		heroGrid = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/hero/gridHero")) as GameObject;
		MyUtil.initOneObject( heroGrid , scrollView) ;
		lph.Clear();
		foreach (KeyValuePair<string,PlayerHero> keyValue in gameManager.dataManager.playerHeros)
		{
            PlayerHero ph = keyValue.Value;
            HeroInfo hi = gameManager.heroInfoDict[ph.heroCode];
            // heroType is nullable. A nonzero type keeps only heroes with exactly that type, while
            // type 0 admits every hero, including those whose type is null.
            if(((gameManager.dataManager.playerHeros[ph.heroCode].heroType==type && gameManager.dataManager.playerHeros[ph.heroCode].heroType !=null) || type == 0) )
            {
                lph.Add(ph);
            }
        }
        lph.Sort(new HeroListComparator());
		for( int i=0; i<lph.Count; i++ ) {
            GameObject heroGameObject = UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/page/hero/heroGameObject" ) ) as GameObject;
			MyUtil.initOneObject(heroGameObject, heroGrid);
			heroGameObject.name = lph[i].heroCode ;
			heroGameObject.GetComponent<HeroTeamInfoGameObject>().ShowHeroListGameObject(lph[i], this);
		}
		// Prop rows are appended after the hero rows in the same grid.
		initProps(type);
	}

    public void initProps(int heroType)
    {
        // This local list shadows the field lph, so GetLPH still returns the heroes.
        List<PlayerProp> lph = new List<PlayerProp>();
        foreach (KeyValuePair<string, PlayerProp> keyValue in gameManager.dataManager.playerProps)
        {
            PlayerProp pp = keyValue.Value;
            // Keeps only props known to propDic whose code, minus its first three characters, is
            // not an owned hero. The && stops before Substring for props missing from propDic, but
            // a code shorter than three characters would throw there.
            if(gameManager.propDic.ContainsKey(pp.propCode)&&!gameManager.dataManager.playerHeros.ContainsKey(pp.propCode.Substring(3,pp.propCode.Length-3)))
            {

            // num is nullable and must be positive. Only propType 2 is kept, further filtered by
            // the prop's heroType unless heroType is 0.
            if (pp.num!=null&&pp.num>0)
            {
                Prop p = gameManager.propDic[pp.propCode];
                if (p.propType ==2 )
                {
                    if (heroType != 0)
                    {
                        if(gameManager.propDic[pp.propCode].heroType == heroType)
                            lph.Add(pp);
                    }
                    else
                    {
                        lph.Add(pp);
                    }
                }

            } }
        }
        lph = listSort(lph);
        for (int i = 0; i < lph.Count; i++)
        {
            GameObject heroGameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/hero/heroGameObject_HS")) as GameObject;
            MyUtil.initOneObject(heroGameObject, heroGrid);
            heroGameObject.name = lph[i].propCode;
            heroGameObject.GetComponent<HeroListRecruit>().ShowAll(lph[i],this);


        }
        // The count includes both hero and prop rows. Above nine, the anchor is disabled and the
        // grid is placed at a fixed local x of -204.7; nine or fewer keep the anchor on.
        if (heroGrid.transform.childCount > 9)
        {
            heroGrid.GetComponent<UIAnchor>().enabled = false;
            heroGrid.transform.localPosition = new Vector3(-204.7f, 0, 0);
        }
        else
        {
            heroGrid.GetComponent<UIAnchor>().enabled = true;
        }
        // ResetPosition runs before the saved value is applied, so the reset does not overwrite
        // the restored scroll position.
        scrollView.GetComponent<UIScrollView>().ResetPosition();
        if (heroGrid.transform.childCount > 9 && barValueNum > 0)
        {
            scrollBar.value = barValueNum;
        }
	}
	
	/*
	 * 清空所有Items
	 */
	public void deleteAllHeros()
	{
		// Unity defers Destroy until the end of the frame, and heroGrid keeps referring to the old
		// object until a caller assigns a new grid.
		if( heroGrid != null ) 
		{
            UnityEngine.Object.Destroy(heroGrid);
		}
	}
	
	public void OnClose()
	{
        gameManager.uiController.RNAR.ShowHeroListDot();
		gameManager.uiController.closeSecondLayer();
	}
	
	public void OnRecruitClickToShow()
	{
        //招募要求第一关第四步
        if(gameManager.dataManager.player.diff==1)
        {
            if (!gameManager.dataManager.taskOrderDic.ContainsKey("0104") || gameManager.dataManager.taskOrderDic["0104"] < 4)
            {
                CommonDialog.showTipDialog("招募武将需要到达指定剧情后方可使用");
                return;
            }
        } 

        RecruitGeneralsPostData postData = new RecruitGeneralsPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        // recruitFromWWW receives the server's answer once the coroutine finishes.
        StartCoroutine(HttpHelper.prepareRecruit(this,postData,recruitFromWWW));

      
		
		
	}
	
	/*
	 * 招募
	 */
	private void recruitFromWWW( RecruitGeneralsReturnData data )
	{
        // The scroll position is saved before the recruit page opens, so a later initProps can put
        // the list back where it was.
        SetBarValueNum();
       GameObject go = gameManager.uiController.showThirdLayerPage ("recruitGenerals_4_4");
       go.GetComponent<RecruitGenerals>().ShowAll(data);
    }
   
// <summary>
// Reverse order
// </summary>
// <param name="lph"></param>
// <returns></returns>
    private List<PlayerProp> listSort(List<PlayerProp> lph)
    {
        // Sorts in place by comparing each position i with every later j. A prop counts as ready
        // when num is at least HeroRecruit.HS[propQuality - 2], so propQuality must be 2 or more
        // and within HS. A ready j swaps into i unless i is already ready; otherwise j swaps in
        // when it has a larger num, or an equal num and a higher quality. For example, i with num
        // 5 and quality 3 against j with num 5 and quality 4 (neither ready) swaps. Once i holds a
        // ready prop, the scan for i stops.
        for (int i = 0; i < lph.Count - 1; i++)
        {
            for (int j = i + 1; j < lph.Count; j++)
            {
                bool isReplace=false;
                if (lph[j].num >= HeroRecruit.HS[gameManager.propDic[lph[j].propCode].propQuality-2])
                {
                    if(lph[i].num >= HeroRecruit.HS[gameManager.propDic[lph[i].propCode].propQuality-2])
                        break;
                    isReplace = true;
                }
                else if(lph[j].num >= lph[i].num && gameManager.propDic[lph[j].propCode].propQuality > gameManager.propDic[lph[i].propCode].propQuality)
                    isReplace = true;
                else if (lph[j].num > lph[i].num )
                    isReplace = true;
                if (isReplace)
                {
                    PlayerProp temp;
                    temp = lph[j];
                    lph[j] = lph[i];
                    lph[i] = temp;
                    if ( lph[i].num >= HeroRecruit.HS[gameManager.propDic[lph[i].propCode].propQuality 
                        -2])
                        break;
                }
               
            }
        }
        // Returns the same list instance it was given.
        return lph;}
    public List<PlayerHero> GetLPH()
    {
        return lph;}
    public void ShowHeroTeam()
    {
        gameManager.uiController.showHeroTeam();
    }
    public void SetBarValueNum()
    {
        // Saves only when a scroll bar is assigned; the overload below does the same with a given
        // value.
        if (scrollBar!=null)
        {barValueNum = scrollBar.value;}
    }
    public void SetBarValueNum(float num)
    {
        if (scrollBar!=null)
        {barValueNum = num;}
    }
    //所有英雄
    public void ShowAllHeros()
    {
        HeroListPostData postData = new HeroListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        // showAllHeroFromWWW receives the server's answer once the coroutine finishes.
        StartCoroutine(HttpHelper.getAllHeros(this, postData, showAllHeroFromWWW));
    }
    private void showAllHeroFromWWW( HeroListReturnData returnData )
    {
        // Index 5 is the all-heroes toggle; if sideBar has fewer than six entries, every toggle
        // ends up off.
        SetSideB(5);
        deleteAllHeros();
        heroGrid = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/hero/gridHero")) as GameObject;
        MyUtil.initOneObject(heroGrid, scrollView);
        // One row per system hero. The field lph is not touched, so GetLPH still returns the list
        // from the last initHeros call.
        if (returnData.data.sysHeros != null && returnData.data.sysHeros.Count > 0 )
        {
            List<PlayerHero> systemHeros = returnData.data.sysHeros;
            for (int i = 0; i < systemHeros.Count; i++)
            {
                GameObject systemHero = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/hero/systemHeroGameObject")) as GameObject;
                MyUtil.initOneObject(systemHero, heroGrid);
                systemHero.name = systemHeros[i].heroCode;

                systemHero.GetComponent<SystemHeroGameObject>().ShowAll(systemHeros[i]);
            }
        }
        // Same layout rule as initProps, but no saved scroll value is restored.
        if (heroGrid.transform.childCount > 9)
        {
            heroGrid.GetComponent<UIAnchor>().enabled = false;
            heroGrid.transform.localPosition = new Vector3(-204.7f, 0, 0);
        }
        else
        {
            heroGrid.GetComponent<UIAnchor>().enabled = true;
        }
        scrollView.GetComponent<UIScrollView>().ResetPosition();
    }
}


namespace Com.Belveza.Sgyy.Http
{
    //=================请求==================
    public class HeroListConstant
    {
        
        /// <summary>
        /// Relative endpoint paths passed with the post data by HttpHelper.
        /// </summary>
        public static readonly string getAllHeros = "PlayerHeroController/getAllHeros";
        public static readonly string getSysHero = "PlayerHeroController/getSysHero";
        
    }
    
    public class HeroListPostData : Nortadex.Www.System.PostBaseData
    {
        public string playerId { get; set; }
        
    }
    /// <summary>
    /// Adds a heroCode to the playerId of the base request.
    /// </summary>
    public class SysHeroInfoPostData : HeroListPostData
    {
        public string heroCode{ get; set;}
    }
    
    //=========================返回============================ //
    
    public class HeroListReturnData : Nortadex.Www.System.ReturnBaseData
    {
        public HeroListRData data { get; set; }
        

        
    }
    
    /**
	 * 返回的一个基本数据
	 */
    public class HeroListRData : JsonEntity.BaseData
    {    
        /// <summary>
        /// Filled for getAllHeros and read by showAllHeroFromWWW.
        /// </summary>
        public List<PlayerHero> sysHeros { get; set; }
        //系统英雄
		public PlayerHero sysHero { get; set; }
      
        
        
    } 

    
}
