/*
 * Drives the training dialog, where the player picks how many blocks of 10 vitality to spend and
 * sees the resulting rewards. number counts the blocks and needVitality stays at number×10 through
 * every button, and each button recomputes the preview with CalculationRewards. Holding a button
 * repeats the add or minus step from Update. OnClickTrain sends the spent vitality to the server,
 * and the reply updates the player, shows rewards and any level-up, then resets the choice to one
 * block.
 */
using UnityEngine;

using LitJson;
using Com.Belveza.Sgyy.Http;



public class Training : HintBase {
	public UILabel expLB;
	
	public UILabel moneyLB;
	
	public UILabel txdLB;
	
	public UILabel yxdLB;
	
	/// <summary>
	/// 本次训练所增加经验的次数。
	/// </summary>
	public UILabel trainNumLB;
	
	
	public GameObject txdFather;
	
	public GameObject yxdFather;
	
	/// <summary>
	/// 本次训练增加经验的值。
	/// </summary>
	private int expNum;
	
	private float moneyNum;
	
	private int txdNum;

	private int yxdNum;
	
	/// <summary>
	/// 本次训练需要消耗多少体力。
	/// </summary>
	private int needVitality;
	
	
	/// <summary>
	/// 训练次数，自定增加的。
	/// </summary>
	private int number;
	
	
	private bool pressed;
	
	private bool isAdd;
	
	/// <summary>
	/// Time held since the last repeat step; cleared on release.
	/// </summary>
	private float sudu;
	void Start () {
		ShowAll();
		base.Start();
	}
	
	void Update()
	{
		if(pressed)
		{
			//var, 获取自上帧刷新以来经过的时间（只读）
			if((sudu+=Time.deltaTime) > 0.6f)
			{
				sudu = 0.52f;//seconds
				if(isAdd)
					OnClickAdd();
				else
					OnClickMinus();	
			}
		}
	}
	
	public void ShowAll()
	{
		// With less than 10 vitality the choice starts at zero blocks and the count label turns
		// red.
		if(gameManager.dataManager.player.vitality.Value>=10){
			number=1;
			needVitality=10;
			CalculationRewards(1);
		}else{
			number=0;
			needVitality=0;
			trainNumLB.color=Color.red;
			CalculationRewards(0);
		}
		ShowPropPicture();
	}
	
	public void OnClickAdd(){
		// Stops when the next block would exceed the current vitality: with 35 vitality the most
		// is 30, three blocks.
		if(needVitality+10<=gameManager.dataManager.player.vitality.Value){
			needVitality+=10;
			number++;
		}else{
			return;
		}
		CalculationRewards(number);
	}
	
	public void OnClickMinus(){
		// Never goes below one block, so minus can't reach zero once a block is chosen.
		if(needVitality-10>=10){
			needVitality-=10;
			number--;
		}else{
			return;
		}
		CalculationRewards(number);
	}
	
	
	public void OnClickAddTen(){
		// Adds ten blocks, capped at 500 vitality and 50 blocks. If vitality can't cover ten more,
		// the choice jumps to the most whole blocks vitality allows: 47 vitality gives 40 and 4
		// blocks.
		if(needVitality+100<=gameManager.dataManager.player.vitality.Value){
			if(needVitality+100<=500){
				needVitality+=100;
				number+=10;
			}else{
				needVitality=500;
				number=50;
			}
		}else{
			needVitality=gameManager.dataManager.player.vitality.Value/10*10;
			number=needVitality/10;
		}
		CalculationRewards(number);
	}
	
	
	public void CalculationRewards(int num){
		// The count label shows vitality spent, num×10, not the number of blocks.
		trainNumLB.text=(num*10)+"";
		
		
		expNum=10*num;
		// Money is (1+level/20)×600 per block: at level 10 with 2 blocks, 1.5×2×600 = 1800.
		moneyNum=(1+(float)gameManager.dataManager.player.level.Value/20)*num*600;
		
		float levelIncrease=(float)gameManager.dataManager.player.level.Value;
		// The txd amount is (1+level/20)×6 per block, truncated, and every 5 txd are then turned
		// into one yxd, leaving the remainder as txd. Level 10 with 2 blocks gives 18, so yxd 3
		// and txd 3.
		txdNum=(int) ( (1+levelIncrease/20)*0.6*num*10);
		
		yxdNum=0;
		while(txdNum>=5){
			txdNum-=5;
			yxdNum++;
		}
		
		
		expLB.text=expNum+"";
		moneyLB.text=moneyNum+"";
		txdLB.text=txdNum+"";
		yxdLB.text=yxdNum+"";
	}
	
	
	/// <summary>
	/// 训练。
	/// </summary>
	public void OnClickTrain(){
		// The check is skipped when vitality has no value.
		if(gameManager.dataManager.player.vitality.HasValue&&gameManager.dataManager.player.vitality.Value<10){
			Com.Belveza.Sgyy.Init.CommonMethod.ShowPrompt("您的体力不足10点，无法练兵");
			return;
		}
		// Nothing is sent when zero blocks are chosen.
		if(expNum<=0){
			return;
		}
		TrainingPostData postData = new TrainingPostData ();
		postData.playerId=gameManager.dataManager.player.playerId+"";
		// expNum is always 10×number, the same as needVitality, so it serves as the vitality to
		// use.
		postData.useVitality=expNum+"";
		if(gameManager.dataManager.player.guildId!=null){
			postData.guildId=gameManager.dataManager.player.guildId+"";
		}else{
			// A player without a guild sends "0".
			postData.guildId="0";
		}
		
		StartCoroutine(HttpHelper.training(this,postData,trainningFromWWW));
	
	}
	
	
	
			
	private void trainningFromWWW(TrainingReturnData returnData){
		// Read before UpdateData overwrites the player, so showUpgrade can compare the old level
		// with the new one.
		int oldLevel=gameManager.dataManager.player.level.Value;
		UpdatePlayer updateData=new UpdatePlayer();
		updateData.UpdateData(returnData.data);

		if(returnData.data.changeInfo !=null && returnData.data.changeInfo.rewards!=null && returnData.data.changeInfo.rewards.Count>0 ){
			Com.Belveza.Sgyy.Init.RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo,gameManager,null);
		}
		
		// Checked for a null changeInfo, like the reward check above.
		if(returnData.data.changeInfo!=null && returnData.data.changeInfo.playerLevel!=null){
			int nowLevel=returnData.data.changeInfo.playerLevel.Value;
			gameManager.uiController.showUpgrade(nowLevel,oldLevel);
		}
		// The player's vitality has just been updated, so the choice resets to one block or zero
		// against the new value.
		if(gameManager.dataManager.player.vitality.Value>=10){
			trainNumLB.text="10";
			number=1;
			needVitality=10;
			CalculationRewards(1);
		}else{
			number=0;
			needVitality=0;
			trainNumLB.text="0";
			trainNumLB.color=Color.red;
			CalculationRewards(0);
		}
	}
	
	
	public EventDelegate.Callback clickBack;
	

	
	public void OnClose()
	{
		// The callback runs before the second layer is closed.
		if(clickBack!=null){
			clickBack();
		}
		gameManager.uiController.closeSecondLayer();
		
		gameManager.uiController.excuteUIEventHint();
	}
	
	//	按下
	
	public void OnPressed()
	{
		isAdd=true;
		pressed=true;
	}
	
	//松开
	public void OnReleased()
	{
		pressed=false;
		isAdd=false;
		sudu=0;
	}
	
	public void OnMoreMinus()
	{
		// Leaves isAdd as it is; after OnReleased it is false, so holding repeats OnClickMinus.
		pressed=true;
	}
	
	public void ShowPropPicture(){
		if(txdFather!=null){
			// Removes the old first child before the new picture is added, so repeated calls don't
			// stack icons.
			if(txdFather.transform.childCount>0){
				Destroy(txdFather.transform.GetChild(0).gameObject);
			}
			Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowPropPictrue(txdFather,"dj_txd");
		}
		
		if(yxdFather!=null){
			if(yxdFather.transform.childCount>0){
				Destroy(yxdFather.transform.GetChild(0).gameObject);
			}
			Com.Belveza.Sgyy.Init.HeroPictrueShow.ShowPropPictrue(yxdFather,"dj_yxd");
		}
	}
}
