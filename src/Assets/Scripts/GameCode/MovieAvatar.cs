/// <summary>
/// 剧情动画里的人物: 走进走出、跳石头、摔倒、左右张望、说话, 都是 SuperAvatar 的动作
/// </summary>
public class MovieAvatar : SuperAvatar {
    /// <summary>
    /// 走出屏幕, 不等它走完
    /// </summary>
    public void showOutScreen(bool left, float fromY) {
        showOutScreen(left, fromY, null);
    }
}
