/*
 * Fills one list row with a record's star count, role name and head icon.
 */
using UnityEngine;

public class KnightWarDetailItem : BaseMonoBehaviour {
    public UILabel starNumTxt;
    public UILabel nameTxt;
    public UISprite headIcon;


    //显示数据
    public void show(KingWarData.DetailMsgListInfo info)
    {
        starNumTxt.text = info.star.ToString();
        nameTxt.text = info.role_name;
        // The head icon is picked by the record's mod value.
        Res.showHeadIcon(headIcon,info.mod ,false);
    }
}
