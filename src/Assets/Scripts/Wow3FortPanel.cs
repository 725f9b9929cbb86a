/*
 * Drives the slide-up panel for the player's own fortress. It shows the fort's name and level,
 * four troop slots, and either an upgrade button or a speed-up button with a countdown, all read
 * from Data.worldWar.fort. showMovie slides the bottom block in and only then calls show, which
 * stores the Wow3FortressPanel that the upgrade button uses; hideMovie slides the block out and
 * deactivates the object. While the panel is enabled, socket callbacks for conscription, retreat,
 * troop finish, world notifications and fortress upgrade edit the shared fort data in place and
 * redraw through show. The inAnim flag keeps a press on the dark backdrop from starting a hide
 * while a slide is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class Wow3FortPanel : BaseMonoBehaviour {
    private UILabel nameTxt;//Role name
    private UILabel levelTxt;//Level
    private GameObject upBtn;//Direct promotion button
    private UILabel maxLevelTxt;//Up of the highest level
    private UILabel upTxt;//Upgrade text
    private GameObject black;
    private GameObject quickBtn;//Rapid promotion button
    private UILabel quickTxt;// Rapid Promotion text
    private UILabel timeTxt;//time
    private GameObject bottom;//Bottom
    private Transform Grid;
    private List<Wow3MainItem> itemList;
    public Wow3BattleItemScrollView scrollView;
    public Wow3FortDetailPanel detailPanel;
    public WorldWarMap map;
    private Wow3FortressPanel _fortresspanel;

    /// <summary>
    /// Starts true, so the backdrop ignores presses until the first slide-in completes. showMovie
    /// and hideMovie set it true when they start and false in their final tween callback.
    /// </summary>
    bool inAnim = true;

    void Awake() {
        InitPanel();
    }
    /// <summary>
    /// InitPanel
    /// </summary>
    void InitPanel() {
        nameTxt = transform.FindChild("bottom/nameTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("bottom/levelTxt").GetComponent<UILabel>();
        upBtn = transform.FindChild("bottom/upBtn").gameObject;
        maxLevelTxt = transform.FindChild("bottom/levelTxt/maxLevelTxt").GetComponent<UILabel>();
        upTxt = transform.FindChild("bottom/upBtn/upTxt").GetComponent<UILabel>();
        black = transform.FindChild("black").gameObject;
        bottom = transform.FindChild("bottom").gameObject;
        Grid = transform.FindChild("bottom/Scroll View-/Grid2");
        quickBtn = transform.Find("bottom/quickBtn").gameObject;
        quickTxt = transform.Find("bottom/quickBtn/quickTxt").GetComponent<UILabel>();
        timeTxt = transform.Find("bottom/timeTxt").GetComponent<UILabel>();
        upTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.okTxt");
        quickTxt.text= Manager.Language.GetString("Wow3ScienceMissionPanel.accTxt");
        itemList = new List<Wow3MainItem>();
        // The grid must hold children named Wow3BattleItem1 to Wow3BattleItem4. itemList index 0
        // holds Wow3BattleItem1, so the list order is the slot order that show relies on.
        for (int i = 1; i <=4; i++)
        {
            Wow3MainItem item = Grid.FindChild(string.Format("Wow3BattleItem{0}", i)).GetComponent<Wow3MainItem>();
            itemList.Add(item);
        }
        UIEventListener.Get(quickBtn).onClick = onMouseClick;
        UIEventListener.Get(upBtn).onClick = onMouseClick;
        // Pressing the backdrop closes the panel, but only when no slide tween is running.
        UIEventListener.Get(black).onPress = (go, press) => {
            if (!inAnim) {
                hideMovie();
            }
        };
    }
    /// <summary>
    /// onMouseClick
    /// </summary>
    /// <param name="go"></param>
    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == upBtn) {
            // Opens the fortress panel stored by show; that field stays null until show has been
            // called with a non-null panel.
            _fortresspanel.show();
        }
        else if(go == quickBtn)
        {
            // Speed-up path: the diamond cost from the wow_fortress_immediately_cost setting is
            // only inserted into the confirmation text. On confirmation the server is asked to
            // finish the build for the fort at its stored coordinates.
            setting_info info_s = (setting_info)Cache.SettingInfo["wow_fortress_immediately_cost"];
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Wow3FortPanel.DiamondsDialog.tip"), info_s .value), Data.checkDiamondsTip(DiamondsTip.Wow3FortUp), (boo, check) =>
            {
                if (boo)
                {
                    var json = new LitJson.JsonData();
                    json["x"] = Data.worldWar.fort.x;
                    json["y"] = Data.worldWar.fort.y;
                    Socket.Send(CMD.WorldWar_speedFortress, json);

                    // check is the dialog's checkbox state; when it is set, the Wow3FortUp tip key
                    // is recorded through Data.addDiamondsTip, and Data.checkDiamondsTip feeds
                    // that key's state back into the dialog next time.
                    if (check) {
                        Data.addDiamondsTip(DiamondsTip.Wow3FortUp);
                    }
                }
            }, null);
        }
    }
    void OnEnable()
    {
        // Handlers are registered only when Socket is set, and OnDisable removes the same five, so
        // none of them run while the panel is inactive.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
            Socket.addCallBack(CMD.WorldWar_retreat, onRetreat);
            Socket.addCallBack(CMD.WorldWar_finish, onFinish);
            Socket.addCallBack(CMD.WorldWar_notify, onNotifyInfo);
            Socket.addCallBack(CMD.WorldWar_upfortress, onUpFortress);
        }
    }
    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
            Socket.removeCallBack(CMD.WorldWar_retreat, onRetreat);
            Socket.removeCallBack(CMD.WorldWar_finish, onFinish);
            Socket.removeCallBack(CMD.WorldWar_notify, onNotifyInfo);
            Socket.removeCallBack(CMD.WorldWar_upfortress, onUpFortress);
        }
    }
    /// <summary>
    /// onUpFortress
    /// </summary>
    /// <param name="msg"></param>
    void onUpFortress(LitJson.JsonData msg)
    {
        // An upgrade reply from the server slides this panel away.
        hideMovie();
    }
    /// <summary>
    /// onNotifyInfo
    /// </summary>
    /// <param name="msg"></param>
    void onNotifyInfo(LitJson.JsonData msg) {
        IDictionary data = msg["data"];
        // Missing keys fall back to 0, so a message without a type never passes the check below.
        var type = data.Contains("type") ? (int)msg["data"]["type"] : 0;
        var x = data.Contains("x") ? (int)msg["data"]["x"] : 0;
        var y = data.Contains("y") ? (int)msg["data"]["y"] : 0;
        if (type == 9 && Data.worldWar.fort.x == x && Data.worldWar.fort.y == y)//Upgrade completion upgrade
        {
               // The cached level is raised by one locally rather than re-read, and the panel
               // switches back from speed-up and timer to the upgrade button.
               upBtn.SetActive(true);
               quickBtn.SetActive(false);
               timeTxt.gameObject.SetActive(false);
               Data.worldWar.fort.level++;
               levelTxt.text = Data.worldWar.fort.level.ToString();
        }
    }
    /// <summary>
    /// onFinish
    /// </summary>
    /// <param name="msg"></param>
    void onFinish(LitJson.JsonData msg)
    {
        IDictionary data = msg["data"];
        // A missing troop gives id 0, so no troop is updated, and a missing state gives -1; show
        // is still called at the end in every case.
        int tid = data.Contains("troop") ? (int)msg["data"]["troop"] : 0;
        int state = data.Contains("state") ? (int)msg["data"]["state"] : -1;
        if (tid != 0) {
            for (int i = 0; i < Data.worldWar.fort.troopList.Count; i++)
            {
                var info = Data.worldWar.fort.troopList[i];
                if (info.id == tid)
                {
                    // Server state 1 is stored locally as 2 and state 4 as 0; any other value,
                    // including -1, is copied as is. Example: state 4 for troop 12 sets that
                    // troop's info.state to 0.
                    if (state == 1)
                    {
                        info.state = 2;
                    }
                    else if (state == 4)
                    {
                        info.state = 0;
                    }
                    else {
                        info.state = state;
                    }
                }
                // Compares the open detail panel's troop by reference against each list entry in
                // turn, and refreshes its header when it is showing that entry.
                if (detailPanel != null && detailPanel.gameObject.activeSelf && detailPanel._info == info) {
                    detailPanel.showTopInfo();
                }
            }
        }
        show();
    }
    /// <summary>
    /// onRetreat
    /// </summary>
    /// <param name="msg"></param>
    void onRetreat(LitJson.JsonData msg) {
        // Any retreat reply, whichever troop it concerns, deactivates the panel at once without
        // the slide-out.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// onConscriptDone
    /// </summary>
    /// <param name="msg"></param>
    void onConscriptDone(LitJson.JsonData msg) {
        // Counts the heroes of the detail panel's troop that this message updates; keys of
        // data.list are hero ids and the values are their new counts.
        int addno = 0;
        IDictionary list = msg["data"]["list"];
        var en = list.GetEnumerator();
        while (en.MoveNext()) {
            int hero = System.Convert.ToInt32(en.Key.ToString());
            int num = System.Convert.ToInt32(en.Value.ToString());
            WorldWarData.NewTroopHeroInfo herofinfo = null;
            // Only heroes in the troop held by detailPanel are touched: each gets its count set
            // and its conscript and expire values cleared. Example: list {"105": 300}, with hero
            // 105 in that troop, sets num to 300 and addno to 1.
            if (detailPanel != null && detailPanel._info.heroList.Contains(hero)) {
                 herofinfo = (WorldWarData.NewTroopHeroInfo)detailPanel._info.heroList[hero];
                herofinfo.num = num;
                herofinfo.conscript = 0;
                herofinfo.expire = 0;
                addno++;
            }
        }
        // addno can only be above zero when detailPanel is non-null, so detailPanel can be
        // dereferenced here without a null check.
        if (addno != 0) {
            if (detailPanel.gameObject.activeSelf) {
                detailPanel.checkTroopInfo();
                detailPanel.show();
            }
            // checkConscriptState runs before show, so troops with no conscripting hero left are
            // drawn with their reset state.
            checkConscriptState();
            show();
        }
    }
    /// <summary>
    /// Redraws everything from Data.worldWar.fort. A null argument keeps the previously stored
    /// Wow3FortressPanel, so event-driven redraws call show() with no argument.
    /// </summary>
    public void show(Wow3FortressPanel fortresspanel = null)
    {
        if (fortresspanel != null) {
            _fortresspanel = fortresspanel;
        }
        nameTxt.text = Data.worldWar.fort.name;
        levelTxt.text = Data.worldWar.fort.level.ToString();
        // A buildup of 0 means no build is running. Any other value is the end time that
        // reduceTime counts down to, and the speed-up button and timer replace the upgrade button.
        upBtn.SetActive(Data.worldWar.fort.buildup==0);
        quickBtn.SetActive(!(Data.worldWar.fort.buildup == 0));
        timeTxt.gameObject.SetActive(!(Data.worldWar.fort.buildup == 0));
        if (Data.worldWar.fort.buildup != 0)
        {
            reduceTime();
            // reduceTime is called once right away, so the timer text is correct before the first
            // repeat one second later.
            InvokeRepeating("reduceTime", 1, 1);
        }
        // Slot i (0-based) opens once the fort level reaches i + 1 and holds troopList[i] if that
        // troop exists. Example: level 2 with one troop shows the troop in slot 0, an open empty
        // slot 1 whose overlay opens the battle panel, and locked slots 2 and 3 whose text is
        // formatted with 3 and 4.
        for (int i =0; i < 4; i++)
        {
            if (Data.worldWar.fort.level >= i + 1)
            {
                if (i + 1 <= Data.worldWar.fort.troopList.Count)
                {
                    WorldWarData.NewTroopInfo info = Data.worldWar.fort.troopList[i];
                    itemList[i].isLock = false;
                    itemList[i].show(info);

                    // Handlers are assigned with =, so repeated show calls replace them instead of
                    // stacking them. The item is read from the clicked object, so the detail panel
                    // gets that item's current _info.
                    UIEventListener.Get(itemList[i].gameObject).onClick = (go) => {
                        Wow3MainItem item = go.GetComponent<Wow3MainItem>();
                        detailPanel._info= item._info;
                        detailPanel.show();
                    };
                    // After confirmation, the troop id is read from the button's parent item and a
                    // retreat request is sent; the reply arrives in onRetreat.
                    UIEventListener.Get(itemList[i].transform.Find("backBtn").gameObject).onClick = (go) => {
                        Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("WorldWarBackItem.homeBtn.tip"), delegate(bool yes) {
                            if (yes)
                            {
                               Wow3MainItem item = go.transform.parent.GetComponent<Wow3MainItem>();
                               var json = new LitJson.JsonData();
                              json["troop"] = item._info.id;
                              Socket.Send(CMD.WorldWar_retreat, json);
                            }
                        }, DialogType.sure);
                    };


                }
                else
                {
                    itemList[i].showLock();
                    itemList[i].isLock = false;
                    itemList[i].blackTxt.text = Manager.Language.GetString("Wow3FortPanel.blackTxt.1");
                    UIEventListener.Get(itemList[i].black).onClick = (go) => {
                        hideMovie();
                        // Opens the battle panel with the tile and resource info last held by the
                        // map menu; the 10 is passed through unchanged.
                        main.showWow3BattlePanel(map.mapMenu.tileInfo, map.mapMenu.resInfo,10);
                    };
                }
            }
            else {
                itemList[i].showLock();
                itemList[i].blackTxt.text = string.Format(Manager.Language.GetString("Wow3FortPanel.blackTxt.2"), (i + 1));
            }
            // Deactivating and then reactivating each item fires its OnDisable and OnEnable again
            // after the new data has been applied.
            itemList[i].gameObject.SetActive(false);
            itemList[i].gameObject.SetActive(true);
        }
        scrollView.Reposition();
        // skip2Fort holds a troop id requested by the world war panel. The matching slot's detail
        // is opened, the map moves to the fort's position, and the id is cleared so this runs only
        // once.
        if (main._worldWarPanel.skip2Fort != 0)
        {
            for (int i = 0; i < itemList.Count; i++) {
                Wow3MainItem item = itemList[i];
                if (item._info != null && item._info.id == main._worldWarPanel.skip2Fort)
                {
                    detailPanel._info = item._info;
                    detailPanel.show();
                    break;
                }
            }
            main.showWorldWarPos(Data.worldWar.fort.x, Data.worldWar.fort.y);
            main._worldWarPanel.skip2Fort = 0;
        }
    }
    /// <summary>
    /// checkConscriptState
    /// </summary>
    void checkConscriptState() {
        // For each troop, counts the heroes whose conscript value is non-zero; a troop in state 1
        // with none left is reset to state 0.
        for (int i = 0; i < Data.worldWar.fort.troopList.Count; i++)
        {
            var info = Data.worldWar.fort.troopList[i];
            int conscriptNo = 0;
            var en = info.heroList.GetEnumerator();
            while(en.MoveNext()){
              int heroId =  System.Convert.ToInt32(en.Key.ToString());
              var hero = (WorldWarData.NewTroopHeroInfo)en.Value;
              if (hero.conscript != 0)
              {
                  conscriptNo++;
              }
            }
            if (info.state == 1 && conscriptNo == 0)
            {
                info.state = 0;
            }
        }
    }
    /// <summary>
    /// reduceTime
    /// </summary>
    void reduceTime() {
        // The difference between the build end and the role's local time is formatted as seconds.
        // Example: buildup 1000 and local_time 940 display 60. Once the difference is negative,
        // the repeat is cancelled and zeros are shown.
        int second = Data.worldWar.fort.buildup - Data.role.local_time;
        if (second >= 0)
        {
            timeTxt.text = Manager.Language.GetString("Wow3FortPanel.timeTxt") + StringUtil.timeFormat(second, true);
        }
        else {
            CancelInvoke("reduceTime");
            timeTxt.text = "00:00:00";
        }
    }
    /// <summary>
    /// Animation to appear
    /// </summary>
    public void showMovie(Wow3FortressPanel fortresspanel = null) {

        // The block jumps to -277, overshoots up to 15 in 0.1 s and settles at 0 in another 0.1 s.
        // show runs only after the slide ends, with the panel that was passed in.
        inAnim = true;
        bottom.transform.localPosition=new Vector3(0,-277f,0);

        bottom.transform.DOLocalMoveY(15f, 0.1f).OnComplete(() =>
        {
            bottom.transform.DOLocalMoveY(0, 0.1f).OnComplete(() =>
            {
                inAnim = false;
                show(fortresspanel);
            });
        });
    }
    /// <summary>
    /// Animation to hide
    /// </summary>
    void hideMovie() {
        // Reverses showMovie in 0.07 s steps, from 0 up to 15 and then down to -277. The object is
        // then deactivated, which also unregisters the socket handlers through OnDisable.
        inAnim = true;
        bottom.transform.localPosition = Vector3.zero;
        bottom.transform.DOLocalMoveY(15f, 0.07f).OnComplete(() => {
            bottom.transform.DOLocalMoveY(-277f, 0.07f).OnComplete(() => {
                inAnim = false;
                gameObject.SetActive(false);
            });
        });
    }
}
