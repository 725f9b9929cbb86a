/*
 * Rolls a label's number from what it currently shows to a target over half a second. Update moves
 * it linearly, then writes the exact target.
 */
using UnityEngine;

/// <summary>
/// 数字滚动的文字: 从当前显示的数字逐帧增减到目标数字
/// </summary>
[RequireComponent(typeof(UILabel))]
public class DynamicCountLabel : BaseMonoBehaviour {
    /// <summary>
    /// 滚动用时 (秒)
    /// </summary>
    private const float duration = 0.5f;

    private long from;
    private long to;
    private float time = -1f;

    /// <summary>
    /// 显示数字的文字
    /// </summary>
    public UILabel getLabel {
        get { return GetComponent<UILabel>(); }
    }

    /// <summary>
    /// 从当前数字滚动到 count
    /// </summary>
    public void showCount(long count) {
        long now;
        // Text that is not a whole number, such as an empty label, starts the roll from 0.
        from = long.TryParse(getLabel.text, out now) ? now : 0;
        to = count;
        time = 0f;
        // An inactive component gets no Update, so the target is written at once.
        if (!isActiveAndEnabled) {
            getLabel.text = to.ToString();
            time = -1f;
        }
    }

    void Update() {
        if (time < 0f) {
            return;
        }
        time += Time.deltaTime;
        if (time >= duration) {
            getLabel.text = to.ToString();
            time = -1f;
            return;
        }
        // Example: rolling from 100 to 200, at 0.25 s the label shows 150.
        getLabel.text = (from + (long)((to - from) * (time / duration))).ToString();
    }
}
