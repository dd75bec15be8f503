/*
 * Loads the task table from a text resource at Start and executes scripted story operations that
 * other code hands to doOperation. The dispatcher routes each Operation by its taskType string to
 * a handler. Each handler reads opt.tag and opt.data, which are plain strings split on ',', ':',
 * '|' or '.', and then changes the scene or opens a UI prefab. Every handler reports back through
 * the EventTaskFinish callback with an integer, either at once or later, when a dialog is clicked,
 * a coroutine fires or an HTTP reply arrives. The shared state is dataManager.taskOrderDic, which
 * maps a task tag to its reached order: task() updates it from the server reply, and
 * isShouldDoTask and isShouldShowNpc read it.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using mmvc.manager;
using Com.Belveza.Sgyy.Http;
using Nortadex;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Hero;

public class Task : ManagerFinder
{
	public UIAtlas hero;
	public UIAtlas wpAtlas;
	public UIAtlas zbAtlas;
    public UIAtlas ICAtlas;
    /// <summary>
    /// Holds the callback of a startChapter "newTopic" step so that result_statistics, which the
    /// HTTP request invokes without that argument, can still finish the step with 0.
    /// </summary>
    EventTaskFinish eventTaskFinish;

	/// <summary>
	/// Together with dialogSpeakerTag this picks the side of character dialogs across successive
	/// talk calls; it starts true, so a first speaker whose tag differs from the initial empty tag
	/// flips it to false and appears on the right.
	/// </summary>
	bool leftDialogShownFlag = true;

	string dialogSpeakerTag = string.Empty;
	
	void Start ()
	{
		// The JSON becomes a two-level dictionary: an outer category key, of which task() only
		// names "1" and "2", mapping task ids to TaskInfo.
		string task = ResourceLoader.textLoad ("TextData/task");
		this.gameManager.taskSystem = JsonMapper.ToObject<Dictionary<String, Dictionary<String, Nortadex.Task.TaskInfo>>> (task);

		//根据数据设置任务完成度
		foreach(KeyValuePair<string,int> item in dataManager.taskOrderDic)
		{
			// Only tags whose saved order is exactly 1 are re-added as new tasks on startup; tags
			// at any other order are left as they are.
			if (item.Value == 1) {
				dataManager.addNewTask (gameManager, item.Key, 1);
			}
		}
		
		// Registration comes after the table is loaded, so code reaching this executor through
		// gameManager.taskExecutor finds taskSystem filled.
		this.gameManager.taskExecutor = this;
	}

	/**
	 * 执行任务
	 */
	public void doOperation (Operation opt, EventTaskFinish back = null)
	{
		Debug.Log ("---doOperation--- " + opt.taskType);
		// A taskType not listed here does nothing, and back is not invoked.
		switch (opt.taskType) {
		case "actionEnd":
			// Ends the hero's action sequence; this case does not call back.
			this.gameManager.hero.endActions ();
			break;
		case "talk":
			this.talk (opt, back);
			break;
		case "gift":
			this.gift (opt, back);
			break;
		case "fight":
			this.fight (opt, back);
			break;
		case "showNpc":
			this.showNpc (opt, back);
			break;
		case "disapperNpc":
			this.disapperNpc (opt, back);
			break;
		case "autoMove":
			this.autoMove (opt, back);
			break;
		case "join":
			this.join (opt, back);
			break;
		case "faceTo":
			this.faceTo (opt, back);
			break;
		case "npcFaceTo":
			this.npcFaceTo (opt, back);
			break;
		case "npcAutoMove":
			this.npcAutoMove (opt, back);
			break;
		case "hint":
			this.hint (opt, back);
			break;
		case "jumpOrder":
			this.jumpOrder (opt, back);
			break;
		case "select":
			this.select (opt, back);
			break;
		case "multiSelect":
			this.multiSelect (opt, back);
			break;
		case "callStation":
			this.callStation (opt, back);
			break;
		case "training":
			this.training (opt, back);
			break;
		case "jumpTo":
			this.jumpTo (opt, back);
			break;
		case "jumpToMap":
			this.jumpToMap (opt, back);
			break;
		case "darkScreen":
			this.darkScreen (opt, back);
			break;
		case "task":
			this.task (opt, back);
			break;
		case "callEquipShop":
			this.callEquipShop (opt, back);
			break;
		case "callHonorShop":
			this.callHonorShop (opt, back);
			break;
		case "callPropShop":
			this.callPropShop (opt, back);
			break;
		case "callHeroShop":
			this.callHeroShop (opt, back);
			break;
		case "callChallenge":
			this.callChallenge (opt, back);
			break;
		case "haveItem":
			this.haveItem (opt, back);
			break;
		case "changeHero":
			this.changeHero (opt, back);
			break;
		case "startChapter":
			this.startChapter (opt, back);
			break;
		case "poem":
			this.poem (opt, back);
			break;
		}



	}

	/**
	 * 设置对白
	 */
	void talk (Operation opt, EventTaskFinish back)
	{
        // Clears the walk target and posts EndAutoWalk so the hero stops auto-walking while the
        // dialog is open.
        WalkTargetPlace.INSTANCE.clear();
        NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);

		// A null tag is normalized to empty so the Equals calls below are safe; an empty tag means
		// the hero is speaking.
		if (opt.tag == null)
			opt.tag = string.Empty;
		string tag = opt.tag;
		string content = opt.data;

		OnDialogClick dialogClick = null;
		GameObject dialog = null;
		if (tag.Equals ("System")) {
			// 系统对话
			dialog = Instantiate (Resources.Load ("Prefabs/dialogSystem")) as GameObject;
			MyUtil.initOneObject (dialog, this.gameManager.dialogParent);
			dialog.transform.localPosition = new Vector3 (0, -15, 0);
			dialog.GetComponentInChildren<UILabel> ().text = content;
			dialogClick = dialog.GetComponent<OnDialogClick> ();
		} else {
			// 人物对话
			// 左右切换
			if (! opt.tag.Equals(dialogSpeakerTag)) {
				leftDialogShownFlag = ! leftDialogShownFlag;
				dialogSpeakerTag = opt.tag;
			}
			
			if (leftDialogShownFlag) {
				dialog = Instantiate (Resources.Load ("Prefabs/dialogLeft")) as GameObject;
			} else {
				dialog = Instantiate (Resources.Load ("Prefabs/dialogRight")) as GameObject;
			}




			MyUtil.initOneObject (dialog, this.gameManager.dialogParent);
			dialog.transform.localPosition = new Vector3 (0, -43, 0);
			dialogClick = dialog.GetComponent<OnDialogClick> ();
			if (tag.Equals (string.Empty)) {
				// The hero's HeroInfo is looked up by the hero GameObject's name, while the NPC
				// branch below uses npc.heroCode as the key.
				HeroInfo info = this.gameManager.heroInfoDict [this.gameManager.hero.gameObject.name];
				GameObject avatar = ResourceLoader.Load (ConstantController.HERO, info.heroCode) as GameObject;
				MyUtil.initOneObject (avatar, dialogClick.avatarRoot);
				avatar.GetComponentInChildren<UISprite> ().spriteName = info.talkPrefix;
				avatar.GetComponentInChildren<UISprite> ().MakePixelPerfect ();
				// Scales the avatar to a width of 240 and keeps its aspect ratio: a 480x600 sprite
				// gives widthScale 2 and height 300, so it becomes 240x300.
				float widthScale = avatar.GetComponentInChildren<UISprite> ().width / 240f;
				float height = avatar.GetComponentInChildren<UISprite> ().height / widthScale;
				avatar.GetComponentInChildren<UISprite> ().width = 240;
				avatar.GetComponentInChildren<UISprite> ().height = (int)(height);
				avatar.transform.localPosition = new Vector3 (-110, 0, 0);
				avatar.GetComponentInChildren<UISprite> ().depth = 5;
				dialogClick.heroName.text = info.heroName + ":";
				dialogClick.content.text = content;
			}
			else {
				// If no NPC with this tag exists on the current map, the dialog still opens, but
				// with no avatar, name or content.
				Npc npc = this.gameManager.grand.currMapWrapper.mapData.findInNpcs (tag);
				if (npc != null) {
					HeroInfo info = this.gameManager.heroInfoDict [npc.heroCode];
					GameObject avatar = ResourceLoader.Load (ConstantController.HERO, info.standardImage) as GameObject;
					MyUtil.initOneObject (avatar, dialogClick.avatarRoot);
					avatar.GetComponentInChildren<UISprite> ().spriteName = info.talkPrefix;
					avatar.GetComponentInChildren<UISprite> ().MakePixelPerfect ();
					float widthScale = avatar.GetComponentInChildren<UISprite> ().width / 240f;
					float height = avatar.GetComponentInChildren<UISprite> ().height / widthScale;
					avatar.GetComponentInChildren<UISprite> ().width = 240;
					avatar.GetComponentInChildren<UISprite> ().height = (int)(height);
					avatar.transform.localPosition = new Vector3 (-110, 0, 0);
					avatar.GetComponentInChildren<UISprite> ().depth = 5;
					dialogClick.heroName.text = npc.heroName + ":";
					dialogClick.content.text = content;
				}
			}
		}
		
		
		// Clicking destroys the dialog and reports 0; this is the only completion path for talk.
		dialogClick.clickBack = ()=> {
            Destroy(dialog);
			if(back != null){
				back (0);
			}
		};
	}

	/**
     * gift
     */
    void gift(Operation opt, EventTaskFinish back)
    {
        // The gift text comes from opt.tag, not opt.data, and the step completes only when the
        // system dialog is clicked.
        string tag = opt.tag;
        GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogSystem")) as GameObject;
        MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
        dialog.transform.localPosition = new Vector3(0, -15, 0);
        dialog.GetComponentInChildren<UILabel>().text = tag;
        dialog.GetComponent<OnDialogClick>().clickBack = ()=>{
            Destroy(dialog);
            back(0);
        };
    }

	void getFightRecord(string taskTag, GameObject battleHint, EventTaskFinish back) 
    {
        PostData postData = new PostData();
        // The player id is sent as a string built by concatenation.
        postData.playerId = "" + (dataManager.player.playerId);
		postData.task = "" + taskTag;

		// The battle hint is removed after one second, on its own timer, independent of when the
		// fight reply arrives.
		StartCoroutine (waitForDo (1f, () => {
			Destroy (battleHint);
		}));
		// When inside an instance, the fight uses the formation of gameManager.currInstanceTeam;
		// otherwise it starts as a task fight. Either way back receives -2 right after startFight,
		// unlike the 0 most other steps report.
		StartCoroutine (HttpHelper.fightTask (this, postData, (ReturnHeroListData o) => {
			if (gameManager.isInInstance)
			{
                PlayerFormation formation = dataManager.getPlayerFormation(gameManager.currInstanceTeam);

				FightLogic.instance.startFight(FightEnterType.Instance, o, gameManager, formation);
			} else
				FightLogic.instance.startFight (FightEnterType.Task, o, gameManager);
			back (-2);
		}));
    }

	void fight( Operation opt, EventTaskFinish back )
    {
		GameObject battleHint = Instantiate(Resources.Load("Prefabs/battleHint")) as GameObject;
		MyUtil.initOneObject(battleHint, this.gameManager.hero.gameObject);
		// Gives the hint the same sprite depth as the hero it is attached to, so both draw on the
		// same layer.
		battleHint.GetComponentInChildren<UISprite>().depth = this.gameManager.hero.GetComponentInChildren<UISprite>().depth;
		getFightRecord(opt.tag, battleHint, back);
    }

	/**
	 * 无
	 * 
	 * showNpc
	 */
	void showNpc(Operation opt, EventTaskFinish back)
	{
        string tag = opt.tag;
        // Every NPC with a matching heroTag is handled, since there is no break. Only inactive
        // ones are activated, marked as movie NPCs and born, and back(0) follows at once.
        foreach (NpcController item in this.gameManager.grand.npcs)
        {
            if (item.npc.heroTag.Equals(tag))
            {
                if (!item.gameObject.activeSelf)
                {
                    item.isMovieNpc = true;
                    item.gameObject.SetActive(true);
                    item.birth();
                }
            }
        }
		
		back (0);
	}
	
	/**
	 * 无
	 * 
	 * disapperNpc
	 */
	void disapperNpc(Operation opt, EventTaskFinish back)
	{
        string tag = opt.tag;
        // Hides every NPC with a matching heroTag and then completes immediately.
        foreach (NpcController item in this.gameManager.grand.npcs)
        {
            if (item.npc.heroTag.Equals(tag))
            {
                if (item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

		back (0);
	}
	
	/**
	 * 无
	 * 
	 * autoMove
	 */
	void autoMove(Operation opt, EventTaskFinish back)
	{
        // The data holds "x,y". PathFinder takes rows first, so "5,3" starts from the hero at
        // Pos(currPos.y, currPos.x) and targets Pos(3, 5).
        string[] posInfo = opt.data.Split(new char[] { ',' });
        int x = int.Parse(posInfo[0]);
        int y = int.Parse(posInfo[1]);

        int[,] barrierMatrix = this.gameManager.grand.getBarrierArray();

        PathFinder pathFinder = new PathFinder(barrierMatrix, new Pos(this.gameManager.hero.currPos.y, this.gameManager.hero.currPos.x), new Pos(y, x));
        Path path = pathFinder.getPathRangeFirst();

        // When no path is found, the hero does not move and the step completes at once; otherwise
        // it completes only when the walk ends.
        if (path != null)
        {
			this.gameManager.hero.autoWalkToPoint(path,()=>{
				this.gameManager.hero.stopWalk();
				back(0);
			});
            return;
        }
        back(0);
	}
	
	/**
	 * 加入成员
	 * 
	 * join
	 */
	void join(Operation opt, EventTaskFinish back)
	{
        string tag = opt.tag;
        // Only the first NPC with the tag is hidden. The name shown in the message comes from the
        // map data lookup below, which is independent of that loop.
        foreach (NpcController item in this.gameManager.grand.npcs)
        {
            if (item.npc.heroTag.Equals(tag))
            {
                item.gameObject.SetActive(false);
                break;
            }
        }

        Npc npc = this.gameManager.grand.currMapWrapper.mapData.findInNpcs(tag);
        if (npc != null)
        {
            GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogSystem")) as GameObject;
            MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
            dialog.transform.localPosition = new Vector3(0, -15, 0);
            HeroInfo heroInfo = this.gameManager.heroInfoDict[npc.heroCode];
            dialog.GetComponentInChildren<UILabel>().text = heroInfo.heroName + "加入了队伍";
            dialog.GetComponent<OnDialogClick>().clickBack = ()=>{
                Destroy(dialog);
                back(0);
            };
        }
        else
        {
            // An unknown tag is logged and the step still completes, so the script keeps running.
            Debug.LogError("error in hero tag");
            back(0);
        }
	}
	
	/**
	 * 人物朝向指定点
	 * 
	 * faceTo
	 */
	void faceTo(Operation opt, EventTaskFinish back)
	{
        
        // Waits half a second, then casts the integer in opt.data to RoleDir for the hero and
        // completes.
        StartCoroutine(waitForDo(0.5f, ()=>{
            int dir = int.Parse(opt.data);
            this.gameManager.hero.dir = (RoleDir)dir;
            back(0);
        }));
	}
	
	/**
	 * NPC朝向指定点
	 * 
	 * npcFaceTo
	 */
	void npcFaceTo(Operation opt, EventTaskFinish back)
	{
        int dir = int.Parse(opt.data);

        // Only the first matching NPC is turned; it is set to Idle before its direction changes,
        // and back(0) runs even when no NPC matched.
        foreach (NpcController item in gameManager.grand.npcs)
        {
            if (item.npc.heroTag.Equals(opt.tag))
            {
                item.state = RoleState.Idle;
                item.dir = (RoleDir)dir;
                break;
            }
        }

        back(0);
	}
	
	/**
	 * NPC行走
	 * 
	 * npcAutoMove
	 */
	void npcAutoMove(Operation opt, EventTaskFinish back)
	{
        foreach (NpcController item in gameManager.grand.npcs)
        {
            // The local copy is what the completion lambda captures.
            NpcController npc = item;
            if (npc.npc.heroTag.Equals(opt.tag))
            {
                // Unlike autoMove, the target here is passed as Point(x, y) without swapping the
                // order.
                string[] posInfo = opt.data.Split(new char[] { ',' });
                int x = int.Parse(posInfo[0]);
                int y = int.Parse(posInfo[1]);
                // isMovieNpc stays true for the walk and is cleared on arrival; the return keeps
                // the trailing back(0) from firing as well.
                npc.isMovieNpc = true;
                npc.startWalk(new Point(x, y), () => {
                    npc.stopWalk();
                    npc.isMovieNpc = false;
                    back(0);
                });
                return;
            }
        }
        back(0);
	}
	
	/**
	 * 指点 tag中data 是一部对话，对话子内容是分割的再tag了当中。
	 * 
	 * hint
	 */
	void hint(Operation opt, EventTaskFinish back)
	{
        // Hints run only when player.diff is 1; on any other value the step is skipped with
        // back(0).
        if (this.gameManager.dataManager.player.diff != 1)
        {
            back(0);
            return;
        }
        WalkTargetPlace.INSTANCE.clear();
        NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);

        string hintTag = opt.tag;
        // The tag "pos" resets the hint queue, leaves story mode and points at the map cell parsed
        // from opt.data.
        if (hintTag == "pos")
        {
            // 指向某指定点
            this.gameManager.hintQueue = new LinkedList<LinkedList<string>>();
            
            this.gameManager.outStory();
            string data = opt.data;
            this.gameManager.hintController.showHintOnPos(new Point(data));

            // The handler clears itself before completing, so a later hint event cannot finish
            // this step a second time.
            this.gameManager.hintController.eventFinished = () =>
            {
                this.gameManager.hintController.eventFinished = null;
                back(0);
            };
        }
        else
        {
            // The data becomes a queue of groups: ',' separates groups and '|' separates items, so
            // "a|b,c" gives [[a,b],[c]]. Empty data leaves the previous queue in place.
            if (!opt.data.Equals(string.Empty))
            {
                this.gameManager.hintQueue = new LinkedList<LinkedList<string>>();
                string[] sg1 = opt.data.Split(new char[] { ',' });
                foreach (string item in sg1)
                {
                    string[] sg2 = item.Split(new char[] { '|' });
                    LinkedList<string> link = new LinkedList<string>();
                    foreach (string s in sg2)
                    {
                        link.AddLast(s);
                    }
                    this.gameManager.hintQueue.AddLast(link);
                }
            }
            // An empty tag only loads the queue and completes at once, leaving the queue for a
            // later "ui" hint.
            if (string.IsNullOrEmpty(hintTag))
            {
                back(0);
                return;
            }

            this.gameManager.hintController.eventFinished = () =>
            {
                this.gameManager.hintController.eventFinished = null;
                back(0);
            };
            
            // 根据tag指向某个物品
            if (hintTag == "ui")
            {
                // 根据队列指点一串东西
                UIEventController.instance.startShowHint();
            }
            else
            {
                
                this.gameManager.outStory();

                this.gameManager.hintController.showHintByTag(hintTag, opt.bindData);
            }   
        }
	}
	
	/**
	 * 根据选项跳转时
	 * 
	 * jumpOrder
	 */
	void jumpOrder(Operation opt, EventTaskFinish back)
	{
		// The tag holds a number and back gets that number minus one, so "3" reports 2; a
		// non-numeric tag throws FormatException.
		back (int.Parse (opt.tag) - 1);
	}
	
	/**
	 * select
	 */
	void select(Operation opt, EventTaskFinish back)
	{
        GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogSelect")) as GameObject;
        MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
        SelectDialog sd = dialog.GetComponent<SelectDialog>();
        sd.lbContent.text = opt.tag;
        // The data must hold two comma-separated entries of the form "label:order", such as
        // "Yes:2,No:5". Their labels go on the buttons and their orders become the values the
        // dialog reports.
        string[] btns = opt.data.Split(new char[] { ',' });

        string[] transport = btns[0].Split(new char[] { ':' });
        sd.lbOK.text = transport[0];
        sd.orderWhenOK = int.Parse(transport[1]);

        transport = btns[1].Split(new char[] { ':' });
        sd.lbCancel.text = transport[0];
        sd.orderWhenCancel = int.Parse(transport[1]);

        // Whatever index the dialog reports is passed straight to back once the dialog is
        // destroyed.
        dialog.GetComponent<SelectDialog>().selectBack = (index) => {
            Destroy(dialog);
            back(index);
        };
	}
	
	/**
	 * multiSelect
	 */
	void multiSelect(Operation opt, EventTaskFinish back)
	{
        GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogMultiSelect")) as GameObject;
        MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
        dialog.transform.localPosition = new Vector3(0, 130, 0);

        MultiSelectDialog sd = dialog.GetComponent<MultiSelectDialog>();
	    // The tag and the comma-split data are handed to the dialog; the value it selects becomes
	    // the step's result.
	    sd.setBtnData(opt.tag, opt.data.Split(new char[] { ',' }));
        dialog.GetComponent<MultiSelectDialog>().selectBack = (s) => {
            Destroy(dialog);
            back(s);
        };
	}
	
	/**
	 * callStation
	 */
	void callStation(Operation opt, EventTaskFinish back)
	{
        // The open stations are a '|'-separated list; an empty or null list passes null to the
        // page.
        string[] sg = string.IsNullOrEmpty(this.gameManager.dataManager.player.openStations)? null : this.gameManager.dataManager.player.openStations.Split(new char[] { '|' });
		
        GameObject stationPage = Instantiate(Resources.Load("Prefabs/page/station_4_7")) as GameObject;
        MyUtil.initOneObject(stationPage, this.gameManager.dialogParent);
        stationPage.transform.localPosition = new Vector3(0, 130, 0);
        StationPage sp = stationPage.GetComponent<StationPage>();
        sp.setOpenStationData(sg);
		// Completes as soon as the page is opened, without waiting for the page to close.
		back (0);
	}
	
	/**
	 * training
	 */
	void training(Operation opt, EventTaskFinish back)
	{
        GameObject trainingPage = this.gameManager.uiController.showSecondLayerPage("training_4_2");
        // The step completes only when the training page reports its click.
        trainingPage.GetComponent<Training>().clickBack = () => {
            back(0);
        };
	}
	
	/**
	 * 跳转到某一点
	 * 
	 * jumpTo
	 */
	void jumpTo(Operation opt, EventTaskFinish back)
	{
        Point pos = new Point(opt.data);
        this.gameManager.hero.currPos = pos;
        // The hero is placed on the cell's first grand object at row y, column x, and its sprite
        // depth is set to that row index y.
        this.gameManager.hero.gameObject.transform.localPosition = this.gameManager.grand.grandObjects[pos.y, pos.x][0].transform.localPosition;
        this.gameManager.hero.spriteAnimation.gameObject.GetComponent<UISprite>().depth = pos.y;

        back(0);
	}
	
	/**
	 * 跳转到指定地图
	 * 
	 * jumpToMap
	 */
	void jumpToMap(Operation opt, EventTaskFinish back)
	{
        Debug.Log("jump to map");

        // The order here is: start the effect, stop walking, attach the hint, hide the hero, and
        // after half a second rebuild the map.
        this.gameManager.grand.startJumpEffect();

        this.gameManager.hero.stopWalk();

        GameObject mapChangeHint = Instantiate(Resources.Load("Prefabs/mapChangeHint")) as GameObject;
        MyUtil.initOneObject(mapChangeHint, this.gameManager.hero.gameObject);
        if (mapChangeHint.GetComponentInChildren<UISprite>() != null)
        {
            mapChangeHint.GetComponentInChildren<UISprite>().depth = 99;
        }
        this.gameManager.hero.gameObject.SetActive(false);
        // back runs before the previous map is destroyed and the new one is built from opt.tag at
        // the Point in opt.data, keeping the hero's direction.
        StartCoroutine(waitForDo(0.5f, ()=>{
            if (back != null)
            {
                back(0);
            }
            this.gameManager.grand.destroyPrevMap();
            this.gameManager.grand.initMapWithTag(opt.tag, new Point(opt.data), this.gameManager.hero.dir);
            this.gameManager.hero.gameObject.SetActive(true);
            Destroy(mapChangeHint);
            this.gameManager.grand.closeJumpEffect();
        }));
	}
	
	/**
	 * 固定屏幕，让其黑屏，一段时间后自动复原
	 * 
	 * darkScreen
	 */
	public void darkScreen(Operation opt, EventTaskFinish back)
	{
        // Fades the dark overlay from alpha 0 to 1 over one second.
        TweenAlpha ta = TweenAlpha.Begin(this.gameManager.dark.gameObject, 1, 1);
        ta.from = 0;
        // Stale onFinished delegates are removed first, so only the counter below reacts to this
        // run.
        ta.onFinished.Clear();
        int count = 0;
        ta.onFinished.Add(new EventDelegate(() =>
        {
            // The first finish plays the tween in reverse back to transparent. The second finish,
            // about two seconds in, completes the step and removes the tween component.
            count++;
            if (count == 1)
                ta.PlayReverse();
            else
            {
                back(0);
                Destroy(ta);
            }
        }));
	}

	void taskReturnFromWWW(FinishTaskReturnData data, Operation opt, EventDelegate.Callback back)
	{
        // When the reply reports a finished task, its tag is first undone with addNewTask(..., -1)
        // and removed, because Dictionary.Add would throw on an existing key. It is re-added as
        // new if its order is 1, and then stored with the new order.
        if (data.data.updateTasks.finishTask != null)
        {
            if (this.gameManager.dataManager.taskOrderDic.ContainsKey(data.data.updateTasks.finishTask.tag))
            {
                this.gameManager.dataManager.taskOrderDic.Remove(data.data.updateTasks.finishTask.tag);
                this.gameManager.dataManager.addNewTask(this.gameManager, data.data.updateTasks.finishTask.tag, -1);
            }
            if (data.data.updateTasks.finishTask.order == 1)
                this.gameManager.dataManager.addNewTask(this.gameManager, data.data.updateTasks.finishTask.tag, 1);
            this.gameManager.dataManager.taskOrderDic.Add(data.data.updateTasks.finishTask.tag, data.data.updateTasks.finishTask.order.Value);
        }

        // New task tags are added with order 1 only if they are absent, so a tag already at any
        // order keeps its progress.
        if (data.data.updateTasks.newTasks != null && data.data.updateTasks.newTasks.Count > 0)
        {
            foreach (string item in data.data.updateTasks.newTasks)
            {
                if (!this.gameManager.dataManager.taskOrderDic.ContainsKey(item))
                {
                    this.gameManager.dataManager.taskOrderDic.Add(item, 1);
                    this.gameManager.dataManager.addNewTask(this.gameManager, item, 1);
                }
            }
        }

        // 刷新主界面显示
        this.gameManager.uiController.RNAR.flushMainAndSubTask();

        // 刷新主界面任务图标红点提示
        this.gameManager.uiController.RNAR.flushTaskUnread();

        // 刷新玩家数据
        if (data.data.player != null)
        {
            UpdatePlayer fd = new UpdatePlayer();
            fd.UpdateData(data.data);
        }


        // With rewards in the reply, completion waits for the rewards dialog to be clicked, and a
        // level-up is shown if playerLevel is set. Without rewards, completion is immediate and no
        // level-up is shown.
        if (data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0)
        {
            GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogRewards")) as GameObject;
            MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
            dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, dialog.transform.localPosition.z);
            RewardsShowInBG.ShowAllRewardS(data.data.changeInfo, this.gameManager, dialog);
            dialog.GetComponent<OnDialogRewardsClick>().clickBack = () =>
            {
                Destroy(dialog);
                back();
            };

            if (data.data.changeInfo.playerLevel != null)
            {
                int nextLevel = data.data.changeInfo.playerLevel.Value;
                this.gameManager.uiController.showUpgrade(nextLevel);
            }
        }
        else
        {
            back();
        }


	}
	
	/**
	 * task
	 */
	void task(Operation opt, EventTaskFinish back)
	{
        FinishTaskPostData postData = new FinishTaskPostData();
        postData.playerId = this.gameManager.dataManager.player.playerId.ToString();
        List<string> taskids = new List<string>();
        // The tag has the form "taskId.order": "t10.2" sends tag "t10" with order "2". A tag
        // without '.' throws IndexOutOfRangeException, and order "1" also lists the id for the
        // new-task announcement.
        if (opt.tag != null && !opt.tag.Equals(string.Empty))
        {
            string[] ss = opt.tag.Split(new char[] { '.' });
            postData.tag = ss[0];
            postData.order = ss[1];
            if (postData.order == "1")
            {
                taskids.Add(ss[0]);
            }
        }
        // The data is a comma-separated list of task ids sent as new tasks.
        if (opt.data != null && !opt.data.Equals(string.Empty))
        {
            postData.newTasks = new List<string>();
            string[] ss = opt.data.Split(new char[] { ',' });
            foreach (string item in ss)
            {
                postData.newTasks.Add(item);
            }
        }

        // Everything below runs only after the server reply, and then only after taskReturnFromWWW
        // has finished, including any rewards dialog.
        StartCoroutine(HttpHelper.finishTask(this, postData, (FinishTaskReturnData data) => {
            this.taskReturnFromWWW(data, opt, () => {

                if (opt.data != null && !opt.data.Equals(string.Empty))
                {
                    postData.newTasks = new List<string>();
                    string[] ss = opt.data.Split(new char[] { ',' });
                    foreach (string item in ss)
                    {
                        // The new task ids join the announcement list after the finished task's
                        // id.
                        taskids.Add(item);
                    }
                }
                List<string> taskNames = new List<string>();
                foreach (string item in taskids)
                {
                    string taag = null;
                    // Each id is searched through the categories until the first one that contains
                    // it. Only categories "1" and "2" yield a tagDesc, so ids found elsewhere or
                    // nowhere are not announced.
                    foreach (KeyValuePair<string, Dictionary<string, Nortadex.Task.TaskInfo>> item2 in this.gameManager.taskSystem)
                    {
                        if (item2.Value.ContainsKey(item))
                        {
                            if (item2.Key.Equals("1") || item2.Key.Equals("2"))
                            {
                                taag = item2.Value[item].tagDesc;
                            }
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(taag))
                    {
                        continue;
                    }

                    taskNames.Add(taag);
                }

                if (taskNames.Count > 0)
                {
                    GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogNewTask")) as GameObject;
                    MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
                    dialog.transform.localPosition = new Vector3(0, 200, 0);
                    dialog.GetComponent<OnNewTaskDialogClick>().taskName.text = taskNames[0];
                    taskNames.RemoveAt(0);
                    // Names are shown one at a time: each click shows and resets for the next one,
                    // and the click after the last name closes the dialog, stores the hero
                    // position and completes with 0.
                    dialog.GetComponent<OnNewTaskDialogClick>().clickBack = () =>
                    {
                        if (taskNames.Count > 0)
                        {
                            dialog.GetComponent<OnNewTaskDialogClick>().taskName.text = taskNames[0];
                            dialog.GetComponent<OnNewTaskDialogClick>().reset();
                            taskNames.RemoveAt(0);
                        }
                        else
                        {
                            Destroy(dialog);

                            this.gameManager.hero.rememberCurrentPos();

                            back(0);
                        }
                    };
                }
                else
                {
                    back(0);
                }
            });
        }));
	}
	
	void callEquipShop(Operation opt, EventTaskFinish back)
	{
        // The shop calls leave story mode, open their page and complete immediately.
        this.gameManager.outStory();
        this.gameManager.uiController.showEquipShop();
        back(0);
	}
	
	void callHonorShop(Operation opt, EventTaskFinish back)
	{
        this.gameManager.outStory();
        this.gameManager.uiController.showHonorShop();
        back(0);
	}
	
	void callPropShop(Operation opt, EventTaskFinish back)
	{
        Debug.Log("callPropShop");
        this.gameManager.outStory();
        this.gameManager.uiController.showPropShop();
        back(0);
	}
	
	void callHeroShop(Operation opt, EventTaskFinish back)
	{
        this.gameManager.outStory();
        this.gameManager.uiController.showHeroShop();
        back(0);
	}
	
	void callChallenge(Operation opt, EventTaskFinish back)
	{
        Debug.Log("callChallenge");
        // Unlike the shop calls, the arena is opened without calling outStory.
        this.gameManager.uiController.showArena();
        back(0);
	}
	
	void haveItem(Operation opt, EventTaskFinish back)
	{
        // The tag is "typeId,num" and the data is "text:order,text:order"; only the orders after
        // ':' are used. With tag "zb_x,2" and data "a:3,b:4", owning 3 of zb_x reports 3, while
        // owning 1 or none reports 4.
        string[] infos = opt.tag.Split(new char[] { ',' });
        string typeId = infos[0];
        int num = int.Parse(infos[1]);

        infos = opt.data.Split(new char[] { ',' });

        string[] trueInfo = infos[0].Split(new char[] { ':' });
        string[] falseInfo = infos[1].Split(new char[] { ':' });

        // Ids with the "zb_" prefix are counted in playerEquips, ids with "player_" are compared
        // with player fields, and any other id is counted in playerProps.
        if (typeId.StartsWith("zb_"))
        {
            if (this.gameManager.dataManager.playerEquips.ContainsKey(typeId))
            {
                if (this.gameManager.dataManager.playerEquips[typeId].num >= num)
                {
                    back(int.Parse(trueInfo[1]));
                    return;
                }
            }

            back(int.Parse(falseInfo[1]));
            return;
        }
        if (typeId.StartsWith("player_"))
        {
            switch (typeId)
            {
                case "player_taskPoint":
					if(this.gameManager.dataManager.player.taskPoint >= num)
                    {
                        back(int.Parse(trueInfo[1]));
                        return;
                    }
                    else
                    {
                        back(int.Parse(falseInfo[1]));
                        return;
                    }                    
                case "player_level":
                    if (this.gameManager.dataManager.player.level >= num)
                    {
                        back(int.Parse(trueInfo[1]));
                        return;
                    }
                    else
                    {
                        back(int.Parse(falseInfo[1]));
                        return;
                    }  
                case "player_gold":
                    if(this.gameManager.dataManager.player.gold >= num)
                    {
                        back(int.Parse(trueInfo[1]));
                        return;
                    }
                    else
                    {
                        back(int.Parse(falseInfo[1]));
                        return;
                    }  
                case "player_silver":
                    if (this.gameManager.dataManager.player.silver >= num)
                    {
                        back(int.Parse(trueInfo[1]));
                        return;
                    }
                    else
                    {
                        back(int.Parse(falseInfo[1]));
                        return;
                    }
                // An unlisted "player_" id returns without calling back.
                default:
                    return;
            }
        }

        if (this.gameManager.dataManager.playerProps.ContainsKey(typeId))
        {
            if (this.gameManager.dataManager.playerProps[typeId].num >= num)
            {
                back(int.Parse(trueInfo[1]));
                return;
            }
        }


        back(int.Parse(falseInfo[1]));
	}
	
	
	void changeHero(Operation opt, EventTaskFinish back)
	{
        // The position is captured before the hero is swapped, so the new leader appears on the
        // same cell facing down.
        Point p = this.gameManager.hero.currPos;
		this.gameManager.dataManager.player.leaderHero = opt.tag;
		this.gameManager.grand.changeHero ();
        this.gameManager.hero.setBirthPlace(p, RoleDir.DOWN, false);
		back (0);
	}

    /// <summary>
    /// Runs as the statistics request's callback, shows the new topic page, and finishes the stored
    /// step with 0 when the page reports done.
    /// </summary>
    void result_statistics(NewTopicPageReturnData data)
    {
        GameObject newTopicPage = Instantiate(Resources.Load("Prefabs/Page/NewTopicPage")) as GameObject;
        MyUtil.initOneObject(newTopicPage, this.gameManager.dialogParent, new Vector3(0, 150, 0));
        NewTopicPage ntp = newTopicPage.GetComponent<NewTopicPage>();
        ntp.show(() =>
        {
            eventTaskFinish(0);
        },data.data);
    }

    void startChapter(Operation opt, EventTaskFinish back)
	{
        // A "newTopic" tag with non-null data sends a statistics request carrying the player id;
        // any other combination loads level_1 and completes with 0.
        if (opt.data != null && opt.tag == "newTopic")
        {
            eventTaskFinish = back;

            var data = new Dictionary<string, object>();
            data.Add("playerId", ManagerFinder.instance.dataManager.player.playerId.ToString());
            var request = new HttpRequest<NewTopicPageReturnData>(
                                result_statistics,
                                "PlayerRpgController/statistics",
                                LitJson.JsonMapper.ToJson(data)
                                );
        
            StartCoroutine(mmvc.manager.NetManager.instance.sendRequestData<NewTopicPageReturnData>(request));
        }
        else
        {
            Application.LoadLevel("level_1");
            back(0);
        }
        
	}
	void poem(Operation opt, EventTaskFinish back)
	{        
        // Turns literal backslash-n pairs from the task text into real line breaks, so "a\nb"
        // written in the data shows as two lines.
        string content = opt.data.Replace("\\n","\n");
        GameObject dialog = Instantiate(Resources.Load("Prefabs/dialogPoem")) as GameObject;
        MyUtil.initOneObject(dialog, this.gameManager.dialogParent);
        dialog.transform.localPosition = new Vector3(0, 200, 0);
        dialog.GetComponentInChildren<UILabel>().text = content;
        dialog.GetComponent<OnPoemDialogClick>().clickBack = () => {
            Destroy(dialog);
            back(0);
        };
    }

    /// <summary>
    /// Invokes the callback once, after the given number of seconds; the delayed steps here rely on
    /// it.
    /// </summary>
    IEnumerator waitForDo( float time, EventDelegate.Callback back )
    {
        yield return new WaitForSeconds(time);
        back();
    }

	IEnumerator nothing(Operation opt)
	{
        Debug.Log(opt.tag);
		yield break;
	}

	/**
	 * 判断是否满足执行条件
	 */
	public bool isShouldDoTask (HeroTask task)
	{
		// A task whose end condition is reached, that is, whose endTask tag is stored at or beyond
		// endTask.order, is never run again.
		if (task.endTask != null) {
			if (this.gameManager.dataManager.taskOrderDic.ContainsKey(task.endTask.taskTag)) {
				if (this.gameManager.dataManager.taskOrderDic[task.endTask.taskTag] >= task.endTask.order) {
					return false;
				}
			}
		}

		bool flag = true;
		// Every condition task must be present and stored at or above its required order. With
		// {t1:2}, a condition of t1 at order 3 returns false, and null conditions pass.
		if (task.conditionTasks != null) {
			foreach (Nortadex.Map.TaskInfo item in task.conditionTasks) {
				if (! this.gameManager.dataManager.taskOrderDic.ContainsKey (item.taskTag)) {
					flag = false;
					break;
				} else {
					if (this.gameManager.dataManager.taskOrderDic [item.taskTag] < item.order) {
						flag = false;
						break;
					}
				}
			}
		}

		return flag;
	}

    /// <summary>
    /// An NPC is visible when its show condition is absent or reached and its disappear condition
    /// is absent, unstored or below its order. With show t1≥2 and disappear t1≥4, t1=3 gives true,
    /// t1=4 gives false, and a missing t1 gives false.
    /// </summary>
    public bool isShouldShowNpc(Nortadex.Map.TaskInfo showConditionTask, Nortadex.Map.TaskInfo disapperConditionTask)
    {
        if (showConditionTask == null)
        {
            if (disapperConditionTask == null)
            {
                return true;
            }
            else
            {
                if (!this.gameManager.dataManager.taskOrderDic.ContainsKey(disapperConditionTask.taskTag))
                {
                    return true;
                }
                else
                {
                    if (this.gameManager.dataManager.taskOrderDic.ContainsKey(disapperConditionTask.taskTag))
                    {
                        if (this.gameManager.dataManager.taskOrderDic[disapperConditionTask.taskTag] < disapperConditionTask.order)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            if (disapperConditionTask == null)
            {
                if (this.gameManager.dataManager.taskOrderDic.ContainsKey(showConditionTask.taskTag))
                {
                    if (this.gameManager.dataManager.taskOrderDic[showConditionTask.taskTag] >= showConditionTask.order)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (this.gameManager.dataManager.taskOrderDic.ContainsKey(showConditionTask.taskTag))
                {
                    if (this.gameManager.dataManager.taskOrderDic[showConditionTask.taskTag] >= showConditionTask.order)
                    {
                        if (!this.gameManager.dataManager.taskOrderDic.ContainsKey(disapperConditionTask.taskTag))
                        {
                            return true;
                        }
                        else
                        {
                            if (this.gameManager.dataManager.taskOrderDic.ContainsKey(disapperConditionTask.taskTag))
                            {
                                if (this.gameManager.dataManager.taskOrderDic[disapperConditionTask.taskTag] < disapperConditionTask.order)
                                {
                                    return true;
                                }

                            }
                        }
                    }
                }
            }
        }
        return false;
    }
}
