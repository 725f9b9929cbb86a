/*
 * Fills the tip shown for a world-war building tile, choosing an unoccupied or an occupied layout
 * by whether the tile has an alliance id. Awake resolves every child widget and groups the three
 * four-slot reward rows into parallel icon, text and ring lists. show reads the building's static
 * row from the cache by tile id, fills the chosen layout, then restarts two once-a-second timers.
 * Those timers count down the revive and protection times against the role's local clock. The
 * timers read _tinfo, so they keep reflecting the last tile passed to show.
 */
using static Debuger;
using UnityEngine;

public class WorldWarMenuTip2 : BaseMonoBehaviour
{
    private UILabel recureTxt;
    private UILabel protectTxt;

    /// <summary>
    /// Last tile given to show; the repeating timer callbacks read its expiry times and progress
    /// total.
    /// </summary>
    private WorldWarData.TileInfo _tinfo;

    /// <summary>
    /// Shape of one entry in a tile's hurt or power ranking, filled from JSON by json2info; the tip
    /// prints only role_name and value.
    /// </summary>
    public class HurtPowerInfo
    {
        public string uid { get; set; }

        public string role_name { get; set; }

        public int value { get; set; }
    }

    private UILabel rewardTxt;//"奖励"
    private UILabel extraTxt;//"占据额外奖励"
    private UILabel maxTxt;//"最高等级：5"

    private UILabel ringTxt1;//环形txt"奖励"
    private UISprite ringSp1;
    private UILabel ringTxt2;//环形txt

//--------------------------------未占领-----------------
    private UISprite iconSp1;
    private UILabel getTxt1;
    private UISprite iconSp2;
    private UILabel getTxt2;
    private UISprite iconSp3;
    private UILabel getTxt3;
    private UISprite iconSp4;
    private UILabel getTxt4;
    private UISprite iconSp11;
    private UILabel getTxt11;
    private UISprite iconSp22;
    private UILabel getTxt22;
    private UISprite iconSp33;
    private UILabel getTxt33;
    private UISprite iconSp44;
    private UILabel getTxt44;
    private UISprite iconSp111;
    private UILabel getTxt111;
    private UISprite iconSp222;
    private UILabel getTxt222;
    private UISprite iconSp333;
    private UILabel getTxt333;
    private UISprite iconSp444;
    private UILabel getTxt444;

//--------------------------------已占领--------------------------
    private GameObject unOcc;
    /// <summary>
    /// Root of the occupied layout; show turns it on and the unoccupied root off, or the reverse.
    /// </summary>
    private GameObject own;
    private UILabel ownTxt1;
    private UILabel ownTxt2;
    private UILabel allianceTxt;
    private UILabel playerTxt;

    private Transform Grid1;
    private Transform Grid2;
    /// <summary>
    /// Rank labels of the occupied layout, one per child of own/Grid1 and own/Grid2; label i shows
    /// ranking entry i.
    /// </summary>
    private System.Collections.Generic.List<UILabel> hurtList;
    private System.Collections.Generic.List<UILabel> powerList;
    /// <summary>
    /// The unoccupied reward rows as parallel lists: index i in iconListN, txtListN and ringListN
    /// is the same slot, with four slots per row. Row 1 holds the first-corps reward, row 2 the
    /// first-rank reward and row 3 the hourly output.
    /// </summary>
    private System.Collections.Generic.List<UISprite> iconList1;
    private System.Collections.Generic.List<UILabel> txtList1;
    private System.Collections.Generic.List<UISprite> iconList2;
    private System.Collections.Generic.List<UILabel> txtList2;
    private System.Collections.Generic.List<UISprite> iconList3;
    private System.Collections.Generic.List<UILabel> txtList3;
    private System.Collections.Generic.List<GameObject> ringList1;
    private System.Collections.Generic.List<GameObject> ringList2;
    private System.Collections.Generic.List<GameObject> ringList3;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        // Each lookup fails with a null reference if its child path is missing, so the prefab must
        // keep these exact names.
        unOcc = transform.FindChild("unOcc").gameObject;
        own = transform.FindChild("own").gameObject;
        recureTxt = transform.FindChild("recureTxt").GetComponent<UILabel>();
        protectTxt = transform.FindChild("protectTxt").GetComponent<UILabel>();
        rewardTxt = transform.FindChild("unOcc/rewardTxt").GetComponent<UILabel>();
        extraTxt = transform.FindChild("unOcc/extraTxt").GetComponent<UILabel>();
        maxTxt = transform.FindChild("unOcc/maxTxt").GetComponent<UILabel>();
        ringTxt1 = transform.FindChild("unOcc/ring1/ringTxt1").GetComponent<UILabel>();
        ringSp1 = transform.FindChild("unOcc/ring2/ringSp1").GetComponent<UISprite>();
        ringTxt2 = transform.FindChild("unOcc/ring2/ringTxt2").GetComponent<UILabel>();

        iconSp1 = transform.FindChild("unOcc/Grid1/ring1/iconSp1").GetComponent<UISprite>();
        getTxt1 = transform.FindChild("unOcc/Grid1/ring1/getTxt1").GetComponent<UILabel>();
        iconSp2 = transform.FindChild("unOcc/Grid1/ring2/iconSp2").GetComponent<UISprite>();
        getTxt2 = transform.FindChild("unOcc/Grid1/ring2/getTxt2").GetComponent<UILabel>();
        iconSp3 = transform.FindChild("unOcc/Grid1/ring3/iconSp3").GetComponent<UISprite>();
        getTxt3 = transform.FindChild("unOcc/Grid1/ring3/getTxt3").GetComponent<UILabel>();
        iconSp4 = transform.FindChild("unOcc/Grid1/ring4/iconSp4").GetComponent<UISprite>();
        getTxt4 = transform.FindChild("unOcc/Grid1/ring4/getTxt4").GetComponent<UILabel>();

        iconSp11 = transform.FindChild("unOcc/Grid2/ring1/iconSp11").GetComponent<UISprite>();
        getTxt11 = transform.FindChild("unOcc/Grid2/ring1/getTxt11").GetComponent<UILabel>();
        iconSp22 = transform.FindChild("unOcc/Grid2/ring2/iconSp22").GetComponent<UISprite>();
        getTxt22 = transform.FindChild("unOcc/Grid2/ring2/getTxt22").GetComponent<UILabel>();
        iconSp33 = transform.FindChild("unOcc/Grid2/ring3/iconSp33").GetComponent<UISprite>();
        getTxt33 = transform.FindChild("unOcc/Grid2/ring3/getTxt33").GetComponent<UILabel>();
        iconSp44 = transform.FindChild("unOcc/Grid2/ring4/iconSp44").GetComponent<UISprite>();
        getTxt44 = transform.FindChild("unOcc/Grid2/ring4/getTxt44").GetComponent<UILabel>();

        iconSp111 = transform.FindChild("unOcc/Grid3/ring1/iconSp11").GetComponent<UISprite>();
        getTxt111 = transform.FindChild("unOcc/Grid3/ring1/getTxt11").GetComponent<UILabel>();
        iconSp222 = transform.FindChild("unOcc/Grid3/ring2/iconSp22").GetComponent<UISprite>();
        getTxt222 = transform.FindChild("unOcc/Grid3/ring2/getTxt22").GetComponent<UILabel>();
        iconSp333 = transform.FindChild("unOcc/Grid3/ring3/iconSp33").GetComponent<UISprite>();
        getTxt333 = transform.FindChild("unOcc/Grid3/ring3/getTxt33").GetComponent<UILabel>();
        iconSp444 = transform.FindChild("unOcc/Grid3/ring4/iconSp44").GetComponent<UISprite>();
        getTxt444 = transform.FindChild("unOcc/Grid3/ring4/getTxt44").GetComponent<UILabel>();

        ownTxt1 = transform.FindChild("own/ring1/ownTxt1").GetComponent<UILabel>();
        ownTxt2 = transform.FindChild("own/ring2/ownTxt2").GetComponent<UILabel>();
        allianceTxt = transform.FindChild("own/allianceTxt").GetComponent<UILabel>();
        playerTxt = transform.FindChild("own/playerTxt").GetComponent<UILabel>();

        Grid1 = transform.FindChild("own/Grid1");
        Grid2 = transform.FindChild("own/Grid2");
        // Static captions are set once here; show only writes the per-tile values.
        ringTxt1.text = Manager.Language.GetString("WorldWarMenuTip2.ringTxt1");
        rewardTxt.text = Manager.Language.GetString("WorldWarMenuTip2.rewardTxt");
        extraTxt.text = Manager.Language.GetString("WorldWarMenuTip2.extraTxt");
        ringTxt1.text = Manager.Language.GetString("WorldWarMenuTip2.ringTxt1");

        hurtList = new System.Collections.Generic.List<UILabel>();
        powerList = new System.Collections.Generic.List<UILabel>();

        // Counts from 1 to childCount and expects the children to be named hurtTxt1, hurtTxt2 and
        // so on; any other child name makes the lookup fail.
        for (int i = 1; i <= Grid1.childCount; i++)
        {
            var label = Grid1.FindChild(string.Format("hurtTxt{0}", i)).GetComponent<UILabel>();
            hurtList.Add(label);
        }

        for (int i = 1; i <= Grid2.childCount; i++)
        {
            var label = Grid2.FindChild(string.Format("powerTxt{0}", i)).GetComponent<UILabel>();
            powerList.Add(label);
        }

        iconList1 = new System.Collections.Generic.List<UISprite>();
        iconList2 = new System.Collections.Generic.List<UISprite>();
        iconList3 = new System.Collections.Generic.List<UISprite>();
        txtList1 = new System.Collections.Generic.List<UILabel>();
        txtList2 = new System.Collections.Generic.List<UILabel>();
        txtList3 = new System.Collections.Generic.List<UILabel>();
        iconList1.Add(iconSp1);
        iconList1.Add(iconSp2);
        iconList1.Add(iconSp3);
        iconList1.Add(iconSp4);
        iconList2.Add(iconSp11);
        iconList2.Add(iconSp22);
        iconList2.Add(iconSp33);
        iconList2.Add(iconSp44);
        txtList1.Add(getTxt1);
        txtList1.Add(getTxt2);
        txtList1.Add(getTxt3);
        txtList1.Add(getTxt4);
        txtList2.Add(getTxt11);
        txtList2.Add(getTxt22);
        txtList2.Add(getTxt33);
        txtList2.Add(getTxt44);
        iconList3.Add(iconSp111);
        iconList3.Add(iconSp222);
        iconList3.Add(iconSp333);
        iconList3.Add(iconSp444);
        txtList3.Add(getTxt111);
        txtList3.Add(getTxt222);
        txtList3.Add(getTxt333);
        txtList3.Add(getTxt444);
        // All reward slots start hidden; show turns on only as many as the reward strings produce.
        for (int i = 0; i < 4; i++)
        {
            iconList1[i].gameObject.SetActive(false);
            iconList2[i].gameObject.SetActive(false);
            iconList3[i].gameObject.SetActive(false);
            txtList1[i].gameObject.SetActive(false);
            txtList2[i].gameObject.SetActive(false);
            txtList3[i].gameObject.SetActive(false);
        }

        ringList1 = new System.Collections.Generic.List<GameObject>();
        ringList2 = new System.Collections.Generic.List<GameObject>();
        ringList3 = new System.Collections.Generic.List<GameObject>();
        // Each ring entry is the nearest NGUI rect above the icon, so hiding it hides the whole
        // slot frame along with its icon and count.
        for (int i = 0; i < 4; i++)
        {
            ringList1.Add(iconList1[i].parent.gameObject);
            ringList2.Add(iconList2[i].parent.gameObject);
            ringList3.Add(iconList3[i].parent.gameObject);
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void show(WorldWarData.TileInfo tinfo)
    {
        _tinfo = tinfo;
        // Static building data for this tile, looked up by tile id; its level and reward strings
        // drive both layouts.
        var wowbInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[tinfo.id];
        // No alliance id means the tile is unoccupied, so the reward preview is shown; otherwise
        // the owner and the rankings are.
        if (string.IsNullOrEmpty(tinfo.alliance_id))
        {
            own.SetActive(false);
            unOcc.SetActive(true);
            // recureTxt sits in a different place in each layout, so each branch moves it.
            recureTxt.transform.localPosition = new Vector3(196f, -50f);
            // Progress reads as caption, level, then step over total: level 3, step 2 and total 5
            // give the caption followed by "3(2/5)".
            ringTxt2.text = Manager.Language.GetString("WorldWarMenuItem.getTxt") + wowbInfo.level + "(" + tinfo.step + "/" + tinfo.total + ")";
            maxTxt.text = Manager.Language.GetString("WorldWarMenuTip2.maxTxt") + wowbInfo.level;
            // The max level text is filled but kept hidden.
            maxTxt.gameObject.SetActive(false);
            // Rows are cleared first so a tile with fewer rewards than the previous one leaves no
            // stale slots visible.
            for (int i = 0; i < 4; i++)
            {
                ringList1[i].SetActive(false);
                ringList2[i].SetActive(false);
                ringList3[i].SetActive(false);
            }

            // Each parsed item fills the next slot in order; each row has four slots, so a reward
            // string is expected to give at most four items.
            var itemList = ResInfo.str2itemList(wowbInfo.first_corps_reward);
            for (int i = 0; i < itemList.Count; i++)
            {
                txtList1[i].text = itemList[i].num + "";
                iconList1[i].spriteName = itemList[i].baseInfo.icon;
                txtList1[i].gameObject.SetActive(true);
                iconList1[i].gameObject.SetActive(true);
                ringList1[i].SetActive(true);
            }
            itemList = ResInfo.str2itemList(wowbInfo.first_rank_reward);
            for (int i = 0; i < itemList.Count; i++)
            {
                txtList2[i].text = itemList[i].num + "";
                iconList2[i].spriteName = itemList[i].baseInfo.icon;
                txtList2[i].gameObject.SetActive(true);
                iconList2[i].gameObject.SetActive(true);
                ringList2[i].SetActive(true);
            }
            // Output is a per-hour rate, so a count of 50 shows as "50/h".
            itemList = ResInfo.str2itemList(wowbInfo.center_output);
            for (int i = 0; i < itemList.Count; i++)
            {
                txtList3[i].text = itemList[i].num + "/h";
                iconList3[i].spriteName = itemList[i].baseInfo.icon;
                txtList3[i].gameObject.SetActive(true);
                iconList3[i].gameObject.SetActive(true);
                ringList3[i].SetActive(true);
            }
        }
        else
        {
            own.SetActive(true);
            unOcc.SetActive(false);
            recureTxt.transform.localPosition = new Vector3(309f, -58f);
            ownTxt1.text = tinfo.alliance;
            ownTxt2.text = Manager.Language.GetString("WorldWarMenuItem.getTxt") + wowbInfo.level + "(" + tinfo.step + "/" + tinfo.total + ")";
            allianceTxt.text = tinfo.first_name;
            playerTxt.text = tinfo.first_owner;
            // All rank labels are hidden first, then one is shown per ranking entry; each ranking
            // needs no more entries than there are labels.
            for (int i = 0; i < hurtList.Count; i++)
            {
                hurtList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < powerList.Count; i++)
            {
                powerList[i].gameObject.SetActive(false);
            }
            // A missing ranking leaves every hurt label hidden.
            if (tinfo.hurt_rank != null)
            {
                for (int i = 0; i < tinfo.hurt_rank.Count; i++)
                {
                    // Each ranking entry is JSON converted to HurtPowerInfo by the world-war data
                    // helper.
                    var info = Data.worldWar.json2info<HurtPowerInfo>(tinfo.hurt_rank[i]);
                    hurtList[i].gameObject.SetActive(true);
                    // NGUI color markup tints the rank number: entry 0 with value 1500 shows "1."
                    // in FFCE52, then the role name, the caption and 1500.
                    hurtList[i].text = string.Format("[FFCE52]{0}.[-]{1}    " + Manager.Language.GetString("WorldWarMenuTip2.hurtList")+ " {2}", i + 1, info.role_name, info.value);
                }
            }
            if (tinfo.power_rank != null)
            {
                for (int i = 0; i < tinfo.power_rank.Count; i++)
                {
                    var info = Data.worldWar.json2info<HurtPowerInfo>(tinfo.power_rank[i]);
                    powerList[i].gameObject.SetActive(true);
                    powerList[i].text = string.Format("[FFCE52]{0}.[-]{1}   " + Manager.Language.GetString("WorldWarMenuTip2.powerList")+ " {2}", i + 1, info.role_name, info.value);
                }
            }
        }
        // Any timer from an earlier show is cancelled before a new one starts; otherwise repeated
        // calls would stack callbacks on the same label.
        CancelInvoke("showRecureTxt");
        // A zero expiry means no countdown, so the label starts hidden.
        recureTxt.gameObject.SetActive(tinfo.revive_expire != 0);
        // Called at once so the label is correct before the first repeat one second later.
        showRecureTxt();
        InvokeRepeating("showRecureTxt", 1, 1);

        CancelInvoke("showProtectTxt");
        protectTxt.gameObject.SetActive(tinfo.protect != 0);
        showProtectTxt();
        InvokeRepeating("showProtectTxt", 1, 1);
    }

    /// <summary>
    /// Remaining seconds are the expiry minus the role's local time, so expiry 1000 at local time
    /// 940 leaves 60. Once the value is negative, the timer stops itself, hides the label and shows
    /// progress as total over total.
    /// </summary>
    private void showRecureTxt()
    {
        var time = _tinfo.revive_expire - Data.role.local_time;
        if (time >= 0)
        {
            recureTxt.text = string.Format(Manager.Language.GetString("WorldWarMenuTip2.recureTxt"), StringUtil.timeFormat(time, false, false));
        }
        else
        {
            CancelInvoke("showRecureTxt");
            recureTxt.gameObject.SetActive(false);
            var wowbInfo = (wow_alliance_building_info)Cache.WowAllianceBuildingInfoList[_tinfo.id];
            // Writes the finished progress to whichever layout show used for this tile.
            if (string.IsNullOrEmpty(_tinfo.alliance_id))
            {
                ringTxt2.text = Manager.Language.GetString("WorldWarMenuItem.getTxt") + wowbInfo.level + "(" + _tinfo.total + "/" + _tinfo.total + ")";
            }
            else
            {
                ownTxt2.text = Manager.Language.GetString("WorldWarMenuItem.getTxt") + wowbInfo.level + "(" + _tinfo.total + "/" + _tinfo.total + ")";
            }
        }
    }

    private void showProtectTxt()
    {
        // Same countdown as showRecureTxt, but for the protection expiry, with no progress update
        // when it ends.
        var time = _tinfo.protect - Data.role.local_time;
        if (time >= 0)
        {
            protectTxt.text = string.Format(Manager.Language.GetString("WorldWarMenuItem.protectTxt"), StringUtil.timeFormat(time, false, false));
        }
        else
        {
            CancelInvoke("showProtectTxt");
            protectTxt.gameObject.SetActive(false);
        }
    }
}
