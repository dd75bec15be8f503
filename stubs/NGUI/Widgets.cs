// Stand-in for NGUI's drawn parts: UIRect, UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIAnchor, UIScrollView.
// Nothing is drawn: they hold the state the scripts set and read.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // The nearest UIRect above this one.
    public UIRect parent
    {
        get { Transform p = transform.parent; return p != null ? p.gameObject.GetComponentInParent<UIRect>() : null; }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public NGUIText.Alignment alignment;

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

[System.Serializable]
public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public Material spriteMaterial;
    public Texture texture;
    public float pixelSize = 1f;

    public void SortAlphabetically() { spriteList.Sort((a, b) => string.CompareOrdinal(a.name, b.name)); }

    public void MarkAsChanged() { }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public int depth;
    public Vector4 baseClipRegion;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIAnchor : MonoBehaviour { }

// No layout on screen, so nothing to scroll.
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }

    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}
