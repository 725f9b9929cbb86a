/// <summary>
/// 界面绑定的引导步骤(与 FriendFightPanel 绑定的 21003 相同)
/// </summary>
public enum GuideType
{
    furi1 = 21003
}
