/*
 * Lists the player's runes in a recycling scroll view for enchanting and recasting, with an
 * optional quality, shape and suit filter. OnEnable clears the filter flag, registers server
 * callbacks for the enchant and recast replies, and calls show; OnDisable removes the same
 * callbacks. show and SelectRuneList both sort Data.worldwarrune.runeList in place with
 * RuneEcmCompare, wrap each rune in RuneEcmItemData and hand the list to LoopScrollView.Init,
 * which calls OnItemInit for each row. When a reply arrives, the shared rune data is refreshed and
 * only the matching row already on screen is redrawn, so the list order is not rebuilt.
 */
using UnityEngine;
using System.Collections;

public class RuneEcmPanel : BaseMonoBehaviour
{
    public LoopScrollView list;
    public UILabel topLeftTxt;
    public RuneOtherPanel otherPanel;
    public GameObject popupList;

    /// <summary>
    /// Placeholder that show makes visible when runeList is empty; its button leaves the rune panel
    /// for the workshop.
    /// </summary>
    private GameObject emptyGo;
    private GameObject emptyBtn;
    private UILabel emptyTxt;
    private UILabel emptyBtnTxt;

	void Awake()
	{
        // Children are looked up by name, so renaming emptyGo, EmptyBtn, btnTxt or emptyTxt in the
        // prefab makes these lookups fail at Awake.
        emptyGo = transform.FindChild("emptyGo").gameObject;
        emptyBtn = emptyGo.transform.FindChild("EmptyBtn").gameObject;
        emptyBtnTxt = emptyBtn.transform.FindChild("btnTxt").GetComponent<UILabel>();
        emptyTxt = emptyGo.transform.FindChild("emptyTxt").GetComponent<UILabel>();
        UIEventListener.Get(emptyBtn).onClick = onClick;
        emptyTxt.maxWidth = 200;
        emptyTxt.text = Manager.Language.GetString("RuneEcmPanel.emptyTxt", string.Empty);
        emptyBtnTxt.text = Manager.Language.GetString("RuneEcmPanel.emptyBtnTxt", string.Empty);
	}

    /// <summary>
    /// Handler for the empty-state button: closes the rune panel through main, then opens the
    /// workshop panel.
    /// </summary>
    private void onClick(GameObject go)
    {
        main.hideRunePanel();
        main.showWorkShopPanel();
    }

    private void OnEnable()
    {
        // Clearing isSel makes each re-enable show the full unfiltered list; the stored
        // currentQuality, currentShape and currentSuit values are kept but ignored until
        // SelectRuneList runs again.
        otherPanel.Reset(1);
        isSel = false;
        // Callbacks are added only when Socket is present, and OnDisable removes the same pair.
        // Enchant replies go to OnRefreshRune1 and recast replies go to OnRefreshRune.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_enchantRune, OnRefreshRune1);
            Socket.addCallBack(CMD.WorldWar_recastRune, OnRefreshRune);
        }
        show();
    }

    /// <summary>
    /// Row payload for LoopScrollView; holds the rune info that OnItemInit passes to
    /// RuneEcmItem.show.
    /// </summary>
    public class RuneEcmItemData : LoopItemData
    {
        public WorldWarRuneData.RuneInfo hInfo;
        public RuneEcmItemData(WorldWarRuneData.RuneInfo _hInfo)
        {
            hInfo = _hInfo;
        }
    }

    /// <summary>
    /// Orders runes so that equipped ones (heroid not 0) come first, then by descending heroid,
    /// then by descending cpi. Example: heroids 0, 3 and 5 sort as 5, 3, 0; two runes on hero 5
    /// with cpi 40 and 70 sort as 70, then 40.
    /// </summary>
    private class RuneEcmCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            WorldWarRuneData.RuneInfo a = (WorldWarRuneData.RuneInfo)x;
            WorldWarRuneData.RuneInfo b = (WorldWarRuneData.RuneInfo)y;

            int xInt = (a.heroid == 0 ? 0 : 1);
            int yInt = (b.heroid == 0 ? 0 : 1);

            // Only y is equipped and x is not, so x goes after y.
            if (yInt - xInt > 0)
            {
                return 1;
            }
            else if (b.heroid != a.heroid)
            {
                // This branch also covers x equipped with y not: 0 minus a positive heroid is
                // negative, so x stays first.
                return b.heroid - a.heroid < 0 ? -1 : 1;
            }
            else
            {
                // Same hero, or both unequipped: the higher cpi comes first.
                return b.cpi - a.cpi;
            }
        }
    }


    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_enchantRune, OnRefreshRune1);
            Socket.removeCallBack(CMD.WorldWar_recastRune, OnRefreshRune);
        }
    }

    void OnRefreshRune(LitJson.JsonData msg)
    {
        // Recast reply. pos defaults to 1 when the reply carries none, which matches the pos that
        // OnItemInit uses.
        System.Collections.IDictionary obj = msg["data"];
        int pos = 1;
        if (obj.Contains("pos"))
        {
            pos = (int)msg["data"]["pos"];
        }

        Tip.show(Manager.Language.GetString("RuneEcmPanel.resSucc", string.Empty), 20);
        topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
        // Shared rune data is updated first so that later show calls see the recast rune; the row
        // is then redrawn in place from the reply instead of rebuilding the list.
        Data.worldwarrune.RefreshRuneList(msg["data"]);
        int id = (int)msg["data"]["id"];
        // Only rows currently instantiated under itemParent are checked.
        for (int i = 0; i < list.itemParent.transform.childCount; i ++)
        {
            RuneEcmItem item = list.itemParent.transform.GetChild(i).GetComponent<RuneEcmItem>();
            if (item._info.id == id)
            {
                item.show(Data.worldwarrune.json2info<WorldWarRuneData.RuneInfo>(msg["data"]), pos);
            }
        }
    }

    void OnRefreshRune1(LitJson.JsonData msg)
    {
        // Enchant reply; it takes the same steps as OnRefreshRune except for the success tip text.
        System.Collections.IDictionary obj = msg["data"];
        int pos = 1;
        if (obj.Contains("pos"))
        {
            pos = (int)msg["data"]["pos"];
        }

        Tip.show(Manager.Language.GetString("RuneEcmPanel.ecmSucc", string.Empty), 20);
        topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
        Data.worldwarrune.RefreshRuneList(msg["data"]);
        int id = (int)msg["data"]["id"];
        for (int i = 0; i < list.itemParent.transform.childCount; i ++)
        {
            RuneEcmItem item = list.itemParent.transform.GetChild(i).GetComponent<RuneEcmItem>();
            if (item._info.id == id)
            {
                item.show(Data.worldwarrune.json2info<WorldWarRuneData.RuneInfo>(msg["data"]), pos);
            }
        }
    }
    

    /// <summary>
    /// Rebuilds the list from runeList. When a filter is active, the call is passed to
    /// SelectRuneList with the stored criteria and info is ignored. Otherwise a non-null info is
    /// put at the top and the runeList entry with the same id is skipped so it appears once; for
    /// example, sorted ids 7, 9, 12 with info id 9 give rows 9, 7, 12.
    /// </summary>
    public void show(WorldWarRuneData.RuneInfo info = null)
    {
        // The empty state follows the unfiltered count, so a filter that matches nothing still
        // keeps it hidden.
        emptyGo.SetActive(Data.worldwarrune.runeList.Count == 0);

        if (isSel)
        {
            SelectRuneList(currentQuality, currentShape, currentSuit);
            return;
        }

        // Sorts the shared runeList in place, so other readers of it see this order too.
        Data.worldwarrune.runeList.Sort(new RuneEcmCompare());
        list.removeItems();
        topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
        System.Collections.Generic.List<LoopItemData> items = new System.Collections.Generic.List<LoopItemData>();
        int count = Data.worldwarrune.runeList.Count;
        if (info != null)
        {
            LoopItemData hItem = new RuneEcmItemData(info);
            items.Add(hItem);
            for (int i = 0; i < count; i ++)
            {
                WorldWarRuneData.RuneInfo _info = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
                if (_info.id == info.id)
                {
                    continue;
                }
                LoopItemData item = new RuneEcmItemData(_info);
                items.Add(item);
            }
        }
        else
        {
            for (int i = 0; i < count; i ++)
            {
                WorldWarRuneData.RuneInfo _info = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
                LoopItemData item = new RuneEcmItemData(_info);
                items.Add(item);
            }
        }
        
        list.Init(items, OnItemInit);
        list.Reposition();
    }

    /// <summary>
    /// True while any filter criterion is non-zero; it makes show defer to SelectRuneList.
    /// </summary>
    private bool isSel = false;

    /// <summary>
    /// Last criteria passed to SelectRuneList; 0 means no restriction.
    /// </summary>
    private int currentQuality = 0;
    private int currentShape = 0;
    private int currentSuit = 0;

    /// <summary>
    /// Filters runeList by the static config entry for each rune's sysid; a criterion of 0 matches
    /// everything. Example: (2, 0, 0) keeps only quality-2 runes of any shape and suit and sets
    /// isSel, while (0, 0, 0) lists every rune and clears it.
    /// </summary>
    public void SelectRuneList(int quality, int shape, int suit)
    {
        list.removeItems();
        System.Collections.Generic.List<LoopItemData> items = new System.Collections.Generic.List<LoopItemData>();
        Data.worldwarrune.runeList.Sort(new RuneEcmCompare());

        bool isQualityAll = quality == 0;
        bool isShapeAll = shape == 0;
        bool isSuitAll = suit == 0;

        currentQuality = quality;
        currentShape = shape;
        currentSuit = suit;
        isSel = !(isQualityAll && isShapeAll && isSuitAll);

        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo info = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // Each rune's sysid needs an entry in Cache.WowRuneInfoList, because runeInfo is read
            // below without a check.
            wow_rune_info runeInfo = (wow_rune_info)Cache.WowRuneInfoList[info.sysid];

            bool quality_bool = isQualityAll || runeInfo.quality == quality;
            bool shape_bool = isShapeAll || runeInfo.shape == shape;
            bool suit_bool = isSuitAll || runeInfo.suit_id == suit;

            if (quality_bool && shape_bool && suit_bool)
            {
                LoopItemData item = new RuneEcmItemData(info);
                items.Add(item);
            }
        }
        list.Init(items, OnItemInit);
        list.Reposition();
    }
    /// <summary>
    /// Per-row callback from LoopScrollView; rows are drawn with pos 1, the same default that the
    /// reply handlers use.
    /// </summary>
    private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        RuneEcmItemData a = data as RuneEcmItemData;
        RuneEcmItem hi = item.widget.GetComponent<RuneEcmItem>();
        if (a != null)
        {
            hi.show(a.hInfo, 1);
        }
    }
}
