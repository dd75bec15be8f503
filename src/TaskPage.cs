/*
 * Runs the task window with three kinds of lists. Main and side quests are built from local task
 * data, while daily and achievement progress comes from the server. The daily and achievement
 * lists are cached and requested only when empty; SetTaskNull empties a cache and reloads it after
 * a reward claim. A counter array indexed by TaskType counts the entries needing attention on each
 * tab, lights the red dots and copies the totals into RNAR. Every rebuild first destroys the
 * current progress grid and the main quest rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Nortadex.Task;
using Nortadex.Www;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

//====================================main task page=========================================
public class TaskPage : HintBase {
	
	public GameObject scrollView;
	
	private GameObject taskGrid;
	
	public GameObject mainTask;
	
	/// <summary>
	/// The values index m_notFinishDaliy directly and redDots shifted down by one. None therefore
	/// has no dot, and the redDots array must follow the order Main_Sub_Task, Daliy, Achieve.
	/// </summary>
	public enum TaskType{
		None,
		Main_Sub_Task,
		Daliy,
		Achieve
	}
	
	[HideInInspector]
	public TaskType currTaskType;
	
	public GameObject[] redDots;

	/// <summary>
	/// Adds a delta to a tab's counter and clamps the result at zero; a counter of 1 with add -3
	/// becomes 0. The dot stays lit while the result is above zero, and the value is copied into
	/// the matching RNAR field before RNAR refreshes its unread display. type must not be None,
	/// since its dot index would be -1.
	/// </summary>
	public void addTaskFinish(TaskType type, int add){
		int tmp = m_notFinishDaliy [(int)type];
		tmp += add;
		if (tmp < 0) {
			tmp = 0;
		}
		m_notFinishDaliy [(int)type] = tmp;
		redDots [(int)type - 1].SetActive (tmp > 0);
		switch(type){
		case TaskType.Daliy:
			gameManager.uiController.RNAR.dailyNum = tmp;
			break;
		case TaskType.Achieve:
			gameManager.uiController.RNAR.achieveNum = tmp;
			break;
		case TaskType.Main_Sub_Task:
			gameManager.uiController.RNAR.unReadMain_Sub_TaskNum = tmp;
			break;
		}
		gameManager.uiController.RNAR.flushTaskUnread ();
	}

	/// <summary>
	/// Resets every local counter and dot but leaves the RNAR copies alone, so Awake can read them
	/// back.
	/// </summary>
	public void clearTaskFinishs(){
		foreach (GameObject go in redDots) {
			go.SetActive(false);
		}
		for (int i = 0; i < m_notFinishDaliy.Length; i++) {
			m_notFinishDaliy[i] = 0;
		}
	}
	
	/// <summary>
	/// Zeroes one tab locally; unlike addTaskFinish, it leaves RNAR unchanged.
	/// </summary>
	public void clearTaskFinish(TaskType type){
		m_notFinishDaliy [(int)type] = 0;
		redDots [(int)type - 1].SetActive (false);
	}

	/// <summary>
	/// Has five slots, while the TaskType values only reach index 3.
	/// </summary>
	private int[] m_notFinishDaliy = new int[5];

	/// <summary>
	/// Clearing first and then adding RNAR's stored counts makes each tab match the outside total
	/// instead of adding to stale values.
	/// </summary>
	void Awake(){
		initMainTasks ();
		clearTaskFinishs ();
		addTaskFinish (TaskType.Daliy, gameManager.uiController.RNAR.dailyNum);
		addTaskFinish (TaskType.Achieve, gameManager.uiController.RNAR.achieveNum);
		addTaskFinish (TaskType.Main_Sub_Task, gameManager.uiController.RNAR.unReadMain_Sub_TaskNum);

	}

	/// <summary>
	/// The window is closed before the pending guide hint event runs.
	/// </summary>
	public void OnClose(){
		gameManager.uiController.closeSecondLayer();
		
		// 执行指引框事件
		gameManager.uiController.excuteUIEventHint();
	}

	public void initMainTasks(){
		init ();
	}
	

	
	private int current = 1;
	
	
	/************每日任务初始化**************/
	
	public void initDailyTasks(){
		// Opening the tab zeroes the daily dot. Completed rows add back to it as
		// ShowGetTaskProcess rebuilds them, either immediately from the cache or after the reply
		// arrives.
		currTaskType = TaskType.Daliy;

		clearTaskFinish(TaskType.Daliy);
		
		Debug.Log("On dayTask");
    
    // A request is sent only when the cache is empty; its reply arrives in getTaskProcessFromWWW.
    if (listDailyTasks.Count == 0)
    {
      
      //请求数据拿到每日任务集合
      GetTaskProcessPostData taskProcessData = new GetTaskProcessPostData();
      taskProcessData.playerId = gameManager.dataManager.player.playerId+"";
      StartCoroutine(HttpHelper.getDailyTask(this, taskProcessData, getTaskProcessFromWWW));
    }
    else
    {
      ShowGetTaskProcess(listDailyTasks);
    }
	}
	

  /// <summary>
  /// A shared callback for both tabs that uses the first entry's type to choose the cache: 1 for
  /// daily, 2 for achievement. An empty reply only clears the grid and leaves the caches as they
  /// were.
  /// </summary>
  public void getTaskProcessFromWWW(GetTaskProcessReturnData returnData)
  {
    delectTaskGrid();
    Debug.Log("getDailyAndATaskFromWWW+++++++++");
    if (returnData.data.taskProcessList.Count > 0)
    {
      if (returnData.data.taskProcessList[0].type == 1)
      {
        listDailyTasks = returnData.data.taskProcessList;
        ShowGetTaskProcess(listDailyTasks);
      }
      else if (returnData.data.taskProcessList[0].type == 2)
      {
				listAchieveTasks = returnData.data.taskProcessList;
        ShowGetTaskProcess(listAchieveTasks);
      }
      else
      {
        Debug.Log("参数错误 不是日常也不是成就");
      }
    }
	}
	
	/************成就任务初始化**************/
	
	public void initAchieveTasks(){

		currTaskType = TaskType.Achieve;

		clearTaskFinish (TaskType.Achieve);

    Debug.Log("On AchieveTask");

    // Mirrors the daily tab: the achievement dot is zeroed, then the list is either served from
    // the cache or requested.
    if (listAchieveTasks.Count == 0)
    {
      //请求数据拿到成就任务集合
      GetTaskProcessPostData taskProcessData = new GetTaskProcessPostData();
      taskProcessData.playerId = gameManager.dataManager.player.playerId + "";
      StartCoroutine(HttpHelper.getAchieveTask(this, taskProcessData, getTaskProcessFromWWW));
    }
    else
    {
      ShowGetTaskProcess(listAchieveTasks);
    }
    

	}
	

  /// <summary>
  /// Runs after a reward claim. Emptying the cache forces the init method to request a fresh list,
  /// which also recounts the claimable rows.
  /// </summary>
  public void SetTaskNull(bool isDailyTask)
  {
    if (isDailyTask)
    {
      listDailyTasks.Clear();
      initDailyTasks();
    }
    else
    {
      listAchieveTasks.Clear();
      initAchieveTasks();
    }
  }
	
	/**展示任务进度接口**/
  private List<TaskProcess> listDailyTasks = new List<TaskProcess>();
  private List<TaskProcess> listAchieveTasks = new List<TaskProcess>();

	/// <summary>
	/// Rebuilds the progress grid from scratch. Each entry gets a TaskProcessItem row with up to
	/// three rewards, an icon chosen by the active tab and a status label. Claimable rows show the
	/// claim button, and some unfinished daily rows show a go-to button instead.
	/// </summary>
	public void ShowGetTaskProcess(List<TaskProcess> listTaskProcess){
	  

    //清除就得数据
    delectTaskGrid();

		 taskGrid = (GameObject) Instantiate (Resources.Load("Prefabs/page/task/taskGrid"));

     
		 MyUtil.initOneObject(taskGrid, scrollView);

		 // For lists of more than five rows, the grid's UIAnchor is switched off.
		 if(listTaskProcess.Count>5){
			 taskGrid.GetComponent<UIAnchor>().enabled = false;
		 }

		 for (int i = 0; i < listTaskProcess.Count; i++) {

			 //初始化一个每日任务的格子
			 GameObject taskPrecessItem = (GameObject) Instantiate (Resources.Load("Prefabs/page/task/taskProcessItem"));
			 MyUtil.initOneObject(taskPrecessItem, taskGrid);
			
			 TaskProcessItem grid = taskPrecessItem.GetComponent<TaskProcessItem> ();

			 grid.taskPage = this;

			 grid.lbName.text = listTaskProcess [i].name;
			 grid.lbDesc.text = listTaskProcess [i].desc;
        



			 grid.ShowReward(listTaskProcess [i].rewards);

			 if (currTaskType == TaskType.Daliy) {
				 grid.avatar.spriteName = "xt_task3";
			 } else if (currTaskType == TaskType.Achieve) {
				 grid.avatar.spriteName = "xt_task4";
			 }


			 if(listTaskProcess[i].type == 1){			 
				 grid.isDailyTask = true;					
			 }else if(listTaskProcess[i].type == 2){				 
				 grid.isDailyTask = false;			
			 }

			 grid.isTaskProcess = true;
			 grid.rewardCode = listTaskProcess[i].rewardCode;

			 // current carries two sentinel values: -1 and -2 show text instead of a count. Any
			 // other value shows current over finish, so 3 of 5 reads "3/5".
			 if (listTaskProcess [i].current == -1) {
				 grid.lbNum.text = "未购买";
			 }else if(listTaskProcess [i].current == -2){
         grid.lbNum.text = "时间未到";
       } else {
				 grid.lbNum.text = listTaskProcess [i].current + "/" + listTaskProcess [i].finish;
			 }


			 // daily14 is handled on its own. A current of 0 or 100 gives a go-to button, a
			 // current at or above finish gives the claim button, and any other value keeps the
			 // count label.
			 if(!string.IsNullOrEmpty(grid.rewardCode) && grid.rewardCode.Equals("daily14")){
				 
				 if(listTaskProcess [i].current == 0 || listTaskProcess [i].current == 100){
					 
					 grid.numObject.gameObject.SetActive(false);
					 grid.btnObject.SetActive(true);
					 
					 grid.isOverTask = false;
					 grid.btnObject.GetComponentInChildren<UILabel>().text = "前往";


				 }else if (listTaskProcess [i].current >= listTaskProcess [i].finish) {

					 grid.numObject.gameObject.SetActive(false);
					 grid.btnObject.gameObject.SetActive(true);

					 // Each claimable row adds one to its tab's counter, which lights that tab's
					 // dot.
					 addTaskFinish (listTaskProcess [i].type == 1 ? TaskType.Daliy : TaskType.Achieve, 1);
				 }

			 }else{
				 // Completed rows show the claim button and add to the counter. Unfinished rows
				 // with one of the listed daily codes show a go-to button instead, which
				 // TaskProcessItem.ShowComeToWhat handles.
				 if (listTaskProcess [i].current >= listTaskProcess [i].finish) {


					 grid.numObject.gameObject.SetActive(false);
					 grid.btnObject.gameObject.SetActive(true);

					 addTaskFinish (listTaskProcess [i].type == 1 ? TaskType.Daliy : TaskType.Achieve, 1);
           
				 } else 
					 if (!string.IsNullOrEmpty (grid.rewardCode)) {

           if (grid.rewardCode.Equals("daily01")
							 || grid.rewardCode.Equals("daily04")
							 || grid.rewardCode.Equals("daily05")
							 || grid.rewardCode.Equals("daily06")
							 || grid.rewardCode.Equals("daily07")
							 || grid.rewardCode.Equals("daily08")
							 || grid.rewardCode.Equals("daily09")
							 || grid.rewardCode.Equals("daily10")
							 || grid.rewardCode.Equals("daily15")
							 || grid.rewardCode.Equals("daily16")) {
						 grid.numObject.gameObject.SetActive (false);
						 grid.btnObject.SetActive (true);

						 grid.isOverTask = false;
						 grid.btnObject.GetComponentInChildren<UILabel> ().text = "前往";

					 }

				 }

        
      }
			 // Sits inside the loop, so the last row decides: with fewer than six rows, scrolling
			 // is turned off. An empty list never enters the loop and leaves scrolling as it was.
			 if(taskGrid.transform.childCount < 6)
			 {
				 scrollView.GetComponent<UIScrollView>().enabled = false;
			 }
			 else
			 {
				 scrollView.GetComponent<UIScrollView>().enabled = true;
			 }
		 }
	}
	
	
	/// <summary>
	/// Builds main (type 1) and side (type 2) quest rows. For each entry in taskOrderDic, which
	/// maps a task key to its current step, a row is made when that task set has the key and a
	/// description for the step. The count shows the step minus one, so step 3 of 5 reads "2/5".
	/// </summary>
	private void init(){
		
		
		int j = 0;

    List<GameObject> tempOBJ = new List<GameObject>();
    tempOBJ.Clear();
    delectTaskGrid();
		for(int i = 1; i < 3; i++){			
			j = i;
			foreach(var link in gameManager.dataManager.taskOrderDic){
				if(gameManager.taskSystem[j.ToString()].ContainsKey(link.Key)){
					if(gameManager.taskSystem[j.ToString()][link.Key].orderDescMap.ContainsKey(link.Value.ToString())){
						
						GameObject taskGrid = (GameObject) Instantiate (Resources.Load("Prefabs/page/task/taskGridItem"));
						MyUtil.initOneObject(taskGrid, mainTask);

            tempOBJ.Add(taskGrid);
						
						taskGrid.name = link.Key;
						
						TaskGridItem grid = taskGrid.GetComponent<TaskGridItem>();
						
						// The row starts unread when the data manager has not marked the task
						// read; setTaskPage then lights the badge.
						grid.setTaskPage(this, j, link.Key, !dataManager.isTaskRead(j, link.Key));
						grid.avatar.spriteName = "m3_6"+gameManager.taskSystem[j.ToString()][link.Key].taskImage;
						grid.lbName.text = gameManager.taskSystem[j.ToString()][link.Key].tagDesc;
						grid.lbDesc.text = gameManager.taskSystem[j.ToString()][link.Key].orderDescMap[link.Value.ToString()].desc;
						grid.lbNum.text = (link.Value-1) + "/"+ gameManager.taskSystem[j.ToString()][link.Key].count;
						grid.orderItem = gameManager.taskSystem[j.ToString()][link.Key].orderDescMap[link.Value.ToString()];
            if (j == 1)
            {
              grid.avatar.spriteName = "xt_task1";
							grid.GetComponent<TaskGridItem>().ShowFenGe();
            }
            else if (j == 2)
            {
              grid.avatar.spriteName = "xt_task2";
            }
						
					}
				}
			}

			
		}


    // Rows are placed by hand: the first at y 353, the second at 124, then 165 lower each time.
    // The third therefore lands at -41 and the fourth at -206.
    int bottom = 353;

    for (int i = 0; i < tempOBJ.Count; i++)
		{
      if (i == 1)
      {
        bottom = 124;
      }else if (i > 1)
      {
        bottom -= 165;
      }
      tempOBJ[i].transform.localPosition = new Vector3(0, bottom, 0);
		}

		// Scrolls back to the start now that every row is in place.
		scrollView.GetComponent<UIScrollView>().ResetPosition();

    if (tempOBJ.Count < 6)
    {
      scrollView.GetComponent<UIScrollView>().enabled = false;
    }
    else
    {
      scrollView.GetComponent<UIScrollView>().enabled = true;
    }

	}
	
	/// <summary>
	/// Acts only on the first child with a 2D collider whose object has this name. It calls
	/// _disableAll, attaches a hint prefab there, adds a one-shot OnHintClick handler to the
	/// child's button, re-enables its collider and hands it to the hint widget.
	/// </summary>
	public void showHintByName(string name){
		
		Collider2D[] cs = base.gameObject.GetComponentsInChildren<Collider2D> ();
		
		foreach (Collider2D c in cs) {
			if(c.gameObject.name.Equals(name)){				
				_disableAll();				
				
				hintObject = (GameObject) Instantiate (Resources.Load("Prefabs/hint"));
				
				MyUtil.initOneObject(hintObject, c.gameObject);
				
				hintObject.transform.localPosition = new Vector3(0 , 0, 0);
				
				EventDelegate ed = new EventDelegate(this, "OnHintClick");
				
				EventDelegate.Add(c.gameObject.GetComponent<UIButton>().onClick, ed, true);
				
				c.gameObject.GetComponent<Collider2D>().enabled = true;
				
				hintObject.GetComponent<HintWidget>().reset(gameManager, c.gameObject);
				
				break;
			}
		}
	}
	/// <summary>
	/// Unity defers Destroy to the end of the frame, so childCount stays fixed during the loop and
	/// the index walk reaches every main quest row.
	/// </summary>
	public void delectTaskGrid()
	{
		if (taskGrid != null)
		{
			Destroy(taskGrid);
		}
    for(int i=0;i<mainTask.transform.childCount;i++)
    {
      Destroy(mainTask.transform.GetChild(i).gameObject);
    }
	}
}
