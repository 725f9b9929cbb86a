/// <summary>
/// 对话框的类型(DialogManager.show 的 type)
/// </summary>
public class DialogType {
    /// <summary>
    /// 确认: 确定与取消两个按钮
    /// </summary>
    public const short sure = 0;
}
