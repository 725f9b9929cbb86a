using UnityEngine;

/// <summary>
/// 动态列表的基类: 子类把一行的预设 (NGUITools.AddChild) 加到 grid 下 (没有 grid 时加到 scroll 下),
/// 这里数行、取行、删行、重新排列
/// </summary>
public class DynamicScrollView : BaseMonoBehaviour {
    /// <summary>
    /// 排列各行的格子
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// 滚动区域
    /// </summary>
    public UIScrollView scroll;

    /// <summary>
    /// 一行的预设
    /// </summary>
    public GameObject item;

    /// <summary>
    /// 各行的父节点
    /// </summary>
    private Transform content {
        get { return grid ? grid.transform : scroll.transform; }
    }

    /// <summary>
    /// 行数
    /// </summary>
    public int Length() {
        return content.childCount;
    }

    /// <summary>
    /// 第 index 行
    /// </summary>
    public GameObject getChild(int index) {
        return content.GetChild(index).gameObject;
    }

    /// <summary>
    /// 删除所有行
    /// </summary>
    public void removeItems() {
        Transform parent = content;
        while (parent.childCount > 0) {
            DestroyImmediate(parent.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 删除一行, 其余的行补上
    /// </summary>
    public void removeItem(GameObject go) {
        DestroyImmediate(go);
        repositionGrid();
    }

    /// <summary>
    /// 删除第一行 (最早加入的)
    /// </summary>
    public void removeItemAtFirst() {
        if (Length() > 0) {
            removeItem(getChild(0));
        }
    }

    /// <summary>
    /// 把一行移到最后
    /// </summary>
    public void moveToLast(GameObject go) {
        go.transform.SetAsLastSibling();
        repositionGrid();
    }

    /// <summary>
    /// 重新排列各行, 滚动回到开头
    /// </summary>
    public void Reposition() {
        repositionGrid();
        if (scroll) {
            scroll.ResetPosition();
        }
    }

    private void repositionGrid() {
        if (grid) {
            grid.Reposition();
        }
    }
}
