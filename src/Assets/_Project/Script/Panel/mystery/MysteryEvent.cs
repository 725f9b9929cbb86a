/// <summary>
/// 神秘之旅地块事件的类型(dungeon_event.type)
/// </summary>
public enum MysteryEvent
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 names no event.
    /// </summary>
    monster = 1,
    clickgame = 2,
    talk = 3,
    nullgame = 4,
    gift = 5,
    caravan = 6,
    buff = 7
}
