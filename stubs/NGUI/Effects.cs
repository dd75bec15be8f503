// Stand-in for NGUI's UISpriteAnimation (frame-by-frame sprite names) and TypewriterEffect (a label typed out).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    // Frames played when the atlas lists no sprite with the prefix (a placeholder atlas).
    const int PlaceholderFrames = 8;

    public int framesPerSecond = 30;
    public bool loop = true;
    public string namePrefix = "";
    bool mActive = true;
    int mIndex;
    float mDelta;

    public bool isPlaying { get { return mActive; } }

    public void Play() { mActive = true; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        Show(Frames());
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        List<string> frames = Frames();
        int count = frames.Count > 0 ? frames.Count : PlaceholderFrames;
        mDelta += RealTime.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= count)
            {
                mIndex = 0;
                mActive = loop;
            }
        }
        Show(frames);
    }

    // The atlas sprites whose names start with namePrefix, sorted by name.
    List<string> Frames()
    {
        List<string> names = new List<string>();
        UISprite s = GetComponent<UISprite>();
        if (s != null && s.atlas != null)
            foreach (UISpriteData d in s.atlas.spriteList)
                if (d.name.StartsWith(namePrefix)) names.Add(d.name);
        names.Sort(string.CompareOrdinal);
        return names;
    }

    void Show(List<string> frames)
    {
        UISprite s = GetComponent<UISprite>();
        if (s != null) s.spriteName = frames.Count > 0 ? frames[mIndex % frames.Count] : namePrefix;
    }
}

// Types the label's text out, charsPerSecond at a time; Finish() shows it all. onFinished runs when done,
// and the effect then disables itself (enabling it types the label's text again).
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    string mFull;
    float mShown;

    void OnEnable()
    {
        mFull = null;
        if (!UITweener.playing.Contains(this)) UITweener.playing.Add(this);
    }

    void Update()
    {
        UILabel label = GetComponent<UILabel>();
        if (mFull == null)
        {
            mFull = label.text;
            mShown = 0f;
        }
        mShown += charsPerSecond * RealTime.deltaTime;
        if (mShown >= mFull.Length) Finish();
        else label.text = mFull.Substring(0, (int)mShown);
    }

    public void Finish()
    {
        if (!enabled) return;
        if (mFull != null) GetComponent<UILabel>().text = mFull;
        enabled = false;
        EventDelegate.Execute(onFinished, this);
    }
}
