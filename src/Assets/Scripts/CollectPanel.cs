/*
 * Drives a hero collection panel. On enable it registers socket callbacks, asks the server for
 * collection info and builds the set of collection ids that the player's owned heroes belong to.
 * When the info reply arrives, the collection data is initialized, every known id is merged in and
 * the first tab is listed with tab visibility and tip badges worked out. The tabs filter entries
 * by appraise tier, and selecting an entry fills the name, the description, up to eight hero slots
 * and the effect text. A set reply updates per-chapter counts and cpi and then refreshes the
 * current selection, which _selectInfo and _lastSelect carry between these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using static Debuger;

public class CollectPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
    public GameObject detalBtn;
    public GameObject perBtn;
    public UIToggle btn1;
    public UIToggle btn2;
    public UIToggle btn3;
    public UIToggle btn4;
    public TipSign awardTip;
    public TipSign tip1;
    public TipSign tip2;
    public TipSign tip3;
    public TipSign tip4;
    public UIGrid heroGrid;
    public CollectHeroItem hero1;
    public CollectHeroItem hero2;
    public CollectHeroItem hero3;
    public CollectHeroItem hero4;
    public CollectHeroItem hero5;
    public CollectHeroItem hero6;
    public CollectHeroItem hero7;
    public CollectHeroItem hero8;
    public CollectScrollView collectlist;
    public GameObject battleBtn;
    public GameObject BG;
    public CollectBattlePanel collectBattlePanel;
    /// <summary>
    /// Eight hero slots in fixed order, filled in Awake; showSelectHeros uses slot i for the i-th
    /// id in a collection's req_item.
    /// </summary>
    private CollectHeroItem[] heroList;
    /// <summary>
    /// Becomes true after the first enable, so tab labels are written from chapter names only once.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// Collection ids, as strings, reached through owned heroes; rebuilt on every enable without
    /// duplicates.
    /// </summary>
    private ArrayList getCArr;
    /// <summary>
    /// Keys of Data.collect.collectList, built in infoCallBack; while null, showTypeList returns at
    /// once.
    /// </summary>
    private ArrayList allCArr;
    private hero_collect_info _selectInfo;
    private CollectItem _lastSelect;

    public UILabel nameTxt;
    public UILabel descTxt;
    public UILabel effectTxt;
    public UILabel perTxt;
    public UILabel cpiTxt;

    private UILabel moduletitleTxt;
    private UILabel promptTxt;
    private UILabel perTxt1;
    private UILabel fettersTxt1;
    private UILabel fettersTxt2;
    private UILabel fettersTxt3;
    private UILabel fettersTxt4;
    private UILabel fettersTxt11;
    private UILabel fettersTxt22;
    private UILabel fettersTxt33;
    private UILabel fettersTxt44;
    private UILabel battleTxt;

    /// <summary>
    /// The child paths must match the prefab hierarchy, because FindChild returns null for a
    /// missing path and the GetComponent call on it then fails; battleBtn must already be assigned.
    /// </summary>
    private void InitPanel(){
        moduletitleTxt = transform.FindChild("BG/Label").GetComponent<UILabel>();
        promptTxt = transform.FindChild("BG/TipPanel/bg/Label").GetComponent<UILabel>();
        perTxt1 = transform.FindChild("BG/perBtn/perTxt").GetComponent<UILabel>();
        fettersTxt1 = transform.FindChild("BG/btnGrid/tabBtn1/Label").GetComponent<UILabel>();
        fettersTxt2 = transform.FindChild("BG/btnGrid/tabBtn2/Label").GetComponent<UILabel>();
        fettersTxt3 = transform.FindChild("BG/btnGrid/tabBtn3/Label").GetComponent<UILabel>();
        fettersTxt4 = transform.FindChild("BG/btnGrid/tabBtn4/Label").GetComponent<UILabel>();
        fettersTxt11 = transform.FindChild("BG/btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
        fettersTxt22 = transform.FindChild("BG/btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
        fettersTxt33 = transform.FindChild("BG/btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
        fettersTxt44 = transform.FindChild("BG/btnGrid/tabBtn4/Animation/highLight/Label").GetComponent<UILabel>();
        battleTxt = battleBtn.transform.FindChild("Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    /// <summary>
    /// All eight tab labels, plain and highlighted, get the same text; OnEnable later replaces the
    /// plain labels with chapter names on first enable.
    /// </summary>
    private void InitDefaultUIlabel(){
        moduletitleTxt.text = Manager.Language.GetString("CollectPanel.moduletitleTxt");
        promptTxt.text = Manager.Language.GetString("CollectPanel.promptTxt");
        perTxt1.text = Manager.Language.GetString("CollectPanel.perTxt1");
        fettersTxt1.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt2.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt3.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt4.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt11.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt22.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt33.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        fettersTxt44.text = Manager.Language.GetString("CollectPanel.fettersTxt");
        battleTxt.text = Manager.Language.GetString("CollectPanel.battleTxt");
    }
    // Use this for initialization
    public void Awake() {
        InitPanel();
        // Every button shares ButtonClick, which tells the buttons apart by comparing the sender.
        UIEventListener.Get(returnBtn).onClick = this.ButtonClick;
        UIEventListener.Get(detalBtn).onClick = this.ButtonClick;
        UIEventListener.Get(perBtn).onClick = this.ButtonClick;
        UIEventListener.Get(btn1.gameObject).onClick = this.ButtonClick;
        UIEventListener.Get(btn2.gameObject).onClick = this.ButtonClick;
        UIEventListener.Get(btn3.gameObject).onClick = this.ButtonClick;
        UIEventListener.Get(btn4.gameObject).onClick = this.ButtonClick;
        UIEventListener.Get(battleBtn).onClick = this.ButtonClick;
        // detalBtn also gets a press handler, so its tooltip shows while it is held and hides on
        // release.
        UIEventListener.Get(detalBtn).onPress = onPress;

        heroList = new CollectHeroItem[8];
        
        heroList[0] = this.hero1;
        heroList[1] = this.hero2;
        heroList[2] = this.hero3;
        heroList[3] = this.hero4;
        heroList[4] = this.hero5;
        heroList[5] = this.hero6;
        heroList[6] = this.hero7;
        heroList[7] = this.hero8;
    }

    /// <summary>
    /// state is true on press and false on release.
    /// </summary>
    void onPress(GameObject go, bool state)
    {
        if (state)
        {
            string str = Manager.Language.GetString("CollectPanel.str");
            UITooltip.Show(str);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    private void ButtonClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == returnBtn) {
            main.showIndexPanel();
        } else if (go == perBtn) {

            // _selectInfo is null when the current tab listed nothing, because showTypeList clears
            // it and only showSelect sets it again; in that case a tip is shown and no reward
            // panel opens.
            if (this._selectInfo == null) {
                Tip.show("[FF0000]还没有该阶段卡牌", 20);
                return;
            }


            main.showCollectRewardPanel(this._selectInfo.chapter);

            awardTip.hide();

        } else if (go == btn1.gameObject) {
            // Tab clicks call showTypeList without checkTip, so tab visibility and the other
            // badges stay as they were; only the clicked tab's badge is hidden.
            this.showTypeList(1);

            tip1.hide();

        } else if (go == btn2.gameObject) {
            this.showTypeList(2);

            tip2.hide();

        } else if (go == btn3.gameObject) {
            this.showTypeList(3);

            tip3.hide();

        } else if (go == btn4.gameObject) {
            this.showTypeList(4);

            tip4.hide();

        } else if (go == battleBtn) {
            // Swaps the main view for the battle panel; OnEnable switches back to BG.
            this.BG.gameObject.SetActive(false);
            this.collectBattlePanel.gameObject.SetActive(true);
        }
    }

    void OnEnable() {
        if (Socket != null) {
            // Callbacks are registered before Collect_getinfo is sent so the reply reaches
            // infoCallBack; OnDisable removes both.
            Socket.addCallBack(CMD.Collect_getinfo, this.infoCallBack);
            Socket.addCallBack(CMD.Collect_set, this.setCallBack);
            Socket.Send(CMD.Collect_getinfo);

            this.show();

            this.BG.SetActive(true);
            this.collectBattlePanel.gameObject.SetActive(false);

            if (this.isFirst == false) {
                this.isFirst = true;
                int index = 1;
                Hashtable hash = Cache.HeroCollectChapterList;
                // Labels go to tabBtn1, tabBtn2 and so on in the Hashtable's enumeration order,
                // one per chapter entry.
                foreach (DictionaryEntry e in hash) {
                    hero_collect_chapter info = (hero_collect_chapter)e.Value;
                    UILabel lb = transform.FindChild("BG/btnGrid/tabBtn" + index + "/Label").GetComponent<UILabel>();
                    lb.text = info.chapter_name;
                    index++;
                }
            }


            // showList maps a hero sysid to comma-separated collection ids; for example owned
            // heroes mapping to "3,7" and "7" give getCArr ["3","7"].
            Hashtable showList = Cache.HeroCollectInfoIndexsList;

            // This local list of owned heroes hides the heroList field inside OnEnable.
            ArrayList heroList = Data.bag.getItemByType(ItemInfo.TypeHero);
            int count = heroList.Count;
            getCArr = new ArrayList();
            for (int i = 0; i < count; ++i)
            {
                ItemInfo info = (ItemInfo)heroList[i];
                string indexString = (string)showList[info.sysid];
                if (!string.IsNullOrEmpty(indexString)) {
                    string[] infos = StringUtil.Split(indexString, ",");

                    for (int j = 0; j < infos.Length; ++j)
                    {
                        if (getCArr.IndexOf(infos[j]) == -1)
                        { 
                            this.getCArr.Add(infos[j]);
                        }
                    }
                }
            }

            this.collectlist.Reposition();

            // Tab 1 is forced on and tabs 2-4 are hidden here; showTypeList(1, true) from
            // infoCallBack turns a tab back on when some entry belongs to its chapter.
            this.btn1.value = true;
            this.btn2.gameObject.SetActive(false);
            this.btn3.gameObject.SetActive(false);
            this.btn4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lists the owned-hero ids first, then every other id from allCArr, and keeps entries by
    /// appraise: tab 1 takes 3 or less, tab 2 exactly 4, tab 3 exactly 5, tab 4 above 5. With
    /// checkTip, tab visibility and badges are worked out from every id, not only the listed ones.
    /// </summary>
    private void showTypeList(int type, bool checkTip = false)
    {
        if (this.allCArr == null)
            return;

        // Cleared so that an empty tab leaves no selection; showSelect on the first listed item
        // sets it again.
        this._selectInfo = null;

        ArrayList list = new ArrayList();

        ArrayList tmpCArr = (ArrayList)this.getCArr.Clone();
        for(int i = 0; i < this.allCArr.Count; ++i)
        {
            if (!tmpCArr.Contains(this.allCArr[i]))
            {
                tmpCArr.Add(this.allCArr[i]);
            }
        }

        int count = tmpCArr.Count;
        for (int i = 0; i < count; ++i) {
            // Ids are kept as strings but HeroCollectInfoList is keyed by int.
            int sysId = Convert.ToInt32(tmpCArr[i]);

            hero_collect_info info = (hero_collect_info)Cache.HeroCollectInfoList[sysId];

            

            if (type == 1) {
                if(info.appraise <= 3)
                    list.Add(info);
            } else if (type == 2) {
                if (info.appraise == 4)
                    list.Add(info);
            } else if(type == 3){
                if (info.appraise == 5)
                    list.Add(info);
            } else if (type == 4) {
                if (info.appraise > 5)
                    list.Add(info);
            }

            if (checkTip == true) {
                // The activeSelf checks make showing sticky: once any entry of chapter 2 shows
                // btn2, entries of other chapters cannot hide it again.
                if(this.btn2.gameObject.activeSelf == false)
                    this.btn2.gameObject.SetActive(info.chapter == 2);
                if (this.btn3.gameObject.activeSelf == false)
                    this.btn3.gameObject.SetActive(info.chapter == 3);
                if (this.btn4.gameObject.activeSelf == false)
                    this.btn4.gameObject.SetActive(info.chapter == 4);

                

                // The loop body does not use j, so each pass repeats the same check; it stops at
                // the first pass when the entry's chapter equals type, or once a badge is shown.
                string[] ids = StringUtil.Split(info.req_item, ",");
                for (int j = 0; j < ids.Length; j++) {
                    TipSign sign = null;

                    // Entries of the chapter whose tab is being listed never get a badge here.
                    if (type == info.chapter)
                        break;

                    switch(info.chapter)
                    {
                        case 1:
                            sign = this.tip1;
                            break;
                        case 2:
                            sign = this.tip2;
                            break;
                        case 3:
                            sign = this.tip3;
                            break;
                        case 4:
                            sign = this.tip4;
                            break;
                    }

                    if (sign != null && sign.gameObject.activeSelf == false)
                    {
                        if (Data.collect.canTip(info) == true) { 
                            sign.show(1, true);
                            break;
                        }
                    }
                }
            }
        }

        // Slots are hidden and the list emptied before rebuilding; selecting the first new item
        // fills the slots again.
        for(int i = 0; i < this.heroList.Length; ++i)
        {
            this.heroList[i].hide();
        }
        this.collectlist.removeItems();

        count = list.Count;
        for (int i = 0; i < count; i++)
        {
            hero_collect_info info = (hero_collect_info)list[i];
            CollectItem item = this.collectlist.addItem(info, this);
            if (i == 0)
            {
                this.showSelect(info, item);
            }
        }
        this.collectlist.Reposition();

        this.showCpi();

        // Badge value 1 when Data.collect.canReward allows a reward for the chapter, otherwise 0.
        if (this._selectInfo != null)
        {
            this.awardTip.show(Data.collect.canReward(this._selectInfo.chapter) ? 1 : 0, true);
        }
    }

    /// <summary>
    /// Stores the reply's count and cpi under its chapter, rebuilds that id's CollectInfo from the
    /// data.list object with keys and values as strings, and marks it done when the entry count
    /// equals req_num; for example req_num 3 with three keys gives done true. The view then
    /// refreshes from the current selection, not from the id in the reply.
    /// </summary>
    public void setCallBack(JsonData msg)
    {
        string id = msg["data"]["id"].ToString();
        int count = Convert.ToInt32(msg["data"]["count"].ToString());

        int cpi = Convert.ToInt32(msg["data"]["cpi"].ToString());

        int chapter = Convert.ToInt32(msg["data"]["chapter"].ToString());

        Data.collect.countList[chapter] = count;
        Data.collect.cpiList[chapter] = cpi;

        JsonData listData = msg["data"]["list"];

        CollectData.CollectInfo info = new CollectData.CollectInfo();
        info.id = Convert.ToInt32(id);
        JsonData str = listData;
        info.list = new Hashtable();
        // Casting JsonData to IDictionary lets the object's members be enumerated as
        // DictionaryEntry pairs.
        IDictionary _key = str;
        foreach (DictionaryEntry de in _key)
        {
            string key = de.Key.ToString();
            string value = de.Value.ToString();
           
            info.list.Add(key, value);
        }


        
        Hashtable list = Cache.HeroCollectInfoList;
        hero_collect_info ji = (hero_collect_info)list[info.id];
 

        info.done = ji.req_num == info.list.Count;

        Data.collect.collectList[id] = info;

        this.showSelectHeros(this._selectInfo);
        if (this._lastSelect != null)
        {
            this._lastSelect.show(this._selectInfo);
            this._lastSelect.tipNum.hide();
        }

        this.awardTip.show(Data.collect.canReward(this._selectInfo.chapter) ? 1 : 0, true);

        this.showCpi();
    }

    /// <summary>
    /// Initializes the collection data from the reply, refreshes the slots, collects every id as a
    /// string and lists tab 1 with checkTip on.
    /// </summary>
    public void infoCallBack(JsonData msg) {
        Data.collect.initData(msg["data"]); 
        Data.collect.init();
        
        this.updateHero();

        this.allCArr = new ArrayList();
        foreach (DictionaryEntry e in Data.collect.collectList)
        {
            string id = e.Key.ToString();
            this.allCArr.Add(id);
        }

        this.showTypeList(1, true);
    }

    /// <summary>
    /// Shown power is the chapter's stored cpi times the number of entries in Data.hero.fightList;
    /// for example cpi 50 with 4 entries shows 200. A chapter with no stored cpi shows 0, and
    /// nothing is written before Data.collect.Init is set or while nothing is selected.
    /// </summary>
    private void showCpi()
    {
        if (Data.collect.Init == false ||
            this._selectInfo == null)
            return;

        int cpi = 0;

        if (Data.collect.cpiList.ContainsKey(this._selectInfo.chapter))
            cpi = (int)Data.collect.cpiList[this._selectInfo.chapter];

        cpi *= Data.hero.fightList.Count;

        this.cpiTxt.text = cpi + "";
    }

    void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.Collect_getinfo, this.infoCallBack);
            Socket.removeCallBack(CMD.Collect_set, this.setCallBack);

            // Resets the collectTip value to 0 on Data.collect when the panel closes.
            Data.collect.update("collectTip", 0);
        }

        // Stops any Invoke calls pending on this behaviour.
        this.CancelInvoke();
    }

    private void show() {
       
    }

    /// <summary>
    /// Removes the highlight from the previous item and highlights the new one, then fills the
    /// name, description and hero slots from info.
    /// </summary>
    public void showSelect(hero_collect_info info, CollectItem qItem) {
        if (this._lastSelect != null)
        {
            this._lastSelect.select.SetActive(false);
        }
        qItem.show(info);
        this._lastSelect = qItem;
        this._selectInfo = info;

        this.nameTxt.text = HeroConstants.getHeroName(info.name, info.appraise);
        this.descTxt.text = info.desc;

        qItem.tipNum.hide();

        qItem.select.SetActive(true);

        this.showSelectHeros(info);
    }

    /// <summary>
    /// Writes the chapter's count into perTxt and shows one slot per id in req_item, counting the
    /// slots whose has flag is set. The effect text lists each property, then a line with owned
    /// count, req_num and a rate. The rate comes from the property named rate_ plus the owned count
    /// on the hero_collect_count row keyed by req_num; for example 2 owned reads rate_2, while 0
    /// owned gives rate 0 without a lookup.
    /// </summary>
    private void showSelectHeros(hero_collect_info info)
    {
        if (Data.collect.collectList != null)
        {



            int count = 0;
            if (Data.collect.countList.ContainsKey(info.chapter))
                count = (int)Data.collect.countList[info.chapter];

            this.perTxt.text = string.Format(Manager.Language.GetString("CollectPanel.perTxt"), count);

            int hasIncount = 0;

            for (int i = 0; i < this.heroList.Length; i++)
            {
                this.heroList[i].hide();
            }

            string[] infos = StringUtil.Split(info.req_item, ",");
            for (int i = 0; i < infos.Length; i++)
            {
                string sysId = infos[i];

                ItemInfo heroInfo = ItemInfo.createItemInfoByBaseId(sysId, 1);

                this.heroList[i].show(heroInfo, info.id, i);

                hasIncount = this.heroList[i].has ? hasIncount + 1 : hasIncount;
            }

            this.heroGrid.Reposition();

            // effect_value holds key:value pairs separated by semicolons; for example "a:10;b:5"
            // gives two green segments, each with the "Equip.prop." text for its key, joined by "
            // 、" and ending in a newline.
            string[] effectInfos = StringUtil.Split(info.effect_value, ";");

            string txt = Manager.Language.GetString("CollectPanel.showStr");
            for (int i = 0; i < effectInfos.Length; i ++ )
            {
                string[] prop = StringUtil.Split(effectInfos[i], ":");

                txt += " [00ff00]" + Manager.Language.GetString("Equip.prop." + prop[0]) + " " + prop[1] + "[-]";

                if (i != effectInfos.Length - 1) {
                    txt += " 、";
                }else{
                    txt += "\n";
                }
            }

            int rate = 0;
            if (hasIncount > 0)
            {
                hero_collect_count cinfo = (hero_collect_count)Cache.HeroCollectCountList[info.req_num];

                Type type = cinfo.GetType();
                System.Reflection.PropertyInfo rateInfo = type.GetProperty("rate_" + hasIncount);

                rate = (int)rateInfo.GetValue(cinfo, null);
            }

            txt += string.Format(Manager.Language.GetString("CollectPanel.showStr1"), hasIncount, info.req_num, rate);

            this.effectTxt.text = txt;
        }
    }

    /// <summary>
    /// Asks each of the eight slots to refresh itself; infoCallBack calls this after the collection
    /// data is loaded.
    /// </summary>
    public void updateHero()
    {
        for (int i = 0; i < this.heroList.Length; i++)
        {
            this.heroList[i].update();
        }
    }
}
