/*
 * Lists the player's fortresses. Enabling the panel subscribes to WorldWar_getFortressList and
 * requests it. Each reply records the capacity, stores the list through Data.worldWar and rebuilds
 * the scroll view. Rows are drawn by Wow3RoleManorItem through its fortress overload, so the row
 * prefab must carry that component.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Wow3RoleFortressPanel : BaseMonoBehaviour {
    #region 预设
    public LoopScrollView list;
    /// <summary>
    /// Capacity from the latest reply; it is the denominator in NumTxt.
    /// </summary>
    int max;
    #endregion 预设

    #region 引用
    UILabel NumTxt;
    UILabel tieleNameTxt;
    UILabel tieleLevelTxt;
    UILabel tieleArmyTxt;
    UILabel tielePosTxt;
    UILabel tieleDurTxt;
    #endregion 引用
    #region 数据
    /// <summary>
    /// Wraps one fortress entry so it can pass through the scroll view's generic item data.
    /// </summary>
    public class RortressItemData : LoopItemData {
        public WorldWarData.FortressBasicInfo info;
        public RortressItemData(WorldWarData.FortressBasicInfo _hInfo) {
            this.info = _hInfo;
        }
    }
    #endregion 数据

    void Awake() {
        InitPanel();
    }

    void InitPanel() {
        NumTxt = transform.FindChild("NumTxt").GetComponent<UILabel>();
        tieleNameTxt = transform.FindChild("title/tieleNameTxt").GetComponent<UILabel>();
        tieleLevelTxt = transform.FindChild("title/tieleLevelTxt").GetComponent<UILabel>();
        // This field is read from the tieleResTxt child, but it gets the army title string below.
        tieleArmyTxt = transform.FindChild("title/tieleResTxt").GetComponent<UILabel>();
        tielePosTxt = transform.FindChild("title/tielePosTxt").GetComponent<UILabel>();
        tieleDurTxt = transform.FindChild("title/tieleDurTxt").GetComponent<UILabel>();

        tieleNameTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleNameTxt", string.Empty);
        tieleLevelTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleLevelTxt", string.Empty);
        tieleArmyTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleArmyTxt", string.Empty);
        tielePosTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tielePosTxt", string.Empty);
        tieleDurTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleDurTxt", string.Empty);
    }

    public void OnEnable() {
        if(Socket) {
            Socket.addCallBack(CMD.WorldWar_getFortressList, RefreshMsg);
        }
        Socket.Send(CMD.WorldWar_getFortressList, null);
    }

    public void OnDisable() {
        if(Socket) {
            Socket.removeCallBack(CMD.WorldWar_getFortressList, RefreshMsg);
        }
    }

    void RefreshMsg(JsonData msg) {
        JsonData data = msg["data"];
        // max must be set before show runs, because show formats it into NumTxt.
        max = (int)data["max"];
        Data.worldWar.initFortressBasicInfoList(data);
        show();
    }

    void show() {
        // Old rows are cleared before the new data is attached, so each reply rebuilds the list
        // from scratch.
        list.removeItems();

        List<LoopItemData> listData = new List<LoopItemData>();
        int len = Data.worldWar.fortressBasicList.Count;
        // For example, 3 stored fortresses with a max of 5 pass 3 and 5 into the localized
        // template.
        NumTxt.text = string.Format(Manager.Language.GetString("Wow3RoleFortressPanel.NumTxt", string.Empty), len, max);
        for(int i = 0; i < len; i++) {
            WorldWarData.FortressBasicInfo itemData = Data.worldWar.fortressBasicList[i];
            LoopItemData data = new RortressItemData(itemData);
            listData.Add(data);
        }

        list.Init(listData, OnItemInit);
        list.Reposition();
    }

    void OnItemInit(LoopItemObject item, LoopItemData data, int index) {
        // The as cast yields null for any other item data type, and the row is then left
        // untouched.
        var mydata = data as RortressItemData;
        Wow3RoleManorItem p = item.widget.GetComponent<Wow3RoleManorItem>();
        if(mydata != null) {
            p.show(mydata.info);
        }
    }
}
