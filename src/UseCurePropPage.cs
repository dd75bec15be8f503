/*
 * Page for using an experience item on heroes. ShowAll rebuilds a grid with one UseCureGameObject
 * per owned hero, sorted by HeroListComparator, and tracks the item's remaining count in
 * lastNumber, which those entries decrement. OnClose rebuilds the bag page behind it while keeping
 * its scroll position, reopens the item's info if any are left, then closes this layer.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class UseCurePropPage : ManagerFinder {
	
	private GameObject heroGrid;
	
	public GameObject scrollView;
	
	public UISprite propPictrue;
	
	public UILabel propNum;
	
	private int m_lastNumber;
	
	/// <summary>
	/// The setter clamps negative values to 0 and rewrites propNum, so the label always matches the
	/// count.
	/// </summary>
	public int lastNumber{
		set{
			m_lastNumber=value;
			if(m_lastNumber<0){
				m_lastNumber=0;
			}
			propNum.text=string.Empty+m_lastNumber;
		}
		get{
			return m_lastNumber;
		}
		
	}
	
	
	private string code;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClose(){
		BagPage bagpage=gameManager.uiController.secondLayerObject.GetComponent<BagPage>();
		bagpage.flag=true;
		// The scroll value is saved before the bag is rebuilt and restored afterwards, so the list
		// doesn't jump.
		float offsetY=bagpage.scrollBar.value;
		if(bagpage.currentType>0){
			bagpage.initProps(1);
		}else{
			bagpage.initAll();
		}
		bagpage.scrollBar.value=offsetY;
		if(gameManager.dataManager.playerProps[code].num>0){
			bagpage.showInfo(gameManager.dataManager.playerProps[code]);
		}
		
		gameManager.uiController.closeThirdLayer();
	}
	
	/// <summary>
	/// Shows all.
	/// </summary>
	/// <param name="propCode">Prop code.</param>
	public void ShowAll(string propCode){
		// Destroys the previous grid first, so calling ShowAll again doesn't stack grids.
		deleteAllHeros();
		heroGrid=(GameObject)Instantiate(Resources.Load("Prefabs/page/hero/gridHero"));
		
		MyUtil.initOneObject(heroGrid,scrollView);
		heroGrid.GetComponent<UIGrid>().cellWidth=175;
		// The count is read from the player's props; every hero entry shares this one count.
		lastNumber=gameManager.dataManager.playerProps[propCode].num.Value;
		Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowPropPictrue(propPictrue.gameObject,propCode);
		propPictrue.transform.localScale=new Vector3(0.6f,0.6f,0.6f);
		
		List<PlayerHero> lists=new List<PlayerHero>();
		
		foreach(KeyValuePair<string,PlayerHero> hero in gameManager.dataManager.playerHeros)
		{
			PlayerHero ph=hero.Value;
			Nortadex.Hero.HeroInfo heroInfo=gameManager.heroInfoDict[ph.heroCode];
			
			lists.Add(ph);
		}
		lists.Sort(new HeroListComparator());
		for(int i=0;i<lists.Count;i++){
			GameObject belobj=(GameObject)Instantiate(Resources.Load("Prefabs/page/useCureProp/useCureGameObject"));
			MyUtil.initOneObject(belobj,heroGrid);
			belobj.GetComponent<UseCureGameObject>().propCode=propCode;
			belobj.GetComponent<UseCureGameObject>().ShowAll(lists[i]);
			code=propCode;
			lastNumber=gameManager.dataManager.playerProps[propCode].num.Value;
		}
		
		// With more than 12 hero entries, the grid's UIAnchor is turned off.
		if(heroGrid.transform.childCount>12){
			heroGrid.GetComponent<UIAnchor>().enabled=false;
		}
	}

	/// <summary>
	/// Deletes the all heros.
	/// </summary>
	public void deleteAllHeros(){
		if(heroGrid!=null){
			Destroy(heroGrid);
		}
	}
	
	
	public void EatProp(){
	}
}
