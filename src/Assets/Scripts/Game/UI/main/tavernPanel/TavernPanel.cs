/*
 * Lists the tavern's keep slots. On enable the panel registers handlers and asks for slot info.
 * Signing or cancelling a scouted hero sends a fresh info request, while info and room-purchase
 * replies both rebuild the list through infoBack. The list gets one row per slot the server
 * returns, then locked rows up to the configured maximum.
 */
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// 酒馆的留存位: 留存的英雄(到期前可签约), 空位, 未购买的锁定位
/// </summary>
public class TavernPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public RecuitHeroList keepList;
    public ConfirmPanel okPanel;

    public void Awake()
    {
        UIEventListener.Get(returnBtn).onClick = onClick;
    }

    void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.RoleMerge_info, infoBack);
            Socket.addCallBack(CMD.RoleMerge_buyRoom, infoBack);
            Socket.addCallBack(CMD.RoleScout_sign, changeBack);
            Socket.addCallBack(CMD.RoleScout_cancel, changeBack);
            Socket.Send(CMD.RoleMerge_info);
        }
    }

    void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleMerge_info, infoBack);
            Socket.removeCallBack(CMD.RoleMerge_buyRoom, infoBack);
            Socket.removeCallBack(CMD.RoleScout_sign, changeBack);
            Socket.removeCallBack(CMD.RoleScout_cancel, changeBack);
        }
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.hideTavernPanel();
        main.showIndexPanel();
    }

    void changeBack(JsonData msg)
    {
        Socket.Send(CMD.RoleMerge_info);
    }

    /// <summary>
    /// 服务器的每行是一个已开的留存位(uid 为 0 即空位), 其后到最多留存位都是锁定位
    /// </summary>
    void infoBack(JsonData msg)
    {
        Data.mergy.initData(msg["data"]);
        keepList.removeItems();
        // A missing list counts as zero open slots, so every slot up to the maximum shows as
        // locked.
        JsonData[] rows = Data.mergy.tavernInfo.list ?? new JsonData[0];
        for (int i = 0; i < rows.Length; i++)
        {
            GameObject go = keepList.addItem(rows[i]);
            go.name = "KeepScroll" + (i + 1);
            go.GetComponent<KeepScrollItem>().show(Data.mergy.json2info<MergyData.THeroInfo>(rows[i]), this);
        }
        int max = Convert.ToInt32(((setting_info)Cache.SettingInfo["scout_place_max"]).value);
        // Example: 3 rows and a maximum of 5 add locked rows 4 and 5. When the server sends at
        // least the maximum, no locked rows are added.
        for (int i = rows.Length; i < max; i++)
        {
            GameObject go = keepList.addItem(null, true);
            go.name = "KeepScroll" + (i + 1);
            go.GetComponent<KeepScrollItem>().showLock();
        }
        keepList.Reposition();
    }
}
