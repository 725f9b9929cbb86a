/*
 * Lists the player's fields with a dropdown filter. Enabling the panel subscribes to
 * WorldWar_field, requests it and resets the filter label to the all-fields text. Each reply
 * stores the list in Data.worldWar and redraws it unfiltered, which matches that label. The
 * dropdown button and the black backdrop open and close the option grid. Each option button's name
 * encodes an id that OnPopItemClick maps to a filter string for show: empty for all fields, a
 * resource name for personal fields of that resource, or a number for alliance fields. Rows are
 * Wow3RoleManorItem components filled through its field overload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class Wow3RoleManorPanel : BaseMonoBehaviour {
    #region 预设
    public LoopScrollView list;
    /// <summary>
    /// Root of the filter dropdown; it holds the option grid, the backdrop and the header label.
    /// </summary>
    public GameObject popupList;
    #endregion 预设

    #region 引用
    UILabel NumTxt;
    UILabel tieleNameTxt;
    UILabel tieleLevelTxt;
    UILabel tieleResTxt;
    UILabel tielePosTxt;
    UILabel tieleDurTxt;
    /// <summary>
    /// Backdrop shown behind the open grid; clicking it closes the grid.
    /// </summary>
    GameObject black;
    /// <summary>
    /// Header label that shows the name of the active filter.
    /// </summary>
    UILabel manorTypeTxt;
    UILabel manorTypeTxt1;
    UILabel manorTypeTxt2;
    UILabel manorTypeTxt3;
    UILabel manorTypeTxt4;
    UILabel manorTypeTxt5;
    UILabel manorTypeTxt6;
    UILabel manorTypeTxt7;
    UILabel manorTypeTxt8;
    UILabel manorTypeTxt9;
    #endregion 引用
    #region 数据
    public class ManorItemData : LoopItemData {
        public WorldWarData.FieldInfo info;
        public ManorItemData(WorldWarData.FieldInfo _hInfo) {
            this.info = _hInfo;
        }
    }
    #endregion 数据

    void Awake() {
        InitPanel();
        // InitPanel runs first; it also reads children of popupList, so popupList must be assigned
        // before Awake.
        UIEventListener.Get(popupList.transform.FindChild("qualityType/selectBtn2").gameObject).onClick = QualityClick1;
        // Buttons are found by the name selectListBtn10 plus the loop index, so the grid's
        // children must be named selectListBtn100, selectListBtn101 and so on.
        for (int i = 0; i < popupList.transform.FindChild("qualityType/Grid").childCount; ++i) {
            GameObject go = popupList.transform.FindChild("qualityType/Grid/selectListBtn10" + i).gameObject;
            UIEventListener.Get(go.gameObject).onClick = OnPopItemClick;
        }

        black = popupList.transform.FindChild("black").gameObject;
        UIEventListener.Get(black).onClick = blackClicked;
        manorTypeTxt = popupList.transform.FindChild("qualityType/typeName").gameObject.GetComponent<UILabel>();
        manorTypeTxt.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt", string.Empty);
    }

    

    void InitPanel() {
        NumTxt = transform.FindChild("NumTxt").GetComponent<UILabel>();
        tieleNameTxt = transform.FindChild("title/tieleNameTxt").GetComponent<UILabel>();
        // This field reads the tieleTypeTxt child but gets the level title string below.
        tieleLevelTxt = transform.FindChild("title/tieleTypeTxt").GetComponent<UILabel>();
        tieleResTxt = transform.FindChild("title/tieleResTxt").GetComponent<UILabel>();
        tielePosTxt = transform.FindChild("title/tielePosTxt").GetComponent<UILabel>();
        tieleDurTxt = transform.FindChild("title/tieleDurTxt").GetComponent<UILabel>();

        manorTypeTxt1 = popupList.transform.FindChild("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
        manorTypeTxt2 = popupList.transform.FindChild("qualityType/Grid/selectListBtn101/txt").GetComponent<UILabel>();
        manorTypeTxt3 = popupList.transform.FindChild("qualityType/Grid/selectListBtn102/txt").GetComponent<UILabel>();
        manorTypeTxt4 = popupList.transform.FindChild("qualityType/Grid/selectListBtn103/txt").GetComponent<UILabel>();
        manorTypeTxt5 = popupList.transform.FindChild("qualityType/Grid/selectListBtn104/txt").GetComponent<UILabel>();
        manorTypeTxt6 = popupList.transform.FindChild("qualityType/Grid/selectListBtn105/txt").GetComponent<UILabel>();
        manorTypeTxt7 = popupList.transform.FindChild("qualityType/Grid/selectListBtn106/txt").GetComponent<UILabel>();
        manorTypeTxt8 = popupList.transform.FindChild("qualityType/Grid/selectListBtn107/txt").GetComponent<UILabel>();
        manorTypeTxt9 = popupList.transform.FindChild("qualityType/Grid/selectListBtn108/txt").GetComponent<UILabel>();

        // The first option reuses the header's key, so the all-fields option and the default
        // header read the same.
        manorTypeTxt1.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt", string.Empty);
        manorTypeTxt2.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt2", string.Empty);
        manorTypeTxt3.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt3", string.Empty);   
        manorTypeTxt4.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt4", string.Empty);
        manorTypeTxt5.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt5", string.Empty);   
        manorTypeTxt6.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt6", string.Empty);
        manorTypeTxt7.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt7", string.Empty);   
        manorTypeTxt8.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt8", string.Empty);
        manorTypeTxt9.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt9", string.Empty);   

        // The column titles reuse the fortress panel's language keys.
        tieleNameTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleNameTxt", string.Empty);
        tieleLevelTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleLevelTxt", string.Empty);
        tieleResTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleResTxt", string.Empty);
        tielePosTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tielePosTxt", string.Empty);
        tieleDurTxt.text = Manager.Language.GetString("Wow3RoleFortressPanel.tieleDurTxt", string.Empty);
    }

    void QualityClick1(GameObject button) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true);
    }
    void blackClicked(GameObject button) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(false);
    }
    void showOrHidePoplist(bool show) {
        // The backdrop and the grid are always shown or hidden together.
        black.SetActive(show);
        GameObject grid = popupList.transform.FindChild("qualityType/Grid").gameObject;

        grid.SetActive(show);
    }
    void OnPopItemClick(GameObject button) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // "selectListBtn" is 13 characters long, so "selectListBtn103" yields "103", which parses
        // to 103 and selects the food filter. A non-numeric suffix makes Convert.ToInt32 throw a
        // FormatException.
        string ids = button.name.Substring(13);
        int id = Convert.ToInt32(ids);
        UILabel txt = button.transform.FindChild("txt").GetComponent<UILabel>();
        switch(id) {
            // Each case copies the option's label into the header, so the header names the active
            // filter. An id with no case leaves both the header and the list unchanged.
            case 100:
                manorTypeTxt.text = txt.text;
                show();
                break;
            case 101:
                manorTypeTxt.text = txt.text;
                show("wood");
                break;
            case 102:
                manorTypeTxt.text = txt.text;
                show("iron");
                break;
            case 103:
                manorTypeTxt.text = txt.text;
                show("food");
                break;
            case 104:
                manorTypeTxt.text = txt.text;
                show("rock");
                break;
            case 105:
                manorTypeTxt.text = txt.text;
                show("hinotama");
                break;
            case 106:
                manorTypeTxt.text = txt.text;
                show("kinotama");
                break;
            case 107:
                manorTypeTxt.text = txt.text;
                show("mizunotama");
                break;
            case 108:
                manorTypeTxt.text = txt.text;
                // "8" parses as a number, so show takes its alliance-only branch.
                show("8");
                break;
        }
        // The grid closes after every option click, even when the id matched no case.
        showOrHidePoplist(false);
    }

    public void OnEnable() {
        if(Socket) {
            Socket.addCallBack(CMD.WorldWar_field, RefreshMsg);
        }
        Socket.Send(CMD.WorldWar_field, null);
        // Resets the header to the all-fields text on each enable, matching the unfiltered list
        // that RefreshMsg draws.
        if(manorTypeTxt) {
            manorTypeTxt.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt", string.Empty);
        }
    }

    public void OnDisable() {
        if(Socket) {
            Socket.removeCallBack(CMD.WorldWar_field, RefreshMsg);
        }
    }

    void RefreshMsg(JsonData msg) {
        JsonData data = msg["data"];
        // Each reply replaces the stored list and is drawn without the current filter.
        Data.worldWar.initFieldInfoList(data);
        show();
    }

    /// <summary>
    /// The filter string picks one of three branches: empty lists every field, a numeric string
    /// lists alliance fields, and any other string lists personal fields whose building type
    /// matches it.
    /// </summary>
    void show(string type = "") {
        list.removeItems();

        List<LoopItemData> listData = new List<LoopItemData>();
        int len = Data.worldWar.fieldInfoLsit.Count;
        // The count is the full list size, not the filtered size. For example, 10 fields filtered
        // down to 3 alliance fields still show 10.
        NumTxt.text = string.Format(Manager.Language.GetString("Wow3RoleManorPanel.NumTxt", string.Empty), len);
        int id = 0;
        if(type == string.Empty) {
            for (int i = 0; i < len; ++i) {
                WorldWarData.FieldInfo itemData = Data.worldWar.fieldInfoLsit[i];
                LoopItemData data = new ManorItemData(itemData);
                listData.Add(data);
            }
        } else if(int.TryParse(type, out id)) {
            for (int i = 0; i < len; ++i) {
                WorldWarData.FieldInfo itemData = Data.worldWar.fieldInfoLsit[i];
                if (itemData.type == 8) {
                    LoopItemData data = new ManorItemData(itemData);
                    listData.Add(data);                    
                }
            }
        } else {
            for (int i = 0; i < len; ++i) {
                WorldWarData.FieldInfo itemData = Data.worldWar.fieldInfoLsit[i];

                // Alliance fields are skipped, so the personal building lookup below only runs for
                // the other types.
                if(itemData.type == 8) {
                    continue;
                }
                wow_personal_building_info info = (wow_personal_building_info)Cache.WowPersonalBuildingInfoList[itemData.id];
                // The building type from the cached table is compared with the filter string, for
                // example "wood".
                if (type == string.Empty || info.type == type) {
                    LoopItemData data = new ManorItemData(itemData);
                    listData.Add(data);
                } 
            }
        }

        list.Init(listData, OnItemInit);
        list.Reposition();
    }

    void OnItemInit(LoopItemObject item, LoopItemData data, int index) {
        // Same pattern as the fortress panel: any other item data type gives null here, and the
        // row is left untouched.
        var mydata = data as ManorItemData;
        Wow3RoleManorItem p = item.widget.GetComponent<Wow3RoleManorItem>();
        if (mydata != null) {
            p.show(mydata.info);
        }
    }
}
