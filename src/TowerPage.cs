/*
 * Runs the tower screen. ShowAll asks the server for the tower state, and towerListFromWWW lays
 * out the floor buttons in a block of five around the current floor. A floor click calls ShowInfo,
 * which stores the floor in currNumber before requesting its details, so that towerInfoFromWWW can
 * set the reward marker and the fight button on the info page. Quick fight is allowed only up to
 * canMax and redraws the screen when its reply arrives.
 */
using UnityEngine;

using LitJson;
using Com.Belveza.Sgyy.Http;
public class TowerPage : HintBase {
	public TowerGameObject[] towers;
	public UILabel historyMaxLB;
	public UILabel canMaxLB;
	public UILabel currNumLB;
	public UILabel peopleNumLB;
	
	/// <summary>
	/// Set from the reply's levelMax, the best floor reached so far.
	/// </summary>
	public int maxLevel;
	
	private int currLevel;
	
	/// <summary>
	/// 当前晚上打击到第几层。
	/// </summary>
	private int currNumber;
	
	private int canMax;
	
	void Start () {
		base.Start();
		gameObject.AddComponent<UIEventController>();
		gameObject.GetComponent<UIEventController>().startTrigger();

	}
	/// <summary>
	/// Shows all。
	/// </summary>
	public void ShowAll(){
		TowerPostData postData = new TowerPostData();
		postData.playerId=gameManager.dataManager.player.playerId+"";
		
		StartCoroutine(HttpHelper.towerList(this,postData,towerListFromWWW));
	}

	/// <summary>
	/// Towers the list from WW.
	/// </summary>
	/// <param name="returnData">Return data.</param>
	public void towerListFromWWW(TowerReturnData returnData){
		// The server level is the last cleared floor and the fight floor is one above it: level 7
		// gives currLevel 8. The local variable keeps the raw value for the block math below.
		int currLevel=(int)returnData.data.level;
		this.currLevel=currLevel+1;
		currNumLB.text=(currLevel+1)+string.Empty;
		peopleNumLB.text=returnData.data.num+string.Empty;
		int max=(int)returnData.data.levelMax;
		maxLevel=max;
		historyMaxLB.text=max+"";
		// Rounds the best floor down to a multiple of five: levelMax 13 gives canMax 10.
		canMax=max/5*5;
		canMaxLB.text=canMax+"";
		
		int start=1;
		if(currLevel>0){
			// The first shown floor opens the block of five that holds the last cleared floor:
			// level 7 gives 6, level 10 gives 11, and level 0 keeps 1.
			start=currLevel/5*5+1;
		}

		for(int i=0;i<towers.Length;i++){
			towers[i].GetComponent<TowerGameObject>().ShowAll(this.currLevel,start+i,this);
		}
	}
	
	
	/// <summary>
	/// 显示某层信息。
	/// </summary>
	/// <param name="number"></param>
	public void ShowInfo(int number){
		// Stored before the request so the reply handler knows which floor was asked for.
		currNumber=number;
		TowerInfoPostData postData = new TowerInfoPostData();
		postData.playerId=gameManager.dataManager.player.playerId+"";
		postData.level=number+"";
		
		StartCoroutine(HttpHelper.levelDetail(this,postData,towerInfoFromWWW));
		
	}
	
	
	/// <summary>
	/// Shows the by fight.
	/// </summary>
	public void ShowByFight(){
		ShowInfo(currLevel);
	}
	
	private void towerInfoFromWWW(TowerReturnData returnData){
		GameObject page=gameManager.uiController.showThirdLayerPage("towerInfo");
		TowerInfoPage infoPage=page.GetComponent<TowerInfoPage>();
		// Floors up to the best floor reached so far show the two-reward marker.
		if(currNumber<=maxLevel){
			infoPage.SetTwoRewardShow(true);
		}else{
			infoPage.SetTwoRewardShow(false);
		}
		// Only the floor right after the last cleared one can be fought; any other floor gets the
		// disabled "已通关" button.
		if(currLevel!=currNumber){
			infoPage.SetCurrLevel(currNumber,false);
		}else{
			infoPage.SetCurrLevel(currNumber,true);
		}
		
		infoPage.ShowAll(returnData);
	}
	
	
	public void OnClose(){
		gameManager.uiController.closeSecondLayer();
	}
	
	public void quickFight(){
		// currLevel is the next floor to fight; with canMax 10, sweeping works while currLevel is
		// at most 10.
		if(currLevel<=canMax){
			TowerPostData postData = new TowerPostData();
			postData.playerId=gameManager.dataManager.player.playerId+"";
			StartCoroutine(HttpHelper.towerQuickFight(this,postData,towerQuickFightFromWWW));
		}else{
			Com.Belveza.Sgyy.Init.CommonMethod.ShowPrompt("当前攻打层次已超过\n最高扫荡层，不能扫荡");
		}
	}
	
	
	private void towerQuickFightFromWWW(TowerReturnData returnData){
		UpdatePlayer updateData=new UpdatePlayer();
		updateData.UpdateData(returnData.data);
		if(returnData.data.changeInfo !=null && returnData.data.changeInfo.rewards!=null && returnData.data.changeInfo.rewards.Count>0 ){
			Com.Belveza.Sgyy.Init.RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo,gameManager,null);
		}
		// Requests the tower state again, so the labels and floor buttons reflect the new level.
		ShowAll();
	}
	
	public void ShowRank(){
		gameManager.uiController.showRankForThird(7);	
	}
	
	public void ShowRule(){
		string titleName="通天塔规则";
		Com.Belveza.Sgyy.Init.CommonMethod.ShowRule(Com.Belveza.Sgyy.Init.Rule.TOWERRULE, titleName, false);
		
	}
		
}
