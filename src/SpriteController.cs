/*
 * Base for characters that walk cell by cell on the map grid. autoWalkToPoint stores a Path and a
 * callback. walkToNextPoint then pops one cell at a time, and walkToPoint turns toward it and
 * starts a WalkAction. When that action ends, onWalkPointFinish moves currPos, lets
 * whenCurrPosChanged stop the chain, and asks for the next cell. The dir and state setters reload
 * the animation frames only when the value changes.
 */
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Hero;

public class SpriteController : ManagerFinder
{
    public bool enableLog = false;

    public Point startPos;

    public HeroInfo heroInfo;
    public UISpriteAnimation spriteAnimation;

    public RoleDir m_dir;
    public RoleDir dir
    {
        get
        {
            return m_dir;
        }
        set
        {
            // Skipping equal values keeps the animation from restarting on every assignment.
            if (m_dir == value)
            {
                return;
            }
            m_dir = value;
            resetFrameSprite();
        }
    }
    public RoleState m_state;
    public RoleState state
    {
        get
        {
            return m_state;
        }
        set
        {
            if (m_state == value)
            {
                return;
            }
            m_state = value;
            resetFrameSprite();
        }
    }

    public Point currPos;
    public Path currPath;
    private EventDelegate.Callback walkBack;
    protected bool endCurrPath = false;
    public Pos nextPoint;

    public int walkSpeed = 6;

    private Point oldPos = new Point();
            
	public static RoleDir getReverseDir(RoleDir dir) {
        switch (dir)
        {
            case RoleDir.DOWN: return RoleDir.UP;
            case RoleDir.UP: return RoleDir.DOWN;
            case RoleDir.LEFT: return RoleDir.RIGHT;
            case RoleDir.RIGHT: return RoleDir.LEFT;
            default: return RoleDir.None;
        }
    }

	protected virtual void Start () {
        
	}

    public bool faceTo(Point point) {
        bool flag = true;
        // Rows grow downward: a target one row above (smaller y) gives UP. A non-adjacent or same
        // cell leaves dir unchanged and returns false.
        if (currPos.x == point.x && currPos.y == point.y + 1) {
            dir = RoleDir.UP;
        } else if (currPos.x == point.x && currPos.y == point.y - 1) {
            dir = RoleDir.DOWN;
        } else if (currPos.x == point.x + 1 && currPos.y == point.y) {
            dir = RoleDir.LEFT;
        } else if (currPos.x == point.x - 1 && currPos.y == point.y) {
            dir = RoleDir.RIGHT;
        } else {
            flag = false;
            Debug.Log("error in face to");
        }
        return flag;
    }
    //检查是否障碍点
    protected virtual bool checkBarrier(int pointx, int pointy)
    {
        if (pointx < 0 || pointx >= gameManager.grand.currMapWrapper.mapBaseData.map.width)
        {
            return true;
        }
        if (pointy < 0 || pointy >= gameManager.grand.currMapWrapper.mapBaseData.map.height)
        {
            return true;
        }
        // barriers is indexed [y][x]; a cell blocks only when it holds 1.
        if (gameManager.grand.barriers[pointy][pointx] == 1)
        {
            return true;
        }
        return false;
    }

    protected virtual bool whenCurrPosChanged(Point oldPoint, Point newPoint)
    {
        setDepth();
        return false;
    }

    public void setDepth() {
        // Three depth slots per row keep characters lower on the map drawn over higher ones; row 4
        // gives depth 14.
        spriteAnimation.gameObject.GetComponent<UISprite>().depth = currPos.y * 3 + 2;
    }


    public virtual void autoWalkToPoint(Path path, EventDelegate.Callback back)
    {
        if (enableLog) {
            Debug.Log("autoWalkToPoint path=" + path);
        }
        if (path == null || path.isNull())
        {
            // An empty or null path still runs the callback, so a caller's continuation runs.
            back.Invoke();
            return;
        }
        walkBack = back;
        currPath = path;
        walkToNextPoint();
    }

    void walkToNextPoint()
    {
        // endCurrPath ends the walk after the current step, even with cells left in the path.
        if (endCurrPath)
        {
            walkBack.Invoke();
            return;
        }
        Pos pos = currPath.headPop();
        if (pos == null)
        {
            // Path finished: the callback runs if set, else the walk just stops.
            if (walkBack != null)
            {
                walkBack.Invoke();
            }
            else {
            this.stopWalk();
            }
        }
        else
        {
            walkToPoint(pos);
        }
    }

    void resetFrameSprite() {
        switch (m_dir) {
            case RoleDir.UP: 
                if (m_state == RoleState.Idle) {
                    // Idle uses the first frame (_01) of the direction's prefix; walking uses the
                    // whole prefix as an animation.
                    spriteAnimation.namePrefix = heroInfo.upPrefix + "_01";
                }  else {
                    spriteAnimation.namePrefix = heroInfo.upPrefix;
                }
            break;
            case RoleDir.DOWN: 
                if (m_state == RoleState.Idle) {
                    spriteAnimation.namePrefix = heroInfo.downPrefix + "_01";
                }  else {
                    spriteAnimation.namePrefix = heroInfo.downPrefix;
                }
            break;
            case RoleDir.LEFT: 
                if (m_state == RoleState.Idle) {
                    spriteAnimation.namePrefix = heroInfo.leftPrefix + "_01";
                }  else {
                    spriteAnimation.namePrefix = heroInfo.leftPrefix;
                }
            break;
            case RoleDir.RIGHT: 
                if (m_state == RoleState.Idle) {
                    spriteAnimation.namePrefix = heroInfo.rightPrefix + "_01";
                }  else {
                    spriteAnimation.namePrefix = heroInfo.rightPrefix;
                }
            break;
            case RoleDir.None:
                // None shows standPrefix, falling back to downPrefix when it is empty.
                spriteAnimation.namePrefix = string.IsNullOrEmpty(heroInfo.standPrefix) ? heroInfo.downPrefix : heroInfo.standPrefix;
            break;

        }
        spriteAnimation.Play();
    }

    public virtual void stopWalk() {
        if (enableLog) {
            Debug.Log("------------stopWalk");
        }
        currPath = null;
        nextPoint = null;
        state = RoleState.Idle;
        WalkAction wa = GetComponent<WalkAction>();
        if (wa != null) {
            wa.stop();
        }
    }
    public void pauseWalk()
    {
        state = RoleState.Idle;
        WalkAction wa = GetComponent<WalkAction>();
        if (wa != null) {
            wa.puase();
        }
    }
    public virtual void resumeWalk()
    {

        // Resumes only when a step was under way; with no nextPoint, there is nothing to continue.
        if (nextPoint != null) {
            state = RoleState.Walk;
            WalkAction wa = GetComponent<WalkAction>();
            if (wa != null) {
                wa.resume();
            }
        }
    }

    public virtual bool onWalkBarrier(int pointx, int pointy)
    {
        return false;
    }
    public void walkToPoint(Pos point)
    {
        // A step onto the current cell is skipped, which lets a path that starts with the
        // character's own cell proceed.
        if (currPos.x == point.col && currPos.y == point.row)
        {
            walkToNextPoint();
            return;
        }
        if (checkBarrier(point.col, point.row))
        {
            // Subclasses return true from onWalkBarrier to take over; otherwise the walk ends
            // through the callback or stopWalk.
            if (onWalkBarrier(point.col, point.row))
            {
                return;
            }
            if (walkBack != null)
            {
                walkBack.Invoke();
            }
            else
            {
                stopWalk();
            }
            return;
        }
        // Only straight steps are taken; a diagonal cell is logged when enableLog is set.
        if (currPos.x != point.col && currPos.y != point.row) {
            if (enableLog) {
                Debug.LogWarning("walkToPoint point=" + point + "currPos=" + currPos + "  ---走斜线。。。。。。");
            }
            return;
        }
        if (currPos.x == point.col) {//y轴走动
            dir = currPos.y < point.row ? RoleDir.DOWN : RoleDir.UP;
        }
        else {//x轴走动
            dir = currPos.x > point.col ? RoleDir.LEFT : RoleDir.RIGHT;
        }
        nextPoint = point;

        WalkAction wa = WalkAction.creat(this, nextPoint, walkSpeed, onWalkPointFinish);
        if(wa != null) {
            state = RoleState.Walk;
        }
        if (enableLog) {
            Debug.Log("WalkAction  nextPoint=" + nextPoint + " WalkAction.creat wa=" + wa);
        }
    }
    void onWalkPointFinish(Action action)
    {
        // oldPos is one field overwritten each step, so an override that keeps it must copy it.
        oldPos.x = currPos.x;
        oldPos.y = currPos.y;
        currPos.x = nextPoint.col;
        currPos.y = nextPoint.row;
        nextPoint = null;
        // An override returning true stops the path here without calling the callback.
        if (whenCurrPosChanged(oldPos, currPos))
        {
            return;
        }
        if (enableLog)
        {
            Debug.Log("--------onWalkFinish action=" + action + " state=" + state + " currPos=" + currPos);
        }
        walkToNextPoint();
    }
}
