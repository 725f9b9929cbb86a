using LitJson;

/// <summary>
/// 已领取的等级礼包
/// </summary>
public class LevelGiftData : BaseData {
    public JsonData[] list { get; set; } = new JsonData[0];
}
