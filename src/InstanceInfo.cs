/*
 * Detail panel for one instance difficulty. ShowAll requests data for the current type and diff.
 * InstanceInfoFromWWW stores the server's lineup limits, remaining tries and sweep flag in private
 * fields, and fills the labels, hero portraits and reward slots. ShowHeroTeamInfo and
 * OnClickQuickFight read those fields, so they act on whatever the last response left there. The
 * sweep callback lowers the local try counter and applies the returned player changes.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class InstanceInfo : ManagerFinder
{	
	public int type;
	public int diff;
	public UILabel storeDescLB;
	public UILabel passDescLB;
	public UILabel leftTimeLB;
	
	public GameObject[] fightHeros;
	
	public GameObject[] rewardSprites;
	public GameObject[] rewardLabels;
	
	public GameObject uiBTNOne;
	public GameObject uiBTNTwo;
	
	public UISprite head;
	
	//本副本信息
	private string instanceCode;
	
	private int heroSide;//副本上阵武将阵营限制（0表示无限制）
	private int num = 5;//副本上阵武将数量限制（不超过5）
	private string mustHeroCode;//副本上阵必须包含的武将(多个英雄以逗号分隔)
	private string leaderHero;//副本必须上阵的将领编码
	private string banHero;//副本禁止上阵的武将编码
	
	private int leftTime;//副本剩余可挑战次数
	private int isQuick;//是否可以扫荡（0表示未达到扫荡条件，1表示可以扫荡，2表示VIP低不可以扫荡）
	
	public ItemShowDetails[] isd;
	
	public void InstanceInfoFromWWW(InstanceReturnData returnData)
	{
		InstanceData instanceData = returnData.data.instance;
		gameManager.dataManager.instanceData = returnData.data.instance;
		if(!string.IsNullOrEmpty(returnData.data.instance.instanceCode)){
			string xx = returnData.data.instance.instanceCode;
			// The first digit minus 2 gives type and the second digit gives diff, so a code
			// starting "34" yields type 1, diff 4. The code needs at least two leading digits. An
			// empty code leaves type and diff as they were.
			type = int.Parse(xx.Substring(0,1))-2;
			diff = int.Parse(xx.Substring(1,1));
		}
		
		// Difficulties above 3 fold back to 1..3 for the banner sprite: type 1, diff 4 gives
		// "fb31".
		if(diff > 3){
			head.spriteName = "fb"+(type+2)+""+(diff-3);
		}
		else{
		 head.spriteName = "fb"+(type+2)+""+(diff);
		}
		
		//本副本信息
		instanceCode = instanceData.instanceCode;
		
		// Limits only overwrite when the server sends them, so absent values keep the previous
		// ones (heroSide starts at 0, num at 5).
		if(instanceData.sideLimit.HasValue){
			heroSide = (int)instanceData.sideLimit;
		}
		
		if(instanceData.numLimit.HasValue){
			num = (int)instanceData.numLimit;
		}
		
		if(instanceData.heroLimit != null){
			mustHeroCode = instanceData.heroLimit;
		}
		
		if(returnData.data.leftTimes.HasValue)
		{
			if(returnData.data.leftTimes.Value > 0)
			{
				leftTimeLB.text = "今日还可挑战" + returnData.data.leftTimes + "次";
			}else{
				leftTimeLB.text = "今日已无挑战次数";
			}
		}else{
			leftTimeLB.text = "今日已无挑战次数";
		}
		
		// Only a positive value is stored, so a null or 0 in this response leaves isQuick at its
		// earlier value.
		if(returnData.data.isQuick.HasValue)
		{
			if(returnData.data.isQuick.Value > 0)
			{
				isQuick = returnData.data.isQuick.Value;
			}
		}
		
		// A missing count becomes 0, which blocks both challenge and sweep.
		leftTime = returnData.data.leftTimes.GetValueOrDefault();
		
		
		leaderHero = returnData.data.instance.leaderHero;
		banHero = returnData.data.instance.banHeroLimit;
		
		storeDescLB.text = instanceData.storeDesc;
		passDescLB.text = instanceData.passDesc;
		
		CommonMethod.ShowFightHeros(fightHeros,instanceData.heroCodes,false);
		
		
		//奖励
		System.Collections.Generic.List<Reward> rewards = returnData.data.rewards;
		
		// Slots are indexed by reward position, so rewardSprites and rewardLabels need at least as
		// many entries as there are rewards. Slots past the reward count are left as they were,
		// and isd is bounds-checked.
		if(rewards.Count > 0){
			for(int i=0;i<rewards.Count;i++)
			{
				rewardSprites[i].gameObject.SetActive(true);
				rewardSprites[i].GetComponent<UISprite>().spriteName = "";
				UISprite sp = rewardSprites[i].GetComponent<UISprite>();
				UILabel l = rewardLabels[i].GetComponent<UILabel>();
				
				
				RewardsShowInBG.ShowReward(rewards[i], sp, l, gameManager, rewardSprites[i].transform.parent.gameObject);
				
				l.text = rewards[i].num+"";
					
				// The quantity text is written first and then hidden when the amount is null or 0.
				if(rewards[i].num==null || rewards[i].num == 0)
				{
					l.gameObject.SetActive(false);
				}
				
				//显示详细
				if(i < isd.Length){
					isd[i].ShowAll(rewards[i].code, rewards[i].type);
				}
			}
		}
	}
	
	/// <summary>
	/// Uses type and diff as they currently stand, so the caller must set them before calling this.
	/// </summary>
	public void ShowAll()
	{
		InstancePostData data = new InstancePostData();
		
		data.playerId = gameManager.dataManager.player.playerId+"";

		data.type = type+"";
		data.diff = diff+"";

        StartCoroutine(HttpHelper.instanceDiffList(this, data, InstanceInfoFromWWW));
	}
	
	
	
	public void ShowHeroTeamInfo()
	{
		// Relies on leftTime from the last detail or sweep response.
		if(leftTime <= 0){
			
			string str = "今日此副本挑战次数已用完";
			GameObject mask = gameManager.uiController.showPopup("Prefabs/page/prompt");
			mask.GetComponent<PromptShow>().ShowAll(str, true);
			return;
		}
		
		string heroType = "";
		// Types 1 to 4 map to a faction prefix for the team page; any other type passes an empty
		// prefix.
		switch(type)
		{
		case 1:
			heroType = "wei_";
			break;
		case 2:
			heroType = "shu_";
			break;
		case 3:
			heroType = "wu_";
			break;
		case 4:
			heroType = "qun_";
			break;
		default:
			break;
		}
		
		// The instance code is stored on uiController before the team page opens.
		gameManager.uiController.instanceCode = instanceCode;
		GameObject hero = gameManager.uiController.showThirdLayerPage("heroTeamChange_3_5_1");
		hero.GetComponent<HeroTeamInfo>().ShowInstanceTeam(heroSide,num,mustHeroCode,heroType,diff+"",leaderHero,banHero);
	}
	
	public void OnClose()
	{
		gameManager.uiController.closeThirdLayer();
	}
	
	//扫荡
	public void OnClickQuickFight()
	{
		if(leftTime <= 0){
			
			string str = "今日此副本挑战次数已用完";
			GameObject mask = gameManager.uiController.showPopup("Prefabs/page/prompt");
			mask.GetComponent<PromptShow>().ShowAll(str, true);
			return;
		}
				
		// A value of 0 means the conditions are not met and 2 means the VIP level is too low; any
		// other stored value sends the sweep request.
		if(isQuick == 0)
		{	
			string str = "扫荡条件未达成";
			GameObject mask = gameManager.uiController.showPopup("Prefabs/page/prompt");
			mask.GetComponent<PromptShow>().ShowAll(str, true);
			return;
		}
		
		if(isQuick == 2)
		{	
			string str = "VIP2以上方可扫荡副本，是否前往提升VIP等级？";
			CommonMethod.GoToVipInfo(str);
			return;
		}
		
		
		InstancePostData data = new InstancePostData();
		
		data.playerId = gameManager.dataManager.player.playerId+"";
		
		data.type = type+"";
		data.diff = diff+"";

        StartCoroutine(HttpHelper.quickFight(this, data, InstanceQuickFightFromWWW));
	}
	
	private void InstanceQuickFightFromWWW(InstanceReturnData returnData)
	{
		// The counter is decremented locally rather than read back from the response.
		leftTime --;
		
		if(leftTime > 0)
		{
			leftTimeLB.text = "今日还可挑战" + leftTime + "次";
		}else{
			leftTimeLB.text = "今日已无挑战次数";
		}
		
		//数据刷新
		UpdatePlayer up = new UpdatePlayer();
		// Applies the player changes carried in the sweep response.
		up.UpdateData(returnData.data);
		
		// The reward popup appears only when the response carries a non-empty reward list.
		if(returnData.data.changeInfo != null && returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0)
		{
			RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
		}
		
	}
	
	
	
	//处理其他按钮的显示
	public void ShowBtn(bool isShow)
	{
		uiBTNOne.SetActive(isShow);
		uiBTNTwo.SetActive(isShow);
	}
	
}
