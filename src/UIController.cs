/*
 * Drives a layered UI. Page prefabs are instantiated into second, third and fourth layer slots
 * plus one popup slot. Opening a layer disables the colliders beneath it so only the top page
 * takes input, and closing restores them. Most show methods stop or pause the hero, send a request
 * through an HttpHelper coroutine, and open the page only in the reply callback, handing it the
 * returned data. Fight outcomes arrive through the Event_Fight_Result event, and showResult picks
 * a per-fight-type upload before opening the victory or failure page. Instance entry and exit are
 * turned into hero jump tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;
using FightEnd = Com.Belveza.Sgyy.Fight.FightEnd;
using Nortadex.Map;
using Nortadex.Task;
using UnityEngine;
using Nortadex.Util;
using Object = UnityEngine.Object;
using Nortadex.Www.System;
using LitJson;

public class UIController : ManagerFinder
{
    /// <summary>
    /// Prefab names for pages. The show methods pass them to showSecondLayerPage or
    /// showThirdLayerPage, which load them from Resources under Prefabs/page/, so each value used
    /// there must match a prefab file name in that folder.
    /// </summary>
    public const string FIGHT = "fightview";                 //对阵
    public const string BAG = "bag_3_3";                    //背包
    public const string TASK = "task_3_6";                  //任务和日常
    public const string MAP = "map_page";                  //世界
    public const string HERO_LIST = "heroList_3_2";              //英雄列表
    public const string ARENA = "arena_4_1";                //竞技场
    public const string HERO_TEAM = "heroTeam_3_5";             //阵容
    public const string BUY_SILVER = "buySilver_5_8";            //购买铜币
    public const string BUY_VITALITY = "buyVitality_5_7";          //购买体力
    public const string BUY_TASKPOINT = "buyTaskPoint";           //购买任务点
    public const string EQUIPSHOP = "equipShop4_5";             //精铁商店
    public const string PROPSHOP = "propShop4_5_1";             //珍宝商店
    public const string SUPERMARKET = "supermarket_4_6";          //超市
    public const string EXPEDITION = "expedition_4_3";           //玩家通行
    public const string SIGNIN = "sign_5_1";                //签到
    public const string MAIL = "mail_5_4";                  //邮件
    public const string VIPSHOP = "VIP_5_3";                 //VIPSHOP
    public const string TRAIN = "training_4_2";               //训练禁地
    public const string ACTIVITY = "activity_5_2";             //活动
    public const string GROUNDLIST = "guildList_1";             //群英榜
    public const string MYGROUND = "myGuild_2";              //我的英伦
    public const string TOWER = "tower";                  //英灵塔
    public const string POINTRACE = "pointRace";              //跨服争霸
    public const string CHAT = "chat_5_5";                  //聊天界面
    public const string SETMENU = "controlCenter_5_9";          //系统菜单
    public const string RANKLIST = "rankingList_4_1_2";        //排行榜
    public const string INSTANCE = "instance_4_8";             //精英副本
    public const string VICTORY = "victory_2_3_1";            //胜利判定图
    public const string FAILURE = "failure_2_3_2";            //失败判定图
    public const string REDMONEY = "getRedPacket";            //红包面板
    public const string SELL_PROP = "sellProp_3_3_2";           //出售物品
    /// <summary>
    /// Root of the game world view. showSecondLayerPage hides it, and closeSecondLayer or showMain
    /// shows it again.
    /// </summary>
    public GameObject gameRoot;
    public GameObject topUI;
    /// <summary>
    /// Hidden and shown together with gameRoot. Its FunctionController supplies the level-unlock
    /// menus read by onPlayerUplevel.
    /// </summary>
    public MainPage mainPage;
    /// <summary>
    /// Supplies the reminder refresh called when the UI closes, and the guild-instance and
    /// point-race state read when a fight ends.
    /// </summary>
    public RefreshNoticeAndRemind RNAR;
    public GameObject uiRoot;
    /// <summary>
    /// Main-screen buttons that EnterInstance hides (showing opt3 instead) and ExitInstance
    /// restores. Whether opt1 or opt2 is visible also gates excuteUIEventHint.
    /// </summary>
    public GameObject btnCheck;
    public GameObject btnMessage;
    public GameObject opt1;
    public GameObject opt2;
    public GameObject opt3;
    public UseSpecialPropPage useSpecialProp;   //使用特殊道具和珍宝
    public UseCurePropPage useCurePropPage; //使用良药和疲惫药剂
    public SellPropPage sellPropPage;   //出售珍宝道具和精铁装备
    public HeroList heroList;   //英雄列表
    public TaskPage taskPage;   //任务管理
    public HeroTeam heroTeam;   //阵容信息管理
    public Arena arena;         //竞技场
    public Chat chat;           //聊天
    public GameObject fuben;    //副本
    public Upgrade upgrade;     //升级界面
    /// <summary>
    /// Each layer slot holds at most one page. Opening a page in a slot destroys the page already
    /// there and every deeper one, and the layer directly below has its colliders disabled while it
    /// is covered.
    /// </summary>
    public GameObject secondLayerObject;    //第二层（除主界面以外）
    public GameObject thirdLayerObject;    //第三层
    public GameObject forthLayerObject; //第四层，我们最多就四层UI
    /// <summary>
    /// Loaded by full Resources path rather than by page name. At most one popup exists at a time.
    /// </summary>
    public GameObject popupObject; //弹出窗口
    /// <summary>
    /// Overwritten with the arena reply's playerPvp each time arenaFromWWW runs.
    /// </summary>
    public PlayerPvp pp1 = new PlayerPvp();
    /// <summary>
    /// Instance that EnterInstance asks to enter. It is also added as a key to taskOrderDic once
    /// the server replies.
    /// </summary>
    public string instanceCode = string.Empty;
    /// <summary>
    /// Level-up hint queued by onPlayerUplevel and run once by excuteUIEventHint. While it is set,
    /// closeSecondLayer returns before auto-walk and resumeWalk.
    /// </summary>
    private HeroTask eventHintTask;
    /// <summary>
    /// Full-screen input blocker. It is switched off in Start and switched on for a fixed time by
    /// waitForCloseCollide.
    /// </summary>
    public Collider2D collideMask;  //操作屏蔽层

    /// <summary>
    /// Called when the last layer page closes, so the reminder markers are recomputed.
    /// </summary>
    public void onUIClose()
    {
        gameManager.uiController.RNAR.OnClickShowRemind();
    }

    /// <summary>
    /// Opens the activity page at most once per calendar day per player by storing the day of month
    /// in PlayerPrefs under playerId + "_day". GetInt returns 0 for a missing key and days run 1 to
    /// 31, so a first launch always differs. For example, a saved 14 against today's 15 stores 15
    /// and shows activities. Only the day number is compared, and it is stored even when the hero
    /// is busy, in which case the page is skipped for that day.
    /// </summary>
    public void onPlayerIntoGame()
    {
        int day = DateTime.Now.Day;
        if (day != PlayerPrefs.GetInt(gameManager.dataManager.player.playerId + "_day"))
        {
            PlayerPrefs.SetInt(gameManager.dataManager.player.playerId + "_day", day);

            // Opening the page would interrupt a running hero task, so it is only shown while the
            // hero is idle.
            if (!gameManager.hero.inActionState())
            {
                showActivity();
            }
        }
    }

    /// <summary>
    /// Looks for functions whose unlock level lies in the half-open range (last, now]. For example,
    /// last 9 and now 10 match a menu with level 10 but not one with level 9. For a match it builds
    /// a two-step task: a system talk line, then a hint pointing at the menu button. Each match
    /// assigns a fresh task, so with several matches only the last is kept. The task is run later
    /// by excuteUIEventHint.
    /// </summary>
    public void onPlayerUplevel(int last, int now)
    {
        FunctionController fc = mainPage.GetComponent<FunctionController>();
        // Returns without queuing anything unless the root menu is open and has menus.
        if (fc != null && fc.root != null && fc.root.open && fc.root.menus != null && fc.root.menus.Length > 0)
        {
            foreach (FunctionController.Function f in fc.root.menus)
            {
                if (f.att.name.Equals("level"))
                {
                    // A menu without a button is skipped, because the hint step needs a target to
                    // bind to.
                    if (f.att.value > last && f.att.value <= now && f.btn != null)
                    {
                        eventHintTask = new HeroTask();
                        eventHintTask.operation = new List<Operation>();

                        Operation to = new Operation();
                        to.taskType = "talk";
                        to.tag = "System";
                        // Falls back to a generic congratulation when the menu has no opening text
                        // of its own.
                        to.data = f.openInfo == null ? "恭喜开启了新功能!" : f.openInfo;

                        eventHintTask.operation.Add(to);

                        to = new Operation();
                        to.taskType = "hint";
                        to.tag = f.menu;
                        to.data = string.Empty;
                        // bindData carries the button GameObject that the hint step points at.
                        to.bindData = f.btn;

                        eventHintTask.operation.Add(to);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the queued level-up hint only when the hero is idle and opt1 or opt2 is visible.
    /// EnterInstance hides both, so inside an instance the hint waits until ExitInstance calls here
    /// again. Clearing the field after starting makes the hint run once.
    /// </summary>
    public void excuteUIEventHint()
    {
        if (eventHintTask != null && !gameManager.hero.inActionState())
        {
            if (opt1.activeSelf || opt2.activeSelf)
            {
                gameManager.hero.startActions(eventHintTask, null);
                eventHintTask = null;
            }
        }
    }

    /// <summary>
    /// Coroutine that must be started with StartCoroutine. It blocks input through collideMask for
    /// the given number of seconds, e.g. 0.5 blocks clicks for half a second, then releases it.
    /// </summary>
    public IEnumerator waitForCloseCollide(float time)
    {
        collideMask.gameObject.SetActive(true);
        yield return new WaitForSeconds(time);
        collideMask.gameObject.SetActive(false);
    }

    void Start()
    {
        collideMask.gameObject.SetActive(false);
    }


    void OnEnable()
    {
        // Registers the fight result handler under this object's hash code. OnDisable unregisters
        // with the same key, so both must use the same identity.
        EventCtl.EventDealer de = new EventCtl.EventDealer(GetHashCode());
        de.registerEventDealBacker("Event_Fight_Result", event_fightResult);
        EventCtl.instance.registerEventDealer(de);
    }

    void OnDisable()
    {
        EventCtl.instance.unregisterEventDealer(GetHashCode());
    }

    void event_fightResult(object data)
    {
        // The event payload is a ValueData whose boxed value is an int. 1 maps to a win and any
        // other value to a loss, and showResult receives no hero list.
        ValueData vd = (ValueData) data;
        if ((int) vd.value == 1)
        {
            showResult(1,null);
        }
        else
        {
            showResult(0,null);
        }
    }

    /// <summary>
    /// Turns off every 3D and 2D collider on the object and its children so the covered page
    /// ignores clicks. GetComponentsInChildren without includeInactive skips inactive children, so
    /// their colliders keep whatever state they had. A null object is a no-op, which lets callers
    /// pass empty slots.
    /// </summary>
    private void disableCollider(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Collider[] colliders = obj.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = false;
        }

        Collider2D[] colliders2 = obj.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D c in colliders2)
        {
            c.enabled = false;
        }
    }

    /// <summary>
    /// Counterpart of disableCollider, with the same reach and the same null no-op. It is used when
    /// the layer above closes.
    /// </summary>
    private void enableCollider(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Collider[] colliders = obj.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = true;
        }

        Collider2D[] colliders2 = obj.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D c in colliders2)
        {
            c.enabled = true;
        }
    }

    /**
     * 设置上层Panel的碰撞状态
     * */
    public void SetTopPanelColl(bool buer)
    {
        // Applies the flag to every collider under each top panel object. showSecondLayerPage
        // turns them off and closeSecondLayer turns them back on.
        for (var i = 0; i < gameManager.topPanel.topPanelGameObjects.Length; i++)
        {
	        Collider[] colliders = gameManager.topPanel.topPanelGameObjects[i].GetComponentsInChildren<Collider>();
	        foreach (Collider c in colliders)
	        {
	            c.enabled = buer;
	        }

	        Collider2D[] colliders2 = gameManager.topPanel.topPanelGameObjects[i].GetComponentsInChildren<Collider2D>();

	        foreach (Collider2D c in colliders2)
	        {
	            c.enabled = buer;
	        }
		}
    }

    /// <summary>
    /// 主界面UI操作后，暂停玩家的移动
    /// </summary>
    public void pauseGameAction()
    {
        // Pauses rather than stops, so closeSecondLayer can later continue the walk with
        // resumeWalk.
        gameManager.hero.pauseWalk();
    }

    public GameObject showSecondLayerPage(string name)
    {
        // Entry point for a full-screen page. It replaces the whole layer stack, not just the
        // second slot.
        pauseGameAction();
        Debug.Log("----------- gameRoot " + gameRoot.activeSelf);

        // Hides the world and main page so the page is drawn alone. closeSecondLayer, showMain and
        // some reply callbacks turn them back on.
        gameRoot.SetActive(false);
        mainPage.gameObject.SetActive(false);
        // Deeper layers are destroyed first because they sit on the page being replaced. Destroy
        // takes effect at the end of the frame, but the fields are nulled at once so later calls
        // see empty slots.
        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }

        if (thirdLayerObject != null)
        {
            Destroy(thirdLayerObject);
            thirdLayerObject = null;
        }

        if (secondLayerObject != null)
        {
            Destroy(secondLayerObject);
            secondLayerObject = null;
        }
        // Top panel buttons stay visible but stop taking clicks while a full page is open.
        SetTopPanelColl(false);
        // The name is appended to Prefabs/page/, so it may include a subfolder, as showMelting
        // does with melting/meltingPage.
        GameObject obj = Instantiate(Resources.Load(string.Format("Prefabs/page/{0}", name))) as GameObject;
        MyUtil.initOneObject(obj, this.gameObject);
        secondLayerObject = obj;
        return obj;
    }

    public GameObject showThirdLayerPage(string name)
    {
        // Replaces the third and fourth slots and leaves the visibility of the world and main page
        // unchanged. The second page's colliders are turned off even when that slot is empty,
        // since disableCollider ignores null.
        if (thirdLayerObject != null)
        {
            Destroy(thirdLayerObject);
            thirdLayerObject = null;
        }

        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }
        disableCollider(secondLayerObject);
        GameObject obj = Instantiate(Resources.Load(string.Format("Prefabs/page/{0}", name))) as GameObject;
        MyUtil.initOneObject(obj, this.gameObject);
        thirdLayerObject = obj;
        return obj;
    }

    public GameObject showForthLayerPage(string name)
    {
        // Replaces only the fourth slot and covers the third page. With no third page, nothing is
        // disabled.
        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }
        disableCollider(thirdLayerObject);
        GameObject obj = Instantiate(Resources.Load(string.Format("Prefabs/page/{0}", name))) as GameObject;
        MyUtil.initOneObject(obj, this.gameObject);
        forthLayerObject = obj;
        return obj;
    }

    public GameObject showPopup(string name)
    {
        // Covers every open layer and replaces any existing popup. Unlike the layer methods, the
        // name is a full Resources path such as Prefabs/page/getRedPacket.
        if (secondLayerObject != null)
        {
            disableCollider(secondLayerObject);
        }
        if (thirdLayerObject != null)
        {
            disableCollider(thirdLayerObject);
        }
        if (forthLayerObject != null)
        {
            disableCollider(forthLayerObject);
        }
        if (popupObject != null)
        {
            Destroy(popupObject);
        }
        GameObject obj = Instantiate(Resources.Load(name)) as GameObject;
        MyUtil.initOneObject(obj, this.gameObject);
        popupObject = obj;
        return obj;
    }

    public void closePopupObject()
    {
        // Re-enables only the topmost open layer, because each lower layer was already disabled
        // when the layer above it opened. It then destroys the popup.
        if (forthLayerObject != null)
        {
            enableCollider(forthLayerObject);
        }
        else if (thirdLayerObject != null)
        {
            enableCollider(thirdLayerObject);
        }
        else if (secondLayerObject != null)
        {
            enableCollider(secondLayerObject);
        }
        if (popupObject != null)
        {
            Destroy(popupObject);
            popupObject = null;
        }
    }

    public void closeSecondLayer()
    {
        // Tears the layer stack down deepest first, restores top panel clicks, releases assets no
        // longer referenced and shows the world and main page again. It then refreshes reminders
        // and switches music back to the current map. Any popup is left in place.
        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }

        if (thirdLayerObject != null)
        {
            Destroy(thirdLayerObject);
            thirdLayerObject = null;
        }

        if (secondLayerObject != null)
        {
            Destroy(secondLayerObject);
            secondLayerObject = null;
        }
        SetTopPanelColl(true);
        // Runs after the page objects are destroyed, so their assets can be released.
        Resources.UnloadUnusedAssets();
        gameRoot.SetActive(true);
        mainPage.gameObject.SetActive(true);
        onUIClose();

        if (MusicManagerController.Instance != null)
        {
            // The map's stored music type number is cast straight to MapMusicType.
            MusicManagerController.Instance.enterMap(
                (MapMusicType) ManagerFinder.instance.grand.currMapWrapper.mapData.mapMusicType);
        }

        // A queued level-up hint takes priority. The method returns before auto-walk and
        // resumeWalk, so the hero stays paused until the hint runs.
        if (eventHintTask != null)
        {
            return;
        }

        // If a walk target is marked, the hero either reports arrival or keeps walking to it.
        // REACHED means the current map tag and position already match the target.
        if (WalkTargetPlace.INSTANCE.isMarked())
        {
            if (WalkTargetPlace.INSTANCE.check(gameManager.grand.currMapWrapper.mapData.tag,
                gameManager.hero.currPos) == WalkTargetResult.REACHED)
            {
                Operation to = new Operation();
                to.taskType = "talk";
                to.tag = "System";
                to.data = "已到达任务所在地图";

                gameManager.taskExecutor.doOperation(to, null);
            }
            else
            {
                gameManager.hero.goToTheTargetPlace();
                NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.StartAutoWalk);
            }
        }

        // Resumes the walk paused by pauseGameAction when the second layer opened.
        gameManager.hero.resumeWalk();
    }

    public void closeThirdLayer()
    {
        // Drops the third and fourth pages and makes the second page clickable again. With no
        // second page left, onUIClose runs. Calling Start on the page's HintBase again lets it
        // re-evaluate its hints now that it is uncovered.
        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }

        if (thirdLayerObject != null)
        {
            Destroy(thirdLayerObject);
            thirdLayerObject = null;
        }

        if (secondLayerObject == null)
        {
            onUIClose();
        }

        enableCollider(secondLayerObject);
        HintBase hb = secondLayerObject == null ? null : secondLayerObject.GetComponent<HintBase>();
        if (hb != null)
        {
            hb.Start();
        }
    }

    public void closeForthLayer()
    {
        // Drops the fourth page and re-enables the third page, or the second when there is no
        // third. A second page must exist whenever no third page is open, since its HintBase is
        // read without a null check.
        if (forthLayerObject != null)
        {
            Destroy(forthLayerObject);
            forthLayerObject = null;
        }

        if (thirdLayerObject != null)
        {
            enableCollider(thirdLayerObject);
        }
        else
        {
            enableCollider(secondLayerObject);
        }

        HintBase hb = null;
        if (thirdLayerObject != null)
        {

            hb = thirdLayerObject.GetComponent<HintBase>();
        }
        else
        {
            hb = secondLayerObject.GetComponent<HintBase>();
        }

        if (hb != null)
        {
            hb.Start();
        }
    }

    /// <summary>
    /// 显示背包界面
    /// </summary>
    public void showBag()
    {
        // The page is opened before initAll so that secondLayerObject already refers to the new
        // bag page.
        showSecondLayerPage(BAG);
        gameManager.uiController.secondLayerObject.GetComponent<BagPage>().initAll();
    }

    /// <summary>
    /// 购买铜币
    /// </summary>
    public void showSilver()
    {
        // Request-driven page: stop the hero, send the player id as a string, and open the page
        // only in the callback, so it is built once the server data is available.
        SetHeroStop();
        BuySilverBeforePostData postData = new BuySilverBeforePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";

        StartCoroutine(HttpHelper.buySilverBefore(this, postData, BuySilverBeforeFromWWW));
    }

    private void BuySilverBeforeFromWWW(BuySilverBeforeReturnData returnData)
    {
        // Opens the page and passes the reply straight to its component; most FromWWW callbacks
        // below follow this open-then-forward shape.
        showSecondLayerPage(BUY_SILVER);
        gameManager.uiController.secondLayerObject.GetComponent<BuySilver>().BuySilverBeforeFromWWW(returnData);
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void showVitality()
    {
        SetHeroStop();
        BuyVitalityBeforePostData postData = new BuyVitalityBeforePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";

        StartCoroutine(HttpHelper.buyVitalityBefore(this, postData, BuyVitalityBeforeFromWWW));
    }

    private void BuyVitalityBeforeFromWWW(BuyVitalityBeforeReturnData returnData)
    {
        showSecondLayerPage(BUY_VITALITY);
        gameManager.uiController.secondLayerObject.GetComponent<BuyVitality>().BuyVitalityBeforeFromWWW(returnData);
    }

    /// <summary>
    /// 购买任务点
    /// </summary>
    public void ShowBuyTaskPoint()
    {
        SetHeroStop();
        BuyTaskPointPostData poatDate = new BuyTaskPointPostData();
        poatDate.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.taskPointBuyBefore(this, poatDate, showBuyTaskPointFromWWW));
    }

    public void showBuyTaskPointFromWWW(BuyTaskPointReturnData returnData)
    {
        showSecondLayerPage(BUY_TASKPOINT);
        gameManager.uiController.secondLayerObject.GetComponent<BuyTaskPoint>().showBuyTaskPointFromWWW(returnData);
    }

    /// <summary>
    /// 显示英雄列表
    /// </summary>
    public void showHeroList()
    {
        showSecondLayerPage(HERO_LIST);
        gameManager.uiController.secondLayerObject.GetComponent<HeroList>().initHeros(0);
    }


    public void ShowExpedition()
    {
        SetHeroStop();
        PlayerPassPostData postData = new PlayerPassPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";

        StartCoroutine(HttpHelper.showPlayerPass(this, postData, showPlayerPassFromWWW));
    }

    private void showPlayerPassFromWWW(PlayerPassReturnData returnData)
    {
        showSecondLayerPage(EXPEDITION);
        gameManager.uiController.secondLayerObject.GetComponent<Expedition>().showPlayerPassFromWWW(returnData);
    }

    /// <summary>
    /// 显示阵容
    /// </summary>
    public void showHeroTeam()
    {
        // The log line dereferences fc.root, so mainPage must carry a FunctionController with a
        // root before this page can open.
        FunctionController fc = mainPage.GetComponent<FunctionController>();
        Debug.Log(fc.root.open + "aaaaaaaaaaaaaaaa");
        showSecondLayerPage(HERO_TEAM);

        secondLayerObject.GetComponent<HeroTeam>().ShowAll();
    }

    /// <summary>
    /// 关闭所有第二层页面，恢复到主界面
    /// </summary>
    public void showMain(bool bcloseSecondLayer)
    {
        // Clearing hintQueue first discards queued hints. The world and main page are re-activated
        // even when bcloseSecondLayer is false, so calling with false just reveals them under
        // whatever layers stay open.
        if (gameManager.hintQueue != null)
        {
            gameManager.hintQueue.Clear();
        }
        if (bcloseSecondLayer)
        {
            closeSecondLayer();
        }
        gameRoot.SetActive(true);
        mainPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示聊天界面
    /// </summary>
    public void showChat()
    {
        // Opens as a third layer, so the page underneath stays in place and only loses input.
        showThirdLayerPage(CHAT);
    }

    public GameObject showFight()
    {
        // Returned so the caller can set up the fight view. It replaces any open page stack.
        return showSecondLayerPage(FIGHT);
    }


    /// <summary>
    /// 显示使用特殊道具面板
    /// </summary>
    public void showUseSpecialProp()
    {
    }

    public void showUseCureProp()
    {
    }

    public void ShowRedPacketBefore()
    {
        // Uses the same popup as getRedPacketBeforeFromWWW, but without a server round trip.
        GameObject obj = gameManager.uiController.showPopup("Prefabs/page/getRedPacket");
        RedEnvelopePage redEnvelope = obj.GetComponent<RedEnvelopePage>();
        redEnvelope.ShowBefore();
    }

    public void ShowRedPacket()
    {
        // Does nothing while gameManager forbids operations. Otherwise it pauses the hero, and the
        // popup opens in the reply callback.
        if (!gameManager.canDoOperate)
        {
            return;
        }
        pauseGameAction();
        GetRedPacketPostData postData = new GetRedPacketPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.redPacketComming(this, postData, getRedPacketBeforeFromWWW));
    }

    private void getRedPacketBeforeFromWWW(GetRedPacketReturnData returnData)
    {
        GameObject obj = gameManager.uiController.showPopup("Prefabs/page/getRedPacket");
        RedEnvelopePage redEnvelope = obj.GetComponent<RedEnvelopePage>();
        redEnvelope.getRedPacketBeforeFromWWW(returnData);
    }



    public void showFuben()
    {
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    public void showRank()
    {
        SetHeroStop();
        // Clears isThird before the request so the reply opens the ranking as a full second-layer
        // page.
        isThird = false;
        RankListPostData postData = new RankListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.getPvpRanking(this, postData, showRankListFromWWW));
    }

    /// <summary>
    /// Read when a ranking reply arrives, so it reflects the most recent showRank or
    /// showRankForThird call made before that reply.
    /// </summary>
    bool isThird = false;

    public void showRankForThird(int type)
    {
        // Type 1 loads the PVP ranking, 5 the mining ranking and 7 the tower ranking. Any other
        // value sends no request but still leaves isThird set.
        isThird = true;
        RankListPostData postData = new RankListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        switch (type)
        {
            case 1:
                StartCoroutine(HttpHelper.getPvpRanking(this, postData, showRankListFromWWW));
                break;
            case 5:
                StartCoroutine(HttpHelper.getMiningRanking(this, postData, showRankListFromWWW));
                break;
            case 7:
                StartCoroutine(HttpHelper.getTowerRanking(this, postData, showRankListFromWWW));
                break;
            default:
                break;
        }
    }
    private void showRankListFromWWW(RankListReturnData returnData)
    {
        // As a third layer the ranking sits on top of the current page, and the RankList is told
        // so through its isThird field.
        if (isThird)
        {
            GameObject obj = gameManager.uiController.showThirdLayerPage(RANKLIST);
            obj.GetComponent<RankList>().showRankListFromWWW(returnData);
            obj.GetComponent<RankList>().isThird = isThird;
        }
        else
        {
            showSecondLayerPage(RANKLIST);
            gameManager.uiController.secondLayerObject.GetComponent<RankList>().showRankListFromWWW(returnData);
        }

    }

    /// <summary>
    /// 显示活动
    /// </summary>
    public void showActivity()
    {
        SetHeroStop();
        GetActivityPostData postData = new GetActivityPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.loadActive(this, postData, getActivityFromWWW));
    }

    private void getActivityFromWWW(GetActivityReturnData returnData)
    {
        showSecondLayerPage(ACTIVITY);

        // Turning the world and main page back on right after showSecondLayerPage leaves the
        // activity page over a visible world instead of hiding it.
        gameRoot.SetActive(true);
        mainPage.gameObject.SetActive(true);

        gameManager.uiController.secondLayerObject.GetComponent<Activity>().getActivityFromWWW(returnData);

    }

    /// <summary>
    /// 群英榜
    /// </summary>
    public void ShowGuildList()
    {
        // Unlike most pages, this one does not stop the hero first.
        GuildListPostData postData = new GuildListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.guildList(this, postData, guildListFromWWW));
    }

    private void guildListFromWWW(GuildReturnData returnData)
    {
        showSecondLayerPage(GROUNDLIST);
        gameManager.uiController.secondLayerObject.GetComponent<GuildListPage>().guildListFromWWW(returnData);
    }

    /// <summary>
    /// 我的军团
    /// </summary>
    public void ShowMyGuild()
    {
        MyGuildPostData postData = new MyGuildPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        // guildId is nullable, and a null id concatenates to an empty string.
        postData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.myGuild(this, postData, myGuildFromWWW));
    }

    private void myGuildFromWWW(GuildReturnData returnData)
    {
        showSecondLayerPage(MYGROUND);
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().myGuildFromWWW(returnData);
    }

    /// <summary>
    /// 显示塔
    /// </summary>
    public void ShowTower()
    {
        SetHeroStop();
        TowerPostData postData = new TowerPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.towerList(this, postData, towerListFromWWW));
    }

    private void towerListFromWWW(TowerReturnData returnData)
    {
        showSecondLayerPage(TOWER);
        gameManager.uiController.secondLayerObject.GetComponent<TowerPage>().towerListFromWWW(returnData);
    }

    /// <summary>
    /// 跨服争霸
    /// </summary>
    public void ShowPointRace()
    {
        PointRacePostData postData = new PointRacePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.prepareInfo(this, postData, getPrepareInfoFromWWW));
    }

    private void getPrepareInfoFromWWW(PointRaceReturnData returnData)
    {
        // Status 0 only shows a tip and opens nothing. Any other status opens the point race page
        // with the world left visible, as in getActivityFromWWW.
        if (returnData.data.status == 0)
        {
            CommonDialog.showTipDialog("本季跨服争霸战正在结算中，请于晚10点后报名参加");
        }
        else
        {
            showSecondLayerPage(POINTRACE);

            gameRoot.SetActive(true);
            mainPage.gameObject.SetActive(true);

            secondLayerObject.GetComponent<PointRaceBeforePage>().getPrepareInfoFromWWW(returnData);
        }
    }

    /// <summary>
    /// 设置 争霸界面，
    /// </summary>
    public void ShowPointRaceInfo()
    {
        PointRacePostData postData = new PointRacePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.pointRaceMain(this, postData, getPointRaceMainFromWWW));
    }

    private void getPointRaceMainFromWWW(PointRaceReturnData returnData)
    {
        // Unlike getPrepareInfoFromWWW, this opens the point race page without a status check and
        // leaves the world hidden.
        showSecondLayerPage(POINTRACE);
        secondLayerObject.GetComponent<PointRaceBeforePage>().getPointRaceMainFromWWW(returnData);
    }

    public void HaveGuild()
    {
        // Asks the server which guild page applies before opening either one.
        SetHeroStop();
        GuildListPostData poaData = new GuildListPostData();
        poaData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.gotoGuild(this, poaData, gotoGuildFromWWW));
    }

    private void gotoGuildFromWWW(GuildReturnData returnData)
    {
        // Applies the reply to local player data first, then routes on guildId: 0 opens the guild
        // list and any other non-null id opens the player's guild. A null player or null guildId
        // opens nothing.
        UpdatePlayer updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);
        if (returnData.data.player != null)
        {
            Player tempPlayer = returnData.data.player;
            if (tempPlayer.guildId == 0)
            {
                ShowGuildList();
            }
            else if (tempPlayer.guildId != null)
            {
                ShowMyGuild();
            }
        }
    }

    /// <summary>
    /// 显示VIP商城
    /// </summary>
    public void showVipShop()
    {
        SetHeroStop();
        VipShopPostData postData = new VipShopPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.getVipShop(this, postData, getVipShopFromWWW));
    }

    private void getVipShopFromWWW(VipShopReturnData returnData)
    {
        showSecondLayerPage(VIPSHOP);
        gameManager.uiController.secondLayerObject.GetComponent<VipShop>().showAll(returnData);
    }

    /// <summary>
    /// 显示邮箱
    /// </summary>
    public void showMail()
    {
        SetHeroStop();
        GetMailPostData postData = new GetMailPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.getMail(this, postData, getMailFromWWW));
    }

    private void getMailFromWWW(GetMailReturnData returnData)
    {
        showSecondLayerPage(MAIL);
        gameManager.uiController.secondLayerObject.GetComponent<Mail>().getMailFromWWW(returnData);
    }

    /// <summary>
    /// 显示精英副本
    /// </summary>
    public void ShowInstance()
    {
        SetHeroStop();
        InstancePostData postData = new InstancePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.instanceList(this, postData, InstanceFromWWW));
    }

    public void InstanceFromWWW(InstanceReturnData returnData)
    {
        // Clears cached instance data before the instance page opens. ShowInstanceTeamChange does
        // nothing until the data is set again.
        if (gameManager.dataManager.instanceData != null)
        {
            gameManager.dataManager.instanceData = null;
        }
        showSecondLayerPage(INSTANCE);
        gameManager.uiController.secondLayerObject.GetComponent<InstancePage>().InstanceFromWWW(returnData);
    }

    /// <summary>
    /// 显示训练禁地
    /// </summary>
    public void showTrain()
    {
        showSecondLayerPage(TRAIN);
    }

    /// <summary>
    /// 显示系统菜单
    /// </summary>
    public void showSetMenu()
    {
        showSecondLayerPage(SETMENU);
    }

    /// <summary>
    /// 显示升级界面
    /// </summary>
    public void showUpgrade(int playerLevel, int lastLevel)
    {
        // Not a layer page: the upgrade panel is activated in place after the level label is
        // updated, e.g. playerLevel 12 shows " 12".
        gameManager.topPanel.lbLevel.text = " " + playerLevel;
        upgrade.gameObject.SetActive(true);
        upgrade.ShowAll(playerLevel, lastLevel);
        upgrade.ShowEffect();
    }

    public void showUpgrade(int playerLevel)
    {
        // Assumes a single level gained, e.g. 12 becomes showUpgrade(12, 11).
        showUpgrade(playerLevel, playerLevel - 1);
    }

    public void showVicty()
    {
        // Both result pages open as second layers, so they replace the fight page and anything
        // above it.
        showSecondLayerPage(VICTORY);
    }

    public void showFailure()
    {
        showSecondLayerPage(FAILURE);
    }

    public void showSellProp(PlayerProp playerProp, string moneyType)
    {
        // Both sell methods share the sell page prefab and differ only in the init overload used.
        GameObject obj = showThirdLayerPage(SELL_PROP);
        obj.GetComponent<SellPropPage>().init(playerProp, moneyType);
    }

    public void showSellEquip(PlayerEquip playerEquip, string moneyType)
    {
        GameObject obj = showThirdLayerPage(SELL_PROP);
        obj.GetComponent<SellPropPage>().init(playerEquip, moneyType);
    }

    private void getPassFightEndData(int result)
    {
        // Collects the id and remaining troop rate of each hero on both sides into parallel
        // arrays, so heroIds[i] pairs with troopsNumbers[i] in the dictionary's enumeration order.
        // The player's own rates are also stored on the matching local PlayerHero as
        // passTroopsNumber. Every hero in the fight view must have an entry in getCurrentHeros
        // under its id, or the lookup throws.
        PassFightPostData passFightPostData = new PassFightPostData();
        passFightPostData.playerId = dataManager.player.playerId.ToString();
        Dictionary<int, Hero> leftHeros = FightLogic.instance.fightView.leftHeros;
        passFightPostData.heroIds = new string[leftHeros.Count];
        passFightPostData.troopsNumbers = new string[leftHeros.Count];
        int index = 0;
        foreach (Hero h in leftHeros.Values)
        {
            HeroData heroData = FightLogic.instance.fightData.getCurrentHeros()[h.id];
            passFightPostData.heroIds[index] = heroData.playerHeroId.ToString();
            int troopsLeftRate = heroData.troopsLeftRate;
            passFightPostData.troopsNumbers[index] = troopsLeftRate.ToString();
            // Heroes without a local PlayerHero record are still sent but get no local update.
            if (dataManager.playerHeros.ContainsKey(heroData.heroCode))
            {
                PlayerHero playerHero = dataManager.playerHeros[heroData.heroCode];
                playerHero.passTroopsNumber = troopsLeftRate;
            }
            index++;
        }

        Dictionary<int, Hero> rightHeros = FightLogic.instance.fightView.rightHeros; //敌
        passFightPostData.oppoHeroIds = new string[rightHeros.Count];
        passFightPostData.oppoTroopsNumbers = new string[rightHeros.Count];
        index = 0;
        foreach (Hero h in rightHeros.Values)
        {
            HeroData heroData = FightLogic.instance.fightData.getCurrentHeros()[h.id];
            passFightPostData.oppoHeroIds[index] = heroData.playerHeroId.ToString();
            int troopsLeftRate = heroData.troopsLeftRate;
            passFightPostData.oppoTroopsNumbers[index] = troopsLeftRate.ToString();
            index++;
        }

        // The result page opens only after the upload replies. The fight view returns to the main
        // UI and uiState is set to PASS first.
        StartCoroutine(HttpHelper.passfightEnd(this, Constant.passFightEnd, passFightPostData,
            (returndata) =>
            {
                FightLogic.instance.fightView.backToMainUI();
                gameManager.uiState = GameManagerController.UIState.PASS;
                if (result == 1)
                {
                    showVicty();
                    gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().OnFightPassEnd();
                }
                else
                {
                    showFailure();
                    gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().OnFightPassEnd();
                }
            }));
    }

    private void getGuildInstanceFightEndData(int result)
    {
        // Sends the damage dealt by the player side, the guild instance id held by RNAR, the
        // result, and each enemy's initial hero code with its remaining troop rate.
        GuildInstanceFightEndPostData gufep = new GuildInstanceFightEndPostData();
        gufep.playerId = dataManager.player.playerId.ToString();
        gufep.guildId = gameManager.dataManager.player.guildId + "";
        FightCountRecord fightCountRecord = FightLogic.instance.countFightData();
        gufep.damage = fightCountRecord.left.hurtCount + "";

        gufep.instanceId = gameManager.uiController.RNAR.guildInstanceId + "";

        Dictionary<int, Hero> rightHeros = FightLogic.instance.fightView.rightHeros; //敌
        gufep.oppoHeroCodes = new string[rightHeros.Count];
        gufep.oppoTroopsNumbers = new string[rightHeros.Count];
        gufep.result = result + "";
        int index = 0;
        foreach (int key in rightHeros.Keys)
        {
            Hero h = rightHeros[key];
            HeroData heroData = FightLogic.instance.fightData.getCurrentHeros()[h.id];
            gufep.oppoHeroCodes[index] = heroData.initHeroCode;
            int troopsLeftRate = heroData.troopsLeftRate;
            gufep.oppoTroopsNumbers[index] = troopsLeftRate.ToString();
            index++;
        }

        StartCoroutine(HttpHelper.guildInstanceFightEnd(this, gufep,
            (returndata) =>
            {
                // As in the pass fight, the view returns to the main UI and uiState is set before
                // the result page opens. A win passes RNAR's current guild instance team to the
                // victory page.
                FightLogic.instance.fightView.backToMainUI();
                gameManager.uiState = GameManagerController.UIState.GUILD;
                if (result == 1)
                {
                    showVicty();
                    gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().GuildInstanceEnd(gameManager.uiController.RNAR.guildInstanceCurrTeam);
                }
                else
                {
                    showFailure();
                    gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().OnFightGuildInstanceEnd();
                }
            }));
    }
    /**
     * 抢夺战斗
     * */

    public void getFightEndData(int result, List<PlayerHero> postHeroList)
    {
        // Reports a mine fight result with the player's guild id, sending "0" when the player has
        // no guild. The reply's data goes to the result page.
        FightResultPostData fightResultPostData = new FightResultPostData();
        fightResultPostData.result = result.ToString();
        fightResultPostData.playerId = dataManager.player.playerId.ToString();
        if (gameManager.dataManager.player.guildId != null)
        {
            fightResultPostData.guildId = gameManager.dataManager.player.guildId + "";
        }
        else
        {
            fightResultPostData.guildId = "0";
        }
        string url = Constant.mineFightEnd;
        StartCoroutine(HttpHelper.fightEnd(this
            , url
            , fightResultPostData
            , (data) =>
            {
                if (result == 1)
                {
                    showVicty();
                    gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().OnFightEnd(data.data);
                }
                else
                {
                    showFailure();
                    gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().OnFightEnd(data.data);
                }
            }));
    }

    /// <summary>
    /// 副本战斗结束，上传战斗数据
    /// </summary>
    public void getInstanceFightEndData(int result, List<PlayerHero> postHeroList, bool isTower = false)
    {
        // Sends the encounter, rounds, the player side's deaths and hero ids, and a
        // surviving-troops percentage. The endpoint is the instance or tower one, depending on
        // isTower.
        Dictionary<string, object> fightEndDic = new Dictionary<string, object>();
        fightEndDic.Add("playerId", dataManager.player.playerId.ToString());
        fightEndDic.Add("result", result.ToString());
        fightEndDic.Add("encounterCode", FightLogic.instance.encounterCode);
        FightCountRecord fightCountRecord = FightLogic.instance.countFightData();
        fightEndDic.Add("dead", fightCountRecord.left.deadCount.ToString());
        Debug.Log("fightCountRecord.left.hurtCount " + fightCountRecord.left.hpCount + " fightCountRecord.left.hurtCount " + fightCountRecord.right.hurtCount);
        // Remaining troops are the player side's total hp minus the damage the enemy dealt,
        // clamped to 0..hpCount, then scaled to a whole percentage. For example, hp 2000 and enemy
        // damage 500 give 1500, and 100 * 1500 / 2000 = 75. left.hpCount must be nonzero for the
        // division.
        int troops = fightCountRecord.left.hpCount - fightCountRecord.right.hurtCount;
        if (troops < 0)
        {
            troops = 0;
        }
        else if (troops > fightCountRecord.left.hpCount)
        {
            troops = fightCountRecord.left.hpCount;
        }
        fightEndDic.Add("troops", string.Empty + (100 * troops / fightCountRecord.left.hpCount));
        fightEndDic.Add("rounds", fightCountRecord.round.ToString());
        string[] hs = new string[FightLogic.instance.fightView.leftHeros.Count];
        int count = 0;
        foreach (Hero hero in FightLogic.instance.fightView.leftHeros.Values)
        {
            hs[count++] = hero.att.heroid;
        }
        fightEndDic.Add("heroIds", hs);
        string url = string.Empty;
        if (isTower)
        {
            url = "PlayerInstanceController/towerFightEnd";
        }
        else
        {
            url = "PlayerInstanceController/instanceFightEnd";
        }

        HttpHelper.commonRequest<FightEndReturnData>(this, url, JsonMapper.ToJson(fightEndDic),
                (data) =>
                {
                    // Only tower fights change uiState here; instance fights keep the current
                    // state.
                    if (isTower)
                    {
                        gameManager.uiState = GameManagerController.UIState.TOWER;
                    }
                    if (result == 1)
                    {
                        showVicty();
                        gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().OnFightEnd(data.data);
                    }
                    else
                    {
                        showFailure();
                        gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().OnFightEnd(data.data);
                    }
                });
    }
    /**
     * 只带有奖励图的任务战斗
     * */

    public void getTaskFightEndData(int result, List<PlayerHero> postHeroList)
    {
        // Task fights report nothing to the server. The victory page gets the player heroes' codes
        // and is told to show no reward.
        Dictionary<int, Hero> leftHeros = FightLogic.instance.fightView.leftHeros;
        string[] ids = new string[leftHeros.Count];
        int index = 0;
        foreach (Hero h in leftHeros.Values)
        {
            HeroData heroData = FightLogic.instance.fightData.getCurrentHeros()[h.id];
            ids[index] = heroData.heroCode;
            index++;
        }
        if (result == 1)
        {
            showVicty();
            gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().ShowAll(ids);
            gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().ShowTaskNotReward();
        }
        else
        {
            showFailure();
            gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().ShowAll();
        }
    }


    public void ShowArenaFightEnd(FightEnd data)
    {
        // The win flag comes from the arena reply stored with the fight, not from the event's
        // result value.
        if (data.fightEnd.result == 1)
        {
            showVicty();
            gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>().OnFightAreanEnd(
                data.fightEnd);
        }
        else
        {
            showFailure();
            gameManager.uiController.secondLayerObject.GetComponent<FailurePage>().OnFightAreanEnd(
                data.fightEnd);
        }
    }

    /// <summary>
    /// 判断几种战斗类型
    /// </summary>
    public void showResult(int result, List<PlayerHero> heros)
    {
        // Routes a finished fight by how it was entered. The result argument is used only by the
        // Mine, Instance, Task, Tower, Pass and GuildInstance branches. PVP, Mineral and PointRace
        // read the outcome from the stored fight reply, WatchRecord just returns to the main UI
        // and clears the fight, and FightBoss and other types do nothing.
        Debug.Log("----------showResult----------------");
        switch (FightLogic.instance.fightEnterType)
        {
            case FightEnterType.PVP:
                ShowArenaFightEnd(FightLogic.instance.fightReturnData.data);
                break;
            case FightEnterType.Mine:
                getFightEndData(result, heros);
                break;
            case FightEnterType.Instance:
                getInstanceFightEndData(result, heros);
                break;
            case FightEnterType.Task:
                getTaskFightEndData(result, heros);
                break;
            case FightEnterType.Tower:
                getInstanceFightEndData(result, heros, true);
                break;
            case FightEnterType.Pass:
                getPassFightEndData(result);
                break;
            case FightEnterType.GuildInstance:
                getGuildInstanceFightEndData(result);
                break;
            case FightEnterType.WatchRecord:
                FightLogic.instance.fightView.backToMainUI();
                FightLogic.instance.clear();
                break;
            case FightEnterType.Mineral:
                // Mineral fights take the result and prizes from the stored fight record. When the
                // record has an id, it is passed to the result page together with 7.
                FightRecord fr = FightLogic.instance.fightReturnData.data.fightEnd;
                gameManager.uiState = GameManagerController.UIState.MINERAL;
                if (fr.result == 1)
                {
                    showVicty();
                    gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>()
                        .OnFightEnd(fr.prizeData);
                    if (fr.recordId != null)
                    {
                        gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>()
                            .SetAddChatType((int)fr.recordId, 7);
                    }
                }
                else
                {
                    showFailure();
                    gameManager.uiController.secondLayerObject.GetComponent<FailurePage>()
                        .OnFightEnd(fr.prizeData);
                    if (fr.recordId != null)
                    {
                        gameManager.uiController.secondLayerObject.GetComponent<FailurePage>()
                            .SetAddChatType((int)fr.recordId, 7);
                    }
                }
                break;
            case FightEnterType.FightBoss:
                break;
            case FightEnterType.PointRace:
                // Point race results are shown only when RNAR holds the hero codes. The codes are
                // split on '|' and converted by ChangeHeroCodes before the victory page shows
                // them.
                if (!string.IsNullOrEmpty(RNAR.pointRaceHeroCodes))
                {
                    FightRecord frpr = FightLogic.instance.fightReturnData.data.fightEnd;
                    string[] tempHeroCodesAfter = RNAR.pointRaceHeroCodes.Split('|');
                    tempHeroCodesAfter = CommonMethod.ChangeHeroCodes(tempHeroCodesAfter);
                    if (frpr.result == 1)
                    {
                        showVicty();
                        gameManager.uiController.secondLayerObject.GetComponent<VictoryPage>()
                            .ShowAll(tempHeroCodesAfter);
                    }
                    else
                    {
                        showFailure();
                        gameManager.uiController.secondLayerObject.GetComponent<FailurePage>()
                            .ShowAll();
                    }
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 显示锦囊
    /// </summary>
    public void showTask()
    {
        showSecondLayerPage(TASK);
    }

    /// <summary>
    /// 显示地图信息
    /// </summary>
    public void showMap()
    {
        // Derives the region page key from the first four characters of the map tag plus "00",
        // e.g. tag 120305 gives 120300. If there is no size entry for that key, only a tip is
        // shown, and the tag needs at least six characters. When the fifth and sixth characters
        // are "00" the hero's own position is used; otherwise the current map's city position is
        // shown on the region map.
        string mapPageName = gameManager.grand.currMapWrapper.mapData.tag.Substring(0, 4) + "00";
        if (!gameManager.mapSizeDic.ContainsKey(mapPageName))
        {
            CommonDialog.showTipDialog("当前所处区域没有地图指引");
            return;
        }
        Debug.Log("showMapPage");
        MapPage mapPage = showSecondLayerPage(MAP).GetComponent<MapPage>();
        if (gameManager.grand.currMapWrapper.mapData.tag.Substring(4, 2).Equals("00"))
        {
            mapPage.showMap(gameManager.grand.currMapWrapper.mapData.tag.Substring(0, 4) + "00",
                gameManager.hero.currPos, false, null, null);
        }
        else
        {
            mapPage.showMap(mapPageName,
                gameManager.grand.currMapWrapper.mapData.mapCityPos, false, null, null);
        }
    }

    public void showMapPage(string mapTag, Point heroPos, Point taskPos, OrderItem orderItem)
    {
        // Opens the map with the task marker enabled, using the caller's tag and positions instead
        // of deriving them from the current map.
        Debug.Log("showMapPage " + heroPos + " , " + taskPos);
        MapPage mapPage = showSecondLayerPage(MAP).GetComponent<MapPage>();
        mapPage.showMap(mapTag, heroPos, true, taskPos, orderItem);
    }

    /// <summary>
    /// 显示签到
    /// </summary>
    public void showSignin()
    {
        SetHeroStop();
        SigninPostData postData = new SigninPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.getSigninInfo(this, postData, getSigninInfoFromWWW));
    }

    private void getSigninInfoFromWWW(SigninReturnData returnData)
    {
        showSecondLayerPage(SIGNIN);
        gameManager.uiController.secondLayerObject.GetComponent<SignTable>().getSigninInfoFromWWW(returnData);
    }

    /// <summary>
    /// 显示精铁商店
    /// </summary>
    public void showEquipShop()
    {
        // The shop methods map to shop types 1 to 5. showGoldShop also uses type 1, the same as
        // showEquipShop.
        ShowSupperMarket(1);
    }

    /// <summary>
    /// 显示珍宝商店
    /// </summary>
    public void showPropShop()
    {
        ShowSupperMarket(2);
    }

    /// <summary>
    /// 显示名将商店
    /// </summary>
    public void showHeroShop()
    {
        ShowSupperMarket(3);
    }

    /// <summary>
    /// 显示荣誉商店
    /// </summary>
    public void showHonorShop()
    {
        ShowSupperMarket(4);
    }

    /// <summary>
    /// 显示军团商店
    /// </summary>
    public void showGuildShop()
    {
        ShowSupperMarket(5);
    }

    /// <summary>
    /// 显示金币商店
    /// </summary>
    public void showGoldShop()
    {
        ShowSupperMarket(1);
    }

    private void ShowSupperMarket(int type)
    {
        // Every shop type opens the same supermarket page. SetIsSmallTwo(false) is applied before
        // the list data is passed on.
        SetHeroStop();
        ShopListPostData postData = new ShopListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.shopType = type + "";
        StartCoroutine(HttpHelper.shopList(this, postData, supperMarketFromWWW));
    }

    private void supperMarketFromWWW(ShopListReturnData returnData)
    {
        showSecondLayerPage(SUPERMARKET);
        secondLayerObject.GetComponent<ShopPage>().SetIsSmallTwo(false);
        secondLayerObject.GetComponent<ShopPage>().shopListFromWWW(returnData);
    }

    private void ShowShop(int type)
    {
        SetHeroStop();
        ShopListPostData postData = new ShopListPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.shopType = type + "";
        StartCoroutine(HttpHelper.shopList(this, postData, shopListFromWWW));
    }

    private void shopListFromWWW(ShopListReturnData returnData)
    {
        // Types 1 and 2 open their own shop pages with SetIsSmallTwo(true). Any other type opens
        // nothing, so a ShopPage must already be the second layer for the calls below to find one.
        if (returnData.data.shopType == 1)
        {
            showSecondLayerPage(EQUIPSHOP);
        }
        else if (returnData.data.shopType == 2)
        {
            showSecondLayerPage(PROPSHOP);
        }
        secondLayerObject.GetComponent<ShopPage>().SetIsSmallTwo(true);
        secondLayerObject.GetComponent<ShopPage>().shopListFromWWW(returnData);
    }

    public void showArena()
    {
        Debug.Log("进来UICO");
        OnClickShowArena();
    }

    /// <summary>
    ///请求竞技场信息
    /// </summary>
    public void OnClickShowArena()
    {
        SetHeroStop();
        ArenaPostData postData = new ArenaPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.showArena(this, postData, arenaFromWWW));
    }

    private void arenaFromWWW(ArenaReturnData returnData)
    {
        // Keeps the player's PVP record in pp1 before the arena page opens.
        pp1 = returnData.data.playerPvp;
        showSecondLayerPage(ARENA);
        secondLayerObject.GetComponent<Arena>().ShowAll(returnData.data.playerPvp);
    }

    /// <summary>
    /// 显示熔炼界面
    /// </summary>
    public void showMelting()
    {
        // The prefab lives in a subfolder, so the loaded path is Prefabs/page/melting/meltingPage.
        GameObject meltingObj = showSecondLayerPage("melting/meltingPage");
        MeltingPage meltingPage = meltingObj.GetComponent<MeltingPage>();
        meltingPage.show();
    }

    /// <summary>
    /// 显示北伐信息
    /// </summary>
    public void ShowFightBoss()
    {
        SetHeroStop();
        // The page is built through FightBossPage.creat rather than through a layer slot method.
        FightBossPage.creat(gameManager.uiController);
    }

    /// <summary>
    /// 进入副本接口
    /// </summary>
    public void EnterInstance(string leaderHero = null)
    {
        // Sends the current map tag and hero position joined by ':' as the world position. The
        // reply's instancePosition is split on ':' into a map tag and position for a jumpToMap
        // step. An optional changeHero step switches the leader and saves the current one in
        // worldLeaderHero for ExitInstance. The second layer closes once the jump finishes.
        Nortadex.Www.EntryInstance.PostData postData = new Nortadex.Www.EntryInstance.PostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.instanceCode = this.instanceCode;
        postData.worldPosition = gameManager.grand.currMapWrapper.mapData.tag + ":" + gameManager.hero.currPos.ToString();
        StartCoroutine(HttpHelper.entryInstance(this, postData, (Nortadex.Www.EntryInstance.ReturnData data) =>
        {
            gameRoot.SetActive(true);
            gameManager.isInInstance = true;
            // Old instance task keys are removed before the new instance code is added below, so
            // the new key survives.
            cleanInstanceTask();
            string[] split = data.data.instancePosition.Split(':');

            Operation jumpMap = new Operation();
            jumpMap.taskType = "jumpToMap";
            jumpMap.tag = split[0];
            jumpMap.data = split[1];
            HeroTask jumpTask = new HeroTask();
            jumpTask.operation = new List<Operation>();
            jumpTask.operation.Add(jumpMap);
            if (!string.IsNullOrEmpty(leaderHero))
            {
                Operation changeHero = new Operation();
                changeHero.taskType = "changeHero";
                changeHero.tag = leaderHero;
                jumpTask.operation.Add(changeHero);
                gameManager.dataManager.player.worldLeaderHero = gameManager.dataManager.player.leaderHero;
            }
            gameManager.hero.startActions(jumpTask, delegate ()
            {
                closeSecondLayer();
            });
            // Dictionary.Add throws on a duplicate key, and cleanInstanceTask above removed only
            // keys starting with 3 to 6.
            gameManager.dataManager.taskOrderDic.Add(postData.instanceCode, 1);
            // Instance mode shows only opt3 in place of the world buttons. ExitInstance reverses
            // this.
            btnCheck.SetActive(false);
            btnMessage.SetActive(false);
            opt1.SetActive(false);
            opt2.SetActive(false);
            opt3.SetActive(true);
        }));
    }

    /// <summary>
    /// 退出副本
    /// </summary>
    public void ExitInstance()
    {
        // Reverses EnterInstance: it jumps to the world position the server returns, restores and
        // then clears the saved world leader, restores the buttons and removes instance task keys.
        // Once the jump finishes, any queued level-up hint is tried.
        Nortadex.Www.ExitInstance.PostData postData = new Nortadex.Www.ExitInstance.PostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.exitInstance(this, postData, (Nortadex.Www.ExitInstance.ReturnData data) =>
        {
            string[] split = data.data.worldPosition.Split(':');

            Operation jumpMap = new Operation();
            jumpMap.taskType = "jumpToMap";
            jumpMap.tag = split[0];
            jumpMap.data = split[1];
            HeroTask jumpTask = new HeroTask();
            jumpTask.operation = new List<Operation>();
            jumpTask.operation.Add(jumpMap);
            if (!string.IsNullOrEmpty(gameManager.dataManager.player.worldLeaderHero))
            {
                Operation changeHero = new Operation();
                changeHero.taskType = "changeHero";
                changeHero.tag = gameManager.dataManager.player.worldLeaderHero;
                jumpTask.operation.Add(changeHero);
                gameManager.dataManager.player.worldLeaderHero = null;
            }
            gameManager.hero.startActions(jumpTask, delegate
            {
                excuteUIEventHint();
            });
            btnCheck.SetActive(true);
            btnMessage.SetActive(true);
            opt1.SetActive(true);
            opt2.SetActive(true);
            opt3.SetActive(false);
            gameManager.isInInstance = false;
            cleanInstanceTask();
        }));
    }

    /// <summary>
    /// 清除副本删除的任务
    /// </summary>
    public void cleanInstanceTask()
    {
        // Keys are collected first, because removing from a Dictionary while enumerating it
        // throws. Any key starting with 3, 4, 5 or 6 is removed, e.g. 41002 goes and 21001 stays.
        // These are the leading digits for which ShowInstanceTeamChange derives a type of 1 to 4.
        List<string> removeKeys = new List<string>();
        foreach (string key in gameManager.dataManager.taskOrderDic.Keys)
        {
            if (key.StartsWith("3") || key.StartsWith("4") || key.StartsWith("5") || key.StartsWith("6"))
            {
                removeKeys.Add(key);
            }
        }
        foreach (string needRemove in removeKeys)
        {
            gameManager.dataManager.taskOrderDic.Remove(needRemove);
        }
    }

    public void SetAllCollShow()
    {
        // Re-enables only the fourth page; lower layers are left as they are.
        if (forthLayerObject != null)
        {
            enableCollider(forthLayerObject);
        }
    }

    /// <summary>
    /// 显示副本阵容修改界面
    /// </summary>
    public void ShowInstanceTeamChange()
    {
        // Reads limits from the cached instance data, defaulting to side limit 0 and 5 heroes when
        // unset. The first digit of instanceCode minus 2 gives the type and the second digit gives
        // the difficulty, e.g. 52 gives type 3 and difficulty 2, which selects the wu_ prefix. No
        // page opens when either value or the hero count is not positive, or when no hero list is
        // set.
        if (gameManager.dataManager.instanceData == null)
        {
            return;
        }
        InstanceData instanceData = gameManager.dataManager.instanceData;
        int sideLimit = 0;
        int heroNumberLimit = 5;        //同屏人数
        int u_Diff = -1;
        int diff = -1;
        string heros = null;
        if (instanceData.sideLimit != null)
        {
            sideLimit = (int)instanceData.sideLimit;
        }
        if (instanceData.numLimit != null)
        {
            heroNumberLimit = (int)instanceData.numLimit;
        }
        if (!string.IsNullOrEmpty(instanceData.instanceCode))
        {
            string tempStr = instanceData.instanceCode;
            // int.Parse throws if either of the first two characters is not a digit.
            u_Diff = int.Parse(tempStr.Substring(0, 1)) - 2;
            diff = int.Parse(tempStr.Substring(1, 1));
        }
        if (instanceData.heroLimit != null)
        {
            heros = instanceData.heroLimit;
        }

        if (heroNumberLimit <= 0 || diff <= 0 || u_Diff <= 0 || string.IsNullOrEmpty(heros))
        {
            return;
        }
        string str_InstanceType = string.Empty;
        // Types above 4 pass the check above but leave the prefix empty.
        switch (u_Diff)
        {
            case 1:
                str_InstanceType = "wei_";
                break;
            case 2:
                str_InstanceType = "shu_";
                break;
            case 3:
                str_InstanceType = "wu_";
                break;
            case 4:
                str_InstanceType = "qun_";
                break;
            default:
                break;
        }
        GameObject heroTeamChangePage = gameManager.uiController.showThirdLayerPage("heroTeamChange_3_5_1");
        heroTeamChangePage.GetComponent<HeroTeamInfo>().ShowInstanceTeam(sideLimit, heroNumberLimit, heros, str_InstanceType, diff + ""
            , null, null);
        heroTeamChangePage.GetComponent<HeroTeamInfo>().SetButtonName("保存阵容");
    }

    /// <summary>
    /// 副本详情
    /// </summary>
    public void ShowInstanceInfo()
    {
        // Unlike ShowInstanceTeamChange, this reads instanceData without a null check, so it must
        // be set. Type and difficulty are derived the same way and sent with the detail request.
        InstanceData instanceData = gameManager.dataManager.instanceData;
        int uType = -1;
        int diff = -1;
        if (!string.IsNullOrEmpty(instanceData.instanceCode))
        {
            string tempStr = instanceData.instanceCode;
            uType = int.Parse(tempStr.Substring(0, 1)) - 2;
            diff = int.Parse(tempStr.Substring(1, 1));
        }
        if (uType <= 0 || diff <= 0)
        {
            return;
        }
        InstancePostData postData = new InstancePostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        postData.type = uType + "";
        postData.diff = diff + "";
        StartCoroutine(HttpHelper.instanceDetail(this, postData, InstanceInfoFromWWW));
    }

    private void InstanceInfoFromWWW(InstanceReturnData returnData)
    {
        // Re-derives type and difficulty from the reply's instance code rather than from the
        // request. It then opens the detail page as a third layer with its button hidden.
        int uType = -1;
        int diff = -1;
        if (!string.IsNullOrEmpty(returnData.data.instance.instanceCode))
        {
            string tempStr = returnData.data.instance.instanceCode;
            uType = int.Parse(tempStr.Substring(0, 1)) - 2;
            diff = int.Parse(tempStr.Substring(1, 1));
        }
        if (uType <= 0 || diff <= 0)
        {
            return;
        }
        GameObject obj = gameManager.uiController.showThirdLayerPage("instanceInfo_4_8_2");
        obj.GetComponent<InstanceInfo>().type = uType;
        obj.GetComponent<InstanceInfo>().diff = diff;
        obj.GetComponent<InstanceInfo>().InstanceInfoFromWWW(returnData);
        obj.GetComponent<InstanceInfo>().ShowBtn(false);
    }


    private void SetHeroStop()
    {
        // Calls stopWalk, whereas pauseGameAction calls pauseWalk.
        gameManager.hero.stopWalk();
    }

    public void SetEnableCollider(GameObject layerPage)
    {
        // Disables every collider under the given page by passing it to disableCollider.
        disableCollider(layerPage);
    }
}
