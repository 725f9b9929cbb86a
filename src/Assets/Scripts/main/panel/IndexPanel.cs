using UnityEngine;

/// <summary>
/// 主界面: 角色的名字与等级
/// </summary>
public class IndexPanel : BaseMonoBehaviour {
    public UILabel nameTxt;
    public UILabel levelTxt;

    public void show() {
        nameTxt.text = Data.role.role_name;
        levelTxt.text = "Lv." + Data.role.level;
    }
}
