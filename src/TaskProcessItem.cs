/*
 * Represents one daily or achievement row built by TaskPage.ShowGetTaskProcess. Its button either
 * claims the reward or, for an unfinished row whose isOverTask was set false, runs the main page
 * button that matches the reward code. A claim posts the code and lowers the tab's counter by one.
 * The reply then updates the player, shows any level-up and rewards, and has the page reload the
 * list, which recounts the claimable rows.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;
using UnityEngine;
using Nortadex.Task;

public class TaskProcessItem : ManagerFinder{
	
	public UILabel lbName;
	
	public UILabel lbDesc;
	
	public UILabel lbNum;
	
	public UISprite avatar;
	
	public GameObject btnObject;
	
	public GameObject numObject;

	public UIAtlas wpAtlas;
	public UIAtlas zbAtlas;
	public UIAtlas ICAtlas;
	
	public GameObject[] rewards;
	
	public OrderItem orderItem;
	public MapPos mapAreaPos;
	
	public bool isTaskProcess = false;
  /// <summary>
  /// Defaults to true, which makes the button claim; TaskPage sets it false for go-to rows.
  /// </summary>
  public bool isOverTask = true;
	public bool isDailyTask;
	public string rewardCode;
	
	[HideInInspector]
	public TaskPage taskPage;

	/// <summary>
	/// The payload is built before the branch even when it is never sent. The counter drops as soon
	/// as the request starts, before any reply, and the reload that follows recounts it from the
	/// new list.
	/// </summary>
	public void OnReceiveRewardClick()
	{
		GetTaskRewardsPostData postData = new GetTaskRewardsPostData();
		postData.playerId = gameManager.dataManager.player.playerId + "";
		postData.rewardCode = rewardCode;

   
    if (!isOverTask)
    {
      ShowComeToWhat();
    }
    else
    {
      if (isDailyTask)
      {
        StartCoroutine(HttpHelper.getTaskDailyRewards(this, postData, getRewardFromWWW));
        taskPage.addTaskFinish(TaskPage.TaskType.Daliy, -1);
      }
      else
      {
        StartCoroutine(HttpHelper.getTaskAchieveRewards(this, postData, getRewardFromWWW));
        taskPage.addTaskFinish(TaskPage.TaskType.Achieve, -1);
      }
    }
	}
	
	/// <summary>
	/// The level is read before UpdatePlayer runs, so the upgrade display receives both values; a
	/// reported level 10 after level 9 passes 10 and 9. The reward popup appears only for a
	/// non-empty list, and the method ends by reloading the tab.
	/// </summary>
	private void getRewardFromWWW(GetTaskProcessReturnData data){
		//上一次等级
		int lastLv = gameManager.dataManager.player.level.Value;
		if (data.data.player != null) {
			UpdatePlayer updatePlayer = new UpdatePlayer();
			updatePlayer.UpdateData(data.data);
		}	
		
		if(data.data.changeInfo != null && data.data.changeInfo.playerLevel != null){
			int newLv = data.data.changeInfo.playerLevel.Value;
			gameManager.uiController.showUpgrade(newLv, lastLv);
		}
		
		if(data.data.changeInfo != null && data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0){
			RewardsShowInBG.ShowAllRewardS(data.data.changeInfo, gameManager, null);
		}
		
		// 刷新任务列表
		taskPage.SetTaskNull(isDailyTask);
	}
	
	/// <summary>
	/// Fills at most three slots and ignores further rewards, so rewards must hold at least three
	/// entries when the list is that long. Slots past the list's end are not touched.
	/// </summary>
	public void ShowReward(List<Reward> listReward){
		for (int i = 0; i < listReward.Count; i++) {

			if(i>=3)
			{
				return;
			}

			rewards [i].gameObject.SetActive (true);
			
			UISprite icon = rewards[i].transform.FindChild("Sprite").GetComponent<UISprite>();
			
			UILabel num = rewards [i].transform.FindChild ("Label").GetComponent<UILabel> ();
			
			RewardsShowInBG.ShowReward(listReward[i], icon, num, gameManager, null);
			
			// Written after RewardsShowInBG.ShowReward, so this count replaces whatever that call
			// put in the label.
			num.text = listReward [i].num + "";
		}
	}

  /// <summary>
  /// Maps each go-to reward code to a main page button and executes that button's onClick
  /// delegates. daily07 and daily09 both use the hero list button, and any other code does nothing.
  /// </summary>
  private void ShowComeToWhat()
  {
    switch (rewardCode)
    {
      case "daily01":
        List<EventDelegate> VIPlist = gameManager.uiController.mainPage.VIP.onClick;
        for (int i=0; i < VIPlist.Count; i++)
        {
          EventDelegate.Execute(VIPlist);
        }
        break;
      case "daily04":
        List<EventDelegate> fightlist = gameManager.uiController.mainPage.btnBattle.onClick;
        for (int i = 0; i < fightlist.Count; i++)
        {
          EventDelegate.Execute(fightlist);
        }
        break;
      case "daily05":
        List<EventDelegate> copylist = gameManager.uiController.mainPage.btnCopy.onClick;
        for (int i = 0; i < copylist.Count; i++)
        {
          EventDelegate.Execute(copylist);
        }
        break;
      case "daily06":
        List<EventDelegate> competitionlist = gameManager.uiController.mainPage.btnCompetition.onClick;
        for (int i = 0; i < competitionlist.Count; i++)
        {
          EventDelegate.Execute(competitionlist);
        }
        break;
      case "daily07":
        List<EventDelegate> strengthenlist = gameManager.uiController.mainPage.heroList.onClick;
        for (int i = 0; i < strengthenlist.Count; i++)
        {
          EventDelegate.Execute(strengthenlist);
        }

        break;
      case "daily08":
        List<EventDelegate> silverlist = gameManager.uiController.mainPage.buySilver.onClick;
        for (int i = 0; i < silverlist.Count; i++)
        {
          EventDelegate.Execute(silverlist);
        }
        break;
      case "daily09":
        List<EventDelegate> levellist = gameManager.uiController.mainPage.heroList.onClick;
        for (int i = 0; i < levellist.Count; i++)
        {
          EventDelegate.Execute(levellist);
        }
        break;
      case "daily10":
        List<EventDelegate> vitalitylist = gameManager.uiController.mainPage.buyVitality.onClick;
        for (int i = 0; i < vitalitylist.Count; i++)
        {
          EventDelegate.Execute(vitalitylist);
        }
        break;
			case "daily14":
				List<EventDelegate> fightBosslist = gameManager.uiController.mainPage.btnfightBoss.onClick;
				for (int i = 0; i < fightBosslist.Count; i++)
				{
					EventDelegate.Execute(fightBosslist);
				}
				break;
			case "daily15":
				List<EventDelegate> minelist = gameManager.uiController.mainPage.btnmine.onClick;
				for (int i = 0; i < minelist.Count; i++)
				{
					EventDelegate.Execute(minelist);
				}
				break;
			case "daily16":
				List<EventDelegate> guildInstancelist = gameManager.uiController.mainPage.btnGuildInstance.onClick;
				for (int i = 0; i < guildInstancelist.Count; i++)
				{
					EventDelegate.Execute(guildInstancelist);
				}
				break;
      default:
        break;

    }

  }



}
