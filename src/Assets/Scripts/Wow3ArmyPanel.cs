using UnityEngine;

/// <summary>
/// 一支部队的详情: 编号、战力、兵力
/// </summary>
public class Wow3ArmyPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel powerTxt;
    public UILabel numTxt;

    public WorldWarData.NewTroopInfo _info;

    public void show()
    {
        gameObject.SetActive(true);
        titleTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.nameTxt"), _info.id);
        powerTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.powerTxt"), _info.power);
        numTxt.text = string.Format("{0} {1}/{2}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), _info.num, _info.max);
    }
}
