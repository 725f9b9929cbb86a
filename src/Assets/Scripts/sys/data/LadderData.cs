/// <summary>
/// 天梯: 本赛季与上赛季的段位、排名与奖励领取
/// </summary>
public class LadderData : BaseData {
    public int id { get; set; }
    public int rank { get; set; }
    public int last_id { get; set; }
    public int last_rank { get; set; }

    /// <summary>
    /// 上赛季奖励已领取为 1
    /// </summary>
    public int reward { get; set; }

    /// <summary>
    /// 今天还能用的卡片数, 当前要用的卡片
    /// </summary>
    public int cardRest { get; set; }
    public int nowCardId { get; set; }

    /// <summary>
    /// 天梯成员: 可以对其用卡
    /// </summary>
    public class Member {
        public string id { get; set; }
        public string name { get; set; }
        public int quality { get; set; }
        public int good { get; set; }
        public int bad { get; set; }
    }

    /// <summary>
    /// 天梯事件
    /// </summary>
    public class Event {
        public int id { get; set; }
    }

    /// <summary>
    /// 有上赛季的奖励可以领取
    /// </summary>
    public bool getCanReward() {
        return last_id != 0 && reward == 0;
    }
}
