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
    /// 有上赛季的奖励可以领取
    /// </summary>
    public bool getCanReward() {
        return last_id != 0 && reward == 0;
    }
}
