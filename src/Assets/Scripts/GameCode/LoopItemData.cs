/// <summary>
/// 循环列表一行的数据, 各界面派生出自己的数据 (如 BagItemData)
/// </summary>
public class LoopItemData {
}
