// Stand-in for NGUI's UIGrid and UITable: Reposition places the (active) children in cells, rows and columns.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    bool mRepositioned;

    void Start()
    {
        if (!mRepositioned) Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) Sort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) Sort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    static void Sort(List<Transform> list, System.Comparison<Transform> cmp)
    {
        List<Transform> copy = new List<Transform>(list);
        list.Clear();
        foreach (Transform t in copy)
        {
            int i = list.Count;
            while (i > 0 && cmp(list[i - 1], t) > 0) i--;
            list.Insert(i, t);
        }
    }

    public void Reposition()
    {
        mRepositioned = true;
        List<Transform> list = GetChildList();
        int maxCol = 0, maxRow = 0;
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int slot = maxPerLine > 0 ? i % maxPerLine : i;
            int col = arrangement == Arrangement.Horizontal ? slot : line;
            int row = arrangement == Arrangement.Horizontal ? line : slot;
            maxCol = Mathf.Max(maxCol, col);
            maxRow = Mathf.Max(maxRow, row);
            Transform t = list[i];
            t.localPosition = new Vector3(cellWidth * col, -cellHeight * row, t.localPosition.z);
        }
        float fx = PivotX(pivot), fy = PivotY(pivot);
        if (fx == 0f && fy == 0f) return;
        Vector3 shift = new Vector3(-fx * cellWidth * maxCol, fy * cellHeight * maxRow, 0f);
        foreach (Transform t in list) t.localPosition += shift;
    }

    internal static float PivotX(UIWidget.Pivot p)
    {
        if (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.Center || p == UIWidget.Pivot.Bottom) return 0.5f;
        if (p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.Right || p == UIWidget.Pivot.BottomRight) return 1f;
        return 0f;
    }

    internal static float PivotY(UIWidget.Pivot p)
    {
        if (p == UIWidget.Pivot.Left || p == UIWidget.Pivot.Center || p == UIWidget.Pivot.Right) return 0.5f;
        if (p == UIWidget.Pivot.BottomLeft || p == UIWidget.Pivot.Bottom || p == UIWidget.Pivot.BottomRight) return 1f;
        return 0f;
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;

    bool mRepositioned;

    void Start()
    {
        if (!mRepositioned) Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        mRepositioned = true;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        float x = 0f, y = 0f, rowHeight = 0f;
        int col = 0;
        foreach (Transform t in list)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            // Size comes only from a UIWidget on the child itself and is 0 if there is none, while
            // NGUI's UITable measures the bounds of each child's whole widget hierarchy.
            float width = w != null ? w.width : 0f, height = w != null ? w.height : 0f;
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            // x moves by each child's own width, so with several rows the columns do not line up
            // as they do in NGUI, which uses the widest cell of each column.
            x += width + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}
