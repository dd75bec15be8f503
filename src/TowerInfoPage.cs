/*
 * Fills the detail panel for one tower floor from a server reply and routes its buttons. ShowAll
 * stores the floor's instance data, sets the texts, takes the first hero code as the boss, loads
 * its card art and lays the rewards into parallel sprite and label slots. TowerPage sets the fight
 * button and the two-reward marker around the ShowAll call. ShowTowerTeam reuses the stored
 * instanceData to open the team picker with the floor's limits, so it needs ShowAll to have run
 * first.
 */
using UnityEngine;

using LitJson;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

public class TowerInfoPage : ManagerFinder {
	public GameObject[] rewardSprites;
	public GameObject[] rewardLabels;
	
	public UILabel bossLevelLB;
	
	public UILabel bossNamelLB;
	
	public UILabel infoNameLB;
	
	public UILabel infoLB;
	
	public GameObject heroCard;
	
	public GameObject btn;
	public GameObject twoReward;
	
	
	private InstanceData instanceData;

	public ItemShowDetails[] isd;

	public void ShowAll(TowerReturnData returnData)
	{
		instanceData=returnData.data.instance;
		infoLB.text=instanceData.passDesc;
		infoNameLB.text=instanceData.instanceName;
		bossLevelLB.text="LV "+returnData.data.heroLevel;
		
		// heroCodes is '|'-separated; only the first entry is used. If that code is not a key in
		// heroInfoDict, its last character is dropped, e.g. "abc1" becomes "abc", and the shorter
		// code is used from here on.
		string[] heros=instanceData.heroCodes.Split('|');
		string heroCode=heros[0];
		if(!gameManager.heroInfoDict.ContainsKey(heroCode)){
			heroCode=heroCode.Substring(0,heroCode.Length-1);
		}
			//显示立绘
		if(heroCard!=null){
				GameObject newObject =ResourceLoader.Load(ConstantController.HERO,heroCode,true) as GameObject;
				newObject.GetComponent<UISprite>().pivot=UIWidget.Pivot.Bottom;
				MyUtil.initOneObject(newObject,heroCard);
				newObject.GetComponent<UISprite>().spriteName=gameManager.heroInfoDict[heroCode].cardPrefix;
				newObject.GetComponent<UISprite>().MakePixelPerfect();
				// Position and depth are set after MakePixelPerfect so the resized card sits at
				// the fixed spot above the other widgets.
				newObject.transform.localPosition=new Vector3(14,-214,0);
				newObject.GetComponent<UISprite>().depth=20;
				
			}
		bossNamelLB.text=gameManager.heroInfoDict[heroCode].heroName;

		
		
		
		//存放数据

		
		System.Collections.Generic.List< Com.Belveza.Sgyy.JsonEntity.Reward > list=returnData.data.rewards;
		// Rewards fill slots by index, so the list may hold at most as many entries as
		// rewardSprites and rewardLabels; isd is bounds-checked separately and may be shorter.
		if(list.Count>0){
			for(int i=0; i<list.Count;i++){
				rewardSprites[i].gameObject.SetActive(true);
				rewardSprites[i].GetComponent<UISprite>().spriteName=string.Empty;
				UISprite sprite=rewardSprites[i].GetComponent<UISprite>();
				UILabel label=rewardLabels[i].GetComponent<UILabel>();
				Com.Belveza.Sgyy.Init.RewardsShowInBG.ShowReward(list[i],sprite,label,gameManager,rewardSprites[i].transform.parent.gameObject);
				label.text=list[i].num+string.Empty;
				// A null or zero count hides the label instead of showing "0" or an empty number.
				if(list[i].num==null||list[i].num==0){
					label.gameObject.SetActive(false);
				}
				if(i<isd.Length){
					isd[i].ShowAll(list[i].code,list[i].type);
				}
					
			}
		}
	}
	
	public void SetCurrLevel(int currLevel,bool canFight){
		if(canFight){
			btn.GetComponentInChildren<UILabel>().text="出击！";
		}else{
			btn.GetComponentInChildren<UILabel>().text="已通关";
			// A cleared floor gets the button's own disabledColor and its UIButton is turned off,
			// so it can't be pressed.
			btn.GetComponentInChildren<UISprite>().color=btn.GetComponentInChildren<UIButton>().disabledColor;
			btn.GetComponentInChildren<UIButton>().enabled=false;
		}
	}
	
	public void OnClose(){
		gameManager.uiController.closeThirdLayer();
	}
	
	public void ShowTowerTeam(){
		GameObject page=gameManager.uiController.showThirdLayerPage("heroPvpTeamChange_4_3_2");
		page.GetComponent<HeroTeamInfo>().ShowTowerTeam(instanceData.heroCodes,instanceData.numLimit,instanceData.sideLimit,instanceData.heroLimit,instanceData.banHeroLimit);
	}
	
	public void SetTwoRewardShow(bool isShow){
		twoReward.gameObject.SetActive(isShow);
	}
}
