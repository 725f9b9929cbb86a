// Stand-in for NGUI (the UI library): layout (grid, table) and scrolling (scroll view, spring panel, centering
// on a child). Positions are plain local coordinates, in pixels.
using System.Collections.Generic;
using UnityEngine;

/// <summary>What a grid and a table share: the children they lay out, again when asked (repositionNow).</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
    public bool hideInactive = true;
    public bool repositionNow;

    private void Start() { Reposition(); }

    private void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>The children that take a place, in order.</summary>
    protected List<Transform> GetChildList()
    {
        var children = new List<Transform>();
        foreach (Transform child in transform)
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        return children;
    }

    public abstract void Reposition();
}

/// <summary>Lays its children out in cells of a fixed size, row by row (or column by column).</summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Puts each child in its cell.</summary>
    public override void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform child in GetChildList())
        {
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }

    /// <summary>Adopts a child and lays the grid out again.</summary>
    public void AddChild(Transform t)
    {
        if (t == null) return;
        t.SetParent(transform, false);
        Reposition();
    }
}

/// <summary>Lays its children out in columns, each row as tall and each column as wide as its largest child.</summary>
public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;

    /// <summary>The size of a child: the largest widget in it.</summary>
    private static Vector2 SizeOf(Transform t)
    {
        float w = 0, h = 0;
        foreach (UIWidget widget in t.GetComponentsInChildren<UIWidget>(true))
        {
            w = Mathf.Max(w, widget.width);
            h = Mathf.Max(h, widget.height);
        }
        return new Vector2(w, h);
    }

    public override void Reposition()
    {
        List<Transform> children = GetChildList();
        int cols = columns > 0 ? columns : children.Count;
        if (cols == 0) return;
        int rows = (children.Count + cols - 1) / cols;
        var colWidth = new float[cols];
        var rowHeight = new float[rows];
        for (int i = 0; i < children.Count; i++)
        {
            Vector2 size = SizeOf(children[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], size.y);
        }
        float y = padding.y;
        for (int r = 0; r < rows; r++)
        {
            float x = padding.x;
            for (int c = 0; c < cols && r * cols + c < children.Count; c++)
            {
                Transform child = children[r * cols + c];
                child.localPosition = new Vector3(x, -y, child.localPosition.z);
                x += colWidth[c] + padding.x * 2;
            }
            y += rowHeight[r] + padding.y * 2;
        }
    }
}

/// <summary>Content that scrolls inside its panel: the content moves and the panel's clip region moves back by as much.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    [SerializeField] private Vector3 mStartPosition;
    [SerializeField] private Vector2 mStartOffset;
    [SerializeField] private bool mStartKnown;
    public OnDragNotification onStoppedMoving;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    private void Awake()
    {
        if (mStartKnown) return;
        mStartKnown = true;
        mStartPosition = transform.localPosition;
        mStartOffset = panel.clipOffset;
    }

    /// <summary>Moves the content by an offset, keeping what the panel shows in place on the screen.</summary>
    private void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
    }

    /// <summary>A drag by the pointer, along the directions the view can move.</summary>
    internal void Drag(Vector2 delta)
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0, canMoveVertically ? delta.y : 0, 0));
    }

    /// <summary>Back to where the content started.</summary>
    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        if (!mStartKnown) return;
        transform.localPosition = mStartPosition;
        panel.clipOffset = mStartOffset;
    }

    internal void StoppedMoving() { if (onStoppedMoving != null) onStoppedMoving(); }
}

/// <summary>Moves a panel smoothly to a position, as if pulled by a spring.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
        if (!done) return;
        enabled = false;
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null) sv.StoppedMoving();
    }
}

/// <summary>Scrolls its scroll view (the one it lies in) so that a child is in the middle of the panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    public void CenterOn(Transform target)
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv == null || target == null) return;
        UIPanel panel = sv.panel;
        Vector3[] corners = panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        Transform t = panel.transform;
        Vector3 offset = t.InverseTransformPoint(target.position) - t.InverseTransformPoint(center);
        if (!sv.canMoveHorizontally) offset.x = 0;
        if (!sv.canMoveVertically) offset.y = 0;
        offset.z = 0;
        SpringPanel.Begin(panel.gameObject, t.localPosition - offset, springStrength);
    }
}
