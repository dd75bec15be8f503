/*
 * Represents one hero on the experience-item page and lets the player feed it items by tapping or
 * holding. ShowAll builds the hero's head, bar and button, and disables feeding when the hero is
 * already capped by the player's level. Each item eaten runs ateOne, which moves the local level
 * and bar through the LevelUp.HERO thresholds. Eaten items are counted in useNumber and sent in
 * one addHeroExp request on release, and the reply updates the player. The remaining item count
 * lives in lastNumber on the third-layer UseCurePropPage.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
public class UseCureGameObject : ManagerFinder {
	
	
	private UIButton buttom;
	
	private bool pressed;
	
	public string propCode;
	
	
	public PlayerHero playerHero;
	
	public GameObject heroPicture;
	
	public GameObject effectObj;
	
	private UISlider barNum;
	
	private ItemPictureWidget headPage;
	
	private AllHeadWidget allHeadWidget;

	private int level=1;//等级
	
	private int i;
	
	
	private float sudu;
	
	private int useNumber;
	
	private int expNumber;
	
	private int nowExp;
	
	/// <summary>
	/// Once false, onClickOne and onClickTwo do nothing for this entry.
	/// </summary>
	private bool canContinue=true;
	
	/// <summary>
	/// Marks whether this hold has already eaten an item, so a tap shorter than 0.1 s still eats
	/// one on release.
	/// </summary>
	private bool did;//这次循环里是否已经执行了eat Inner。
	
	void Update(){
		if(pressed){
			// While held, one item is eaten every 0.1 s.
			if((sudu+=Time.deltaTime)>0.1f){
				sudu=0;
				eat();
			}
		}
	}
	
	//	按下
	public void OnPressed()
	{
		pressed=true;
		did=false;
	}
	
	//松开
	public void OnReleased()
	{
		// A release without a matching press is ignored.
		if(!pressed){
			return;
		}
		pressed=false;
		if(!did){
			eat();
		}
		sudu=0;
		// Sends everything eaten during this press in one request.
		eatExperience();
	}
	
	public void OnButtomClick(){
	}
	
	
	private void eat(){
		if(buttom.isEnabled){
			did=true;//本次循环里执行了eat，OnReleased时候不再清实。
			// With no items left, the button is disabled and canContinue is cleared, so feeding
			// stops on this entry.
			if(gameManager.uiController.thirdLayerObject.GetComponent<UseCurePropPage>().lastNumber<=0){
				buttom.isEnabled=false;
				canContinue=false;
			}else{
				// The item's useValue is parsed as the exp gained per item.
				onClickTwo(int.Parse(gameManager.propDic[propCode].useValue));
			}
		}
	}
	
	
	public void onClickOne(int num,string code){
		if(!canContinue){
			return;
		}
		expNumber=num;
		useNumber++;
		
		gameManager.uiController.thirdLayerObject.GetComponent<UseCurePropPage>().EatProp();
		
		ateOne();
		eatExperience();
	}
	
	public void onClickTwo(int num){
		if(!canContinue){
			return;
		}
		expNumber=num;
		useNumber++;
		// Goes through the property, which clamps at 0 and refreshes the page's count label.
		gameManager.uiController.thirdLayerObject.GetComponent<UseCurePropPage>().lastNumber--;
		
		ateOne();
	}
	
	public void ateOne(){
		int lastLevel=level;
		//第一次判断 ,分match等级
		while(true){
			
			// Carries exp across levels. If nowExp+expNumber reaches HERO[level], the surplus
			// moves to the next level with nowExp 0, unless level equals the player's level, where
			// the hero is capped. With nowExp 80, a gain of 50 and a threshold of 100, the hero
			// levels up with 30 carried over; if the next threshold is 200, the bar shows 0.15.
			if(level==gameManager.dataManager.player.level.Value && nowExp+expNumber>=Com.Belveza.Sgyy.Init.LevelUp.HERO[level]){
				//说明是最高level了。让它到这里，然后button无法使用，表示满级。
				buttom.isEnabled=false;
				barNum.value=1f;
				headPage.SetNumLb(level);
				ShowNoMore();
				break;
			}else if(nowExp+expNumber>=Com.Belveza.Sgyy.Init.LevelUp.HERO[level]){
				//满足这个level的吃的数量。
				expNumber=nowExp+expNumber-Com.Belveza.Sgyy.Init.LevelUp.HERO[level];
				nowExp=0;
				barNum.value=1f;
				level++;
				
				headPage.SetNumLb(level);
				
			}else{//如果到了最后，退出。
				
				nowExp=nowExp+expNumber;
				
				barNum.value=(float)nowExp/(float)Com.Belveza.Sgyy.Init.LevelUp.HERO[level];
				
				headPage.SetNumLb(level);
				break;
			}
			
		}
		
		// The upgrade effect plays only if at least one level was gained by this item.
		if(level>lastLevel){
			ShowEff();
		}
		
	}
	
	
	public void eatExperience(){
		// No request is made when nothing has been eaten since the last one.
		if(useNumber==0){
			return;
		}
		
		HeroUpgradeLevelPostData postData=new HeroUpgradeLevelPostData();
		postData.playerId=gameManager.dataManager.player.playerId+"";
		postData.playerPropId=gameManager.dataManager.playerProps[propCode].playerPropId+"";
		postData.playerHeroId=playerHero.playerHeroId.Value+"";
		// Count of items eaten since the last request.
		postData.num=useNumber+"";
		// Reset before the request, so items eaten while it is pending go into the next request.
		useNumber=0;
		StartCoroutine(HttpHelper.addHeroExp(this,postData,upHeroLevelFromWWW));
	}
	
	/// <summary>
	/// Ups the hero level from WW.
	/// </summary>
	/// <param name="returnData">Return data.</param>
	private void upHeroLevelFromWWW(HeroUpgradeLevelReturnData returnData){
		Debug.Log("UpHeroLevelFromWWW+++++++++");
		UpdatePlayer updateData=new UpdatePlayer();
		updateData.UpdateData(returnData.data);
	}
	
	
	
	/// <summary>
	/// Shows all.
	/// </summary>
	/// <param name="playerHero">Player hero.</param>
	public void ShowAll(PlayerHero playerHero){
		this.playerHero=playerHero;
		// ateOne works from these local copies; the hero data is refreshed only by the server
		// reply.
		level=playerHero.heroLevel.Value;
		nowExp=playerHero.exp.Value;
		GameObject newObject =(GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
		MyUtil.initOneObject(newObject,heroPicture);
		AllHeadWidget headWidget=newObject.GetComponent<AllHeadWidget>();
		headWidget.ShowHead(playerHero.heroCode,ItemPictureWidget.HeadPictureShowType.hero,ItemPictureWidget.HeadNumType.Level,playerHero.heroLevel.Value);
		
		YouWantHeadType type=new YouWantHeadType();
		type.postionFather=newObject;
		type.name=gameManager.heroInfoDict[playerHero.heroCode].heroName;
		type.barValue=(float)playerHero.exp.Value/(float)playerHero.expUpgrade.Value;
		type.headType=YouWantHeadType.HeadType.Name_Bar;
		headWidget.HeadFactory(type);
		barNum=headWidget.thisbar.GetComponent<UISlider>();
		headPage=headWidget.thisHead.GetComponent<ItemPictureWidget>();
		allHeadWidget=headWidget;

		// The button is looked up by the child name "colliderKuang", so the prefab must have a
		// child by that name.
		buttom=transform.FindChild("colliderKuang").GetComponent<UIButton>();
		
		// The hero is already full when its level is above the player's, or equal to it with exp
		// at or past the upgrade amount.
		if(playerHero.heroLevel.Value>gameManager.dataManager.player.level.Value || (playerHero.heroLevel.Value==gameManager.dataManager.player.level.Value && playerHero.exp.Value>=playerHero.expUpgrade.Value)){
			headPage.ShowHeadMask();
			headWidget.SetBarTabel("已满");
			buttom.isEnabled=false;
		}
		
		
	}
	/// <summary>
	/// Shows the no more. 满了。
	/// </summary>
	public void ShowNoMore(){
		allHeadWidget.SetBarTabel("已满");
		headPage.ShowHeadMask();
	}
	
	
	private void ShowEff(){
		
		// The first level-up creates the effect; later ones replay it on the same object.
		if(effectObj==null){
			effectObj=Com.Belveza.Sgyy.Init.ShowLJEffect.ShowEffect(heroPicture.gameObject,"upgrade",10,false);
		}else{
			effectObj.GetComponent<LJEffectGameObject>().ShowAll("upgrade",10,false);
		}
	}
	
	
}
