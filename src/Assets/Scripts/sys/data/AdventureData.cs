/// <summary>
/// 冒险: 当前关卡的探索进度
/// </summary>
public class AdventureData : BaseData {
    public class CurrentInfo {
        /// <summary>
        /// 已处理的事件数(每关 3 个事件)
        /// </summary>
        public int cross { get; set; }
    }

    public CurrentInfo currentInfo = new CurrentInfo();

    /// <summary>
    /// 当前要处理的事件: 1-3, 4 为全部处理完
    /// </summary>
    public int getCrossCount() {
        return currentInfo.cross + 1;
    }
}
