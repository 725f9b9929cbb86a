/*
 * Runs a daily panel with two tabs: six fixed daily activity rows, and a list of active-point
 * tasks with five reward boxes. OnEnable registers socket callbacks and sends Role_quick and
 * ActActive_getinfo. onQuick fills the activity rows, and onInfo loads the active data, marks
 * opened boxes, moves the reward tip and rebuilds the task list. Later reward and box replies
 * update points, rows and boxes in place. OnDisable removes the callbacks, so replies reach the
 * panel only while it is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class DailyPanel : BaseMonoBehaviour {
    public GameObject closeBtn;
    public GameObject btn1, btn2;

    public ItemBox itemBox1,itemBox2,itemBox3,itemBox4,itemBox5,itemBox6;
    public DailyActiveItem activeItem1,activeItem2,activeItem3,activeItem4,activeItem5,activeItem6;

    List<DailyActiveItem> list;
    List<ItemBox> itemList;

    setting_info act_active_desc;

    public DailyActiveScrollView activeList;
    public DailyActiveBox box1, box2, box3, box4, box5;

    /// <summary>
    /// Counters and open flags read from the Role_quick reply by json2info. onQuick turns each pair
    /// into a row's count text, and an *_open value of 0 into that row's ended state.
    /// </summary>
    public class OpenInfo{
        public int friendwar{get;set;}
        public int friendwar_max{get;set;}
        public int maze{get;set;}
        public int rich{get;set;}
        public int leaguewar{get;set;}
        public int leaguewar_step{get;set;} //联盟战积分派发的轮次
        public int leaguewar_open{ get; set;}
        public int arena{get;set;}
        public int arena_open { get; set;}
        public int ladder_card{get;set;}
        public int ladder_open { get; set;}
    }

    /// <summary>
    /// Finds the labels by child path before InitDefaultUIlabel writes localized text into them,
    /// which is why Awake calls this before anything else.
    /// </summary>
    private void InitPanel(){
        title1 = transform.FindChild("title1Txt").GetComponent<UILabel>();
        title2 = transform.FindChild("title2Txt").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("welfareformation/completeRateTxt").GetComponent<UILabel>();
        mainAward = transform.FindChild("dailyformation/mbg1/mainAward").GetComponent<UILabel>();
        rwwcTxt = transform.FindChild("welfareformation/girl/Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel(){
        title1.text = Manager.Language.GetString("DailyPanel.title");
        title2.text = Manager.Language.GetString("DailyPanel.title");
        defaultTxt1.text = Manager.Language.GetString("DailyPanel.defaultTxt1");
        mainAward.text = Manager.Language.GetString("DailyPanel.mainAward");
        rwwcTxt.text = Manager.Language.GetString("DailyPanel.rwwcTxt");
        List<GameObject> tabBtnList = new List<GameObject>();
        tabBtnList.Add(btn1);
        tabBtnList.Add(btn2);
        // Each tab has a highlighted and a gray label, and both get the same string: key
        // DailyPanel.tabBtn.1 for btn1 and .2 for btn2.
        for (int i = 0; i < tabBtnList.Count; i++) {
            UILabel hlUIlabel = tabBtnList[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel grayUIlabel = tabBtnList[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            hlUIlabel.text = Manager.Language.GetString(string.Format("DailyPanel.tabBtn.{0}",(i + 1)));
            grayUIlabel.text = hlUIlabel.text;
        }
    }

    void Awake() {
        InitPanel();
        UIEventListener.Get (closeBtn.gameObject).onClick = onClick;
        UIEventListener.Get (btn2).onClick = onClick;

        list = new List<DailyActiveItem> ();
        list.Add (activeItem1);
        list.Add (activeItem2);
        list.Add (activeItem3);
        list.Add (activeItem4);
        list.Add (activeItem5);
        list.Add (activeItem6);

        itemList = new List<ItemBox> ();
        itemList.Add (itemBox1);
        itemList.Add (itemBox2);
        itemList.Add (itemBox3);
        itemList.Add (itemBox4);
        itemList.Add (itemBox5);
        itemList.Add (itemBox6);

        aList = new List<ItemBox>();
        aList.Add (aBox1);
        aList.Add (aBox2);
        aList.Add (aBox3);
        atList = new List<UILabel> ();
        atList.Add (aTxt1);
        atList.Add (aTxt2);
        atList.Add (aTxt3);

        boxList = new List<DailyActiveBox>();
        boxList.Add (box1);
        boxList.Add (box2);
        boxList.Add (box3);
        boxList.Add (box4);
        boxList.Add (box5);

        tList = new List<GameObject> ();
        for (int i = 1; i <= 5; i++) {
            tList.Add (transform.FindChild ("welfareformation/triangleSp" + i).gameObject);
        }

        for (int i = 0; i < list.Count; i++) {
            UIEventListener.Get (list [i].gameObject).onClick = onItemClick;
        }

        // Box i takes cached box record i+1, so a record's id minus one is its boxList index;
        // onBoxClick, onBox and onInfo rely on this. Each box starts closed, with its glow and
        // claimed sign hidden and its original sprite name saved.
        for (int i = 0; i < boxList.Count; i++) {
            boxList [i].info = Cache.ActActiveBoxList [i + 1] as act_active_box;
            UIEventListener.Get (boxList [i].gameObject).onClick = onBoxClick;
            boxList [i].roundLight = boxList [i].transform.FindChild ("roundLight").gameObject;
            boxList [i].getSign = boxList [i].transform.FindChild ("getSign").gameObject;
            boxList [i].countTxt = boxList [i].transform.FindChild ("countTxt").GetComponent<UILabel> ();
            boxList [i].box = boxList [i].transform.GetComponent<UISprite> ();
            boxList [i].oldName = boxList [i].box.spriteName;

            boxList [i].roundLight.SetActive (false);
            boxList [i].getSign.SetActive (false);
            boxList [i].isOpen = false;
        }
    }

    /// <summary>
    /// Requests opening only when the box is still closed and current points reach its threshold; a
    /// 60-point box clicked with 45 points just shows its tip. The clicked box's tip is always
    /// shown, and a later onBox reply moves it through checkBoxTip.
    /// </summary>
    void onBoxClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        DailyActiveBox boxItem = go.GetComponent<DailyActiveBox> ();
        if (!boxItem.isOpen && boxItem.info.active_point <= Data.activity.activeInfo.point) {
            JsonData json = new JsonData ();
            json ["id"] = boxItem.info.id;
			Socket.Send (CMD.ActActive_box, json, null);
        }
        showBoxTip (boxItem.info.id - 1);
    }

    void onItemClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showDesc (go.GetComponent<DailyActiveItem>().nowInfo);
    }

    /// <summary>
    /// Hides all six reward slots, then shows one slot per item parsed from reward_icon, so slots
    /// beyond the item count stay hidden.
    /// </summary>
    void showDesc(act_active_day info) {
        descTxt.text = string.Format(Manager.Language.GetString("DailyPanel.descTxt"), info.desc);

        for (int i = 0; i < itemList.Count; i++) {
            itemList [i].gameObject.SetActive (false);
        }

        List<ItemInfo> iconList = ResInfo.str2itemList (info.reward_icon);

        for (int i = 0; i < iconList.Count; i++) {
            itemList [i].gameObject.SetActive (true);
            itemList [i].show (iconList [i], false);
        }
    }

	/// <summary>
	/// The close button returns to the index panel. The second tab hides the tip sign and clears
	/// the role's act_active count.
	/// </summary>
	void onClick(GameObject go){
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (closeBtn == go) {
            main.hideDailyPanel ();
            main.showIndexPanel ();
        } else if (btn2 == go) {
            tipActive.hide ();
            Data.role.act_active = 0;
        }
    }

    /// <summary>
    /// Each callback is registered before the matching request is sent.
    /// </summary>
    public void OnEnable(){
		if(Socket){
            Socket.addCallBack(CMD.Role_quick, onQuick);
			Socket.Send(CMD.Role_quick, null, null);
			Socket.addCallBack (CMD.ActActive_reward, onReward);
			Socket.addCallBack (CMD.ActActive_getinfo, onInfo);
            Socket.addCallBack(CMD.ActActive_box, onBox);

            // The setting text goes into descTxt only on the first enable; after that, showDesc
            // writes the descriptions.
            if (act_active_desc == null)
            {
                act_active_desc = Cache.SettingInfo["act_active_desc"] as setting_info;
                descTxt.text = act_active_desc.value;
            }

            Socket.Send(CMD.ActActive_getinfo);
		}
	}

    public void OnDisable() {
		if(Socket){
            Socket.removeCallBack(CMD.Role_quick, onQuick);
			Socket.removeCallBack (CMD.ActActive_reward, onReward);
			Socket.removeCallBack (CMD.ActActive_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActActive_box, onBox);
            Data.role.act_active = 0;
        }
    }

    /// <summary>
    /// The reply carries the opened box id: id 3 marks boxList[2] open, and then the tip moves to
    /// the next unopened box.
    /// </summary>
    void onBox(JsonData msg) {
        int id = (int)msg["data"]["id"];
        boxList[id - 1].showOpen();
        
        checkBoxTip();
    }

    /// <summary>
    /// activeInfo.box lists the ids of boxes already opened. Each one is marked open at id minus
    /// one before the tip and the task list are redrawn.
    /// </summary>
    void onInfo(JsonData msg){
        Data.activity.initActive (msg ["data"]);

        for (int i = 0; i < Data.activity.activeInfo.box.Length; i++) {
            boxList [Data.activity.activeInfo.box [i] - 1].showOpen ();
        }

        checkBoxTip();

		showActive ();
	}

	/// <summary>
	/// oldid names the task whose reward was taken. The row and the points are redrawn before
	/// updateActive records the change.
	/// </summary>
	void onReward(JsonData msg){
        int id = System.Convert.ToInt32(msg["data"]["oldid"].ToString());
        Data.activity.activeInfo.point = (int)msg["data"]["point"];
        activeList.showUpdate(id);
        showPoint();
		Data.activity.updateActive (id);
    }

	/// <summary>
	/// btn1's toggle is set on every call, and btn2's as well when isShowActive is set. The tip
	/// sign shows act_active only while the second tab is not selected. The list is rebuilt from
	/// the sorted tasks; rows with num at max are named item1 and the rest item2, and the girl
	/// object appears only when there are no tasks.
	/// </summary>
	public void showActive(){
        UIToggle t1 = btn1.GetComponent<UIToggle>();
        
        t1.value = true;
        UIToggle t2 = btn2.GetComponent<UIToggle>();
        
		if (isShowActive) {
			t2.value = true;
        }

        tipActive.show(Data.role.act_active, !t2.value);

        ArrayList arrary = Data.activity.activeInfo.getList;
        arrary.Sort (new OrderCompare());

        activeList.removeItems();
        
        for (int i = 0; i < arrary.Count; i++) {
            ActivityData.ActiveList info = arrary[i] as ActivityData.ActiveList;
            GameObject go = activeList.addItem(info);
            if (info.num >= info.max) {
                go.name = "item1";
            } else {
                go.name = "item2";
            }
        }

        activeList.Reposition();
        if (arrary.Count == 0) {
            girl.SetActive(true);
        } else {
            girl.SetActive(false);
        }
    }

    /// <summary>
    /// Each task scores 100000 if num has reached max, minus its show_id, and higher scores sort
    /// first. A finished task with show_id 2 scores 99998, and unfinished tasks with show_id 3 and
    /// 5 score -3 and -5, giving that order.
    /// </summary>
    internal class OrderCompare : IComparer {  
        public int Compare(object x, object y) {  
            ActivityData.ActiveList info1 = x as ActivityData.ActiveList;
            ActivityData.ActiveList info2 = y as ActivityData.ActiveList;
            int num1 = info1.num >= info1.max ? 100000 : 0;
            int num2 = info2.num >= info2.max ? 100000 : 0;
            num1 -= info1.actInfo.show_id;
            num2 -= info2.actInfo.show_id;

            return num2 - num1;
        }  
    }  

    public UILabel descTxt;

    /// <summary>
    /// Points are shown out of 100 in green markup and fill the bar proportionally: 45 points gives
    /// 45/100 and a fill amount of 0.45.
    /// </summary>
    private void showPoint() {
        for (int i = 0; i < boxList.Count; i++) {
            boxList [i].showPoint ();
        }
        pointTxt.text = "[00ff00]" + Data.activity.activeInfo.point + "/100[-]";
        lineSp.fillAmount = Data.activity.activeInfo.point / 100f;
    }

    public GameObject resTip;
    
    public ItemBox aBox1, aBox2, aBox3;
    public TipSign tipActive;
    public UISprite lineSp;
    public GameObject girl;
    public UILabel aTxt1, aTxt2, aTxt3;
    public UILabel pointTxt, needTxt;
    List<ItemBox> aList;
    List<UILabel> atList;
    List<GameObject> tList;
    List<DailyActiveBox> boxList;
    public bool isShowActive;

    private UILabel title1, title2, defaultTxt1, mainAward, rwwcTxt;

    /// <summary>
    /// Moves the triangle and reward preview to the first box that is not open, or to the last box
    /// once all earlier ones are open, then refreshes the points. With boxes 1 and 2 open, triangle
    /// 3 is shown with box 3's rewards and threshold.
    /// </summary>
    void checkBoxTip() {
        for (int i = 0; i < tList.Count; i++) {
            tList [i].SetActive (false);
        }
        int count = 0;
        for (int i = 0; i < boxList.Count; i++) {
            if(!boxList[i].isOpen || i == boxList.Count - 1){
                tList[i].SetActive(true);
                
                for (int j = 0; j < aList.Count; j++) {
                    aList[j].gameObject.SetActive(false);
                }

                List<ItemInfo> itemList = ResInfo.str2itemList (boxList [i].info.reward);
                
                for (int j = 0; j < itemList.Count; j++) {
                    aList [j].gameObject.SetActive (true);
                    aList [j].show (itemList[j], false);
                    atList [j].text = "[ffff00]x " + itemList [j].num + "[-]";
                }
                needTxt.text = string.Format(Manager.Language.GetString("DailyPanel.needTxt"), boxList[i].info.active_point);
                break;
            }
            count++;
        }

        showPoint ();

        if (count == boxList.Count)
            resTip.SetActive (false);
    }

    /// <summary>
    /// Shows the triangle, rewards and threshold for the box at this index (box id minus one), and
    /// makes the tip visible.
    /// </summary>
    void showBoxTip(int count) {
        for (int i = 0; i < tList.Count; i++) {
            tList [i].SetActive (false);

        }

        tList [count].SetActive (true);
        
        for (int j = 0; j < aList.Count; j++) {
            aList [j].gameObject.SetActive (false);
        }
        List<ItemInfo> itemList = ResInfo.str2itemList (boxList [count].info.reward);
        
        for (int j = 0; j < itemList.Count; j++) {
            aList [j].gameObject.SetActive (true);
            aList [j].show (itemList[j], false);
            atList[j].text = "[ffff00]x" + itemList[j].num + "[-]";
        }

        needTxt.text = string.Format(Manager.Language.GetString("DailyPanel.needTxt"), boxList[count].info.active_point);

        resTip.SetActive (true);
    }

    /// <summary>
    /// Fills rows 1 to 6 from cached day entries 1 to 6, with used/limit text whose limits come
    /// from settings or from the reply. Rows 4 to 6 are marked ended when their open flag is 0, and
    /// row 5 reuses the activeItem3 format key. The first row's description is then shown by
    /// default.
    /// </summary>
    void onQuick(JsonData msg){
        OpenInfo info = Data.activity.json2info<OpenInfo>(msg ["data"]);
        setting_info heroMaxNum = Cache.SettingInfo["rich_default_num"] as setting_info;
        activeItem1.show(Cache.ActActiveDayList[1] as act_active_day, info.rich + "/" + heroMaxNum.value, false);
        
        setting_info attackNum = Cache.SettingInfo["league_war_life_limit"] as setting_info;
        setting_info pkCard = Cache.SettingInfo["ladder_card_num"] as setting_info;
        setting_info arena = Cache.SettingInfo["arena_free_num"] as setting_info;
        activeItem2.show(Cache.ActActiveDayList[2] as act_active_day, string.Format(Manager.Language.GetString("DailyPanel.activeItem2"), info.maze), false);
        activeItem3.show(Cache.ActActiveDayList[3] as act_active_day, string.Format(Manager.Language.GetString("DailyPanel.activeItem3"),info.friendwar, info.friendwar_max), false);
        activeItem4.show(Cache.ActActiveDayList[4] as act_active_day, string.Format(Manager.Language.GetString("DailyPanel.activeItem4"),info.leaguewar, attackNum.value), info.leaguewar_open == 0);
        activeItem5.show(Cache.ActActiveDayList[5] as act_active_day, string.Format(Manager.Language.GetString("DailyPanel.activeItem3"),info.arena, arena.value), info.arena_open == 0);
        activeItem6.show(Cache.ActActiveDayList[6] as act_active_day, string.Format(Manager.Language.GetString("DailyPanel.activeItem6"),info.ladder_card, pkCard.value),info.ladder_open == 0);

        showDesc(activeItem1.nowInfo);
    }
}
