/*
 * Drives the friend screen. On enable it registers server callbacks for the friend commands and
 * sends Friend_getinfo. The reply loads the shared Data.firend store and rebuilds the list. The
 * firendBtn toggle picks what the list shows: friends when on, incoming blessings when off. The
 * header shows remaining blessings, worked out from a cached setting. The delete, blacklist,
 * agree, add and bless replies update Data.firend, then patch the visible rows or redraw them.
 * OnDisable removes the same callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class FirendPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public GameObject firendBtn;
	public GameObject blessBtn;
	public GameObject inviteBtn;
	public GameObject addBtn;
	public GameObject delBtn;
	public GameObject blackBtn;
	public TipSign fTip;
	public TipSign bTip;
	public FirendScrollView list;
	public UILabel countTxt;
	public UILabel firendTxt;
	public FirendAddPanel firendAddPanel;
	public FirendAgreePanel firendAgreePanel;
	public FirendDelPanel firendDelPanel;
	public FirendBlackPanel firendBlackPanel;
	/// <summary>
	/// Both settings are loaded together on the first showList. onBless reads restInfo without
	/// loading it, so it expects showList to have run first.
	/// </summary>
	private setting_info restInfo;
	private setting_info maxInfo;
	private int friendCount;
	private int blessCount;
	private UILabel title;
	private void Awake()
	{
		title = transform.FindChild("bg/top/titleTxt").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("FirendPanel.title");
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(firendBtn).onClick = onClick;
		UIEventListener.Get(blessBtn).onClick = onClick;
		UIEventListener.Get(inviteBtn.gameObject).onClick = onClick;
		UIEventListener.Get(addBtn.gameObject).onClick = onClick;
		UIEventListener.Get(delBtn.gameObject).onClick = onClick;
		UIEventListener.Get(blackBtn.gameObject).onClick = onClick;
		// The list starts empty and is filled only after the server answers Friend_getinfo.
		list.removeItems();
	}
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.Friend_getinfo, onInfo);
			Socket.addCallBack(CMD.Friend_delFriend, onDel);
			Socket.addCallBack(CMD.Friend_delBlack, onDelBlack);
			Socket.addCallBack(CMD.Friend_agree, onAgree);
			Socket.addCallBack(CMD.Friend_bless, onBless);
			Socket.addCallBack(CMD.Friend_addFriend, onAddFirend);
			Socket.addCallBack(CMD.Friend_addFriendByName, onAddByName);
			// show() is called after every callback is registered, so the Friend_getinfo reply
			// reaches onInfo.
			show();
		}
	}
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Friend_getinfo, onInfo);
			Socket.removeCallBack(CMD.Friend_delFriend, onDel);
			Socket.removeCallBack(CMD.Friend_delBlack, onDelBlack);
			Socket.removeCallBack(CMD.Friend_agree, onAgree);
			Socket.removeCallBack(CMD.Friend_bless, onBless);
			Socket.removeCallBack(CMD.Friend_addFriend, onAddFirend);
			Socket.removeCallBack(CMD.Friend_addFriendByName, onAddByName);
		}
	}
	
	/// <summary>
	/// The server reports which incoming blessings to drop and a new count. The count goes into
	/// whichever counter matches the active tab. For example, a friend_send_max value of 10 with
	/// num 3 formats the text with 7.
	/// </summary>
	private void onBless(JsonData msg)
	{
		Data.firend.removeBlessIn(msg["data"]["list"]);
		int num = (int)msg["data"]["num"];
		int max = System.Convert.ToInt32(restInfo.value);
		if(isFirend())
		{
			Data.firend.blessCount = num;
			firendTxt.text = string.Format(Manager.Language.GetString("FirendPanel.firendTxt.1"), max - Data.firend.blessCount);
		}
		else
		{
			Data.firend.bless_in_num = num;
			firendTxt.text = string.Format(Manager.Language.GetString("FirendPanel.firendTxt.2"), max - Data.firend.bless_in_num);
		}
	}
	private void onAddFirend(JsonData msg)
	{
		Data.firend.addFirend(msg["data"]["succ"]);
		showList();
	}
	private void onAddByName(JsonData msg)
	{
		Tip.show(Manager.Language.GetString("FirendPanel.onAddByName.tip"), 20);
	}
	private void onAgree(JsonData msg)
	{
		Data.firend.addFirend(msg["data"]);
		showList();
	}
	private void onDel(JsonData msg)
	{
		// A reply without a uid is ignored. Otherwise the first visible row with that uid is
		// removed from Data.firend and from the list.
		if (!((IDictionary)msg["data"]).Contains("uid"))
		{
			return;
		}
		int length = list.Length();
		for (int i = 0; i < length; i++)
		{
			GameObject go = list.getChild(i);
			FirendScrollItem item = go.GetComponent<FirendScrollItem>();
			if (item.uid == msg["data"]["uid"].ToString())
			{
				Data.firend.delFirend(item.uid);
				list.removeItem(go);
				break;
			}
		}
		// Repositions so the grid closes the gap left by the removed row.
		list.Reposition();
	}
	private void onDelBlack(JsonData msg)
	{
		if (!((IDictionary)msg["data"]).Contains("uid"))
		{
			return;
		}
		// The loop breaks right after Remove, so the shifted indices are never read. The blacklist
		// panel is then redrawn from the updated list.
		for(int i = 0; i < Data.firend.blackList.Count; i++)
		{
			FirendData.FirendInfo black = (FirendData.FirendInfo)Data.firend.blackList[i];
			if (black.uid == msg["data"]["uid"].ToString())
			{
				Data.firend.blackList.Remove(black);
				break;
			}
		}
		firendBlackPanel.show();
	}
	private void onInfo(JsonData msg)
	{
		// initData must run before init, and both before showList, which reads the rebuilt lists.
		Data.firend.initData(msg["data"]);
		Data.firend.init();
		showList();
		if(Data.firend.notifyList.Count > 0)
		{
			fTip.show(1, true);
		}
		if(Data.role.fbless > 0)
		{
			bTip.show(1, true);
			// The counter is cleared so the bless badge appears only once for each nonzero count
			// the role reports.
			Data.role.fbless = 0;
		}
	}
	private void showList()
	{
		list.removeItems();
		bool isFirend = this.isFirend();
		// The friend tab draws FirendInfo rows with the Firend buttons. The bless tab draws
		// BlessInfo rows, which carry only the get button.
		ArrayList arr = isFirend ? Data.firend.friendList : Data.firend.blessInList;
		int length = arr.Count;
		for (int i = 0; i < length; i++)
		{
			if(isFirend)
			{
				FirendData.FirendInfo info = (FirendData.FirendInfo)arr[i];
				list.addItem(info, FirendScrollItem.showType.Firend);
			}
			else
			{
				FirendData.BlessInfo info = (FirendData.BlessInfo)arr[i];
				list.addItem(info);
			}
		}
		if(restInfo == null)
		{
			restInfo = (setting_info)Cache.SettingInfo["friend_send_max"];
			maxInfo = (setting_info)Cache.SettingInfo["friend_num_max"];
		}
		int max = System.Convert.ToInt32(restInfo.value);
		if(isFirend)
		{
			firendTxt.text = string.Format(Manager.Language.GetString("FirendPanel.firendTxt.1"), max - Data.firend.blessCount);
		}
		else
		{
			firendTxt.text = string.Format(Manager.Language.GetString("FirendPanel.firendTxt.2"), max - Data.firend.bless_in_num);
		}
		// Shows the current friend count against the friend_num_max setting value.
		countTxt.text = string.Format(Manager.Language.GetString("FirendPanel.countTxt"), Data.firend.friendList.Count, maxInfo.value);
		list.Reposition();
	}
	private bool isFirend()
	{
		UIToggle toggle = firendBtn.GetComponent<UIToggle>();
		return toggle.value;
	}
	public void show()
	{
		Socket.Send(CMD.Friend_getinfo);
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (backBtn == go)
		{
			main.showIndexPanel();
		}
		else if (firendBtn == go)
		{
			showList();
		}
		else if (blessBtn == go)
		{
			showList();
			bTip.hide();
		}
		else if (inviteBtn == go)
		{
			fTip.hide();
			firendAgreePanel.show();
		}
		else if (addBtn == go)
		{
			firendAddPanel.show();
		}
		else if (delBtn == go)
		{
			firendDelPanel.show();
		}
		else if (blackBtn == go)
		{
			firendBlackPanel.show();
		}
	}
}
