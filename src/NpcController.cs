/*
 * Drives a map NPC on top of SpriteController: random wandering around its birth point and a mood
 * icon chosen from task progress. When npc.moveRadius is positive, startWalkLoop waits, picks a
 * random target and paths to it with startWalk. It restarts itself when the walk ends or hits a
 * barrier; otherwise the animation just plays in place. enableMove switches that loop: stopWalk
 * clears it, so every restart sets it back after calling stopWalk. A separate mood coroutine shows
 * and hides the icon in a cycle while the object is enabled.
 */
using UnityEngine;
using System.Collections;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Hero;

public class NpcController : SpriteController {

    public bool isMovieNpc = false;

    public Npc npc;
    bool isDestory = false;//是否已经销毁
    GameObject moodObj;

    public bool inAction = false;
    bool enableMove = false;
    protected override void Start()
    {
        base.Start();
        resumeWalk();
    }
    void OnEnable()
    {
        hideMood();
        StartCoroutine(startMoodLoop());
        resumeWalk();
    }
    void OnDestroy()
    {
        isDestory = true;
    }

    #region SpriteController
    public override void resumeWalk()
    {
        // isDestory is set in OnDestroy; from then on, walk start and stop calls return at once.
        if (isDestory) {
            return;
        }
        if (!isMovieNpc && npc!=null)
        {
            stopWalk();
            if (npc.moveRadius > 0)
            {
                enableMove = true;
                StartCoroutine("startWalkLoop");
            }
            else
            {//静态移动的走动
                spriteAnimation.Play();
            }
        }
    }

    public override void stopWalk()
    {
        if (isDestory)
        {
            return;
        }
        enableMove = false;
        base.stopWalk();
        if (!isMovieNpc && npc != null && npc.moveRadius>0)
        {
            // Wandering NPCs are left in Walk with dir None. The sprite then shows the stand
            // prefix, or the down prefix, until the next step sets a direction.
            state = RoleState.Walk;
            dir = RoleDir.None;//设置静态的方向显示
        }
        else
        {
            state = RoleState.Idle;
        }
        // Only coroutines started by that name stop this way; the loop is always started by
        // name so that it stops here.
        StopCoroutine("startWalkLoop");
    }
    #endregion

    //启动心情
    IEnumerator startMoodLoop()
    {
        // One cycle lasts about 4.5 to 5.5 seconds: 0.5–1 s hidden, 2.5 s shown, then 1.5–2 s
        // hidden.
        yield return new WaitForSeconds(Random.Range(0.5f, 1f));
        showMood();
        yield return new WaitForSeconds(2.5f);
        hideMood();
        yield return new WaitForSeconds(Random.Range(1.5f, 2f));
        StartCoroutine(startMoodLoop());
    }

    //开始随机移动
    IEnumerator startWalkLoop()
    {
        yield return new WaitForSeconds(2 + Random.Range(0.5f, 2f));
        // The integer Random.Range excludes its maximum, so with moveRadius 3 each offset is in
        // -3..2. The target lies in that box around birthPoint, not around the current cell.
        int xAdd = Random.Range(-npc.moveRadius, npc.moveRadius);
        int yAdd = Random.Range(-npc.moveRadius, npc.moveRadius);
        if (enableMove) {
            startWalk(new Point(npc.birthPoint.x + xAdd, npc.birthPoint.y + yAdd), delegate() {
                // Checked again because stopWalk may have cleared enableMove during the walk; the
                // loop then ends.
                if (enableMove) {
                    stopWalk();
                    enableMove = true;
                    StartCoroutine("startWalkLoop");
                }
            });
        }
    }
    public override bool onWalkBarrier(int pointx, int pointy)
    {
        if (enableMove)
        {//跳开障碍 继续随机移动
            stopWalk();
            enableMove = true;
            StartCoroutine("startWalkLoop");
        }
        // Returning true tells SpriteController.walkToPoint the barrier is handled, so it neither
        // invokes the walk callback nor stops the walk.
        return true;
    }
    protected override bool checkBarrier(int pointx, int pointy)
    {
        //其他NPC检查
        foreach (NpcController npc in gameManager.grand.npcs)
        {
            // Other active NPCs block their cells. The hero blocks both its own cell and the cell
            // it is stepping into, whose Pos uses col for x and row for y.
            if (npc!=this && npc.gameObject.activeSelf && npc.currPos.x == pointx && npc.currPos.y == pointy)
            {
                return true;
            }
        }
        //英雄
        EpigoneController hero = gameManager.hero;
        if (hero != null)
        {
            if (hero.currPos.x == pointx && hero.currPos.y == pointy)
            {
                return true;
            }
            if (hero.nextPoint!=null && hero.nextPoint.col == pointx && hero.nextPoint.row == pointy)
            {
                return true;
            }
        }
        return base.checkBarrier(pointx,pointy);
    }
    public void birth()
    {
        setBirthPlace(npc.birthPoint, RoleDir.DOWN);
        // setDepth overwrites the depth setBirthPlace gave (the row) with row*3+2.
        setDepth();
        state = RoleState.Idle;
    }

    public void setBirthPlace(Point birthPoint, RoleDir direction)
    {
        currPos = new Point(birthPoint);
        this.transform.localPosition = gameManager.grand.grandObjects[birthPoint.y, birthPoint.x][0].transform.localPosition;
        spriteAnimation.GetComponent<UISprite>().depth = birthPoint.y;
    }

    #region moode
    void _showMood(string type)
    {
        if (moodObj == null) {//因为可见性会销毁 所以只能这么写
            moodObj = Instantiate(Resources.Load("Prefabs/mood")) as GameObject;
            MyUtil.initOneObject(moodObj, this.gameObject);
        }
        UISprite sprite = moodObj.GetComponentInChildren<UISprite>();
        // The icon takes the NPC sprite's depth and fades in from alpha 0 to 1 over 0.5 s.
        sprite.depth = spriteAnimation.gameObject.GetComponent<UISprite>().depth;
        sprite.spriteName = type;
        sprite.MakePixelPerfect();
        TweenAlpha.Begin(sprite.gameObject, 0.5f, 1).from = 0;
    }
    void showMood()
    {
        if (npc.mood == null) {
            return;
        }
        // Only the first mood whose window is open is shown. Task keys read "name.order": a start
        // counts when taskOrderDic[name] >= order, and a reached end skips the mood. Example:
        // start "t.2" and end "t.5" show at progress 3 but not at 5.
        foreach (Mood mood in npc.mood)
        {
            if (mood.startTask == null)
            {//没有开始 有结束
                if (mood.endTask != null)
                {
                    string[] arrline = mood.endTask.Split('.');
                    string endTName = arrline[0];
                    int endTorder = int.Parse(arrline[1]);
                    if (gameManager.dataManager.taskOrderDic.ContainsKey(endTName) && gameManager.dataManager.taskOrderDic[endTName] >= endTorder)
                    {//已经完成了当前阶段
                        continue;
                    }
                }
                //显示！
                _showMood(mood.type);
                break;
            }
            else {
                string[] arrline = mood.startTask.Split('.');
                string startTName = arrline[0];
                int startTorder = int.Parse(arrline[1]);
                if (gameManager.dataManager.taskOrderDic.ContainsKey(startTName) && gameManager.dataManager.taskOrderDic[startTName] >= startTorder)
                {//已经开始
                    //再有没有结束
                    if (mood.endTask != null)
                    {
                        arrline = mood.endTask.Split('.');
                        string endTName = arrline[0];
                        int endTorder = int.Parse(arrline[1]);
                        if (gameManager.dataManager.taskOrderDic.ContainsKey(endTName) && gameManager.dataManager.taskOrderDic[endTName] >= endTorder)
                        {//已经完成了当前阶段
                            continue;
                        }
                    }
                    //显示！
                    _showMood(mood.type);
                    break;
                }
            }
        }
    }
    void hideMood()
    {
        if (moodObj != null) {
            Destroy(moodObj);
            moodObj = null;
        }
    }
    #endregion
    public void OnClick()
    {
        if (gameManager.canDoOperate)
        {
            gameManager.hero.OnClickGrand(currPos);
        }
    }


    public void startWalk(Point endPoint, EventDelegate.Callback walkFinish)
    {
        if (endPoint.x < 0 || endPoint.x >= gameManager.grand.currMapWrapper.mapBaseData.map.width
            || endPoint.y < 0 || endPoint.y >= gameManager.grand.currMapWrapper.mapBaseData.map.height)
        {//超出范围
            // Out-of-map targets end the walk at once, which in the wander loop just schedules the
            // next try.
            walkFinish.Invoke();
            return;
        }
        int[,] barriers = gameManager.grand.getBarrierArray();
        // The NPC's own cell is cleared so the search can start from it, and the hero's cell is
        // marked blocked. Pos takes the row, then the column.
        barriers[currPos.y, currPos.x] = 0;
        barriers[gameManager.hero.currPos.y, gameManager.hero.currPos.x] = 1;
        PathFinder pf = new PathFinder(barriers, new Pos(currPos.y, currPos.x), new Pos(endPoint.y, endPoint.x));
        Path path = pf.getPathRangeFirst();
        autoWalkToPoint(path, walkFinish);
    }
}
