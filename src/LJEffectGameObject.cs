/*
 * Plays a chain of sprite-frame animations on one picture and then runs a finishing step. Update
 * watches the animation each frame: when it stops, the next queued EffParameter entry is played.
 * Once the queue is spent, either a flip-and-grow tween runs on the background, or the registered
 * callbacks fire once. Callers queue plays in nextPlays, register callbacks with addOver, and
 * start the chain with ShowAll.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>特效播放所需脚本
///<para>需要播放的游戏对象上必须挂载SpriteAnimation</para>
///<para>当前行为播放完毕时会自动隐藏</para>
///</summary>
public class LJEffectGameObject : ManagerFinder
{
    /// <summary>执行完播放之后的执行方法</summary>
    public delegate void overExecutive();

    public UISprite picture;

    public UISprite bj;
    public UISpriteAnimation USA;
    public bool canOverMmethod = true;
    public List<EffParameter> nextPlays = new List<EffParameter>();
    private overExecutive overExecu;
    public GameObject overNeedObj;
    public bool isShowBGEff = false;
    public bool effAndBJClose = false;
    private float time;
    private bool showIsOver = false;
    /// <summary>
    /// Index of the next queued entry. It only grows, so each entry plays once.
    /// </summary>
    private int nextNumber = 0;

    private void Start()
    {
        USA = picture.GetComponent<UISpriteAnimation>();
    }

    private void Update()
    {
        // When the animation has stopped, it is hidden and the step is marked over. The background
        // is also hidden once if effAndBJClose is set.
        if (!USA.isPlaying)
        {
            USA.gameObject.SetActive(false);
            if (effAndBJClose)
            {
                bj.gameObject.SetActive(false);
                effAndBJClose = false;
            }
            showIsOver = true;
        }
        if (showIsOver)
        {
            if (nextPlays != null && nextNumber < nextPlays.Count)
            {
                if (nextNumber < nextPlays.Count)
                {
                    USA.gameObject.SetActive(true);
                    showIsOver = false;
                    // The queued entry's name, speed, loop flag and background visibility are
                    // applied. If father is set, the effect is moved under it, and LS is applied
                    // as the local scale.
                    ShowAll(nextPlays[nextNumber].effectName, nextPlays[nextNumber].speed, nextPlays[nextNumber].isAgain);
                    bj.gameObject.SetActive(nextPlays[nextNumber].ShowBJ);
                    if (nextPlays[nextNumber].father != null)
                    {
                        MyUtil.initOneObject(transform.gameObject, nextPlays[nextNumber].father);
                    }
                    transform.localScale = nextPlays[nextNumber].LS;
                    nextNumber++;
                }
            }
            else if (isShowBGEff)
            {
                // The flip tween runs once. Clearing canOverMmethod means the callbacks won't fire
                // after it.
                OverBGEff();
                isShowBGEff = false;
                canOverMmethod = false;
            }
            else if (canOverMmethod)
            {
                canOverMmethod = false;
                // Callbacks fire only once. With none registered, the flag is still cleared and
                // the background is left as it is.
                if (overExecu != null)
                {
                    bj.gameObject.SetActive(false);
                    overExecu();
                }
            }
        }
    }

    /// <summary>
    /// 显示整个动画
    /// </summary>
    /// <param name="effectName">动画名称（动画中Sprite 的名字要相同）</param>
    /// <param name="speed">播放速度</param>
    /// <param name="isAgain">是否重复播放</param>
    public void ShowAll(string effectName, int speed = 10, bool isAgain = false)
    {
        var spriteAnim = picture.GetComponent<UISpriteAnimation>();
        spriteAnim.namePrefix = effectName;
        spriteAnim.framesPerSecond = speed;
        spriteAnim.loop = isAgain;
        SetAgain();
    }

    /// <summary>
    /// 重新播放动画
    /// </summary>
    public void SetAgain()
    {
        // USA is cached in Start, so a call made before Start sets the properties but restarts
        // nothing.
        if (USA != null)
        {
            USA.gameObject.SetActive(true);
            USA.ResetToBeginning();
        }
    }

    private void Over()
    {
        if (overNeedObj != null)
        {
            for (var i = 0; i < overNeedObj.transform.childCount; i++)
            {
                overNeedObj.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    //翻转动画
    private void OverBGEff()
    {
        // The background is shown and tweened for half a second, scaling from zero up to 2 by 2.9.
        // When the scale tween ends, SetEffBool hides it and activates overNeedObj's children.
        bj.gameObject.SetActive(true);
        bj.spriteName = "drawCard";
        bj.GetComponent<TweenRotation>().style = UITweener.Style.Once;
        bj.GetComponent<TweenRotation>().duration = 0.5f;
        bj.gameObject.AddComponent<TweenScale>();
        var ts = bj.GetComponent<TweenScale>();
        ts.style = UITweener.Style.Once;
        ts.from = new Vector3(0, 0, 0);
        ts.to = new Vector3(2, 2.9f, 1);
        ts.duration = 0.5f;
        bj.GetComponent<TweenRotation>().enabled = true;
        bj.GetComponent<TweenScale>().enabled = true;
        bj.GetComponent<TweenRotation>().ResetToBeginning();
        bj.GetComponent<TweenScale>().ResetToBeginning();
        bj.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(SetEffBool));
    }

    public void SetEffBool()
    {
        showIsOver = true;
        bj.gameObject.SetActive(false);
        Over();
    }

    public void addOver(overExecutive method)
    {
        // Callbacks are combined into one delegate, so every added method runs when the chain
        // ends.
        overExecu += method;
    }

    public void removeOver(overExecutive method)
    {
        overExecu -= method;
    }
}

/// <summary>
/// One queued animation step read by Update. speed is frames per second, and father, when set,
/// becomes the new parent.
/// </summary>
public class EffParameter
{
    public string effectName;
    public int speed = 10;
    public bool isAgain;
    public GameObject father;
    /// <summary>
    /// LS is applied as it stands, so an entry left at its default gets zero scale.
    /// </summary>
    public Vector3 LS;
    public bool ShowBJ;
}
