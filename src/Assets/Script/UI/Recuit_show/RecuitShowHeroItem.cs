/*
 * Shows one recruited hero. showInfo loads the hero's model and name from the cache and hides the
 * new mark. Then either quickShow sets full size at once, or showMovie scales the item up from
 * zero over 0.3 seconds. Both reveal the new mark only when isNew is set.
 */
using UnityEngine;

/// <summary>
/// 招募结果里的一个英雄: 形象、名字、新英雄标记, 放大出现
/// </summary>
public class RecuitShowHeroItem : BaseMonoBehaviour {
    public BaseAvatar Avatar;
    public UILabel heroName;
    public GameObject newSign;

    public hero_info _info;
    public bool isNew;

    public void showInfo(int id) {
        _info = (hero_info)Cache.HeroList[id];
        Avatar.show(_info.model);
        heroName.text = HeroConstants.getHeroName(_info);
        newSign.SetActive(false);
    }

    /// <summary>
    /// 不播动画, 直接显示
    /// </summary>
    public void quickShow() {
        transform.localScale = Vector3.one;
        newSign.SetActive(isNew);
    }

    /// <summary>
    /// 放大出现; 有光效(isLight)时由 SuperLight 在光效结束后回调, 否则在这里回调
    /// </summary>
    public void showMovie(System.Action callback, bool isLight) {
        TweenScale ts = MovieUtils.getComponent<TweenScale>(gameObject);
        ts.delay = 0;
        ts.duration = 0.3f;
        ts.from = Vector3.zero;
        ts.to = Vector3.one;
        ts.ResetToBeginning();
        ts.PlayForward();
        // Clearing first keeps callbacks from an earlier play from piling up on the reused tween.
        ts.onFinished.Clear();
        EventDelegate.Add(ts.onFinished, () => {
            newSign.SetActive(isNew);
            if (!isLight && callback != null) {
                callback();
            }
        }, true);
    }
}
