// Stand-in for NGUI's tweens: UITweener and TweenAlpha/Position/Scale/Rotation/Color/Transform.
// They run over game time in Update; a Once tween runs onFinished at its end, then disables itself unless a callback restarted it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mDir = 1f;
    bool replayed;

    // Tweens and typewriters seen enabled; the start keeps running frames while one of them plays to an end. A tween
    // played forward again while it plays (a ticker's next line) runs on as a loop does, until it rests.
    internal static readonly List<MonoBehaviour> playing = new List<MonoBehaviour>();

    static UITweener()
    {
        EngineHost.Engine.BusyChecks.Add(() =>
        {
            playing.RemoveAll(b => b == null);
            return playing.Exists(b => b.enabled && b.gameObject.activeInHierarchy
                && (!(b is UITweener) || ((UITweener)b).style == Style.Once && !((UITweener)b).replayed));
        });
    }

    protected abstract void OnUpdate(float factor);

    protected void OnEnable()
    {
        replayed = false;
        if (!playing.Contains(this)) playing.Add(this);
    }

    protected void Update()
    {
        float step = duration > 0f ? (ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime) / duration : 1f;
        mFactor += mDir * step;
        if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        if (style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            EventDelegate.Execute(onFinished, this);
            if (mDir > 0f ? mFactor == 1f : mFactor == 0f) enabled = false;
        }
        else OnUpdate(mFactor);
    }

    public void Play(bool forward = true)
    {
        replayed = forward && enabled;
        mDir = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        mFactor = mDir < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }

    // Gets or adds T on go and starts it forward from the beginning, once; onFinished is kept, as in NGUI.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDir = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

// Alpha of the UIRect (widget or panel) on the object, or under it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect r = Rect(); return r != null ? r.alpha : 1f; }
        set { UIRect r = Rect(); if (r != null) r.alpha = value; }
    }

    UIRect Rect()
    {
        UIRect r = GetComponent<UIRect>();
        return r != null ? r : GetComponentInChildren<UIRect>();
    }

    protected override void OnUpdate(float f) { value = Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha c = Begin<TweenAlpha>(go, duration);
        c.from = c.value;
        c.to = alpha;
        return c;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition c = Begin<TweenPosition>(go, duration);
        c.from = go.transform.localPosition;
        c.to = pos;
        return c;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale c = Begin<TweenScale>(go, duration);
        c.from = go.transform.localScale;
        c.to = scale;
        return c;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

// Colour of the widget on the object, or under it.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    Color mColor = Color.white;

    public Color value
    {
        get { UIWidget w = Widget(); return w != null ? w.color : mColor; }
        set { mColor = value; UIWidget w = Widget(); if (w != null) w.color = value; }
    }

    UIWidget Widget()
    {
        UIWidget w = GetComponent<UIWidget>();
        return w != null ? w : GetComponentInChildren<UIWidget>();
    }

    protected override void OnUpdate(float f) { value = Color.Lerp(from, to, f); }
}

// Moves the object from one transform's position to another's.
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float f)
    {
        if (from != null && to != null) transform.position = Vector3.Lerp(from.position, to.position, f);
    }
}
