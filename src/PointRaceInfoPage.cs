/*
 * Main point race panel. ShowAll requests the race data. The callback fills in the stats, shows
 * either the free attempts left or the token count, sets the tier label and rebuilds the formation
 * heads. It keeps the formation in ph and my_playerFormation for the team editor and the upgrade
 * dots. Fighting first checks that every slot holds a head and that tokens remain once free
 * attempts are gone; the fight response then updates tokens and opens the intro page. The records
 * and ranking buttons open third-layer pages.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class PointRaceInfoPage : ManagerFinder
{
	public UILabel stageLB;//赛段
	public UILabel numberLB;//参加次数
	public UILabel integralLB;//积分
	public UILabel currRankLB;//排名
	public UILabel powerValueLB;//战力值
	public UILabel leftTimeLB;//剩余次数
	public GameObject noLeftTime;
	public GameObject[] heroPictures;//英雄图片
	/// <summary>
	/// Formation from the last response, read by ShowHeroTeam and SetHeroRedDot.
	/// </summary>
	private PlayerHero[] ph;
	public GameObject[] heroRedDots;
	public UILabel currTaskPointLB;
	
	/// <summary>
	/// Holds the hero codes joined with | and the power sum, and is handed to the team editor.
	/// </summary>
	PlayerFormation my_playerFormation=new PlayerFormation();
	//展示信息
	public void ShowAll ()
	{
		PointRacePostData p=new PointRacePostData();	
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.pointRaceMain(this,p,getPointRaceMainFromWWW));
	}
	
	public void getPointRaceMainFromWWW (PointRaceReturnData returnData)
	{
		// Without pointRace the stats stay as they were, but the heroes below are still rebuilt.
		if(returnData.data.pointRace!=null)
		{
			PointRaceInfoData p=returnData.data.pointRace;
			numberLB.text=p.fightTimes+"次";
			integralLB.text=p.point+string.Empty;
			currRankLB.text=p.rank+string.Empty;
			powerValueLB.text=p.sumPowerValue+string.Empty;
			// Example: leftTimes 0 with taskPoint 5 shows the no-attempts panel and "X5". A null
			// leftTimes takes the else branch and prints only "次".
			if(returnData.data.leftTimes!=null&&returnData.data.leftTimes<1)
			{
				noLeftTime.SetActive(true);
				currTaskPointLB.text="X"+gameManager.dataManager.player.taskPoint;
				leftTimeLB.transform.parent.gameObject.SetActive(false);
			}else
			{
				noLeftTime.SetActive(false);
				leftTimeLB.transform.parent.gameObject.SetActive(true);
				leftTimeLB.text=returnData.data.leftTimes+"次";
			}
			switch(p.section.Value)
			{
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
		
		// Removes the first child of each slot so that a repeated response does not stack a second
		// head on it.
		for(int i=0;i<heroPictures.Length;i++)
		{			
			if(heroPictures[i].transform.childCount>0)
			{
				Destroy(heroPictures[i].transform.GetChild(0).gameObject);
			}

		}
		if(returnData.data.formation!=null&&returnData.data.formation.Length>0)
		{
			ph=returnData.data.formation;
			string heroCodes=string.Empty;
			// For codes A and B this builds "A|B|"; the trailing bar is cut off below.
			for(int i=0;i<ph.Length;i++)
			{				
				heroCodes+=ph[i].heroCode+"|";
			}
			
			// Formation index i fills slot i, so the formation must not be longer than
			// heroPictures. Codes missing from heroInfoDict leave their slot empty.
			for(int i=0;i<ph.Length;i++)
			{
				if(ph[i].heroCode!=null&&gameManager.heroInfoDict.ContainsKey(ph[i].heroCode))
				{
					GameObject allHead = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));		
		       		MyUtil.initOneObject(allHead,heroPictures[i].gameObject);
					AllHeadWidget ahw=allHead.GetComponent<AllHeadWidget>();
					ahw.ShowHead(ph[i].heroCode,ItemPictureWidget.HeadPictureShowType.hero_type,ItemPictureWidget.HeadNumType.Level,(int)ph[i].heroLevel);
					YouWantHeadType youWantHeadType=new YouWantHeadType();
					youWantHeadType.starLevel=(int)ph[i].starLevel;
					youWantHeadType.postionFather=allHead;
					youWantHeadType.headType=YouWantHeadType.HeadType.Star;
					ahw.HeadFactory(youWantHeadType);			
				}
			}
			my_playerFormation.playerHeroCodes=heroCodes.Substring(0,heroCodes.Length-1);
			// This reads pointRace, so a response that has a formation must also carry pointRace.
			my_playerFormation.sumPowerValue=returnData.data.pointRace.sumPowerValue;
			SetHeroRedDot();
		}
	}
	
	public void ShowHeroTeam()
	{
		gameManager.uiController.showThirdLayerPage("pointRaceTeamChange");
		// With no stored formation, the editor opens through the overload that takes only this
		// page.
		if(my_playerFormation!=null&&ph!=null&&ph.Length>0)
		{
			gameManager.uiController.thirdLayerObject.GetComponent<PointRaceTeamInfoPage>().ShowAll(my_playerFormation,ph,this);
		}else
		{
			gameManager.uiController.thirdLayerObject.GetComponent<PointRaceTeamInfoPage>().ShowAll(this);
		}
	}
	
	public void OnClose()
	{
		gameManager.uiController.closeSecondLayer();
	}
	
	public void OnClick_fight()
	{
		// Any empty slot blocks the fight; the prompt asks for an eight-hero team.
		for(int i=0;i<heroPictures.Length;i++)
		{
			if(heroPictures[i].transform.childCount==0)
			{
				CommonMethod.ShowPrompt("请设置8人争霸队伍方可参赛");
				return;
			}
		}
		// Once free attempts are gone the fight needs at least one token; a null taskPoint lets it
		// through.
		if(noLeftTime.activeSelf)
		{
			if(gameManager.dataManager.player.taskPoint!=null&&gameManager.dataManager.player.taskPoint<1)
			{
				CommonMethod.ShowPrompt("令牌不足，请获取更多令牌后方可战斗");
				return;
			}
		}
		PointRacePostData p=new PointRacePostData();	
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.pointRaceFight(this,p,getPointRaceFightFromWWW));
	}
	
	public void getPointRaceFightFromWWW (PointRaceFightReturnData returnData)
	{
		// Status 0 means too few players in the tier, as the prompt says, and nothing else is
		// shown.
		if(returnData.data.status==0)
		{
			CommonMethod.ShowPrompt("当前赛段参赛人员不足，请等待其他玩家参与");
			return;
		}				
		if(returnData.data.player!=null)
		{			
			// Keeps the stored token count and the top panel label in step with the server.
			if(returnData.data.player.taskPoint!=null)
			{
				gameManager.dataManager.player.taskPoint=returnData.data.player.taskPoint;
				gameManager.topPanel.lbTaskLp.text=string.Empty+returnData.data.player.taskPoint;
			}
			
						
		}
		GameObject p_fight_show=gameManager.uiController.showThirdLayerPage("pointRaceFightOpenShow");
		p_fight_show.GetComponent<PointRaceFightBeforePage>().ShowAll(returnData);
	}
	
	public void OnClick_rule()
	{
		string title="争霸规则";		
		CommonMethod.ShowRule(Rule.POINTRACE,title,true);
	}
	
	public void ShowPointFightRecords()
	{		
		PvpRecordsPostData p=new PvpRecordsPostData();	
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.pointRaceGetRecords(this,p,pointRaceGetRecordsFromWWW));
	}
	void pointRaceGetRecordsFromWWW(PvpRecordsReturnData returnData)
	{
		GameObject p_records = gameManager.uiController.showThirdLayerPage("pvpRecords_4_1_1");
		p_records.GetComponent<PvpRecords>().SetIsArena();
		p_records.GetComponent<PvpRecords>().showRecordsFromWWW(returnData);
	}
	
	public void OnClick_rank()
	{
		PointRaceRankPostData p=new PointRaceRankPostData();	
		p.section=null;
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		StartCoroutine(HttpHelper.pointRaceRank(this,p,getPointRaceRankFromWWW));
	}
	void getPointRaceRankFromWWW(PointRaceReturnData returnData)
	{
		GameObject p_rank = gameManager.uiController.showThirdLayerPage("pointRaceRankList");
		p_rank.GetComponent<PointRaceRankPage>().showRankListFromWWW(returnData);
	}	
	void SetHeroRedDot()
	{
		
		
		// Fewer than eight formation heroes hides every dot.
		if(ph.Length<8)
		{
			for(int i=0;i<heroRedDots.Length;i++)
			{
				heroRedDots[i].SetActive(false);
			}
			return;
		}
		// Dot i lights when the player's current hero outranks the formation copy, for example
		// formation level 20 against current level 22. Each code must be in playerHeros, and ph
		// must be at least as long as heroRedDots.
		for(int i=0;i<heroRedDots.Length;i++)
		{
			PlayerHero my_playerHero=gameManager.dataManager.playerHeros[ph[i].heroCode];
			if(my_playerHero.heroLevel>ph[i].heroLevel||my_playerHero.starLevel>ph[i].starLevel)
			{
				heroRedDots[i].SetActive(true);
				continue;
			}
			heroRedDots[i].SetActive(false);
		}
	}
}
