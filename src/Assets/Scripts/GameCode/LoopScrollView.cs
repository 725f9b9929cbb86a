/*
 * Keeps rows only for the data indices that fall inside the enclosing scroll view's panel, and
 * recycles rows that scroll out of view through an inactive pool. Init releases the current rows,
 * stores the list and callback, and refreshes at once. LateUpdate refreshes again every frame.
 * Each refresh works out the visible index range from the panel corners in this object's local
 * space, releases rows outside it, and gives every newly visible index a row. That row comes from
 * the pool or from the prefab, and is named, placed at index times pitch, shown, and then passed
 * to the callback. Vertical lists grow downward (negative y) and horizontal lists grow rightward.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环列表: 只为滚动区域里看得见的数据建行 (列表自身的子节点, 第 i 条数据的行名为 "item" + i),
/// 滚动时把移出视野的行拿去显示新进入视野的数据; 每显示一条数据回调一次 OnItemInit
/// </summary>
public class LoopScrollView : BaseMonoBehaviour {
    public delegate void ItemInitHandler(LoopItemObject item, LoopItemData data, int index);

    /// <summary>
    /// 一行的预设, 行距取它的高 (横向滚动时取宽)
    /// </summary>
    public UIWidget itemPrefab;

    /// <summary>
    /// Never null after Init or removeItems, because a null list is replaced by an empty one.
    /// </summary>
    private List<LoopItemData> datas = new List<LoopItemData>();
    private ItemInitHandler onItemInit;
    /// <summary>
    /// Rows on screen, each with a distinct dataIndex inside the last computed visible range.
    /// </summary>
    private readonly List<LoopItemObject> items = new List<LoopItemObject>();
    /// <summary>
    /// Hidden rows with dataIndex -1; take reuses the most recently released one first.
    /// </summary>
    private readonly List<LoopItemObject> pool = new List<LoopItemObject>();

    /// <summary>
    /// 各行的父节点: 列表自身
    /// </summary>
    public GameObject itemParent {
        get { return gameObject; }
    }

    private UIScrollView scrollView {
        // Looked up through the parents on every access; if none is found, refresh shows every
        // data index.
        get { return NGUITools.FindInParents<UIScrollView>(gameObject); }
    }

    private bool horizontal {
        get { return scrollView && scrollView.movement == UIScrollView.Movement.Horizontal; }
    }

    private float pitch {
        // Clamped to at least 1 so the divisions in refresh never divide by zero when the prefab
        // has zero size.
        get { return Mathf.Max(1, horizontal ? itemPrefab.width : itemPrefab.height); }
    }

    void Awake() {
        // 预设不算一行
        if (itemPrefab.transform.parent == transform) {
            // worldPositionStays is false, so the prefab keeps its local position under the new
            // parent.
            itemPrefab.transform.SetParent(transform.parent, false);
        }
        // Clones made from the inactive prefab start inactive, which is why refresh activates each
        // new row itself.
        itemPrefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置数据, 为看得见的数据建行
    /// </summary>
    public void Init(List<LoopItemData> list, ItemInitHandler callback) {
        // Iterates a copy because release removes entries from items.
        foreach (LoopItemObject item in items.ToArray()) {
            release(item);
        }
        datas = list ?? new List<LoopItemData>();
        onItemInit = callback;
        // Builds the visible rows now rather than waiting for the next LateUpdate.
        refresh();
    }

    /// <summary>
    /// 各行回到自己的位置, 滚动回到开头
    /// </summary>
    public void Reposition() {
        if (scrollView) {
            scrollView.ResetPosition();
        }
        foreach (LoopItemObject item in items) {
            place(item);
        }
        // Resetting the scroll position can change the visible range, so rows are recomputed after
        // the reset.
        refresh();
    }

    /// <summary>
    /// 删除所有行和数据
    /// </summary>
    public void removeItems() {
        foreach (LoopItemObject item in items) {
            // Rows are destroyed, not pooled; the callback is kept, and the emptied data means
            // refresh builds nothing until Init is called again.
            DestroyImmediate(item.widget.gameObject);
        }
        foreach (LoopItemObject item in pool) {
            DestroyImmediate(item.widget.gameObject);
        }
        items.Clear();
        pool.Clear();
        datas = new List<LoopItemData>();
    }

    void LateUpdate() {
        refresh();
    }

    /// <summary>
    /// 让看得见的每条数据都有一行, 移出视野的行收起备用
    /// </summary>
    private void refresh() {
        int first = 0;
        int last = datas.Count - 1;
        UIScrollView view = scrollView;
        if (view) {
            // NGUI panel corners in world space: index 0 is bottom-left and index 2 is top-right.
            Vector3[] corners = view.panel.worldCorners;
            Vector3 min = transform.InverseTransformPoint(corners[0]);
            Vector3 max = transform.InverseTransformPoint(corners[2]);
            float p = pitch;
            if (horizontal) {
                // Row i sits at x = i*p, and half a row of margin is added on each side. With
                // p=100, min.x=-50 and max.x=350, first = floor(-1) = -1, which is clamped to 0,
                // and last = ceil(4) = 4.
                first = Mathf.Max(first, Mathf.FloorToInt((min.x - p / 2) / p));
                last = Mathf.Min(last, Mathf.CeilToInt((max.x + p / 2) / p));
            } else {
                // Row i sits at y = -i*p. With p=100, max.y=0 and min.y=-300, first = floor(-0.5)
                // = -1, which is clamped to 0, and last = ceil(3.5) = 4. With empty data, last
                // stays -1, so no rows are built.
                first = Mathf.Max(first, Mathf.FloorToInt((-max.y - p / 2) / p));
                last = Mathf.Min(last, Mathf.CeilToInt((p / 2 - min.y) / p));
            }
        }
        // Copy needed because release mutates items while the loop runs.
        foreach (LoopItemObject item in items.ToArray()) {
            if (item.dataIndex < first || item.dataIndex > last) {
                release(item);
            }
        }
        for (int i = first; i <= last; i++) {
            // Indices that already have a row are skipped, so the callback fires only when an
            // index newly comes into view.
            if (items.Exists(item => item.dataIndex == i)) {
                continue;
            }
            LoopItemObject row = take();
            row.dataIndex = i;
            row.widget.name = "item" + i;
            // Positioned before activation, so the row never shows at its old pooled position.
            place(row);
            row.widget.gameObject.SetActive(true);
            items.Add(row);
            if (onItemInit != null) {
                onItemInit(row, datas[i], i);
            }
        }
    }

    private LoopItemObject take() {
        if (pool.Count > 0) {
            // Taken from the end so that removal does not shift the list.
            LoopItemObject item = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            return item;
        }
        // Instantiates the prefab as a child of this list; the clone must carry a UIWidget.
        GameObject go = NGUITools.AddChild(gameObject, itemPrefab.gameObject);
        return new LoopItemObject { widget = go.GetComponent<UIWidget>() };
    }

    private void release(LoopItemObject item) {
        items.Remove(item);
        item.dataIndex = -1;
        // Renaming back to the prefab's name drops the "item"+index name of the data the row last
        // showed.
        item.widget.name = itemPrefab.name;
        item.widget.gameObject.SetActive(false);
        pool.Add(item);
    }

    private void place(LoopItemObject item) {
        // For example, index 3 with pitch 80 gives (0,-240) vertically or (240,0) horizontally.
        float offset = item.dataIndex * pitch;
        item.widget.transform.localPosition = horizontal ? new Vector3(offset, 0) : new Vector3(0, -offset);
    }
}
