/*
 * Drives the player-controlled hero on the tile map. It places the hero and its follower chain,
 * walks to clicked cells with room for one queued click, investigates NPCs and map properties in
 * the faced cell, starts random fights after enough steps, and runs a task's operation list as a
 * story sequence. Task execution is a small state machine over taskAction and actionIndex:
 * startActions sets the index to 0, excuteCurrAction hands one operation to the task executor and
 * moves on according to the index the executor reports back, and endActions sets the index back to
 * -1. While the index is not -1 the hero counts as busy, so investigation, single operations and
 * step triggers are skipped. Every position change goes through whenCurrPosChanged, which saves
 * the position now and then, updates the map, and may start an auto-triggered task or a random
 * fight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Util;
using Nortadex.Map;

public class HeroController : EpigoneController
{
	/// <summary>
	/// Destination of the current click walk. It is non-null while a path is being followed, and
	/// autoWalkToPoint tests it to decide whether a new click is queued rather than started.
	/// </summary>
	Point autoWalkTargetPoint;
	/// <summary>
	/// A target clicked while the hero is already walking. The walk-finish callbacks pick it up
	/// when endCurrPath is set.
	/// </summary>
	Point nextWalkTargetPoint = null;
	private EventDelegate.Callback actionFinishBack = null;
	private HeroTask taskAction = null;
	/// <summary>
	/// Index into taskAction.operation of the running operation; -1 means no task is running.
	/// </summary>
	int actionIndex = -1;
	/// <summary>
	/// Steps since the position was last saved; see whenCurrPosChanged.
	/// </summary>
	int rememberLastCount = 0;

	/// <summary>
	/// Step count at which the next random fight starts; it is compared against
	/// posCountForRandomFight.
	/// </summary>
	int nextFightPosCount;
	/// <summary>
	/// Starts at 1 and is reset to 1 after each fight, so with a threshold of 12 the fight comes on
	/// the 11th counted step.
	/// </summary>
	public int posCountForRandomFight = 1;

	void Awake()
	{
		// Random.Range with ints excludes the upper bound, so the first threshold is 15 to 24.
		nextFightPosCount = Random.Range(15, 25);
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Places the hero and every follower on the same cell facing the same way. With checkevent it
	/// then fires auto-trigger tasks at that cell and resumes destination guidance. It always saves
	/// the position.
	/// </summary>
	public void setBirthPlace(Point heroBirthPoint, RoleDir direction, bool checkevent = true)
	{
		EpigoneController heroObj = gameManager.hero;
		while (heroObj != null)
		{
			setOneSprite(heroBirthPoint, heroObj, direction);
			// Move along the chain so the followers are placed too.
			heroObj = heroObj.follow;
		}
		if (checkevent)
		{
			investigatePropertyWhenBirth();
		}
		gameManager.hero.rememberCurrentPos();
	}

	/// <summary>
	/// currPos and startPos each get their own copy of the point, so later moves don't alter the
	/// caller's point.
	/// </summary>
	void setOneSprite(Point heroBirthPoint, EpigoneController sprite, RoleDir direction)
	{
		sprite.currPos = new Point(heroBirthPoint);
		sprite.startPos = new Point(heroBirthPoint);
		sprite.dir = direction;
		// The screen position comes from the first object of the map cell, indexed [row, column].
		sprite.gameObject.transform.localPosition = gameManager.grand.grandObjects[
			heroBirthPoint.y,
			heroBirthPoint.x
		][0].transform.localPosition;

		// Depth equals the row, so sprites further down the map draw over those above.
		sprite.spriteAnimation.GetComponent<UISprite>().depth = heroBirthPoint.y;
		// A walking sprite goes through stopWalk so its walk state is cleared; any other sprite is
		// simply set idle.
		if (sprite.state == RoleState.Walk)
		{
			sprite.stopWalk();
		}
		else
		{
			sprite.state = RoleState.Idle;
		}
	}

	protected override bool checkBarrier(int pointx, int pointy)
	{
		return base.checkBarrier(pointx, pointy);
	}

	/// <summary>
	/// 行走受阻，默认默认停止行走
	/// </summary>
	public override bool onWalkBarrier(int pointx, int pointy)
	{
		Debug.LogWarning("onWalkBarrier ");
		// Re-plans only when a click target is set and differs from the blocked cell in both x and
		// y; in every other case the walk stops.
		if (autoWalkTargetPoint != null && autoWalkTargetPoint.x != pointx && autoWalkTargetPoint.y != pointy)
		{
			//当前已经在行走状态，但是目的地点跟当前点撞了，先保存目的地
			Point p = new Point(autoWalkTargetPoint);
			// Clearing the walk state first keeps autoWalkToPoint from treating this call as a
			// click during a walk and merely queuing it.
			endCurrPath = false;
			autoWalkTargetPoint = null;
			nextWalkTargetPoint = null;
			autoWalkToPoint(p);

		}
		else 
		{
			stopWalk();
		}
		// Always reports the barrier as handled.
		return true;
	}

	IEnumerator waitFor(float time, EventDelegate.Callback back)
	{
		yield return new WaitForSeconds(time);
		back.Invoke();
	}

	/// <summary>
	/// Checks the one cell the hero faces. An NPC there takes priority; otherwise the property at
	/// that cell is checked for investigate-triggered tasks. Nothing happens while a task is
	/// running.
	/// </summary>
	public void investigate()
	{
		if (inActionState()) {
			return;
		}

		switch (dir)
		{
		case RoleDir.DOWN:
			if (!investigateNpc(currPos.x, currPos.y + 1))
			{
				investigateProperty(new Point(currPos.x, currPos.y + 1), ConstantController.taskType_investigate);
			}
		break;
		case RoleDir.UP:
			if (!investigateNpc(currPos.x, currPos.y - 1))
			{
				investigateProperty(new Point(currPos.x, currPos.y - 1), ConstantController.taskType_investigate);
			}
		break;
		case RoleDir.LEFT:
			if (!investigateNpc(currPos.x - 1, currPos.y))
			{
				investigateProperty(new Point(currPos.x - 1, currPos.y), ConstantController.taskType_investigate);
			}
		break;
		case RoleDir.RIGHT:
			if (!investigateNpc(currPos.x + 1, currPos.y))
			{
				investigateProperty(new Point(currPos.x + 1, currPos.y), ConstantController.taskType_investigate);
			}
		break;
		default:
		break;
		}
	}

	/// <summary>
	/// Matches only an active NPC that isn't already busy. It is halted and marked busy before its
	/// task check; if nothing runs, it is released at once and false lets the caller fall through
	/// to the property check.
	/// </summary>
	bool investigateNpc(int x, int y) {
		for (int i = 0; i < gameManager.grand.npcs.Count; i++) {
			NpcController npc = gameManager.grand.npcs[i];
			if (npc.gameObject.activeSelf && !npc.inAction && npc.currPos.x == x && npc.currPos.y == y) {
				npc.stopWalk();
				npc.inAction = true;

				// This delegate releases the NPC when the started task ends.
				if (!checkNpcTask(npc, delegate () {
					npc.resumeWalk();
					npc.inAction = false;
				})) {
					npc.resumeWalk();
					npc.inAction = false;
					return false;
				}
				return true;
			}
		}
					
		return false;
	}

	/// <summary>
	/// Runs the first of the NPC's tasks that the executor says should be done. Failing that, any
	/// NPC whose tag doesn't start with "ts_" gets a one-line talk task built here. Only "ts_" NPCs
	/// with no due task return false.
	/// </summary>
	private bool checkNpcTask(NpcController npcCtl, EventDelegate.Callback back)
	{
		if (npcCtl.npc.execTasks != null) {
			foreach (HeroTask task in npcCtl.npc.execTasks) {
				if (gameManager.taskExecutor.isShouldDoTask (task)) {
					startActions (task, back);
					return true;
				}
			}
		}
		//没有符合条件的任务说说话
		if (!npcCtl.npc.heroTag.StartsWith ("ts_")) {
			HeroTask task = new HeroTask ();
			task.conditionTasks = null;
			task.endTask = null;
			task.operation = new List<Operation> ();
			Operation operation = new Operation ();
			operation.order = 0;
			operation.taskType = "talk";
			operation.tag = npcCtl.npc.heroTag;
			operation.data = "... （无话可说）";
			task.operation.Add (operation);
			startActions (task, back);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Enters story mode and pauses walking before running the first operation; actionFinishBack
	/// runs from endActions once the sequence ends.
	/// </summary>
	public void startActions(HeroTask task, EventDelegate.Callback actionFinishBack = null)
	{
		gameManager.inStory();
		pauseWalk();
		taskAction = task;
		this.actionFinishBack = actionFinishBack;
		actionIndex = 0;
		excuteCurrAction();
	}

	//执行当前的
	public void excuteCurrAction()
	{
		// Running past the last operation ends the sequence, just as an "actionEnd" operation
		// does.
		if (actionIndex >= taskAction.operation.Count) {
			endActions();
			return;
		}

		Operation op = taskAction.operation [actionIndex];
		if (op.taskType.Equals ("actionEnd")) {
			endActions ();
			return;
		}
		//按order顺序执行
		gameManager.taskExecutor.doOperation(op, delegate(int index) {
			if (index == -2) {
				return;
			}
			if (index == -1) {
				//完成
				endActions();
			}else if (index == 0) {
				//下一个order
				actionIndex++;
				excuteCurrAction();
			} else {
				actionIndex  = index;
				excuteCurrAction();
			}
		});
	}

	/// <summary>
	/// Resumes a sequence that is waiting on a fight operation. Its data holds the win and lose
	/// targets as two comma-separated key:index pairs: "w:4,l:7" continues at operation 4 when
	/// result is 1 and at 7 for any other result. Does nothing when no task is running.
	/// </summary>
	public void excuteFightEndAction(int result)
	{
		if (actionIndex < 0 || actionIndex >= taskAction.operation.Count) {
			return;
		}
		Operation op = taskAction.operation [actionIndex];
		string[] strs = op.data.Split (new char[]{ ',' });
		var win_str = strs [0].Split (new char[]{ ':' });
		var lose_str = strs [1].Split (new char[]{ ':' });
		//获取动作是否胜利，胜利是否继续
		if (result == 1) {
			actionIndex = int.Parse (win_str [1]);
		} else {
			actionIndex = int.Parse (lose_str [1]);
		}

		excuteCurrAction ();
	}

	public void endActions()
	{
		gameManager.outStory();
		// The index is reset before the callback runs, so the callback may start a new task.
		actionIndex = -1;
		if (actionFinishBack != null) {
			actionFinishBack.Invoke();
		}
	}

	//行动状态，不接受点击
	public bool inActionState() {
		return actionIndex == -1 ? false : true;
	}

	//根据属性ClickArea进行围观
	//判断地图
	bool investigateProperty(Point point, string triggerType)
	{
		// hasProp records that a property exists at the cell. jobPresent records that the property
		// holds an investigate-triggered task, whatever triggerType is being checked.
		bool hasProp = false;
		bool jobPresent = false;
		foreach (Property prop in gameManager.grand.currMapWrapper.mapData.propertys)
		{
			if (prop.point == point)
			{
				hasProp = true;	
				//1、优先寻找围观任务，如果有则围观
				foreach (HeroTask task in prop.tasks)
				{
					if (task.trigger.Equals("investigate"))
					{
						jobPresent = true;	
					}
					// The first task with the requested trigger that the executor approves is
					// started, and the search ends.
					if (task.trigger.Equals(triggerType) && gameManager.taskExecutor.isShouldDoTask(task))
					{
						jobPresent = false;	
						startActions(task, null);
						return true;
					}
				}
				// Only the first property found at the cell is examined.
				break;
			}
		}		
		// A cell that has investigate tasks but none due gets a generic "nothing found" talk,
		// which also counts as handled.
		if (hasProp && jobPresent) {
			excuteSingleTalkOperation ("仔细调查了一番，但是没有收获");
			return true;
		}
		return false;
	}

	public void useYSH() {
		// Sets the fight threshold from the item's configured use value and restarts the step
		// count.
		nextFightPosCount = int.Parse(gameManager.propDic ["dj_ysf"].useValue);
		posCountForRandomFight = 1;
	}

	public void initRandomMineFight() {
		// With mineFight 10 the threshold is 10 to 14. Maps with mineFight 0 or less leave it
		// unchanged.
		if (gameManager.grand.currMapWrapper.mapData.mineFight > 0) {
			nextFightPosCount = Random.Range (gameManager.grand.currMapWrapper.mapData.mineFight, (int)(gameManager.grand.currMapWrapper.mapData.mineFight * 1.5));
		}
	}

	public void rememberCurrentPos() {
		// Nothing is saved inside an instance, on a map with an empty mapTag, or before the hero
		// has a position. The keys combine passport id, player id and a constant, so each player
		// keeps its own map tag and position.
		if (!gameManager.isInInstance && !gameManager.grand.currMapWrapper.mapData.mapTag.Equals(string.Empty) && currPos != null) {
			rememberLastCount = 0;
			PlayerPrefs.SetString(string.Format("{0}_{1}_{2}", dataManager.player.passportId, dataManager.player.playerId, ConstantController.CURRENT_MAP_TAG), gameManager.grand.currMapWrapper.mapData.tag);
			PlayerPrefs.SetString(string.Format("{0}_{1}_{2}", dataManager.player.passportId, dataManager.player.playerId, ConstantController.CURRENT_POS), currPos.ToString());
		}
	}

	protected override bool whenCurrPosChanged(Point oldPoint, Point newPoint)
	{
		base.whenCurrPosChanged (oldPoint, newPoint);
		//当前阶段是否有完成的任务
		WalkTargetPlace.INSTANCE.check(gameManager.grand.currMapWrapper.mapData.mapTag, newPoint);

		// The position is saved on the 11th step after the last save. If saving is skipped the
		// count is not reset, so it is retried on every step.
		rememberLastCount++;
		if (rememberLastCount > 10) {
			rememberCurrentPos();
		}

		gameManager.grand.updateMapWhenHeroMove (oldPoint, newPoint);

		// Step triggers run only while walking and outside a task; true is returned when a task or
		// fight has started.
		if (state == RoleState.Walk && !inActionState())
		{
			//除了发生剧情之外暂停行走
			return doTask_doMineFight(oldPoint, newPoint);
		}
		return false;
	}

	/// <summary>
	/// Auto-triggered property tasks take priority over random fights. Steps are counted only on
	/// maps with mineFight above 0.
	/// </summary>
	private bool doTask_doMineFight(Point oldPoint, Point newPoint) {
		if (investigateProperty(newPoint, ConstantController.taskType_auto)) {
			return true;
		}
		if (!inActionState() && gameManager.grand.currMapWrapper.mapData.mineFight > 0) {
			//没有触发任务的时候，增加踩到随机战斗的个数count
			posCountForRandomFight++;
			//随机战斗
			int? vitality = gameManager.dataManager.player.vitality;
			// A fight needs vitality above 1 and the step count at the threshold. The threshold is
			// rerolled and the count reset before the fight starts.
			if (vitality != null && vitality > 1 && posCountForRandomFight >= nextFightPosCount)
			{
				nextFightPosCount = Random.Range (gameManager.grand.currMapWrapper.mapData.mineFight, (int)(gameManager.grand.currMapWrapper.mapData.mineFight * 1.5));
				posCountForRandomFight = 1;
				stopWalk ();
				//战斗指挥
				doMineFight(gameManager.grand.currMapWrapper.mapData.tag, newPoint);
				return true;
			}
		}
		return false;
	}

	#region 自动寻路
	/// <summary>
	/// Runs auto-trigger tasks at the current cell, then continues guidance towards the target
	/// place.
	/// </summary>
	private void investigatePropertyWhenBirth() {
		investigateProperty (currPos, ConstantController.taskType_auto);
		//目的地指引，任务寻路
		gameManager.hero.goToTheTargetPlace();
	}

	/// <summary>
	///  点击事件 - 寻路
	/// </summary>
	public void OnClickGrand(Point p)
	{
		// Clicks are ignored while the game manager disallows operations.
		if (gameManager.canDoOperate)
		{
			autoWalkToPoint(p);
		}
	}

	public Path getAutoWalkPath(Point p) {
		Point p1 = p;
		int[,] _BarriersArray = gameManager.grand.getBarrierArray();
		// PathFinder takes (row, column), so x and y are swapped here.
		PathFinder pf = new PathFinder (_BarriersArray, new Pos (currPos.y, currPos.x), new Pos (p1.y, p1.x));
		Path p2 = pf.getPathRangeFirst ();
		return p2;
	}

	/// <summary>
	/// 有障碍点的时候寻路
	/// </summary>
	/// <returns>The walk path with investigate.</returns>
	/// <param name="p">P.</param>
	public Path getAutoWalkPathWithInvestigate(Point p) {
		Point p1 = p;
		int[,] _BarriersArray = gameManager.grand.getBarrierArray();
		// The target cell is cleared in the barrier array so the search can end on it. The last
		// point is then popped so the hero stops beside the target.
		_BarriersArray[p.y, p.x] = 0;
		PathFinder pf = new PathFinder (_BarriersArray, new Pos (currPos.y, currPos.x), new Pos (p1.y, p1.x));
		Path p2 = pf.getPathRangeFirst ();
		if (p2 != null && !p2.isNull()) {
			//剔除最后一个点位的障碍点
			p2.pop();
		}
		return p2;
	}

	#endregion

	#region 战斗功能
	//后台同意之后，生成战报数据，进行播放 
	private void doMineFight (string mapTag, Point point) 
	{
		// Shows a battle marker on the hero at the hero's depth and enters story mode while the
		// fight record is requested.
		GameObject battleHint = Instantiate(Resources.Load("Prefabs/battleHint")) as GameObject;
		MyUtil.initOneObject(battleHint, gameManager.hero.gameObject);
		battleHint.GetComponentInChildren<UISprite>().depth = gameManager.hero.GetComponentInChildren<UISprite>().depth;
		gameManager.inStory ();
		// The request coroutine runs on the game manager.
		gameManager.StartCoroutine (getFightRecord (mapTag, point, battleHint));
	}

	public IEnumerator getFightRecord(string mapTag, Point point, GameObject battleHint) {
		var postData = new MineFightPostData();
		postData.playerId = dataManager.player.playerId + string.Empty;
		postData.mapTag = mapTag;
		postData.x = point.x + string.Empty;
		postData.y = point.y + string.Empty;
		Destroy(battleHint);
		// When the response arrives, story mode is left. If an enemy player is present, a system
		// dialog announces them and the fight starts when the dialog is clicked; otherwise the
		// fight starts at once.
		yield return gameManager.StartCoroutine(HttpHelper.mineFight(this, postData, delegate(ReturnHeroListData o)
		{
			string fightId = string.Empty;
			if (o.data.enemyPlayer != null) {
				gameManager.outStory ();
				fightId = string.Empty + o.data.enemyPlayer.playerId;
				showSystemDialogBeforeFight(string.Format ("你遇到了[ff4400]{0}Lv{1}[-]的挑战，战胜可获得更多奖励！", o.data.enemyPlayer.nickname, o.data.enemyPlayer.level), FightEnterType.Mine, o, gameManager);
			} else {
				gameManager.outStory ();
				FightLogic.instance.startFight(FightEnterType.Mine, o, gameManager, null);
			}
		}));
	}

	private void showSystemDialogBeforeFight (string content, FightEnterType fightEnterType, ReturnHeroListData data, GameManagerController gameManager) 
	{
		// The dialog is parented to the game manager's dialog layer. Its click handler destroys it
		// and then starts the fight with the stored data.
		GameObject dialog = Instantiate (Resources.Load ("Prefabs/dialogSystem")) as GameObject;
		MyUtil.initOneObject (dialog, gameManager.dialogParent);

		dialog.transform.localPosition = new Vector3 (0, -15, 0);
		dialog.GetComponentInChildren<UILabel> ().text = content;
		dialog.GetComponent<OnDialogClick>().clickBack = delegate () {
			Destroy (dialog);
			FightLogic.instance.startFight(fightEnterType, data, gameManager, null);
		};
	}
	#endregion

	/// <summary>
	/// Runs one operation outside any task. Walking pauses, then resumes afterwards unless the
	/// operation reports -1. actionIndex is left untouched, so the hero is not marked busy.
	/// </summary>
	public void excuteSingleOperation(Operation op) {
		if (inActionState()) {
			return;
		}
		pauseWalk ();
		gameManager.taskExecutor.doOperation(op, delegate(int order) {
			if (order != -1) {
				resumeWalk();
			}
		});
	}

	public void excuteSingleTalkOperation(string content) {
		if (inActionState()) {
			return;
		}
		Operation op = new Operation();
		op.taskType = "talk";
		op.tag = "System";
		op.data = content;
		excuteSingleOperation(op);
	}

	//目的地寻路
	void _goToThePlace(Point pos)
	{
		// If the target is missing or no path exists, the player is told guidance isn't possible
		// here, the target is cleared and EndAutoWalk is posted.
		if (pos == null || getAutoWalkPath(pos) == null)
		{
			excuteSingleTalkOperation ("当前地图不能进行指引");
			WalkTargetPlace.INSTANCE.clear();  
			NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);   
		}
		else
		{
			OnClickGrand(pos);
		}
	}

	public void goToTheTargetPlace()
	{
		// The check result tells which leg of the route comes next. The TO_ cases walk there;
		// REACHED clears the target and posts EndAutoWalk.
		var result = WalkTargetPlace.INSTANCE.check(gameManager.grand.currMapWrapper.mapData.tag, currPos);
		switch (result)
		{
		case WalkTargetResult.TO_THIS_POS: // 目的地是当前的npc位置，直接走过去
			var walkPos = new Point(WalkTargetPlace.INSTANCE.orderItem.mapHousePos);
			gameManager.hero.OnClickGrand(walkPos);
			break;
		case WalkTargetResult.NO_TARGET:    // 没有目的地位置
			break;
		case WalkTargetResult.REACHED:      // 到达目的地
			WalkTargetPlace.INSTANCE.clear();  
			NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);   
			break;
		case WalkTargetResult.TO_AREA_POS:  // 到达目的地所在地图的位置
			NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.StartAutoWalk);
			_goToThePlace(WalkTargetPlace.INSTANCE.orderItem.mapAreaPos.point);
			break;
		case WalkTargetResult.TO_CITY_POS: // 表示这个站是可以去的，先去那个地方
			Point pos = WalkTargetPlace.INSTANCE.orderItem.mapCityPos.point;
			gameManager.hero.OnClickGrand(pos);
			break;
		case WalkTargetResult.TO_EXIT:      // 要去的下一站就是出口要走出去
			_goToThePlace(gameManager.grand.currMapWrapper.mapData.exitPoint);
			NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.StartAutoWalk);   
			break;
		}
	}

	/// <summary>
	/// 走到某个站内的点位，走到目的地之后停止行走
	/// </summary>
	void onAutoWalkFinish()
	{
		// endCurrPath means a click arrived mid-walk. The queued target is walked to unless the
		// hero already stands on it.
		if (endCurrPath)
		{
			endCurrPath = false;
			autoWalkTargetPoint = null;
			if (nextWalkTargetPoint != currPos)
			{
				autoWalkToPoint(nextWalkTargetPoint);
			}
			else
			{
				stopWalk();
			}
			nextWalkTargetPoint = null;
		}
		else
		{
			stopWalk();
		}
	}

	/// <summary>
	/// Works like onAutoWalkFinish, except when no click is queued: the hero turns to the blocked
	/// target and, if faceTo returns true, investigates it on a later frame via a 0.01 second
	/// coroutine.
	/// </summary>
	void onAutoWalkFinish_Barrier(Point target)
	{
		if (endCurrPath)
		{
			endCurrPath = false;
			autoWalkTargetPoint = null;
			if (nextWalkTargetPoint != currPos)
			{
				autoWalkToPoint(nextWalkTargetPoint);
			}
			else
			{
				stopWalk();
			}
			nextWalkTargetPoint = null;
		}
		else
		{
			stopWalk();
			if (faceTo(target)) {
				StartCoroutine(waitFor(0.01f, delegate() {
					investigate();
				}));
			}
		}
	}

	//按路劲自动走，path 为空时停止
	public override void autoWalkToPoint(Path path, EventDelegate.Callback back)
	{
		// Clears any queued click before the base class starts following the path.
		endCurrPath = false;
		nextWalkTargetPoint = null;
		base.autoWalkToPoint (path, back);
	}

	//点位自动走，墙体停止- 会截断当前行走路线，行走到当前这个点
	public void autoWalkToPoint(Point p)
	{
		// Null targets and the current cell are ignored.
		if (p == null || p == currPos)
		{
			return;
		}

		if (enableLog)
		{
			Debug.Log ("---------------autoWalkToPoint"+p+" state "+state+"  autoWalkTargetPoint="+ autoWalkTargetPoint);
		}
		//当前是否在行走中,如果是行走中则隔一个格子再跳
		if (autoWalkTargetPoint != null && state == RoleState.Walk)
		{
			//行走中，点下一个点位，则记录下一个位置结束时继续记，然后更新为最前方的点位.
			nextWalkTargetPoint = p;
			// While walking towards a click target, the new click is only stored; the finish
			// callbacks walk to it when the current path ends.
			endCurrPath = true;
			return;
		}

		// A free target gets a normal path. A blocked target gets a path to a neighbouring cell,
		// and on arrival the hero faces and investigates it.
		if (!checkBarrier(p.x, p.y))
		{
			autoWalkTargetPoint = p;
			Path path = getAutoWalkPath(p);
			autoWalkToPoint(path, onAutoWalkFinish);
		}
		else 
		{
			//有障碍的时候就不用管路劲是否重复了，直接走过去调查过去就行
			autoWalkTargetPoint = p;
			Path path = getAutoWalkPathWithInvestigate(p);
			autoWalkToPoint(path, delegate() {
				onAutoWalkFinish_Barrier(p);
			});
		}
	}

	/// <summary>
	/// 停止行走
	/// </summary>
	public override void stopWalk()
	{
		// Besides the base stop, clears the click target and any queued click, then posts
		// EndAutoWalk.
		base.stopWalk();
		endCurrPath = false;
		autoWalkTargetPoint = null;
		nextWalkTargetPoint = null;
		if (enableLog)
		{
			Debug.Log("stopWalk");
		}
		NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);   
	}
}
