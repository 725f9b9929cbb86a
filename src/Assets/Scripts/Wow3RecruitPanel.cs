/*
 * Lets the player choose how many soldiers to add to each of five hero slots, sends that choice to
 * the server and keeps the troop data in step with the server's replies. The parent is whichever
 * of armyPanel or fortPanel is set, and every branch tests armyPanel first. show() runs Awake on
 * first use and fills the five items from the parent's upInfoList. The recruit button sends a hero
 * list with CMD.WorldWar_conscript. The conscript, cancel and conscript-done replies are handled
 * only while the object is enabled; each writes hero data, has the parent recheck its troop and
 * redraws.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Hashtable = System.Collections.DictionaryEntry;
using LitJson;

public class Wow3RecruitPanel : BaseMonoBehaviour
{
	//需要木材
	public int costWood = 0;
	//需要粮食
	public int costFood = 0;
	//需要铁
	public int costIron = 0;
	//需要石
	public int costRock = 0;
	/// <summary>
	/// Each label shows cost over amount owned, written by showResTxt from the cost fields and
	/// Data.role.
	/// </summary>
	public UILabel woodTxt;
	public UILabel foodTxt;
	public UILabel ironTxt;
	public UILabel rockTxt;
		
	/// <summary>
	/// Must hold children named item1 to item5, which Awake looks up by name.
	/// </summary>
	public Transform Grid;
	public List<Wow3RecruitItem> itemList;
	
	public GameObject recruitBtn;
	public GameObject closeBtn;

	public UILabel prepareTxt;	
	public UIToggle checkBox;

	//世界战争征兵升级需要消耗的资源
	private setting_info wow_conscription_cost_1;
	private setting_info wow_conscription_cost_2;
	private setting_info wow_conscription_cost_3;
	private setting_info wow_conscription_cost_4;
	private setting_info wow_conscription_cost_5;
	/// <summary>
	/// Filled once in initCostList by parsing the value of the matching wow_conscription_cost_N
	/// setting.
	/// </summary>
	public List<ItemInfo> costList1;
	public List<ItemInfo> costList2;
	public List<ItemInfo> costList3;
	public List<ItemInfo> costList4;
	public List<ItemInfo> costList5;
	
	/// <summary>
	/// Parent panel whose troop is being recruited for; when both are set, the army panel is the
	/// one used.
	/// </summary>
	public Wow3ArmyPanel armyPanel;
	public Wow3FortDetailPanel fortPanel;
	public Wow3RecTipPanel tipPanel;
	
	/// <summary>
	/// Lets show() run Awake before Unity does without finding children and wiring handlers a
	/// second time.
	/// </summary>
	private bool initAwake = false;
	
	private UILabel defaultTxt;
	private UILabel returnTxt;
	private UILabel recruitTxt;
	private UILabel defaultTxt1;
	
	void Awake()
	{
		if(initAwake) return;
		
		defaultTxt = this.transform.FindChild("downBg/bgi/Label").GetComponent<UILabel>();
		returnTxt = this.transform.FindChild("ReturnBtn/ReturnTxt").GetComponent<UILabel>();
		recruitTxt = this.transform.FindChild("recruitbtn/Label").GetComponent<UILabel>();
		defaultTxt1 = this.transform.FindChild("downBg/Label").GetComponent<UILabel>();
		
		defaultTxt.text = Manager.Language.GetString("Wow3RecruitPanel.defaultTxt");
		returnTxt.text = Manager.Language.GetString("Wow3RecruitPanel.returnTxt");
		recruitTxt.text = Manager.Language.GetString("Wow3RecruitPanel.recruitTxt");
		defaultTxt1.text = Manager.Language.GetString("Wow3RecruitPanel.defaultTxt1");
		
		itemList = new List<Wow3RecruitItem>();
		// Slots are taken in name order, so itemList index i lines up with upInfoList index i in
		// showItems.
		for(int i=1; i<=5; i++)
		{
			Wow3RecruitItem item = Grid.Find(string.Format("item{0}",i)).GetComponent<Wow3RecruitItem>();
			itemList.Add(item);
		}
		
		// All three controls share onClick, which tells them apart by the GameObject passed in.
		UIEventListener.Get(recruitBtn).onClick = onClick;
		UIEventListener.Get(checkBox.gameObject).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		
		//初始化征兵升级需要花费的资源
		initCostList();
		
		initAwake = true;
	}
	
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == recruitBtn)
		{
			// A troop whose num equals its max cannot take more soldiers, so the request stops
			// before any list is built.
			if(armyPanel != null && armyPanel._info.num == armyPanel._info.max)
			{
				Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.1"),20);
				return;
			}
			if(fortPanel != null && fortPanel._info.num == fortPanel._info.max)
			{
				Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.1"),20);
				return;
			}
			
			// Joins heroid:num pairs with ';', skipping slots set to 0; e.g. 30 on hero 101, 0 on
			// the next slot and 15 on hero 103 give "101:30;103:15".
			string list = string.Empty;
			for(int i=0; i<itemList.Count; i++)
			{
				Wow3RecruitItem item = itemList[i];
				if(item.num == 0)
					continue;
				if(list == string.Empty)
				{
					list = string.Format("{0}:{1}",item._troInfo.heroid,item.num);
				}
				else
				{
					list += string.Format(";{0}:{1}",item._troInfo.heroid,item.num);
				}
			}
			if(list != string.Empty)
			{
				// troopid comes from the army panel if set, otherwise from the fort panel.
				JsonData msg = new JsonData();
				if(armyPanel != null)
				{
					msg["troopid"] = armyPanel._info.id;
				}
				else if(fortPanel != null)
				{
					msg["troopid"] = fortPanel._info.id;
				}
				msg["list"] = list;
				// reserve is 1 when the box is ticked; show() hides the box when there is no army
				// panel.
				msg["reserve"] = checkBox.value ? 1 : 0;
				Socket.Send(CMD.WorldWar_conscript,msg,null);
			}
			else
			{
				Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.2"),20);
			}
		}
		else if(go == checkBox.gameObject)
		{
			// Toggling the reserve box redraws every slot and the resource labels.
			showItems();
		}
		else if(go == closeBtn)
		{
			// Closing hands control back to the parent panel, which is shown again.
			gameObject.SetActive(false);
			if(armyPanel != null)
			{
				armyPanel.showPanel();
			}
			else if(fortPanel != null)
			{
				fortPanel.showPanel();
			}
		}
	}
	
	void OnEnable()
	{
		// OnDisable removes the same three handlers, so replies are acted on only while the panel
		// is enabled.
		if(Socket)
		{
			Socket.addCallBack(CMD.WorldWar_conscript, OnConscript);
			Socket.addCallBack(CMD.WorldWar_cancel, onCancel);
			Socket.addCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
		}
	}
	
	void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_conscript, OnConscript);
			Socket.removeCallBack(CMD.WorldWar_cancel, onCancel);
			Socket.removeCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
		}
	}
	
	/// <summary>
	/// Stores the reply via initConscriptBack, then copies its per-hero results into the hero data
	/// of the troop being recruited for.
	/// </summary>
	void OnConscript(JsonData msg)
	{
		Data.worldWar.initConscriptBack(msg["data"]);
		
		// With reserve set, the reply's reserve totals are copied and each hero's num is written
		// directly, always in the army troop's hero list; otherwise conscript and expire are set
		// on the set parent's heroes.
		if(Data.worldWar.conBack.reserve == 1)
		{
			Data.worldWar.con.rnum = Data.worldWar.conBack.rnum;
			Data.worldWar.con.rmax = Data.worldWar.conBack.rmax;
			Data.worldWar.con.rexpire = Data.worldWar.conBack.rexpire;
			for(int i=0; i<Data.worldWar.conBack.conList.Count; i++)
			{
				WorldWarData.ConscriptDetail con = Data.worldWar.conBack.conList[i];
				WorldWarData.NewTroopHeroInfo heroInfo = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[con.heroid];
				heroInfo.num = con.num;
				heroInfo.expire = con.expire;
			}
		}
		else
		{
			for(int i=0; i<Data.worldWar.conBack.conList.Count; i++)
			{
				WorldWarData.ConscriptDetail con = Data.worldWar.conBack.conList[i];
				WorldWarData.NewTroopHeroInfo heroInfo = null;
				if(armyPanel != null)
				{
					heroInfo = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[con.heroid];
				}
				else if(fortPanel != null)
				{
					heroInfo = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[con.heroid];
				}
				heroInfo.conscript = con.conscript;
				heroInfo.expire = con.expire;
			}
		}
		// The parent rechecks its troop before show() redraws from its upInfoList; the panel then
		// closes the same way the close button does.
		if(armyPanel != null)
		{
			armyPanel.checkTroopInfo();
		}
		else if(fortPanel != null)
		{
			fortPanel.checkTroopInfo();
		}
		show();
		
		gameObject.SetActive(false);
		if(armyPanel != null)
		{
			armyPanel.showPanel();
		}
		else if(fortPanel != null)
		{
			fortPanel.showPanel();
		}
	}
	
	/// <summary>
	/// The reply's list maps hero id to soldier count; each hero found gets that num, with
	/// conscript and expire cleared.
	/// </summary>
	void onConscriptDone(JsonData msg)
	{
		int count = 0;
		// Hashtable is aliased here to DictionaryEntry, so each entry gives a Key and Value that
		// are parsed from text to int.
		foreach(Hashtable h in msg["data"]["list"] as IDictionary)
		{
			int key = Convert.ToInt32(h.Key.ToString());
			int value = Convert.ToInt32(h.Value.ToString());
			WorldWarData.NewTroopHeroInfo heroInfo = null;
			// When the army troop lacks the key and a fort panel is set, the fort's hero list is
			// tried next; ids found in neither are skipped.
			if(armyPanel != null && Data.worldWar.troop.heroList.Contains(key))
			{
				heroInfo = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[key];
			}
			else if(fortPanel != null && fortPanel._info.heroList.Contains(key))
			{
				heroInfo = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[key];
			}
			if(heroInfo != null)
			{
				heroInfo.num = value;
				heroInfo.conscript = 0;
				heroInfo.expire = 0;
				count++;
			}
		}
		// Nothing is redrawn when no hero in the list matched.
		if(count != 0)
		{
			if(armyPanel != null)
			{
				armyPanel.checkTroopInfo();
			}
			else if(fortPanel != null)
			{
				fortPanel.checkTroopInfo();
			}
			show();
		}
	}
	
	/// <summary>
	/// Clears conscript and expire of the one hero named in the reply, then refreshes the parent
	/// and redraws.
	/// </summary>
	void onCancel(JsonData msg)
	{
		int heroid = (int)msg["data"]["heroid"];
		WorldWarData.NewTroopHeroInfo heroInfo = null;
		if(armyPanel != null)
		{
			heroInfo = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[heroid];
		}
		else if(fortPanel != null)
		{
			heroInfo = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[heroid];
		}
		heroInfo.conscript = 0;
		heroInfo.expire = 0;
		if(armyPanel != null)
		{
			armyPanel.checkTroopInfo();
		}
		else if(fortPanel != null)
		{
			fortPanel.checkTroopInfo();
		}
		show();
	}
	
	public void show()
	{
		if(!initAwake)
		{
			Awake();
		}
		
		gameObject.SetActive(true);
		// The reserve box is used only for an army troop: the reserve count is shown and the box
		// unticked; for a fort it is hidden.
		if(armyPanel != null)
		{
			prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitPanel.prepareTxt"),Data.worldWar.con.rnum);
			checkBox.value = false;
		}
		else
		{
			checkBox.gameObject.SetActive(false);
		}
		costWood = 0;
		costFood = 0;
		costIron = 0;
		showItems();
	}
	
	//初始化征兵升级需要花费的资源
	void initCostList()
	{
		// Each key is read from Cache.SettingInfo and its value string parsed with
		// ResInfo.str2itemList into an item list.
		wow_conscription_cost_1 = (setting_info)Cache.SettingInfo["wow_conscription_cost_1"];
		wow_conscription_cost_2 = (setting_info)Cache.SettingInfo["wow_conscription_cost_2"];
		wow_conscription_cost_3 = (setting_info)Cache.SettingInfo["wow_conscription_cost_3"];
		wow_conscription_cost_4 = (setting_info)Cache.SettingInfo["wow_conscription_cost_4"];
		wow_conscription_cost_5 = (setting_info)Cache.SettingInfo["wow_conscription_cost_5"];
		
		costList1 = ResInfo.str2itemList(wow_conscription_cost_1.value);
		costList2 = ResInfo.str2itemList(wow_conscription_cost_2.value);
		costList3 = ResInfo.str2itemList(wow_conscription_cost_3.value);
		costList4 = ResInfo.str2itemList(wow_conscription_cost_4.value);
		costList5 = ResInfo.str2itemList(wow_conscription_cost_5.value);
	}
	
	void showItems()
	{
		// upInfoList must have at least as many entries as itemList, since slot i reads entry i.
		for(int i=0; i<itemList.Count; i++)
		{
			if(armyPanel != null)
			{
				// A slot whose entry has num at or above max gets both slider colliders turned
				// off, so it cannot be dragged; otherwise they are turned back on.
				if(armyPanel.upInfoList[i].num >= armyPanel.upInfoList[i].max)
				{
					itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = false;
					itemList[i].slider.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = true;
					itemList[i].slider.GetComponent<BoxCollider>().enabled = true;
				}
				itemList[i].show(armyPanel.upInfoList[i]);
			}
			else if(fortPanel != null)
			{
				if(fortPanel.upInfoList[i].num >= fortPanel.upInfoList[i].max)
				{
					itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = false;
					itemList[i].slider.GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = true;
					itemList[i].slider.GetComponent<BoxCollider>().enabled = true;
				}
				itemList[i].show(fortPanel.upInfoList[i]);
			}
		}
		showResTxt();
	}
			
	public void showResTxt()
	{
		// Both sides pass through StringUtil.formatCount, with the cost first and the amount owned
		// second.
		woodTxt.text = string.Format("{0}/{1}",StringUtil.formatCount(costWood),StringUtil.formatCount(Data.role.wood));
		foodTxt.text = string.Format("{0}/{1}",StringUtil.formatCount(costFood),StringUtil.formatCount(Data.role.food));
		ironTxt.text = string.Format("{0}/{1}",StringUtil.formatCount(costIron),StringUtil.formatCount(Data.role.iron));
		rockTxt.text = string.Format("{0}/{1}",StringUtil.formatCount(costRock),StringUtil.formatCount(Data.role.rock));
	}
}
