using UnityEngine;
/// <summary>
/// 斗魂框
/// </summary>
public class StoneItemBox : BaseMonoBehaviour
{
    /// <summary>
    /// 背景
    /// </summary>
    public UISprite box;

    /// <summary>
    /// 斗魂图标
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// 指引箭头
    /// </summary>
    public GameObject next;

    /// <summary>
    /// 选中状态
    /// </summary>
    public UIToggle toggle;

    public void Awake()
    {
    }
    public void OnEnable()
    {
    }

    public void OnDisable()
    {

    }

    /// <summary>
    /// 展示基本数据
    /// </summary>
    /// <param name="info">物品数据</param>
    /// <param name="showNext">是否显示箭头</param>
    public void show(ItemInfo info, bool showNext)
    {
        gameObject.SetActive(true);
        //背景颜色
        box.spriteName = ItemConstants.getBoxNameByQuality(info.baseInfo.appraise);
        //图标
        Res.showItemIcon(icon, info.baseInfo.icon, true);
        //显示指引箭头
        next.SetActive(showNext);
    }


}
