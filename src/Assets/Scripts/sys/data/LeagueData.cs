/// <summary>
/// 联盟: 职位(王妃由好友中选出)
/// </summary>
public class LeagueData : BaseData
{
    public Position fei1;
    public Position fei2;

    /// <summary>
    /// 选作王妃的好友名
    /// </summary>
    public string feiName;

    public class Position
    {
        public string role_name { get; set; }
    }
}
