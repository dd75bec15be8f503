// Stand-in for NGUI's UIGrid and UITable: they place their active children, in child order, when they start.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    void Start() { Reposition(); }

    // Rows of maxPerLine cells (one row when 0), left to right, then downwards.
    public void Reposition()
    {
        int x = 0, y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : MonoBehaviour
{
    public Vector2 padding;

    void Start() { Reposition(); }

    // One column, downwards: each child takes its widget's height plus padding above and below.
    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            UIWidget w = t.GetComponent<UIWidget>();
            t.localPosition = new Vector3(padding.x, -y - padding.y, t.localPosition.z);
            y += (w != null ? w.height : 0) + padding.y * 2f;
        }
    }
}
