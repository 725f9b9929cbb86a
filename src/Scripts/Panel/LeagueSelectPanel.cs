/*
 * Lets a player join a league. show lists the reward items from the league_select_res setting. The
 * three league buttons ask for confirmation and then send League_join with that league id, while
 * the auto button sends id 0 straight away. The join reply stores the returned id as the role's
 * league and shows the success panel after an auto join, or opens the league panel otherwise.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class LeagueSelectPanel : BaseMonoBehaviour
{
	public GameObject backBtn;

	public GameObject btn1;

	public GameObject btn2;

	public GameObject btn3;

	public GameObject autoBtn;

	public LeagueSuccessPanel success;

	public UIGrid grid;

	public ItemBox itembox1;

	public ItemBox itembox2;

	public ItemBox itembox3;

	public ItemBox itembox4;

	public ItemBox itembox5;

	public ItemBox itembox6;

	private UILabel title;

	private UILabel btn1Txt;

	private UILabel btn2Txt;

	private UILabel btn3Txt;

	private UILabel defaultTxt;

	private ArrayList itemList;

	/// <summary>
	/// Set by the auto button so the join reply shows the success panel instead of the league
	/// panel.
	/// </summary>
	private bool isRan;

	private void InitPanel()
	{
		this.title = base.transform.FindChild("bg/title").GetComponent<UILabel>();
		this.btn1Txt = this.btn1.transform.FindChild("title").GetComponent<UILabel>();
		this.btn2Txt = this.btn2.transform.FindChild("title").GetComponent<UILabel>();
		this.btn3Txt = this.btn3.transform.FindChild("title").GetComponent<UILabel>();
		this.defaultTxt = base.transform.FindChild("bg/txt").GetComponent<UILabel>();
		// Needs the label lookups above, so it runs after them.
		this.InitDefaultUIlabel();
	}

	private void InitDefaultUIlabel()
	{
		this.title.text = Manager.Language.GetString("LeagueSelectPanel.title", string.Empty);
		this.btn1Txt.text = Manager.Language.GetString("LeagueSelectPanel.btn1Txt", string.Empty);
		this.btn2Txt.text = Manager.Language.GetString("LeagueSelectPanel.btn2Txt", string.Empty);
		this.btn3Txt.text = Manager.Language.GetString("LeagueSelectPanel.btn3Txt", string.Empty);
		this.defaultTxt.text = Manager.Language.GetString("LeagueSelectPanel.defaultTxt", string.Empty);
	}

	private void Awake()
	{
		this.InitPanel();
		UIEventListener.Get(this.backBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn3).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.autoBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		this.itemList = new ArrayList
		{
			this.itembox1,
			this.itembox2,
			this.itembox3,
			this.itembox4,
			this.itembox5,
			this.itembox6
		};
	}

	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.League_join, new GameSocket.SocketCallback(this.onJoinBack));
			this.show();
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.League_join, new GameSocket.SocketCallback(this.onJoinBack));
		}
	}

	private void onJoinBack(JsonData msg)
	{
		// The id comes from the reply, not from the request, so an auto join sent with id 0 still
		// records the league actually joined.
		int num = (int)msg["data"]["id"];
		Data.role.league_id = num;
		if (this.isRan)
		{
			league_info info = (league_info)Cache.LeagueInfoList[num];
			this.success.show(info);
			return;
		}
		BaseMonoBehaviour.main.showLeaguePanel(0);
	}

	public void show()
	{
		base.gameObject.SetActive(true);
		setting_info setting_info = (setting_info)Cache.SettingInfo["league_select_res"];
		// All six boxes are hidden first so boxes beyond the parsed item count stay hidden.
		for (int i = 0; i < this.itemList.Count; i++)
		{
			ItemBox itemBox = (ItemBox)this.itemList[i];
			itemBox.gameObject.SetActive(false);
		}
		System.Collections.Generic.List<ItemInfo> list = ResInfo.str2itemList(setting_info.value);
		// Items fill the boxes in order, one box each, so the setting must list no more than six
		// items.
		for (int j = 0; j < list.Count; j++)
		{
			ItemBox itemBox2 = (ItemBox)this.itemList[j];
			itemBox2.show(list[j], true);
			itemBox2.gameObject.SetActive(true);
		}
		this.grid.Reposition();
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (this.backBtn == go)
		{
			BaseMonoBehaviour.main.showIndexPanel();
			return;
		}
		if (this.autoBtn == go)
		{
			JsonData data = new JsonData();
			data["id"] = 0;
			Socket.Send(CMD.League_join, data, null);
			this.isRan = true;
		}
		else
		{
			// The league id is the button name after its first three characters, e.g. a button
			// named "btn2" gives 2.
			int id = Convert.ToInt32(go.name.Substring(3));
			league_info leagueInfo = (league_info)Cache.LeagueInfoList[id];
			// The join request is sent only when the dialog is confirmed.
			DialogManager.DialogCallback callback = delegate(bool yes)
			{
				if (yes)
				{
					JsonData jsonData = new JsonData();
					jsonData["id"] = id;
					Socket.Send(CMD.League_join, jsonData, null);
				}
			};
			string text = string.Format(Manager.Language.GetString("LeagueSelectPanel.onClick.Dialog", string.Empty), leagueInfo.name);
			Dialog.show(string.Empty, text, callback, 0, null);
		}
	}
}
