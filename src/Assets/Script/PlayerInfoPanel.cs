/*
 * Displays another player's profile. show stores the uid, registers onInfoBack for the role info
 * reply and sends the request. The panel only becomes visible when that reply arrives, and
 * OnDisable removes the callback again. onInfoBack parses the data into PlayerInfo, fills the
 * labels, and passes the hero list, equipment list and combat logs to the methods that fill the
 * fifteen formation slots, the five equipment groups and the replay list. The buttons close the
 * panel, open a private chat with the shown player, or send a fight request for the stored uid.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class PlayerInfoPanel : BaseMonoBehaviour
{

    public GameObject smallCloseBtn;

    public GameObject detailBtn;
    public UIButton chatBtn;
    public UIButton firendBtn;
    public GameObject fightBtn;

    public HeroBox hero;
    

    //Label 
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel fightTxt;
    public UILabel posTxt;
    //属性
    public UILabel hpTxt;  //生命
    public UILabel atkTxt;//攻击
    public UILabel defTxt;//防御
    public UILabel speedTxt;//速度
    public UILabel zhunTxt;//准度
    public UILabel dodgeTxt;//闪避
    public UILabel baoTxt;//暴击
    public UILabel renTxt;//韧性
    public UILabel expTxt;
    public UILabel onlineTxt;
    //属性面板
    public GameObject detailPanel;
    //item 面板
    public PlayerInfoEquipItem equipItem1;
    public PlayerInfoEquipItem equipItem2;
    public PlayerInfoEquipItem equipItem3;
    public PlayerInfoEquipItem equipItem4;
    public PlayerInfoEquipItem equipItem5;
    //战斗回放
    public ComBatLogsScrollView combatLogScrollView;

    /// <summary>
    /// Maps slot numbers 1 to 5 to the five equipment widgets; showEuipInfo builds it the first
    /// time it runs.
    /// </summary>
    private Hashtable equipItemList;

    public UILabel collectTxt;
    public UILabel equipTxt;
    public UILabel teamTxt;
    public UILabel godnessTxt;

    /// <summary>
    /// The uid given to show; the fight button sends it.
    /// </summary>
    private string _uid = null;

    /// <summary>
    /// The last parsed profile. The chat callback reads from it, so opening a chat depends on a
    /// reply having arrived.
    /// </summary>
    private PlayerInfo _pInfo;
    /// <summary>
    /// Finds the labels by fixed child paths, which must exist under this panel, then fills them
    /// with localized text.
    /// </summary>
    private void InitPanel() 
    { 
        //多语言
        title= transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("bg/fight").GetComponent<UILabel>();
        detailTitle  = transform.FindChild("DetailPanel/bg/title").GetComponent<UILabel>();
        fightBtnTxt = fightBtn.transform.FindChild("Label").GetComponent<UILabel>();
        chatBtnTxt = chatBtn.transform.FindChild("Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private UILabel title;
    private UILabel defaultTxt1;
    private UILabel detailTitle;
    private UILabel fightBtnTxt;
    private UILabel chatBtnTxt;
    private void InitDefaultUIlabel()
    {
        
        title.text = Manager.Language.GetString("PlayerInfoPanel.title","");
        defaultTxt1.text = Manager.Language.GetString("PlayerInfoPanel.defaultTxt1", "");
        detailTitle.text = Manager.Language.GetString("PlayerInfoPanel.detailTitle", "");
        fightBtnTxt.text = Manager.Language.GetString("PlayerInfoPanel.fightBtnTxt", "");
        chatBtnTxt.text = Manager.Language.GetString("PlayerInfoPanel.chatBtnTxt", "");
        Transform grid1 = transform.FindChild("DetailPanel/bg/Grid1");
        for (int i = 0; i < grid1.childCount; i++) { 
            // Each child of Grid1 uses its own object name as the key suffix, so a child named X
            // reads Equip.prop.X.
            string attrName = Manager.Language.GetString(string.Format("Equip.prop.{0}",grid1.GetChild(i).name) , "");
            grid1.GetChild(i).GetComponent<UILabel>().text = attrName;
        }
        // The sibling txt labels of the four rating labels get keys addTxt.1 to addTxt.4 in this
        // list order: collect, equip, team, goddess.
        List<UILabel> list = new List<UILabel>() {collectTxt,equipTxt,teamTxt,godnessTxt };
        for (int i = 0; i < list.Count; i++) { 
            UILabel txt =  list[i].transform.parent.FindChild("txt").GetComponent<UILabel>();
            txt.text =  Manager.Language.GetString(string.Format("PlayerInfoPanel.addTxt.{0}", i + 1),"");
        }
        // Each of the three tab buttons shows the same text in its highlighted and normal states,
        // taken from tabBtn.1 to tabBtn.3.
        for (int i = 1; i <= 3; i++) { 
             UILabel lightTxt = transform.FindChild(string.Format("bg/btnGrid/tabBtn{0}{1}",i,"/Animation/highLight/Label")).GetComponent<UILabel>();
             UILabel normalTxt = transform.FindChild(string.Format("bg/btnGrid/tabBtn{0}{1}", i, "/Label")).GetComponent<UILabel>();
             lightTxt.text = Manager.Language.GetString(string.Format("PlayerInfoPanel.tabBtn.{0}",i),"");
             normalTxt.text = lightTxt.text;
        }
    }

    public void Awake()
    {
        InitPanel();
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        // The detail button is wired to press instead of click, so the detail panel shows only
        // while the button is held down.
        UIEventListener.Get(detailBtn).onPress = onPress;

        UIEventListener.Get(firendBtn.gameObject).onClick = onClick;
        UIEventListener.Get(chatBtn.gameObject).onClick = onClick;
        UIEventListener.Get(fightBtn).onClick = onClick;
  
  
    }
    void onPress(GameObject go, bool state)
    {
        detailPanel.SetActive(state);
    }
    private void onInfoBack(JsonData msg)
    {

        PlayerInfo info = Data.role.json2info<PlayerInfo>(msg["data"]);
        _pInfo = info;
        collectTxt.text = info.collect_cpi + "";
        equipTxt.text = info.equip_cpi + "";
        teamTxt.text = info.team_cpi + "";
        godnessTxt.text = info.goddess_cpi + "";

        hero.show(info.mod, info.quality,true);
        levelTxt.text = info.level + "";
        fightTxt.text = info.cpi + "";
        // The position row is looked up with the number as a string key. Its name is used only
        // when league_id is not 0; otherwise the position label is hidden and emptied.
        league_position p = (league_position)Cache.LeaguePositionList[ info.league_pos + ""];
        posTxt.gameObject.SetActive(info.league_id != 0);
        if (info.league_id != 0)
        {
            posTxt.text = p.name;
            nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        }
        else
        {
            posTxt.text = "";
            nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        }

        gameObject.SetActive(true);

        //新添加的属性
        hpTxt.text = StringUtil.format(info.hp);
        atkTxt.text = StringUtil.format(info.atk);
        defTxt.text = StringUtil.format(info.def);
        speedTxt.text = StringUtil.format(info.speed);
        zhunTxt.text = StringUtil.format(info.hit);
        dodgeTxt.text = StringUtil.format(info.dodge);
        baoTxt.text = StringUtil.format(info.crit);
        renTxt.text = StringUtil.format(info.tenacity);

        // A Hashtable indexer returns null for a missing key, so the else branch covers levels
        // with no next-level row. Example: level 10 with exp 300, and a level-11 row needing 500,
        // shows 200 remaining.
        role_levelup_exp e = (role_levelup_exp)Cache.RoleLevelupExpList[info.level+1];
        if(e!= null){
            expTxt.text = string.Format(Manager.Language.GetString("PlayerInfoPanel.expTxt.1", ""), e.exp - info.exp);
        }else{
            expTxt.text = Manager.Language.GetString("PlayerInfoPanel.expTxt.2", "");
        }

        // The friend button is shown only when isfriend equals 1 and the profile is not the local
        // player's own.
        firendBtn.gameObject.SetActive(info.isfriend == 1 && info.uid != Data.role.uid);

        showFormation(info.heros,info.open);
        //item
        showEuipInfo(info.equip);
        //战斗回放
        showCombatLogs(info.combat_logs);
    }
  
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // One handler serves all the click buttons and tells them apart by comparing the sender
        // with each reference.
        if (smallCloseBtn == go)
        {
            gameObject.SetActive(false);
            return;
        }
        else if (firendBtn.gameObject == go)
        {
            print("firendBtn");
            return;
        }
        else if (chatBtn.gameObject == go)
        {
            // Closes this panel and sets needShowPri and showPricallBack before showChatPanel is
            // called. The callback switches to the world toggle, calls show with "1", and opens a
            // private chat with a message built from _pInfo.
            gameObject.SetActive(false);
            main.chatPanel.needShowPri = true;
            main.chatPanel.showPricallBack = delegate(){
                main.chatPanel.worldBtn.GetComponent<UIToggle>().value = true;
                main.chatPanel.show("1");
                ChatData.Msg msg = new ChatData.Msg();
                msg.type = 3;
                msg.uid = _pInfo.uid;
                msg.name = _pInfo.role_name;
                msg.mod = _pInfo.mod;
                msg.quality = _pInfo.quality;
                msg.short_name = _pInfo.short_name;
                msg.position = _pInfo.league_pos;
                main.chatPanel.showPri(msg);
                main.chatPanel.sendRedBtn.SetActive(false);
            };
            main.showChatPanel();

            return;
        }
        else if (fightBtn == go)
        {
            JsonData _msg = new JsonData();

            // The fight request uses the uid stored by show, not the uid from the parsed profile.
            _msg["uid"] = _uid;
            Socket.Send(CMD.Friend_fight, _msg);
            return;

        }
    }

    /**
 * 创建球员信息
 * */
    public void show(string uid)
    {
        _uid = uid;
        // The callback is added on each call and removed in OnDisable.
        Socket.addCallBack(CMD.Role_info, onInfoBack); ;
        JsonData _msg = new JsonData();
        _msg["uid"] = uid;
        Socket.Send(CMD.Role_info, _msg);
    }

    public void OnEnable()
    {  
    }

    /**
 * 展示球员的5件装备
 * */
    private void showEuipInfo(JsonData msg)
    {
        if (equipItemList == null)
        {
            equipItemList = new Hashtable();
            equipItemList.Add(1, equipItem1);
            equipItemList.Add(2, equipItem2);
            equipItemList.Add(3, equipItem3);
            equipItemList.Add(4, equipItem4);
            equipItemList.Add(5, equipItem5);
        } 
        Hashtable dataList = new Hashtable();
        // With no equipment data every slot gets null, so each group shows as empty.
        if (msg == null)
        {
            for (int i = 1; i <= 5; i++)
            {
                dataList.Add(i, null);
            }
        }
        else
        {

            for (int i = 0; i < msg.Count; i++)
            {
                EquipInfo info = Data.role.json2info<EquipInfo>(msg[i]);
                // Groups are keyed by their type, and Hashtable.Add throws on a duplicate type.
                // Example: data with types 1 and 3 leaves slots 2, 4 and 5 null, which shows them
                // as empty.
                dataList.Add(info.type, info);
            }
        }
      
        for (int i = 1; i <= 5; i++)
        {
            EquipInfo info = (EquipInfo)dataList[i];
            PlayerInfoEquipItem item = (PlayerInfoEquipItem)equipItemList[i];
            item.show(info, i);
        }
    }

    /**
	 * 展示球员的阵型信息
	 * */
    private void showFormation(JsonData msg ,int open)
    {
        // All 15 slots are reset first: dragging is disabled, and show(i, i>open) flags every slot
        // beyond open. Example: open 6 flags slots 7 to 15.
        for (int i = 1; i <= 15; i++)
        {
            GameObject g = transform.gameObject.transform.FindChild("bg/formation/HeroInfoItem" + i).gameObject;
            HeroInfoItem heroItem = g.GetComponent<HeroInfoItem>();
            FormationDragItem dragItem = g.GetComponentInChildren<FormationDragItem>();
            if (dragItem != null) {
                dragItem.enabled = false;
            }
            heroItem.show(i,i>open);   
        }
        Hashtable dataList = new Hashtable();
        for (int i = 0; i < msg.Count; i++)
        {
            HeroInfo info = Data.role.json2info<HeroInfo>(msg[i]);
            // Heroes are keyed by formation position; a duplicate position makes Hashtable.Add
            // throw.
            dataList.Add(info.pos, info);
        }
        int count = dataList.Count;

        // Example: 4 heroes with open 6 reads "4/6".
        onlineTxt.text = count + "/" + open;
        // Only the open slots get a hero, or null when no hero sits at that position.
        for (int i = 1; i <= open; i++)
        {        
            GameObject g = transform.gameObject.transform.FindChild("bg/formation/HeroInfoItem" + i).gameObject;
            HeroInfoItem heroItem = g.GetComponent<HeroInfoItem>();
            HeroInfo info = null;
            if (dataList[i] != null)
            {
                info = (HeroInfo)dataList[i];
            }
            heroItem.show(info, true);
        }
    }


    /**
 * 展示球员的战斗回放信息
 * */
    private void showCombatLogs(JsonData msg) {
        // With no log data the list is just cleared.
        if (msg == null) {
            combatLogScrollView.removeItems();
            return;
        }
        Hashtable dataList = new Hashtable();
        for (int i = 0; i < msg.Count; i++)
        {
            CombatLog info = Data.role.json2info<CombatLog>(msg[i]);
            // Keys are the indexes 0 to n-1, so the second loop adds the rows in the order they
            // arrived.
            dataList.Add(i, info);
        }
        combatLogScrollView.removeItems();
        for (int i = 0; i < dataList.Count; i++ )
        {
            CombatLog info = (CombatLog)dataList[i];
            combatLogScrollView.addItem(info);
        }
        // Repositions the list once, after all rows have been added.
        combatLogScrollView.Reposition();
    }
    public void OnDisable()
    {
        Socket.removeCallBack(CMD.Role_info, onInfoBack);
    }
    
    /// <summary>
    /// Shape of the profile reply that onInfoBack fills through Data.role.json2info. heros, equip
    /// and combat_logs stay as JsonData and are parsed later by the show methods.
    /// </summary>
    public class PlayerInfo
    {
        public string uid { set; get; }
        public string role_name { set; get; }
        public int open { set; get; }
        public int level { set; get; }
        public int exp { set; get; }
        public int vip { set; get; }
        public int quality { set; get; }
        public string mod { set; get; }
        public int cpi { set; get; }
        public string league_name { set; get; }
        public string short_name { set; get; }
        public int league_pos { set; get; }
        public int league_id { set; get; }
        public int hp { set; get; }
        public int atk { set; get; }
        public int def { set; get; }
        public int crit { set; get; }
        public int tenacity { set; get; }
        public int hit { set; get; }
        public int dodge { set; get; }
        public int speed { set; get; }
        public int isfriend { set; get; }
        public int collect_cpi { set; get; }
        public int equip_cpi { set; get; }
        public int team_cpi { set; get; }
        public int goddess_cpi { set; get; }
        public int icon_ex { set; get; }
        public JsonData heros { set; get; }
        public JsonData equip { set; get; }
        public JsonData combat_logs { set; get; }

    }

    public class Hero{
		public int sysid{set;get;}
	    public string name{set;get;}
	    public int level{set;get;}
		public int quality{set;get;}
	    public int wake_level{set;get;}
	    public int upgrade_level{set;get;}
		public int cpi{set;get;}
	}

	/// <summary>
	/// Five item slots, drawn by PlayerInfoEquipItem into item1 to item5; a null slot hides its
	/// box.
	/// </summary>
	public class Equip{
		public ItemInfo s1{set;get;}
		public ItemInfo s2{set;get;}
		public ItemInfo s3{set;get;}
		public ItemInfo s4{set;get;}
		public ItemInfo s5{set;get;}
	}

	/// <summary>
	/// type is the slot number from 1 to 5 that showEuipInfo uses as the key.
	/// </summary>
	public class EquipInfo{
		public int type{set;get;}
		public Equip equip{set;get;}
		public int cpi{set;get;}
	}

    /// <summary>
    /// One row drawn by CombatLogItem. Only win equal to 1 shows the win sprite, and time is the
    /// integer that StringUtil.ConvertIntDateTime converts.
    /// </summary>
    public class CombatLog
    {
        public string combatid { set; get; }
        public string type { set; get; }
        public int win { set; get; }
        public int time{set; get;}
        public string uid { set; get; }
        public string role_name { set; get; }
        public int level{set; get;}
        public string mod { set; get; }
        public int quality { set; get; }
        public string league { set; get; }
    }
}
