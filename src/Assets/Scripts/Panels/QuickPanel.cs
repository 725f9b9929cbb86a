/*
 * Sends a RoleMerge_hero request carrying five unlocked hero items of one compose index, with one
 * button for each index from 1 to 9. Awake localizes the labels, routes every button to onClick,
 * and parses the hero_compose_day setting into openList, which maps a button number to the server
 * day it unlocks on. checkBtns shows or hides the buttons through buttonEnable and writes a
 * colored count-out-of-5 label for each index. A click calls sendMerge, which hides all buttons
 * while a request is pending. InfoBack, registered in OnEnable and removed in OnDisable, shows the
 * buttons again and recounts when the reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class QuickPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;

	public GameObject btn1;

	public GameObject btn2;

	public GameObject btn3;

	public GameObject btn4;

	public GameObject btn5;

	public GameObject btn6;

	public GameObject btn7;

	public GameObject btn8;

	public GameObject btn9;

	public UILabel countTxt1;

	public UILabel countTxt2;

	public UILabel countTxt3;

	public UILabel countTxt4;

	public UILabel countTxt5;

	public UILabel countTxt6;

	public UILabel countTxt7;

	public UILabel countTxt8;

	public UILabel countTxt9;

	private UILabel Choose;

	private setting_info hero_compose_day;

	/// <summary>
	/// Maps a button number to the minimum Data.role.server_day. checkBtns and buttonEnable read
	/// it, so Awake must have filled it first.
	/// </summary>
	private Hashtable openList;

	public void Awake()
	{
		this.Choose = base.transform.FindChild("bg/Sprite/Label").GetComponent<UILabel>();
		this.Choose.text = Manager.Language.GetString("QuickPanel.Choose", string.Empty);
		List<GameObject> buttons = new List<GameObject>
		{
			this.btn1,
			this.btn2,
			this.btn3,
			this.btn4,
			this.btn5,
			this.btn6,
			this.btn7,
			this.btn8,
			this.btn9
		};
		// Label keys run from QuickPanel.btnTxt.1 to QuickPanel.btnTxt.9, matching the button
		// order.
		for (int i = 0; i < buttons.Count; i++)
		{
			UILabel component = buttons[i].transform.FindChild("Label").GetComponent<UILabel>();
			component.text = Manager.Language.GetString(string.Format("QuickPanel.btnTxt.{0}", i + 1), string.Empty);
		}
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn3).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn4).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn5).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn6).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn7).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn8).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn9).onClick = new UIEventListener.VoidDelegate(this.onClick);
		// The null check limits the parse to once per instance.
		if (this.hero_compose_day == null)
		{
			this.hero_compose_day = (setting_info)Cache.SettingInfo["hero_compose_day"];
			// The setting value holds key:value pairs joined by semicolons. For example, "1:0;2:3"
			// maps button 1 to day 0 and button 2 to day 3. Hashtable.Add throws if a key repeats.
			string[] entries = StringUtil.Split(this.hero_compose_day.value, ";");
			this.openList = new Hashtable();
			for (int j = 0; j < entries.Length; j++)
			{
				string[] pair = StringUtil.Split(entries[j], ":");
				int key = Convert.ToInt32(pair[0]);
				int value = Convert.ToInt32(pair[1]);
				this.openList.Add(key, value);
			}
		}
	}

	private void OnEnable()
	{
		// The callback and guide bindings are made only when a socket exists. OnDisable undoes
		// them under the same condition.
		if (this.Socket != null)
		{
			this.Socket.addCallBack(CMD.RoleMerge_hero, new GameSocket.SocketCallback(this.InfoBack));
			BaseMonoBehaviour.main.gameGuide.bind(this.btn1.gameObject, new ArrayList
			{
				18004
			}, default(Vector2), GuideManager.Dir.UP, false);
			BaseMonoBehaviour.main.gameGuide.bind(this.closeBtn.gameObject, new ArrayList
			{
				18005
			}, default(Vector2), GuideManager.Dir.UP, false);
		}
	}

	private void InfoBack(JsonData msg)
	{
		// Any RoleMerge_hero reply re-shows the buttons and refreshes the counts from the bag.
		this.checkBtns(true);
	}

	private void OnDisable()
	{
		if (this.Socket != null)
		{
			this.Socket.removeCallBack(CMD.RoleMerge_hero, new GameSocket.SocketCallback(this.InfoBack));
			BaseMonoBehaviour.main.gameGuide.unbind(this.btn1.gameObject, 0);
			BaseMonoBehaviour.main.gameGuide.unbind(this.closeBtn.gameObject, 0);
		}
	}

	private void checkBtns(bool enable)
	{
		this.buttonEnable(this.btn1, enable);
		this.buttonEnable(this.btn2, enable);
		this.buttonEnable(this.btn3, enable);
		this.buttonEnable(this.btn4, enable);
		this.buttonEnable(this.btn5, enable);
		this.buttonEnable(this.btn6, enable);
		this.buttonEnable(this.btn7, enable);
		this.buttonEnable(this.btn8, enable);
		// Button 9 also requires at least nine entries in openList.
		this.buttonEnable(this.btn9, this.openList.Count >= 9 && enable);
		// Counts are recomputed only when enabling; disabling leaves the labels unchanged.
		if (enable)
		{
			ArrayList itemByType = Data.bag.getItemByType(ItemInfo.TypeHero);
			int count1 = 0;
			int count2 = 0;
			int count3 = 0;
			int count4 = 0;
			int count5 = 0;
			int count6 = 0;
			int count7 = 0;
			int count8 = 0;
			int count9 = 0;
			for (int i = 0; i < itemByType.Count; i++)
			{
				ItemInfo itemInfo = (ItemInfo)itemByType[i];
				// Locked items are never counted, the same filter getItemNameids uses, so a label
				// at 5/5 means a merge for that index can be sent.
				if (itemInfo.is_lock == 0)
				{
					if (itemInfo.baseInfo.hero_compose_index == 1)
					{
						count1++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 2)
					{
						count2++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 3)
					{
						count3++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 4)
					{
						count4++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 5)
					{
						count5++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 6)
					{
						count6++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 7)
					{
						count7++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 8)
					{
						count8++;
					}
					else if (itemInfo.baseInfo.hero_compose_index == 9)
					{
						count9++;
					}
				}
			}
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.1", string.Empty), this.countTxt1, count1);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.2", string.Empty), this.countTxt2, count2);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.3", string.Empty), this.countTxt3, count3);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.4", string.Empty), this.countTxt4, count4);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.5", string.Empty), this.countTxt5, count5);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.6", string.Empty), this.countTxt6, count6);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.7", string.Empty), this.countTxt7, count7);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.8", string.Empty), this.countTxt8, count8);
			this.checkLabeltxt(Manager.Language.GetString("QuickPanel.countTxt.9", string.Empty), this.countTxt9, count9);
		}
	}

	public void buttonEnable(GameObject btn, bool enable)
	{
		UIButton component = btn.gameObject.GetComponent<UIButton>();
		// The button number comes from the GameObject name after its first three characters, so a
		// name like "btn4" gives 4. A name that does not fit that form makes Convert.ToInt32
		// throw.
		int key = Convert.ToInt32(btn.name.Substring(3));
		if (!enable)
		{
			component.gameObject.SetActive(false);
			return;
		}
		int num = (int)this.openList[key];
		// Visible only once the server day reaches the unlock day stored in openList.
		component.gameObject.SetActive(Data.role.server_day >= num && enable);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Close hides the panel. Each numbered button sends a merge for the matching compose
		// index.
		if (go == this.closeBtn)
		{
			base.gameObject.SetActive(false);
			return;
		}
		if (go == this.btn1)
		{
			this.sendMerge(1);
			return;
		}
		if (go == this.btn2)
		{
			this.sendMerge(2);
			return;
		}
		if (go == this.btn3)
		{
			this.sendMerge(3);
			return;
		}
		if (go == this.btn4)
		{
			this.sendMerge(4);
			return;
		}
		if (go == this.btn5)
		{
			this.sendMerge(5);
			return;
		}
		if (go == this.btn6)
		{
			this.sendMerge(6);
			return;
		}
		if (go == this.btn7)
		{
			this.sendMerge(7);
			return;
		}
		if (go == this.btn8)
		{
			this.sendMerge(8);
			return;
		}
		if (go == this.btn9)
		{
			this.sendMerge(9);
		}
	}

	private void sendMerge(int code)
	{
		JsonData jsonData = new JsonData();
		string itemNameids = this.getItemNameids(code, 5);
		// An empty result means fewer than five eligible items, so a tip is shown and nothing is
		// sent.
		if (!string.IsNullOrEmpty(itemNameids))
		{
			jsonData["data"] = itemNameids;
			this.Socket.Send(CMD.RoleMerge_hero, jsonData, null);
			// Hides every button until InfoBack runs, so no second merge can be sent while one is
			// pending.
			this.checkBtns(false);
			return;
		}
		Tip.show(Manager.Language.GetString("QuickPanel.sendMerge.tip", string.Empty), 20);
	}

	private string getItemNameids(int quality, int count = 5)
	{
		ArrayList itemByType = Data.bag.getItemByType(ItemInfo.TypeHero);
		ArrayList idList = new ArrayList();
		for (int i = 0; i < itemByType.Count; i++)
		{
			ItemInfo itemInfo = (ItemInfo)itemByType[i];
			if (itemInfo.baseInfo.hero_compose_index == quality && itemInfo.is_lock == 0)
			{
				idList.Add(itemInfo.id);
			}
			// Stops once count ids are collected, taking the first matches in bag order.
			if (idList.Count == count)
			{
				break;
			}
		}
		// Fewer than five matches returns an empty string, which sendMerge treats as not enough
		// items.
		if (idList.Count < 5)
		{
			return string.Empty;
		}
		string ids = string.Empty;
		// Joins the ids with commas. For example, ids 11, 12, 13, 14 and 15 give "11,12,13,14,15".
		for (int j = 0; j < idList.Count; j++)
		{
			string id = string.Concat(idList[j]);
			if (!string.IsNullOrEmpty(id))
			{
				if (!string.IsNullOrEmpty(ids))
				{
					ids += ",";
				}
				ids += id;
			}
		}
		return ids;
	}

	public void show()
	{
		base.gameObject.SetActive(true);
		this.checkBtns(true);
	}

	private void checkLabeltxt(string addStr, UILabel label, int count)
	{
		// Uses NGUI color markup: green when count is at least 5, red below that. For example,
		// count 3 with prefix P gives "P[ff0000]3/5[-]".
		string text = "00ff00";
		if (count < 5)
		{
			text = "ff0000";
		}
		label.text = addStr + "[" + text + "]" + count + "/" + 5 + "[-]";
	}
}
