/*
 * Shows a large card for one hero: a quality background, faction and type icons, the name, the
 * card sprite and a draw-card effect. The three-argument ShowAll also shows a conversion text for
 * a count and then defers to the two-argument one. isFour1 decides which layer OnClose closes.
 */
using UnityEngine;
using Nortadex.Hero;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class GetTheHeroShow : ManagerFinder
{
    public UISprite bg;

    public UISprite heroType;

    public UISprite shili;

    public GameObject centerPanel;

    public UISprite heroSprite;

    public UILabel heroName;

    public UILabel isToStone;

    public GameObject effNeed;

    private bool isFour1;

    private int number;

    private string heroCode;  
    
    public void ShowAll(string heroCode2, bool isFour2,int num1)
    {
        heroCode = heroCode2;
        number = num1;
        isToStone.gameObject.SetActive(true);
        isToStone.text = HeroRecruit.ShowHSToStone(num1);
        ShowAll(heroCode2 , isFour2);
    }
    public void ShowAll(string heroCode4, bool isFour4)
    {
        isFour1 = isFour4;
        // Accepts a hero code or a prop code: a key missing from heroInfoDict has its first three
        // characters dropped before the lookup.
        if (!gameManager.heroInfoDict.ContainsKey(heroCode4))
        {
            heroCode4 = heroCode4.Substring(3,heroCode4.Length-3);
        }
        HeroInfo heroInfo = gameManager.heroInfoDict[heroCode4];
        // An owned hero gets its background from heroQuality (quality 3 gives "m0_kapai3") and its
        // icons from PlayerHero. Otherwise the background uses 5 and the icons come from HeroInfo.
        if (gameManager.dataManager.playerHeros.ContainsKey(heroCode4))
        {
            PlayerHero playerHero = gameManager.dataManager.playerHeros[heroCode4];
            bg.spriteName = "m0_kapai" + playerHero.heroQuality;
            ShowSide((int)(gameManager.dataManager.playerHeros[heroCode4].heroSide));
            ShowType((int)gameManager.dataManager.playerHeros[heroCode4].heroType);}
        else
        {
            bg.spriteName = "m0_kapai" + 5;
            ShowSide(gameManager.heroInfoDict[heroCode4].heroSide);
            ShowType(gameManager.heroInfoDict[heroCode4].heroType);}
        heroName.text = gameManager.heroInfoDict[heroCode4].heroName;

        GameObject go = ResourceLoader.Load(ConstantController.HERO, heroCode4, true) as GameObject;
        // The card and the effect appear only when the loader returns an object.
        if (go != null)
        {
            go.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
            MyUtil.initOneObject(go, centerPanel);
            go.GetComponent<UISprite>().spriteName = gameManager.heroInfoDict[heroCode4].cardPrefix;
            go.GetComponent<UISprite>().MakePixelPerfect();
            go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            go.transform.localPosition = new Vector3(0, -127f, 0);
            go.GetComponent<UISprite>().depth = 4;
            ShowEff();
        }
    }
    public void ShowType(int type)
    {
        // Only types 1 to 4 set a sprite, and ShowSide below only sides 0 to 4; other values leave
        // the previous sprite.
        for (int i = 1;i<5;i++)
        {
            if (type==i)
            {
                heroType.spriteName = "m0_lx" + i;
            }
        }
    }
    public void ShowSide(int side)
    {
        for (int i = 0; i < 5; i++)
        {
            if (side == i)
            {
                shili.spriteName = "m0_sl" + i;
            }
        }
    }
    
    public void OnClose()
    {
        // When isFour1 is set, the popup closes and the fourth-layer recruitment view is told to
        // show its next item; otherwise the third layer closes.
        if (isFour1)
        {
            gameManager.uiController.closePopupObject();
            gameManager.uiController.forthLayerObject.GetComponent<ShowGetRecruitmentPictrue>().ShowGetItem();
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
    }
    
    public void ShowEff(){
        effNeed.gameObject.SetActive(false);
        // The effect is parented to this object and scaled 1.5 on x and y, and this object is set
        // as its overNeedObj.
        GameObject eff = ShowLJEffect.ShowEffect(transform.gameObject,"drawCard", 16, false);
        eff.transform.localScale = new Vector3(1.5f , 1.5f , 1);
        LJEffectGameObject ege = eff.GetComponent<LJEffectGameObject>();
        ege.isShowBGEff=true;
        ege.overNeedObj = transform.gameObject;
    }
}
