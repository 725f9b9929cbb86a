/*
 * Shows a hero's runes in a scrollable list, with three dropdown filters for quality, shape and
 * suit. Start localizes the option labels and wires the dropdown headers, the option buttons and
 * the backdrop to click handlers. show fills the list for one hero and slot shape, lifting that
 * hero's runes of the same shape to the front. Picking an option stores a filter value and calls
 * SelectRuneList, which rebuilds the list from the shared rune data. Both paths first call Sort,
 * which reorders Data.worldwarrune.runeList in place and writes a composite key into each rune's
 * ccr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

using UnityEngine;

public class RuneListPanel : BaseMonoBehaviour
{
    public GameObject btnClose;

    /// <summary>
    /// Filled by SelectRuneList and show with RuneListItemData entries; each visible row is set up
    /// through OnItemInit.
    /// </summary>
    public LoopScrollView list;

    ////所选择的位置
    private int _shape;
    /// <summary>
    /// show sets _shape and _slot to the same value. _shape floats runes of that shape to the top
    /// in Sort, and _slot is passed to every RuneListItem.
    /// </summary>
    private int _slot;

    /// <summary>
    /// Hero whose runes are being shown. getIsEmpty reads its pid, so show must have run before the
    /// list initialises any item.
    /// </summary>
    private HeroInfo _hinfo;

    /// <summary>
    /// Text labels of the dropdown option buttons, looked up and localized once in Start.
    /// </summary>
    UILabel heroTypeTxt1;
    UILabel heroTypeTxt2;
    UILabel heroTypeTxt3;
    UILabel heroTypeTxt4;
    UILabel heroTypeTxt5;
    UILabel heroTypeTxt6;
    UILabel heroTypeTxt7;
    UILabel heroTypeTxt8;

    UILabel heroNewTxt1;
    UILabel heroNewTxt2;
    UILabel heroNewTxt3;
    UILabel heroNewTxt4;
    UILabel heroNewTxt5;

    UILabel heroMajorTxt1;
    UILabel heroMajorTxt2;
    UILabel heroMajorTxt3;
    UILabel heroMajorTxt4;
    UILabel heroMajorTxt5;
    UILabel heroMajorTxt6;
    UILabel heroMajorTxt7;
    UILabel heroMajorTxt8;
    UILabel heroMajorTxt9;

    UILabel titleTxt;
    public GameObject popupList;
    /// <summary>
    /// Shown while any dropdown grid is open; clicking it closes all three grids through onClick.
    /// </summary>
    public GameObject black;

    public GameObject qualityType;
    public GameObject ShapeType;
    public GameObject SuitType;
    public UILabel QualityTypeTxt;
    public UILabel ShapeTypeTxt;
    public UILabel SuitTypeTxt;

    /// <summary>
    /// Active filter values. 0 means "no filter" for that field; any other value must equal the
    /// rune config's quality, shape or suit_id.
    /// </summary>
    int mnquality;
    int mnshape;
    int mnsuit;

    /// <summary>
    /// Scratch field reused by every loop in this class to hold the rune being examined.
    /// </summary>
    WorldWarRuneData.RuneInfo msgInfo;

    /// <summary>
    /// Wraps one rune so the loop scroll view can carry it to OnItemInit.
    /// </summary>
    public class RuneListItemData : LoopItemData
    {
        public WorldWarRuneData.RuneInfo hInfo;

        public RuneListItemData(WorldWarRuneData.RuneInfo _hInfo)
        {
            this.hInfo = _hInfo;
        }
    }

    void Start()
    {
        // The close button, option buttons and backdrop each get their own handler; OnClicked only
        // reacts to btnClose.
        UIEventListener.Get(this.btnClose).onClick = this.OnClicked;

        heroTypeTxt1 = popupList.transform.FindChild("QualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
        heroTypeTxt2 = popupList.transform.FindChild("QualityType/Grid/selectListBtn101/txt").GetComponent<UILabel>();
        heroTypeTxt3 = popupList.transform.FindChild("QualityType/Grid/selectListBtn102/txt").GetComponent<UILabel>();
        heroTypeTxt4 = popupList.transform.FindChild("QualityType/Grid/selectListBtn103/txt").GetComponent<UILabel>();
        heroTypeTxt5 = popupList.transform.FindChild("QualityType/Grid/selectListBtn104/txt").GetComponent<UILabel>();
        heroTypeTxt6 = popupList.transform.FindChild("QualityType/Grid/selectListBtn105/txt").GetComponent<UILabel>();
        heroTypeTxt7 = popupList.transform.FindChild("QualityType/Grid/selectListBtn106/txt").GetComponent<UILabel>();
        heroTypeTxt8 = popupList.transform.FindChild("QualityType/Grid/selectListBtn107/txt").GetComponent<UILabel>();

        heroNewTxt1 = popupList.transform.FindChild("ShapeType/Grid/selectListBtn1000/txt").GetComponent<UILabel>();
        heroNewTxt2 = popupList.transform.FindChild("ShapeType/Grid/selectListBtn1001/txt").GetComponent<UILabel>();
        heroNewTxt3 = popupList.transform.FindChild("ShapeType/Grid/selectListBtn1002/txt").GetComponent<UILabel>();
        heroNewTxt4 = popupList.transform.FindChild("ShapeType/Grid/selectListBtn1003/txt").GetComponent<UILabel>();
        heroNewTxt5 = popupList.transform.FindChild("ShapeType/Grid/selectListBtn1004/txt").GetComponent<UILabel>();

        heroMajorTxt1 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10000/txt").GetComponent<UILabel>();
        heroMajorTxt2 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10001/txt").GetComponent<UILabel>();
        heroMajorTxt3 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10002/txt").GetComponent<UILabel>();
        heroMajorTxt4 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10003/txt").GetComponent<UILabel>();
        heroMajorTxt5 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10004/txt").GetComponent<UILabel>();
        heroMajorTxt6 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10005/txt").GetComponent<UILabel>();
        heroMajorTxt7 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10006/txt").GetComponent<UILabel>();
        heroMajorTxt8 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10007/txt").GetComponent<UILabel>();
        heroMajorTxt9 = popupList.transform.FindChild("SuitType/Grid/selectListBtn10008/txt").GetComponent<UILabel>();

        titleTxt = transform.FindChild("Title/Label").GetComponent<UILabel>();

        heroTypeTxt1.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt1");
        heroTypeTxt2.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt2");
        heroTypeTxt3.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt3");
        heroTypeTxt4.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt4");
        heroTypeTxt5.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt5");
        heroTypeTxt6.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt6");
        heroTypeTxt7.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt7");
        heroTypeTxt8.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt8");

        heroNewTxt1.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt1");
        heroNewTxt2.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt2");
        heroNewTxt3.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt3");
        heroNewTxt4.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt4");
        heroNewTxt5.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt5");

        heroMajorTxt1.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt1");
        heroMajorTxt2.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt2");
        heroMajorTxt3.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt3");
        heroMajorTxt4.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt4");
        heroMajorTxt5.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt5");
        heroMajorTxt6.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt6");
        heroMajorTxt7.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt7");
        heroMajorTxt8.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt8");
        heroMajorTxt9.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt9");

        titleTxt.text = Manager.Language.GetString("RuneListPanel.titleTxt");

        UIEventListener.Get(black).onClick = onClick;

        // Each dropdown header opens its own grid and closes the other two.
        UIEventListener.Get(popupList.transform.FindChild("QualityType/selectBtn2").gameObject).onClick = QualityClick1;
        UIEventListener.Get(popupList.transform.FindChild("ShapeType/selectBtn2").gameObject).onClick = QualityClick2;
        UIEventListener.Get(popupList.transform.FindChild("SuitType/selectBtn2").gameObject).onClick = QualityClick3;
        // The name is built by appending i to a prefix, so i = 0..7 yields
        // selectListBtn100..selectListBtn107. In the same way, the next two loops yield
        // selectListBtn1000..1004 and selectListBtn10000..10008. These names must match the ones
        // parsed in OnPopItemClick.
        for (int i = 0; i <= 7; i++)
        {
            GameObject btn = popupList.transform.FindChild("QualityType/Grid/selectListBtn10" + i).gameObject;
            UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick;
        }

        for (int i = 0; i <= 4; i++)
        {
            GameObject btn = popupList.transform.FindChild("ShapeType/Grid/selectListBtn100" + i).gameObject;
            UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick;
        }

        for (int i = 0; i <= 8; i++)
        {
            GameObject btn = popupList.transform.FindChild("SuitType/Grid/selectListBtn1000" + i).gameObject;
            UIEventListener.Get(btn.gameObject).onClick = OnPopItemClick;
        }

        mnquality = 0;
        mnshape = 0;
        mnsuit = 0;
    }

    void OnClicked(GameObject go)
    {
        if (this.btnClose == go)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each time the panel is re-enabled, the headers go back to each dropdown's first option and
    /// all filters return to 0, so the panel never opens with an old filter still applied.
    /// </summary>
    void OnEnable()
    {
        QualityTypeTxt.text = Manager.Language.GetString("RuneDecPanel.heroTypeTxt1");
        ShapeTypeTxt.text = Manager.Language.GetString("RuneDecPanel.heroNewTxt1");
        SuitTypeTxt.text = Manager.Language.GetString("RuneDecPanel.heroMajorTxt1");
        mnquality = 0;
        mnshape = 0;
        mnsuit = 0;
    }

    void QualityClick1(GameObject button)
    {
        // The two hide calls come before the show call on purpose. Each call sets the backdrop to
        // its own flag, so the last call decides whether the backdrop stays visible.
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(false, 2);
        showOrHidePoplist(false, 3);
        showOrHidePoplist(true, 1);
    }

    void QualityClick2(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(false, 1);
        showOrHidePoplist(false, 3);
        showOrHidePoplist(true, 2);
    }

    void QualityClick3(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(false, 2);
        showOrHidePoplist(false, 1);
        showOrHidePoplist(true, 3);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (black == go)
        {
            showOrHidePoplist(false, 1);
            showOrHidePoplist(false, 2);
            showOrHidePoplist(false, 3);
        }
    }

    //显示或者隐藏
    private void showOrHidePoplist(bool show, int type)
    {
        // The backdrop follows the flag of the most recent call, whatever the type. Calling this
        // with an unknown type therefore toggles only the backdrop.
        black.SetActive(show);
        if (type == 1)
        {
            GameObject grid = popupList.transform.FindChild("QualityType/Grid").gameObject;
            grid.SetActive(show);
        }
        else if (type == 2)
        {
            GameObject grid = popupList.transform.FindChild("ShapeType/Grid").gameObject;
            grid.SetActive(show);
        }
        else if (type == 3)
        {
            GameObject grid = popupList.transform.FindChild("SuitType/Grid").gameObject;
            grid.SetActive(show);
        }
    }

    void OnPopItemClick(GameObject button)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Drops the 13-character prefix "selectListBtn" and parses the rest. For example,
        // selectListBtn1003 gives 1003. A name with no numeric tail throws in Convert.ToInt32.
        string test = button.name.Substring(13);
        int index = Convert.ToInt32(test);
        UILabel childLabl = button.transform.FindChild("txt").GetComponent<UILabel>();
        // The range of the number tells which dropdown was used: 100-107 is quality, 1000-1004 is
        // shape and 10000-10008 is suit. An unmatched number leaves all filters as they were but
        // still refreshes the list.
        switch (index)
        {
            case 100:
                QualityTypeTxt.text = childLabl.text;
                // The first quality option means "all". The others map to quality values 2 to 8,
                // so no option filters on quality 1.
                mnquality = 0;
                break;
            case 101:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 2;
                break;
            case 102:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 3;
                break;
            case 103:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 4;
                break;
            case 104:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 5;
                break;
            case 105:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 6;
                break;
            case 106:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 7;
                break;
            case 107:
                QualityTypeTxt.text = childLabl.text;
                mnquality = 8;
                break;

            case 1000:
                ShapeTypeTxt.text = childLabl.text;
                // Shape options map directly: 1000 means "all", and 1001 to 1004 mean shapes 1 to
                // 4.
                mnshape = 0;
                break;

            case 1001:
                ShapeTypeTxt.text = childLabl.text;
                mnshape = 1;
                break;
            case 1002:
                ShapeTypeTxt.text = childLabl.text;
                mnshape = 2;
                break;
            case 1003:
                ShapeTypeTxt.text = childLabl.text;
                mnshape = 3;
                break;
            case 1004:
                ShapeTypeTxt.text = childLabl.text;
                mnshape = 4;
                break;

            case 10000:
                SuitTypeTxt.text = childLabl.text;
                // Suit 10000 means "all". The other suit options use the button number itself as
                // the suit_id to match.
                mnsuit = 0;
                break;
            case 10001:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10001;
                break;
            case 10002:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10002;
                break;
            case 10003:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10003;
                break;
            case 10004:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10004;
                break;
            case 10005:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10005;
                break;
            case 10006:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10006;
                break;
            case 10007:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10007;
                break;
            case 10008:
                SuitTypeTxt.text = childLabl.text;
                mnsuit = 10008;
                break;

        }
        // Rebuilds the list with all three current filters, then closes every grid, which also
        // hides the backdrop.
        SelectRuneList(mnquality, mnshape, mnsuit);
        showOrHidePoplist(false, 1);
        showOrHidePoplist(false, 2);
        showOrHidePoplist(false, 3);
    }

    /// <summary>
    /// Re-sorts the shared rune list, then keeps each rune whose cached config passes all three
    /// filters. The kept runes are handed to the scroll view in sorted order. With quality 0, shape
    /// 2 and suit 10003, only shape-2 runes of suit 10003 remain.
    /// </summary>
    public void SelectRuneList(int quality, int shape, int suit)
    {
        Sort();

        list.removeItems();
        List<LoopItemData> items = new List<LoopItemData>();

        bool allQuality = quality == 0;
        bool allShap = shape == 0;
        bool allSuit = suit == 0;

        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            bool quatity, shap, suit1;
            // Rune config is looked up by sysid in Cache.WowRuneInfoList; the filters compare
            // against this config, not against the runtime rune.
            wow_rune_info rInfo = (wow_rune_info)Cache.WowRuneInfoList[msgInfo.sysid];
            quatity = allQuality || rInfo.quality == quality;
            shap = allShap || rInfo.shape == shape;
            suit1 = allSuit || rInfo.suit_id == suit;
            if (quatity && shap && suit1)
            {
                LoopItemData itemData = new RuneListItemData(msgInfo);
                items.Add(itemData);
            }
        }
        list.Init(items, OnItemInit);
        list.Reposition();
    }

    /// <summary>
    /// Refreshes at most two rows already on screen: the rune with id and the rune with oldid. It
    /// scans the scroll view's children and stops once both are found.
    /// </summary>
    public void refreshRuneInfo(int id, int oldid)
    {
        bool isv1 = false;
        // An oldid of 0 means there is no second rune to find, so the search stops at the first
        // row whose id matches.
        bool isv2 = oldid == 0;
        for (int i = 0; i < list.itemParent.transform.childCount; i++)
        {
            RuneListItem item = list.itemParent.transform.GetChild(i).GetComponent<RuneListItem>();
            if (item._info.id == id)
            {
                isv1 = true;
                item.refresh(id);
            }
            if (isv1 && isv2) { break; }
            if (item._info.id == oldid)
            {
                isv2 = true;
                item.refresh(oldid);
            }
            if (isv1 && isv2) { break; }
        }
    }

    /// <summary>
    /// Opens the panel for one hero and one slot shape, clears the list and re-sorts the rune data
    /// with the new _shape. It then shows every rune with no filter applied.
    /// </summary>
    public void show(int shape, HeroInfo hinfo)
    {
        gameObject.SetActive(true);
        list.removeItems();

        this._shape = shape;
        this._slot = shape;
        this._hinfo = hinfo;

        Sort();

        List<LoopItemData> items = new List<LoopItemData>();
        for (int i = Data.worldwarrune.runeList.Count, idx = 0; idx < i; idx++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[idx];
            LoopItemData itemData = new RuneListItemData(msgInfo);
            wow_rune_info rInfo = (wow_rune_info)Cache.WowRuneInfoList[msgInfo.sysid];

            // Runes equipped on this hero whose config shape matches the slot move to the front.
            // Each is inserted at index 0, so these runes come out in the reverse of their sorted
            // order.
            if (msgInfo.heroid == hinfo.pid && rInfo.shape == shape)
            {
                items.Insert(0, itemData);
            }
            else
            {
                items.Add(itemData);
            }
        }

        list.Init(items, OnItemInit);
        list.Reposition();
    }

    /** 升阶排序 **/
    void Sort()
    {
        // Builds a composite sort key in ccr over several passes. First, the position after a
        // descending upgrade sort becomes the key's lowest digits.
        Data.worldwarrune.runeList.Sort(new OrderCompareup());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            msgInfo.ccr = i;
        }

        /** 阶级排序 **/
        Data.worldwarrune.runeList.Sort(new OrderCompareen());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // Next, the position in a descending enchant sort is scaled by 100 and added. The
            // earlier rank stays separate only while it is below 100.
            msgInfo.ccr = 100 * i + msgInfo.ccr;
        }

        /** 战斗力排序 **/
        Data.worldwarrune.runeList.Sort(new OrderCompare());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // The position in a descending cpi sort is scaled by 10000 and added, so cpi outranks
            // enchant, and enchant outranks upgrade.
            msgInfo.ccr = 10000 * i + msgInfo.ccr;
        }

        /** 符文是否装上战士 **/
        Data.worldwarrune.runeList.Sort(new OrderCompareb());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // Every equipped rune (heroid not 0) gets 1000000 added, which places it after all
            // unequipped runes in the final ascending order.
            if (msgInfo.heroid != 0)
            {
                msgInfo.ccr = 1000000 + msgInfo.ccr;
            }
        }

        /** 3位置排序 **/
        Data.worldwarrune.runeList.Sort(new OrderComparea());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // Each rune gains 100000000 times its shape, which groups runes by shape. Runes of the
            // selected _shape have this taken back off, so they come first. For example, with
            // enchant rank 1, upgrade rank 3, cpi rank 2, equipped and shape 2 while _shape is 1,
            // ccr = 201020103. With shape 1, it stays 1020103.
            msgInfo.ccr = 100000000 * msgInfo.shape + msgInfo.ccr;

            if (msgInfo.shape == _shape)
            {
                msgInfo.ccr = msgInfo.ccr - 100000000 * msgInfo.shape;
            }
        }

        // The final ascending sort on ccr gives the order that the list and the filters use.
        Data.worldwarrune.runeList.Sort(new OrderComparez());
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            msgInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
        }

    }

    private bool getIsEmpty()
    {
        bool getIsE = true;
        // The hero's rune entry is JSON keyed by shape as a string. The slot counts as empty when
        // the hero has no entry or the entry lacks the _shape key.
        JsonData jdata = (JsonData)Data.worldwarrune.heroRuneHash[_hinfo.pid];
        if (jdata != null && ((IDictionary)jdata).Contains(_shape.ToString()))
        {
            getIsE = false;
        }
        return getIsE;
    }

    /// <summary>
    /// Scroll-view callback for each row. It gives the row its rune, the slot, the hero and whether
    /// that slot is empty. getIsEmpty is evaluated again for each row.
    /// </summary>
    private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        RuneListItemData itemData = data as RuneListItemData;
        RuneListItem listItem = item.widget.GetComponent<RuneListItem>();

        if (itemData != null)
        {
            listItem.show(itemData.hInfo, this._slot, this._hinfo, getIsEmpty());
        }
    }

    internal class OrderCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;
            // Subtracting p1 from p2 sorts in descending order; the enchant and upgrade comparers
            // below do the same.
            return p2.cpi - p1.cpi;
        }
    }

    internal class OrderCompareen : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;
            return p2.enchant - p1.enchant;
        }
    }

    internal class OrderCompareup : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;
            return p2.upgrade - p1.upgrade;
        }
    }

    internal class OrderComparea : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;
            // Sorts by shape in ascending order.
            return p1.shape - p2.shape;
        }
    }

    internal class OrderCompareb : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;

            // Sorts by heroid in ascending order, so runes with heroid 0 come before equipped
            // ones.
            return p1.heroid.CompareTo(p2.heroid);
        }
    }

    internal class OrderComparez : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo p1 = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo p2 = (WorldWarRuneData.RuneInfo)y;
            // Sorts by the ccr key built in Sort, in ascending order.
            return p1.ccr - p2.ccr;
        }
    }



}
