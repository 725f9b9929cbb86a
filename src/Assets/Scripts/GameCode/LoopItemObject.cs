/// <summary>
/// 循环列表的一行: 行的物体和它当前显示的数据序号
/// </summary>
public class LoopItemObject {
    /// <summary>
    /// 行的物体
    /// </summary>
    public UIWidget widget;

    /// <summary>
    /// 显示的数据序号, -1 为未用
    /// </summary>
    public int dataIndex = -1;
}
