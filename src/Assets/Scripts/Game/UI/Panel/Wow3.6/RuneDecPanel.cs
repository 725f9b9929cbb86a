/*
 * Lists runes with heroid 0 in a loop scroll view and sends the server a yield preview and a
 * resolve request for the chosen ones. setRune adds or removes an id, rebuilds a comma-separated
 * id string and requests a preview, whose reply fills the enchant stone label through
 * UpdateDownTxt. OnClicked sends that same string after a confirm dialog, and the resolve reply
 * calls show, which reapplies the stored filter or rebuilds the full list. Socket callbacks exist
 * only while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using DG.Tweening;


public class RuneDecPanel : BaseMonoBehaviour
{
    public LoopScrollView list;
    public UILabel topLeftTxt;
    public GameObject btnDec;
    public UILabel hinotamaTxt;
    public UILabel kinotamaTxt;
    public UILabel mizunotamaTxt;
    public UILabel enchant_stoneTxt;
    public RuneOtherPanel otherPanel;
    UILabel emptyTxt;

    private bool isSel;
    private int currentQuality;
    private int currentShape;
    private int currentSuit;
    private List<int> selRuneId;
    private string resID;

    public UILabel topTxt;
    public UILabel BtnResTxt;
    public UILabel tipTxt;

    void Awake()
    {
        topTxt.text = Manager.Language.GetString("RuneDecPanel.topTxt");
        BtnResTxt.text = Manager.Language.GetString("RuneDecPanel.BtnResTxt");

        setting_info s_info = (setting_info)Cache.SettingInfo["wow_rune_resolve_per"];
        setting_info s_info2 = (setting_info)Cache.SettingInfo["wow_rune_resolve_des"];
        // Regex.Unescape turns escape sequences stored in the setting value, such as a written
        // backslash-n, into real characters.
        tipTxt.text = Regex.Unescape(s_info2.value);
        
        UIEventListener.Get(btnDec).onClick = OnClicked;

        emptyTxt = transform.FindChild("emptyTxt").GetComponent<UILabel>();
        emptyTxt.text = Manager.Language.GetString("RuneDecPanel.emptyTxt");
    }

    private void OnClicked(GameObject go)
    {
        // selRuneId is created only in show, so show must run before a click; with no runes
        // selected nothing happens.
        if (selRuneId.Count != 0)
        {
            // The dialog text is filled with the number of selected runes and the yield from the
            // last preview reply.
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("RuneDecPanel.DecTip1"), selRuneId.Count, enchant_stoneTxt.text), delegate (bool yes) {
                if (yes)
                {
                    JsonData sendData = new JsonData();
                    sendData["id"] = resID;
                    Socket.Send(CMD.WorldWar_resolveRune, sendData);
                }
            });
        }
    }

    void OnEnable()
    {
        otherPanel.Reset(3);
        isSel = false;
        if(Socket)
        {
            Socket.addCallBack(CMD.WorldWar_resolveRune, OnRefreshRune);
            Socket.addCallBack(CMD.WorldWar_resolveRes, UpdateDownTxt);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_resolveRune, OnRefreshRune);
            Socket.removeCallBack(CMD.WorldWar_resolveRes, UpdateDownTxt);
        }

        // Clears decSelect on every rune so the list opens with nothing marked next time.
        if (Data == null) return;
        for (var i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            runeInfo.decSelect = false;
        }
    }

    public void setRune(int id, bool add)
    {
        // The id string is rebuilt from the whole list on each call. Adding does not check whether
        // the id is already present, and Remove drops only the first match.
        resID = string.Empty;
        if (add)
        {
            selRuneId.Add(id);
        }
        else
        {
            if (selRuneId.Contains(id))
            {
                selRuneId.Remove(id);
            }
        }

        JsonData sendData = new JsonData();
        // Example: selRuneId [5, 9] gives "5" on the first pass, then "5,9".
        for (var i = 0; i < selRuneId.Count; i++)
        {
            if (i == 0)
            {
                resID += selRuneId[i];
            }
            else
            {
                resID = resID + ',' + selRuneId[i];
            }
        }
        sendData["id"] = resID;
        // Asks the server for the yield of the current selection. An empty selection still sends
        // an empty id string.
        Socket.Send(CMD.WorldWar_resolveRes, sendData);
    }

    private void UpdateDownTxt(JsonData msg)
    {
        // ResInfo.str2info parses the reward string. A null result shows 0.
        string resstr = msg["data"]["res"].ToString();
        ResInfo resInfo = ResInfo.str2info(resstr);
        int num = resInfo != null ? (int)resInfo.num : 0;
        enchant_stoneTxt.text = num.ToString();
    }

    private void OnRefreshRune(JsonData msg)
    {
        int runeid = (int)msg["data"]["id"];
        show();
    }


    public void show()
    {
        // A filter is still active, so the selection is cleared and the list is rebuilt with the
        // stored quality, shape and suit.
        if (isSel)
        {
            selRuneId = new List<int>();
            resID = string.Empty;
            SelectRuneList(currentQuality,currentShape,currentSuit);
            return;
        }
        selRuneId = new List<int>();
        list.removeItems();
        List<LoopItemData> datas = new List<LoopItemData>();
        // Stays true only when no rune has heroid 0, which shows the empty label.
        bool b = true;
        for (var i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            if (runeInfo.heroid == 0)
            {
                b = false;
                LoopItemData data = new RuneDecItemData(runeInfo);
                datas.Add(data);
            }
        }
        list.Init(datas, OnItemInit);
        list.Reposition();
        emptyTxt.gameObject.SetActive(b);
        // A fresh list has no selection, so the yield label resets and the top label shows the
        // enchant stone count from the bag.
        enchant_stoneTxt.text = "0";
        topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
    }

    public void SelectRuneList(int quality,int shape,int suit)
    {
        list.removeItems();
        List<LoopItemData> datas = new List<LoopItemData>();
        // A zero criterion means no filter on it. Example: quality 3, shape 0, suit 0 keeps
        // quality 3 runes of any shape or suit and sets isSel, so show reapplies this filter after
        // a resolve; all zeros clear isSel.
        bool b = quality == 0;
        bool s = shape == 0;
        bool u = suit == 0;
        currentQuality = quality;
        currentShape = shape;
        currentSuit = suit;
        isSel = !(b && s && u);
        for (var i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo runeInfo = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            if (runeInfo.heroid == 0)
            {
                // Quality, shape and suit come from the static rune table, keyed by sysid.
                wow_rune_info itemData = (wow_rune_info)Cache.WowRuneInfoList[runeInfo.sysid];

                bool isquality = b || itemData.quality == quality;
                bool isshape = s || itemData.shape == shape;
                bool issuit = u || itemData.suit_id == suit;

                if (isquality && isshape && issuit)
                {
                    LoopItemData data = new RuneDecItemData(runeInfo);
                    datas.Add(data);
                }
            }
        }
        list.Init(datas, OnItemInit);
        list.Reposition();
    }

    private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        // If the data is not a RuneDecItemData, the item widget is left as it was.
        RuneDecItemData rdata = data as RuneDecItemData;
        RuneDecItem hItem = item.widget.GetComponent<RuneDecItem>();
        if (rdata != null)
        {
            // The panel passes itself to the item.
            hItem.show(rdata.hInfo,this);
        }
    }

    /// <summary>
    /// Wraps one rune so it can be handed to the loop scroll view as item data.
    /// </summary>
    public class RuneDecItemData : LoopItemData
    {
        public WorldWarRuneData.RuneInfo hInfo;
        public RuneDecItemData(WorldWarRuneData.RuneInfo _hInfo)
        {
            hInfo = _hInfo;
        }
    }
}
