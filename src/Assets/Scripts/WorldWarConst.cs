/// <summary>
/// 世界战争的常量
/// </summary>
public class WorldWarConst
{
    /// <summary>
    /// 出征类型 (地图菜单传给出征界面的 type)
    /// </summary>
    public enum AddTroopType
    {
        WAR_ATTACK = 1,
        WAR_COLLECT = 2,
        WAR_SCOUT = 5,
        WAR_FARM = 6,
        WAR_FORTRESS = 10,
        WAR_ATTACK_CITY = 12,
        WAR_COLLECT_RIVER = 13
    }
}
