/*
 * Displays a hero's biography (name, other name, life years, intro, tale) with a head picture, and
 * on close returns to the hero info view for the same code.
 */
using System; 
using UnityEngine; 
using Nortadex.Hero;
using Com.Belveza.Sgyy.Init;
public class HeroLife : ManagerFinder
{
    public string heroCode;

    public UILabel intro;

    public UILabel tale;
    
    public UILabel heroName;
    
    public UILabel otherName;

    public UILabel lifeYear;

    public GameObject heroPicture;

    /**
     * 显示英雄生平，传英雄id
     */
	public void ShowAll(string code){
		// heroCode is kept for OnClose. The tale is written only when it is non-empty, so an empty
		// tale leaves the label's earlier text.
		heroCode = code;
		
		/*
		 * 根据id获得英雄信息
		 */
		HeroInfo heroInfo = gameManager.gameManager.heroInfoDict[heroCode];
		
		//英雄姓名
		heroName.text = heroInfo.heroName;
		
		//英雄字号
		otherName.text = heroInfo.otherName;
		
		//英雄的生卒年
		lifeYear.text = heroInfo.lifeYear;
		
		//英雄人物志
		intro.text = heroInfo.intro;

        //英雄经典故事
        if( !string.IsNullOrEmpty(heroInfo.tale) )
		    tale.text = heroInfo.tale;
		
		//英雄图片
        GameObject head = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        // A new head instance is parented under heroPicture on every call.
        MyUtil.initOneObject( head , heroPicture) ;
        AllHeadWidget ahw = head.GetComponent<AllHeadWidget>() ;
        ahw.ShowHead( heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0 );
	}

    public void OnClose()
    {
        CommonMethod.ShowHeroInfo(heroCode);
    }
}
