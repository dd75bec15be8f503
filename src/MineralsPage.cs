/*
 * Runs the player's own mining screen. creat fetches the player's mines and opens the page only
 * once they arrive; assigning data then redraws resources, mine widgets, the gold mine count and
 * notices. Picking a mine goes through time, type and team choices to a startMine or changeHeros
 * request. The success of that request, like the repeating timer while the page is enabled, calls
 * flush, which fetches the mines again and reassigns data.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;


public class MineralsPage : HintBase
{
	public UILabel labelTitle;
	public UILabel[] labelResNum;
	public UILabel[] labelMsg;

	public MineralTimeWidget mineralTimeWidget;
	public MineralTypeWidget mineralTypeWidget;
	public MineralInfoWidget mineralInfoWidget;
	public OntherMineralInfoWidget ontherMineralInfoWidget;

	public MineralWidget mineralPre;
	public GameObject btnLeft;
	public GameObject btnRight;
	private MineralsPageData m_data;
	/// <summary>
	/// The first assignment creates one widget per mine from mineralPre; later assignments reuse
	/// the widgets in order, so mines must then have at least as many entries as there are widgets.
	/// </summary>
	public MineralsPageData data {
		set {
			m_data = value;

			Player player = ManagerFinder.instance.dataManager.player;
			labelResNum [0].text = "" + player.silver;
			labelResNum [1].text = "" + player.gold;
			labelResNum [2].text = "" + player.taskPoint;

			// Recounted from zero each time: each mine whose code contains 'gold', such as
			// 'mine_gold_8', adds one.
			currGoldMine = 0 ;
			for( int i=0; i < m_data.mines.Length; i ++ ){
				if( m_data.mines[i].mineCode != null && m_data.mines[i].mineCode.Contains("gold") ){
					AddCurrGoldMine();
				}
			}

			if(mineralList.Count == 0){
				for(int i=0; i < m_data.mines.Length; i ++){
					//初始化第一个
					if(i == 0){
						// The prefab widget itself shows the first mine; of the clones, only the
						// second and third get explicit positions.
						mineralPre.mineralData = m_data.mines [i];
						mineralPre.gameObject.name = "mineral_" + (i+1);
						mineralList.Add(mineralPre);
						continue;
					}
					
					//初始化其余的
					GameObject go = (GameObject)Instantiate(mineralPre.gameObject);
					MyUtil.initOneObject(go, mineralPre.transform.parent.gameObject);
					if(i == 1){
						go.transform.localPosition = new Vector3(-170, -142, 0);
					}else if(i == 2){
						go.transform.localPosition = new Vector3(170, -142, 0);
					}
					MineralWidget mineralWidget = go.GetComponent<MineralWidget>();
					mineralWidget.mineralData = m_data.mines [i];
					mineralList.Add(mineralWidget);
					mineralWidget.gameObject.name = "mineral_" + (i+1);
				}
			}else{
				for(int i=0; i < mineralList.Count; i ++){
					mineralList[i].mineralData = m_data.mines [i];
				}
			}

			setMsgPage(0);
		}
	}

	private List<MineralWidget> mineralList = new List<MineralWidget>();



	private void Start(){
		// Adds the component, then fetches it back to start its trigger.
		gameObject.AddComponent<UIEventController>();
		gameObject.GetComponent<UIEventController> ().startTrigger ();
	}

	public int flushTime  = 30; 
	/// <summary>
	/// The first refresh comes after one full interval, then every flushTime seconds. OnDisable
	/// cancels every invoke on this behaviour, so hiding the page for team choice pauses
	/// refreshing.
	/// </summary>
	private void OnEnable(){
		InvokeRepeating ("flush",flushTime,flushTime);
	}

	private void OnDisable(){
		CancelInvoke ();
	}

	/// <summary>
	/// Opens the enemy list with 0; onClick_right passes 1 instead.
	/// </summary>
	public void onClick_fc() {
		EnemyListPage.creat (this, 0);
	
	}

	public void onClick_info() {
		string title = "采矿规则";
		CommonMethod.ShowRule (Rule.MINERULE, title, false);
	}

	public void onClick_qk() {
		RandMineralListPage.creat (this);
	}

	public void onClick_rank() {
		ManagerFinder.instance.gameManager.uiController.showRankForThird (5);
	}

	public void onClick_back() {
		ManagerFinder.instance.uiController.closeSecondLayer ();

	}

	public void onClick_left() {
	}

	public void onClick_right() {
		EnemyListPage.creat (this, 1);
	}

	private int msgPageIndex = 0;
	// 公告的页数， 一页显示 3 条
	private void setMsgPage(int index){
		msgPageIndex = index;

		int realIndex = 0;
		for (int i=0; i<3; ++i) {
			realIndex = i + msgPageIndex * 3;
			if( realIndex < m_data.msg.Length ){
				labelMsg[i].gameObject.SetActive(true);
				labelMsg[i].text = m_data.msg[realIndex];
			}else{
				labelMsg[i].gameObject.SetActive(false);
			}
		}
	}

	private int selectTime;
	private int selectType;
	/// <summary>
	/// First step of opening a mine: remembers the widget whose mine bz later uses, then opens the
	/// time picker.
	/// </summary>
	public void selectMineralTime(MineralWidget mineralWidget){


		this.mineralWidget = mineralWidget;

		mineralTimeWidget.gameObject.SetActive (true);
	}

	private MineralWidget mineralWidget;
	/// <summary>
	/// Second step: keeps the chosen time and passes it, with the server's modulus, to the type
	/// picker.
	/// </summary>
	public void selectMineralTime(int selectTime){
		this.selectTime = selectTime;

		int modulus = m_data.modulus;

		mineralTypeWidget.gameObject.SetActive(true);
		mineralTypeWidget.setTime(selectTime, modulus);
	}

	/// <summary>
	/// Last step: keeps the type and goes on to hero selection.
	/// </summary>
	public void selectMineralType(int selectType){
		this.selectType = selectType;

		bz ();
	}



	/// <summary>
	/// Hands the team page the hero ids working on every other mine, split from heroIds on '|', and
	/// hides this page until the team page closes.
	/// </summary>
	public void setFormation(bool start, int mineId, PlayerFormation playerFormation){


		GameObject teamWidget = ManagerFinder.instance.uiController.showThirdLayerPage ("heroTeamChange_3_5_1");
		HeroTeamInfo heroTeamInfo = teamWidget.GetComponent<HeroTeamInfo> ();
	
		heroTeamInfo.isChangeTeam = true;

		//已派遣的矿工
		List<string> mineralIds = new List<string>();
		foreach (MineralData minieData in m_data.mines) {
			if(minieData.mineId != mineId && minieData.heroIds != null){
				string[] hs = minieData.heroIds.Split('|');
				if(hs != null){
					foreach(string h in hs){
						mineralIds.Add(h);
					}
				}
			}
		}

	
		heroTeamInfo.ShowAll (playerFormation, mineralIds);

		this.gameObject.SetActive (false);
		// data holds the chosen hero keys, which are mapped to playerHeroId through playerHeros;
		// nothing is sent if none remain. selectType 1 with selectTime 8 gives 'mine_silver_8',
		// and any other type gives gold. start chooses startMine over changeHeros.
		heroTeamInfo.onPageCloseEvent = delegate(object data) {
			this.gameObject.SetActive (true);
			if (data != null) {
				string[] sts = (string[])data;
				if(sts.Length == 0){return;}
			
				List<string> realIds = new List<string>();
				foreach(string st in sts){
					if(!string.IsNullOrEmpty(st)){realIds.Add(ManagerFinder.instance.dataManager.playerHeros[st].playerHeroId+"");}
				}
				if(realIds.Count == 0){return;}

				OpenMineralData openMineralData = new OpenMineralData ();
				Player player = ManagerFinder.instance.dataManager.player;
				openMineralData.playerId = player.playerId + "";
				openMineralData.mineId = mineId + "";
				openMineralData.playerHeroIds = realIds.ToArray() ;
				openMineralData.mineCode = "mine_" + (selectType == 1 ? "silver":"gold" ) + "_" + selectTime;
				
				HttpHelper.commonRequest <CommonReturnBaseData> (this, start ? "PlayerMiningController/startMine" : "PlayerMiningController/changeHeros", 
				                                                 openMineralData, delegate(CommonReturnBaseData returndata) {
					flush ();
				});

			}
		};

	}


	/// <summary>
	/// Uses an empty formation and the widget stored by selectMineralTime(MineralWidget), so that
	/// method must run first.
	/// </summary>
	public void bz(){
		PlayerFormation playerFormation = new PlayerFormation ();
		setFormation (true, mineralWidget.mineralData.mineId, playerFormation);
	}


	public void flush(){
		CommonPlayerPostData postdata = new CommonPlayerPostData ();
		postdata.playerId = ManagerFinder.instance.dataManager.player.playerId + "";

		HttpHelper.commonRequest <MineralsPageReturnData> (this, "PlayerMiningController/getSelfMines", postdata, delegate(MineralsPageReturnData returndata) {
			data = returndata.data;
		});
	}

	private int currGoldMine = 0;

	public static void creat(MonoBehaviour mono){
		CommonPlayerPostData postdata = new CommonPlayerPostData ();
		postdata.playerId = ManagerFinder.instance.dataManager.player.playerId + "";

		// The page opens only in the response. It then reopens the enemy list if
		// EnemyListPage.m_enemyData is set, or else the random list if randFight is set.
		HttpHelper.commonRequest <MineralsPageReturnData> (mono, "PlayerMiningController/getSelfMines", postdata, delegate(MineralsPageReturnData returndata) {
			GameObject page = ManagerFinder.instance.uiController.showSecondLayerPage ("minerals/mineralsPage");
			page.name = "mineralsPage";
			MineralsPage mineralsPage = page.GetComponent<MineralsPage>() ;
			mineralsPage.data = returndata.data;
			if(EnemyListPage.m_enemyData != null){
				EnemyListPage.creat( mineralsPage , 0 );
			}else if(RandMineralListPage.randFight) {
				RandMineralListPage.creat(mineralsPage);
			}
		});
		
	}


	public void AddCurrGoldMine(){
		currGoldMine ++;
	}
	public int GetCurrGoldMine(){
		return currGoldMine;
	}
}
