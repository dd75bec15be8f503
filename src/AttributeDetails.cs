/*
 * Fills a hero attribute detail panel from a PlayerHero: name, faction and type icons, a head
 * picture with a star overlay, numeric stats, army type, up to four skills and up to four fates.
 * ShowAll looks the hero up among the player's own heroes and passes it to ShowInfo. ShowInfo can
 * also be called directly, with a hero from elsewhere and a flag marking it as a system hero. That
 * flag, kept in isSytHero, decides whether OnClose returns to the hero info view for heroCode or
 * just closes the popup. ShowSkill and ShowFate read lookup tables held by DataManager and
 * gameManager.
 */
using System; 
using UnityEngine; 
using mmvc.manager; 
using Com.Belveza.Sgyy.Fight; 
using Com.Belveza.Sgyy.JsonEntity;  
using Com.Belveza.Sgyy.Init;

public class AttributeDetails : ManagerFinder
{
	
	public UISprite heroSide;

	public UISprite heroType;
	
	public UILabel heroName;

	public UILabel heroLevel;
	
	public UILabel powerValue;

	public UILabel strength;

	public UILabel intelligence;

	public UILabel leadership;

	public UILabel speed;
	
	public UILabel armyType;
	
	public UILabel maxTroopsNumber;
	
	public UILabel criticalRate;
	
	public UILabel physicalDefense;
	
	public UILabel physicalAttackValue;
	
	public UILabel magicalAttackValue;
	
	public UILabel physicalChange;
	
	public UILabel magicalChange;
	
	public UILabel addSkillRate;
	
	public UILabel magicalDefense;
	
	public GameObject heroPicture;
	
	public GameObject[] skills;
	
	public GameObject[] fates;
	
	public string heroCode;

    /// <summary>
    /// Written by every ShowInfo call and read only by OnClose to pick its path.
    /// </summary>
    private bool isSytHero = false;

    /// <summary>
    /// Optional; ShowBg does nothing when it is unassigned.
    /// </summary>
    public GameObject bg;

	/**
	 * 显示所有属性详情
	 */
	public void ShowAll(string code){
        // heroCode is assigned only here, so after a direct ShowInfo call OnClose uses whatever
        // code was stored before.
        heroCode = code;
        PlayerHero playerHero = gameManager.dataManager.playerHeros [ heroCode ];
        ShowInfo ( playerHero );
	}

    public void ShowInfo( PlayerHero playerHero, bool isSysHero = false )
    {
        isSytHero = isSysHero;
        // The name comes from gameManager.heroInfoDict rather than from playerHero, so the hero's
        // code must also be a key there.
        heroName.GetComponent<UILabel>().text = gameManager.heroInfoDict[playerHero.heroCode].heroName;
    
        // heroSide is nullable. A value from 0 to 4 picks the sprite "m0_sl" plus that value (side
        // 2 gives "m0_sl2"). Any other value leaves the previous sprite in place, and null clears
        // it.
        if (playerHero.heroSide != null)
        {
            for (int i = 0; i < 5; i++)
            {
                int side = (int)playerHero.heroSide;
                if ( side == i )
                {
                    heroSide.GetComponent<UISprite> ().spriteName = "m0_sl"+i;
                }
            }
        }else{
            heroSide.GetComponent<UISprite>().spriteName = string.Empty;
        }
        
        
        // Same scheme as the side icon, but only types 1 to 4 match, so a type of 0 or 5 keeps the
        // previous sprite.
        if (playerHero.heroType != null)
        {
            for (int i = 1; i < 5; i++)
            {
                int type = (int)playerHero.heroType;
                if ( type == i )
                {
                    heroType.GetComponent<UISprite> ().spriteName = "m0_lx"+i;
                }
            }
        }else{
            heroType.GetComponent<UISprite>().spriteName = string.Empty;
        }

        // A new allHead instance is parented under heroPicture on every call. ShowHead draws the
        // portrait, then HeadFactory adds a star overlay at the same parent using the hero's
        // starLevel.
        GameObject head = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject( head , heroPicture) ;
        AllHeadWidget ahw = head.GetComponent<AllHeadWidget>() ;
        ahw.ShowHead( playerHero.heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0 );
        YouWantHeadType ywht = new YouWantHeadType() ;
        ywht.starLevel = (int)playerHero.starLevel;
        ywht.postionFather =  heroPicture ;
        ywht.headType = YouWantHeadType.HeadType.Star ;
        ahw.HeadFactory( ywht ) ;

        heroLevel.GetComponent<UILabel>().text = playerHero.heroLevel + "";
        strength.GetComponent<UILabel>().text = playerHero.strength + "";
        intelligence.GetComponent<UILabel>().text = playerHero.intelligence + "";
        leadership.GetComponent<UILabel>().text =  playerHero.leadership + "";
        speed.GetComponent<UILabel>().text = playerHero.speed + "";
        powerValue.text =  playerHero.powerValue + "";
        // Army types 1 to 4 each map to a fixed label; any other value leaves the label's earlier
        // text.
        int aType = (int)playerHero.armyType ;
        if (  aType == 1 ) {
            armyType.GetComponent<UILabel>().text = "枪兵";
        } else if (  aType == 2 ) {
            armyType.GetComponent<UILabel>().text = "骑兵";
        } else if (  aType == 3 ) {
            armyType.GetComponent<UILabel>().text = "盾兵";
        } else if (  aType == 4 ) {
            armyType.GetComponent<UILabel>().text = "弓兵";
        }
        maxTroopsNumber.GetComponent<UILabel>().text =  playerHero.maxTroopsNumber + "";
        criticalRate.GetComponent<UILabel>().text = playerHero.criticalRate + "";
        physicalDefense.GetComponent<UILabel>().text =  playerHero.physicalDefense + "";
        physicalAttackValue.GetComponent<UILabel>().text =  playerHero.physicalAttackValue + "";
        magicalAttackValue.GetComponent<UILabel>().text =  playerHero.magicalAttackValue + "";
        addSkillRate.GetComponent<UILabel>().text =  playerHero.addSkillRate + "";
        magicalDefense.GetComponent<UILabel>().text = playerHero.magicalDefense + "" ;

        // playerHero.skills is a '|' separated list of skill codes, handled by ShowSkill.
        ShowSkill ( playerHero.skills) ;
        ShowFate ( playerHero.heroCode ) ;
    }

    /// <summary>
    /// Non-system heroes go back to the hero info view for heroCode; system heroes only close the
    /// popup.
    /// </summary>
    public void OnClose()
    {
        if ( !isSytHero ) { 
            CommonMethod.ShowHeroInfo ( heroCode ) ;
        } else {
            gameManager.uiController.closePopupObject ();
        }
    }

    /**
     * 显示技能
     */
    public void ShowSkill( string strSkills )
    {
        // With no skills only the UILabel on child 0 of the first four slots is cleared.
        if(strSkills==null||strSkills.Equals (string.Empty)){
            for (int i=0;i<4;i++){
                skills[i].transform.GetChild(0).GetComponent<UILabel> ().text = string.Empty; 
            }
            return;
        }
        // At most the first four codes are shown, and slots beyond the code count keep their old
        // text. Each code must be a key of skillList. The level text is the code's last character,
        // so a code ending in '3' shows "LV3".
        string[] skillGroup = strSkills.Split ( '|' ) ;
        for (int i=0;i<4;i++){
            if( skillGroup.Length > i){
                string code = skillGroup[i];
                SkillData skill = DataManager.instance.skillList[code];
                skills[i].transform.GetChild(0).GetComponent<UILabel> ().text = skill.skillName;
                skills[i].transform.GetChild(1).GetComponent<UILabel> ().text = "LV" + code.Substring ( code.Length - 1);
                string info = skill.intro;

                skills[i].transform.GetChild(2).GetComponent<UILabel> ().text = info;
            }
        }
    }
    
    public void ShowFate( string code )
    {
        int j=0;
        // Scans every fate in list order, and each occurrence of code in a fate's heroCodes fills
        // the next slot and activates it. Once four slots are filled, the break leaves only the
        // inner loop, so later matches are skipped. Slots left unfilled are not hidden here.
        for( int i=0; i<gameManager.fateDataList.Count; i++ )
        {
            for( int n=0; n<gameManager.fateDataList[i].heroCodes.Length; n++ )
            {
                if( gameManager.fateDataList[i].heroCodes[n] == code )
                {
                    if(j >= 4) 
                        break;

                    string name = gameManager.fateDataList[i].fateName;
                    string intro = gameManager.fateDataList[i].intro;
                    fates[j].gameObject.SetActive(true);
                    fates[j].transform.FindChild("name").GetComponent<UILabel>().text = name;
                    fates[j].transform.FindChild("info").GetComponent<UILabel>().text = intro;
                    j++;
                }
            }
        }
    }


    public void ShowBg(bool isShow)
    {
        if(bg != null)
            bg.SetActive(isShow);
    }
}
