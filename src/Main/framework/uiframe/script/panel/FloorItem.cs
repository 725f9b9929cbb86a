/*
 * Shows one floor entry in the floor picker: the floor number, a title from the first stone reward
 * and the reward's item box. The button is enabled only for floors the player may enter.
 * FloorSelectPanel reads sinfo when the entry is clicked.
 */
using UnityEngine;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class FloorItem : BaseMonoBehaviour
{
    public UILabel floorTxt;
    public UILabel titleTxt;
    public ItemBox box;
    public dungeon sinfo;

    public void Awake()
    {
    }

    public void show(dungeon info)
    {
        sinfo = info;
        var itemInfo = ResInfo.str2item(info.stone_res_1);
        // The title uses parts [0] and [1], so the reward's params must contain at least one "-".
        var itemarr = StringUtil.Split(itemInfo.prams, "-");
        floorTxt.text = string.Format(Manager.Language.GetString("FloorItem.floorTxt"), info.id);
        titleTxt.text = string.Format(Manager.Language.GetString("FloorItem.titleTxt"), ItemConstants.getColorNameByQuality(itemInfo), itemarr[0], itemarr[1]);
        box.show(itemInfo, false);
        var btn = gameObject.GetComponent<UIButton>();
        // With maxid 5, floors 1 to 6 are enabled.
        btn.isEnabled = sinfo.id <= Data.mystery.maxid + 1;
    }
}
