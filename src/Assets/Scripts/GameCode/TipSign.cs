/// <summary>
/// 红点提示: 有数量且允许时显示 (带数字的显示数量), 否则隐藏
/// </summary>
public class TipSign : BaseMonoBehaviour {
    /// <summary>
    /// 数量 (没有数字的红点不设)
    /// </summary>
    public UILabel numTxt;

    /// <summary>
    /// 显示 num 个提示; canShow 为 false 时 (如已在该页) 不显示
    /// </summary>
    public void show(int num, bool canShow = true) {
        if (num <= 0 || !canShow) {
            hide();
            return;
        }
        if (numTxt) {
            numTxt.text = num.ToString();
        }
        gameObject.SetActive(true);
    }

    public void hide() {
        gameObject.SetActive(false);
    }
}
