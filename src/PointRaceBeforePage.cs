/*
 * Entry panel of the point race. ShowAll asks the server for preparation info and fills in the
 * level, the open and close times, the joined state and the tier. Joining fetches the main race
 * data, hands it to the info panel and hides this panel. The rank button fetches history rankings
 * and opens the rank page in history mode.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class PointRaceBeforePage : ManagerFinder
{
	public UILabel levelLB;
	public UILabel stageLB;
	public UILabel stageFatherLB;
	public UILabel openTimeLB;
	public UILabel closeTimeLB;
	public GameObject before;
	public PointRaceInfoPage info;
	//展示信息
	public void ShowAll ()
	{
		PointRacePostData p=new PointRacePostData();	
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.prepareInfo(this,p,getPrepareInfoFromWWW));
	}
	
	public void getPrepareInfoFromWWW (PointRaceReturnData returnData)
	{
		levelLB.text="LV"+gameManager.dataManager.player.level;
		//时间
		openTimeLB.text=returnData.data.stime;
		closeTimeLB.text=returnData.data.etime;
		// A null status compares false here, so the joinable text is shown.
		if(returnData.data.status==1)
		{
			stageFatherLB.text="已参加赛段";
				
		}else
		{
			stageFatherLB.text="可参加赛段";
				
		}
		//赛段
		switch(returnData.data.section.Value)
		{
			// Requires section to be present; any code other than 30 to 70 blanks the tier label.
			case 30:
			stageLB.text="青铜";
				break;
			case 40:
				stageLB.text="白银";
				break;
			case 50:
				stageLB.text="黄金";
				break;
			case 60:
				stageLB.text="白金";
				break;
			case 70:
				stageLB.text="钻石";
				break;
			default:
                stageLB.text = string.Empty;
				break;
		}
	}
	
	public void OnClose()
	{
		gameManager.uiController.closeSecondLayer();
	}
	
	public void OnClick_join()
	{		
		PointRacePostData p=new PointRacePostData();	
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.pointRaceMain(this,p,getPointRaceMainFromWWW));
	}
	
	public void getPointRaceMainFromWWW (PointRaceReturnData returnData)
	{
		info.gameObject.SetActive(true);
		info.getPointRaceMainFromWWW(returnData);
		before.SetActive(false);
	}
	
	public void OnClick_rule()
	{
		string title="争霸规则";		
		CommonMethod.ShowRule(Rule.POINTRACE,title,true);
	}
	
	public void OnClick_rank()
	{
		PointRaceRankPostData p=new PointRaceRankPostData();	
		// No section is chosen yet; the response's type then picks which tier tab the rank page
		// highlights.
		p.section=null;
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.historyRanking(this,p,getPointRaceRankFromWWW));
	}
	void getPointRaceRankFromWWW(PointRaceReturnData returnData)
	{
		GameObject p_rank = gameManager.uiController.showThirdLayerPage("pointRaceRankList");
        // History mode must be set so that later tier clicks on that page also use the history
        // endpoint.
        p_rank.GetComponent<PointRaceRankPage>().SetIsHistory(true);
        p_rank.GetComponent<PointRaceRankPage>().showRankListFromWWW(returnData);
	}
}
