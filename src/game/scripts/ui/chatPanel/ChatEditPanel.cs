/// <summary>
/// 聊天设置面板: 选择主界面聊天记录显示的频道 (Chat.all)
/// 与魔兽3聊天共用同一个面板 Wow3ChatEditPanel (读 ChatEditPanel.* 文字, 发 CMD.Chat_all)
/// </summary>
public class ChatEditPanel : Wow3ChatEditPanel
{
}
