/*
 * Shows a stage's name and its localized level requirement, remembers the stage id, and lets the
 * caller set the star text separately.
 */
using UnityEngine;

/// <summary>
/// 世界地图里区域的一个关卡: 关卡名、等级限制与获得的星
/// </summary>
public class WorldItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel starTxt;
    public int id;

    public void show(main info)
    {
        id = info.id;
        nameTxt.text = info.site;
        levelTxt.text = string.Format(Manager.Language.GetString("WorldItem.levelTxt"), info.level_limit);
    }

    public void showStar(string star)
    {
        starTxt.text = star;
    }
}
