// Stand-in for NGUI's input side: UICamera (taps), UIButton, UIEventTrigger, UIToggle, UIInput, UIProgressBar, UISlider,
// UIScrollBar.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition;

    public static void Tap(GameObject go) { Tap(go, new Vector2(Screen.width / 2f, Screen.height / 2f)); }

    // A tap at a screen position: OnPress(true), OnPress(false), then OnClick on every script of go.
    // Nothing on an object whose collider is off gets the tap; a button that is not isEnabled has its collider off in
    // NGUI.
    public static void Tap(GameObject go, Vector2 at)
    {
        lastTouchPosition = at;
        UIButton b = go.GetComponent<UIButton>();
        Collider2D c = go.GetComponent<Collider2D>();
        Collider c3 = go.GetComponent<Collider>();
        if ((b != null && !b.mEnabled) || (c != null && !c.enabled) || (c3 != null && !c3.enabled)) return;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }
}

public class UIButtonColor : MonoBehaviour
{
    public Color disabledColor = Color.grey;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] internal bool mEnabled = true;
    string mNormalSprite;

    public bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }

    // Shown on the button's sprite at once (the button is in its normal state).
    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; UISprite s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick, this);
    }
}

// Runs its lists on the press and the release of a tap.
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease, this); }
}

public class UIToggle : MonoBehaviour
{
    // Toggles of one non-zero group are radio buttons: setting one clears the others.
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue;
    // Enabled toggles, as in NGUI.
    static readonly List<UIToggle> all = new List<UIToggle>();

    void OnEnable() { all.Add(this); }

    void OnDisable() { all.Remove(this); }

    public bool value { get { return mValue; } set { Set(value); } }

    public void Set(bool state)
    {
        if (mValue == state) return;
        if (state && group != 0)
            foreach (UIToggle t in all.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mValue = state;
        EventDelegate.Execute(onChange, this);
    }

    void OnClick()
    {
        if (enabled) value = group != 0 || !mValue;
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public bool isSelected;
    // Run when the text changes (scenes wire input checks to it).
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // Also shown on the input's label (on this object or under it).
    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == (value ?? "")) return;
            mValue = value ?? "";
            UILabel l = GetComponentInChildren<UILabel>();
            if (l != null) l.text = mValue;
            EventDelegate.Execute(onChange, this);
        }
    }

    public string text { get { return value; } set { this.value = value; } }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public UIWidget foregroundWidget;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
