using System.Collections;
using LitJson;

/// <summary>
/// 冒险: 当前关卡的探索进度
/// </summary>
public class AdventureData : BaseData {
    public class CurrentInfo {
        /// <summary>
        /// 已处理的事件数(每关 3 个事件)
        /// </summary>
        public int cross { get; set; }

        /// <summary>
        /// 第一次进入这一关为 1
        /// </summary>
        public int first { get; set; }

        /// <summary>
        /// 进入关卡的时间, 之前已探索的秒数
        /// </summary>
        public int startTime { get; set; }
        public int point { get; set; }

        /// <summary>
        /// 宝箱: 已累积的秒数, 开始累积的时间
        /// </summary>
        public int boxPoint { get; set; }
        public int boxTime { get; set; }
    }

    public CurrentInfo currentInfo;

    /// <summary>
    /// 当前关卡, 已开放的最远关卡(main 表的 id)
    /// </summary>
    public int id { get; set; }
    public int openid { get; set; }
    public main nowMain;

    /// <summary>
    /// 进入关卡: 服务器的关卡与进度
    /// </summary>
    public void changeCurrent(JsonData data) {
        initData(data);
        currentInfo = json2info<CurrentInfo>(data);
        nowMain = (main)Cache.mainList[id];
    }

    /// <summary>
    /// 当前要处理的事件: 1-3, 4 为全部处理完
    /// </summary>
    public int getCrossCount() {
        return currentInfo.cross + 1;
    }

    /// <summary>
    /// 区域的信息: 区域里的第一个关卡
    /// </summary>
    public main getAreaInfo(int areaId) {
        ArrayList list = getMapList(areaId);
        return list.Count > 0 ? (main)list[0] : null;
    }

    /// <summary>
    /// 区域里已开放的关卡(按 id)
    /// </summary>
    public ArrayList getMapList(int areaId) {
        ArrayList list = new ArrayList();
        for (int i = 1; i <= openid; i++) {
            main info = (main)Cache.mainList[i];
            if (info != null && info.area_id == areaId) {
                list.Add(info);
            }
        }
        return list;
    }
}
