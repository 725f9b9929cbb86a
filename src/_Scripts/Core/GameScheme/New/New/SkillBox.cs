using UnityEngine;
/// <summary>
/// 技能框
/// </summary>
public class SkillBox : BaseMonoBehaviour
{

    /// <summary>
    /// 背景图
    /// </summary>
    public UISprite box;

    /// <summary>
    /// 技能图标
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// 选中框
    /// </summary>
    public GameObject select;

    /// <summary>
    /// 是否需要点亮
    /// </summary>
    public GameObject black;

    /// <summary>
    /// 技能数据
    /// </summary>
    public Skill_info info;

    /// <summary>
    /// 技能状态
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// 等级数据
    /// </summary>
    private int _level;

    /// <summary>
    /// 攻击数值
    /// </summary>
    private int _atk;

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onPress = onPress;
    }

    /// <summary>
    /// 显示信息提示框
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state"></param>
    void onPress(GameObject go, bool state)
    {
        if (state)
        {
            string s = ItemConstants.getColorNameByQuality(info.name, info.appraise) + "\n" + info.skillDesc(_level, _atk);
            UITooltip.Show(s);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void show(Skill_info sinfo, int level, int atk, bool open)
    {
        this.info = sinfo;
        _level = level;
        _atk = atk;
        show(sinfo.icon + "", sinfo.appraise, open);
    }

    /// <summary>
    /// 显示技能
    /// </summary>
    /// <param name="skillStr"></param>
    /// <param name="quality"></param>
    /// <param name="open"></param>
    public void show(string skillStr, int quality, bool open)
    {
        isOpen = open;
        gameObject.SetActive(true);
        icon.gameObject.SetActive(true);
        Res.showSkillIcon(icon, skillStr, false);
        box.spriteName = quality + "";
        select.SetActive(false);
        //是否要灰色掉
        if (black != null)
        {
            black.SetActive(!open);
        }
    }

    /// <summary>
    /// 清除技能
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
    }
}
