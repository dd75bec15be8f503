/*
 * Holds the scene-wide references and shared state that other components reach through the game
 * manager, such as the map holder, hero, loader, item tables, hint queue and UI state. It also
 * switches the scene in and out of story mode. inStory disables every enabled collider under this
 * object, saves each one on a stack, blocks operation and hides operatorRoot. outStory shows
 * operatorRoot again, posts a start or end auto-walk notification, re-enables the saved colliders
 * and then allows operation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nortadex.Entity.LevelStroy;
using Nortadex.Www;
using LitJson;
using Nortadex.Task;
using Nortadex.Util;
using Nortadex.Hero;
using Nortadex.Map;
using Nortadex.Page;
using TaskInfo = Nortadex.Task.TaskInfo;
/// <summary>
/// 游戏管理
/// </summary>
public class GameManagerController : ManagerFinder
{
    public UIState uiState = UIState.NONE;

    /// <summary>
    /// Static, so every instance shares it; DataManagerController.initData sets it to null.
    /// </summary>
    public static String jsessionid;

    // Last arena update the ranking hint shows.
    public Com.Belveza.Sgyy.JsonEntity.BaseData upLoadJson;

    public GameObject operatorRoot;

    public Grand grand;

    /// <summary>
    /// 地图资源信息
    /// </summary>
    public Dictionary<string, Size> mapSizeDic;
    /// <summary>
    /// 对话覆盖GameObject字典
    /// </summary>
    public Hashtable dialogHash;

    public Dictionary<string, HeroInfo> heroInfoDict;
    public List<FateData> fateDataList;

    /// <summary>
    /// 点会任务
    /// </summary>
    public Dictionary<string, Dictionary<string, TaskInfo>> taskSystem;

    /// <summary>
    /// 对话框面板
    /// </summary>
    public GameObject dialogParent;

    /// <summary>
    /// 任务点加载和源控制器
    /// </summary>
    public Task taskExecutor;

    /// <summary>
    /// 英雄控制器
    /// </summary>
    public HeroController hero;

    /// <summary>
    /// 资源加载器
    /// </summary>
    public ResourceLoader loader;


    /// <summary>
    /// 进入城市时黑屏显示,然后显示界面
    /// </summary>
    public UISprite dark;

    /// <summary>
    /// 场景是否已加载完毕
    /// </summary>
    public bool canDoOperate = true;

    public bool isFightEnd = false;
    public int fightResult;

    /// <summary>
    /// 当前游戏内容是否是副本
    /// </summary>
    public bool isInInstance = false;
    
    /// <summary>
    /// 副本队伍
    /// </summary>
    public String currInstanceTeam = null;

    /// <summary>
    /// 道具数据
    /// </summary>
    public Dictionary<string, Prop> propDic;
    /// <summary>
    /// 装备数据
    /// </summary>
    public Dictionary<string, Equip> equipDic;
    public UIController uiController;

    /// <summary>
    /// 玩家信息等通用的界面
    /// </summary>
    public TopPanel topPanel;

    /// <summary>
    /// 提示控制器
    /// </summary>
    public HintController hintController;
    /// <summary>
    /// 提示队列
    /// </summary>
    public LinkedList<LinkedList<String>> hintQueue;

    /// <summary>
    /// 收集碰撞检测队列，出现story时使用
    /// </summary>
    protected Stack<Collider> collideStack = new Stack<Collider>();
    /// <summary>
    /// 2D counterpart of collideStack, filled and drained the same way.
    /// </summary>
    protected Stack<Collider2D> collide2DStack = new Stack<Collider2D>();
    public enum UIState
    {
        NONE,
        PVP_START,
        WATCH_PVP_RECORED,
        BUY_VITALITY,
        PASS,
        MINERAL,
        GUILD,
        TOWER,
        POINTRACE,
        WATCH_POINTRACE_RECORED,
    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void inStory()
    {
        // UnloadUnusedAssets runs asynchronously, and its operation is not waited on here.
        Resources.UnloadUnusedAssets();
        Debug.Log("inStory");
        gameManager.canDoOperate = false;
        // GetComponentsInChildren skips inactive objects by default, and only enabled colliders
        // are pushed. So colliders already disabled stay disabled after outStory, and a second
        // inStory finds nothing new to push.
        Collider2D[] collides2D = gameObject.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D collide in collides2D)
        {
            if (collide.enabled)
            {
                collide2DStack.Push(collide);
                collide.enabled = false;
            }
        }
        Collider[] collides = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider collide in collides)
        {
            if (collide.enabled)
            {
                collideStack.Push(collide);
                collide.enabled = false;
            }
        }
        gameManager.operatorRoot.SetActive(false);
    }
    public void outStory()
    {
        Debug.Log("outStory");
        gameManager.operatorRoot.SetActive(true);
        // The notification depends on whether a walk target is still marked.
        if (WalkTargetPlace.INSTANCE.isMarked())
        {
            NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.StartAutoWalk);
        }
        else
        {
            NotificationCenter.DefaultCenter().PostNotification(this, NotificationEnum.EndAutoWalk);
        }
        try
        {
            // The null check skips colliders destroyed during the story, since Unity treats
            // destroyed objects as null. An exception ends this loop and leaves the rest on the
            // stack, but the separate try still lets the 2D pass run.
            while (collideStack.Count > 0)
            {
                Collider collide = collideStack.Pop();
                if (collide != null)
                    collide.enabled = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        try
        {
            while (collide2DStack.Count > 0)
            {
                Collider2D collide = collide2DStack.Pop();
                if (collide != null)
                    collide.enabled = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        // Operation is re-enabled only after both collider passes have run.
        gameManager.canDoOperate = true;
    }
}
