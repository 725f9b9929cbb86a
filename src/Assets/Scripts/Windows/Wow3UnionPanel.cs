/*
 * Shows an alliance's details in the world-war mode and lets members act on it. startshow (another
 * alliance, by id) and startshow2 (the player's own) each send a WorldWar_alliance request, and
 * applyshow only re-sends it. The reply reaches onAllianceInfo, which stores it in Data.worldWar
 * and calls show to fill the labels and pick the visible buttons. Button presses send more
 * requests whose replies come back through socket callbacks that exist only while the panel is
 * enabled. The _id and close values set at open time decide whether action buttons appear and
 * whether closing returns to the world-war panel.
 */
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class Wow3UnionPanel : BaseMonoBehaviour
{
	/// <summary>
	/// Empty when the player's own alliance is shown; show hides every action button when it holds
	/// another alliance's id.
	/// </summary>
	private string _id = string.Empty;
	public GameObject closeBtn;
	public GameObject memberBtn;
	public GameObject applyBtn;
	public GameObject exitUnionBtn;
	public GameObject editBtn;
	public GameObject emailBtn;
	public GameObject occupyBtn;
	public UIProgressBar progress;
	public UILabel unionNameTxt;
	public UILabel ownNameTxt;
	public UILabel levelTxt;
	public UILabel memberTxt;
	public UILabel forceTxt;
	public UILabel cityTxt;
	public UILabel cityNumTxt;
	public UILabel capitalTxt;
	public UIInput noticeTxt;
	public UILabel modulartitleTxt;
	public Transform cityPlus;
	public Transform unionPlus;
	public GameObject unionmain;
	public Wow3UnionMemberPanel memberPanel;
	public Wow3UnionApplyDetailPanel applyPanel;
	private Wow3EmailWritePanel _Wow3EmailWritePanel;
	public WorldWarPanel worldWarPanel;
	public Wow3Union0ccupyPanel wow3Union0ccupyPanel;
	public UILabel descTxt1;
	public UILabel descTxt2;
	public UILabel descTxt3;
	public UILabel descTxt4;
	public UILabel descTxt5;
	public UILabel descTxt6;
	public UILabel descTxt7;
	public UILabel descTxt8;
	public UILabel desnuillTxt;
	public UILabel desTxt1;
	public UILabel desTxt2;
	public UILabel desTxt3;
	public UILabel desTxt4;
	public UILabel desTxt5;
	public UILabel desTxt6;
	public UILabel desTxt7;
	private ArrayList desList;
	public UISprite foreground;
	public UILabel needTxt;
	/// <summary>
	/// Exit cooldown shown in the exit confirmation, set once in Awake.
	/// </summary>
	private int cd;
	public UILabel editTxt;
	public TipSign tipNum;
	public UILabel tipTxt;
	private UILabel memberbtnTxt;
	private UILabel applybtnTxt;
	private UILabel exitUnionbtnTxt;
	private UILabel editbtnTxt;
	private UILabel emailbtnTxt;
	private UILabel occupybtnTxt;
	private string _uid;
	/// <summary>
	/// Owner uid of the alliance last shown; clicking the owner name opens this player's
	/// information panel.
	/// </summary>
	private string uid;
	/// <summary>
	/// Set to 1 by startshow, so closing the panel then does not reopen the world-war panel;
	/// startshow2 and the close branch set it back to 0.
	/// </summary>
	private int close;

	private void Awake()
	{
		// Each button's caption is its child named Label, looked up once here and given localized
		// text below.
		memberbtnTxt = memberBtn.transform.FindChild("Label").GetComponent<UILabel>();
		applybtnTxt = applyBtn.transform.FindChild("Label").GetComponent<UILabel>();
		exitUnionbtnTxt = exitUnionBtn.transform.FindChild("Label").GetComponent<UILabel>();
		editbtnTxt = editBtn.transform.FindChild("Label").GetComponent<UILabel>();
		emailbtnTxt = emailBtn.transform.FindChild("Label").GetComponent<UILabel>();
		occupybtnTxt = occupyBtn.transform.FindChild("Label").GetComponent<UILabel>();
		memberbtnTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt3", string.Empty);
		applybtnTxt.text = Manager.Language.GetString("Wow3RankingPanel.applyTxt", string.Empty);
		exitUnionbtnTxt.text = Manager.Language.GetString("Wow3UnionPanel.exitUnionbtnTxt", string.Empty);
		editbtnTxt.text = Manager.Language.GetString("BtnEdit", string.Empty);
		modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.modulartitleTxt", string.Empty);
		emailbtnTxt.text = Manager.Language.GetString("Wow3UnionPanel.emailbtnTxt", string.Empty);
		occupybtnTxt.text = Manager.Language.GetString("Wow3UnionPanel.occupybtnTxt", string.Empty);
		desnuillTxt.text = Manager.Language.GetString("Wow3UnionPanel.desnuillTxt", string.Empty);
		capitalTxt.text = Manager.Language.GetString("Wow3UnionPanel.capitalTxt", string.Empty);
		// All buttons and the owner-name label share onClick, which tells them apart by comparing
		// the sender object.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.memberBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.applyBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.exitUnionBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.editBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.emailBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.occupyBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(ownNameTxt.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);

		// Submitting the notice input sends the text at once, separately from the Save path in
		// onClick.
		EventDelegate.Add(noticeTxt.onSubmit, delegate
		{
			JsonData data = new JsonData();
			data["text"] = noticeTxt.value;
			Socket.Send(CMD.WorldWar_modifyNotice, data, null);
		});

		desList = new ArrayList()
        {
            desTxt1,
            desTxt2,
            desTxt3,
            desTxt4,
            desTxt5,
            desTxt6,
            desTxt7
        };
		// The setting value goes through integer division by 3600, so 86400 gives 24 and 5400
		// gives 1.
		var value=((setting_info)Cache.SettingInfo["wow_alliance_exit_cd"]).value;
		cd = Convert.ToInt32(value)/3600;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// close is reset to 0 after every close, so only an open through startshow skips the
		// world-war panel.
		if (go == closeBtn)
		{
			gameObject.SetActive(false);
			if (close != 1)
			{
				main.showWorldWarPanel();
			}
			
			close = 0;
		}
		else if (go == memberBtn)
		{
			// GlobalTools.btn is cleared by onMemberInfo and the occupy branch, so this press
			// sends only while it is still true.
			if (GlobalTools.btn)
			{
				Socket.Send(CMD.WorldWar_getMemberList, null, null);
			}		
		}
		else if (go == applyBtn)
		{
			// The new-applicant badge is hidden as soon as the apply list is requested.
			tipNum.hide();
			Socket.Send(CMD.WorldWar_getApplyList, null, null);
		}
		else if (go == exitUnionBtn)
		{
			// The confirmation text is formatted with cd; on yes the alliance id is cleared
			// locally before the server replies, and onExitAlliance completes the cleanup.
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("Wow3UnionPanel.tip", string.Empty), cd), delegate(bool yes)
			{
				if (yes)
				{
					Data.worldWar.alliance_id = string.Empty;
					Socket.Send(CMD.WorldWar_exitAlliance, null, null);
					main.showWorldWarPanel();
				}
			}, DialogManager.Mode.SELECT, new string[]
            {
                Manager.Language.GetString("Wow3UnionPanel.tipbtn", string.Empty)
            });
		}
		else if (go == editBtn)
		{
			// The edit button is a two-state toggle keyed on its caption: Edit focuses the notice
			// input and switches to Save, Save unfocuses it and sends the notice. Any other
			// caption matches neither branch, so the press does nothing.
			if (editTxt.text == Manager.Language.GetString("Edit", string.Empty))
			{
				noticeTxt.isSelected = true;
				editTxt.text = Manager.Language.GetString("Save", string.Empty);
			}
			else if (editTxt.text == Manager.Language.GetString("Save", string.Empty))
			{
				noticeTxt.isSelected = false;
				editTxt.text = Manager.Language.GetString("Edit", string.Empty);
				JsonData data = new JsonData();
				data["text"] = noticeTxt.value;
				Socket.Send(CMD.WorldWar_modifyNotice, data, null);
			}
		}
		else if (go == emailBtn)
		{
			// The write panel is loaded under this transform on first use and reused afterwards.
			if (_Wow3EmailWritePanel == null)
			{
				_Wow3EmailWritePanel = ToolKit.loadPrefab<Wow3EmailWritePanel>("panles/Wow3EmailWritePanel", base.transform, "Wow3EmailWritePanel");
			}
			_Wow3EmailWritePanel.showServerInfo(Manager.Language.GetString("Wow3UnionPanel.emailTxt", string.Empty) + "2", Manager.Language.GetString("Wow3UnionPanel.emailTxt", string.Empty), 2);
		}
		else if (go == this.occupyBtn)
		{
			// Clears the shared gate and swaps the main view for the occupy panel; show keeps
			// unionmain hidden while that panel stays active.
			if (GlobalTools.btn)
			{
				GlobalTools.btn = false;
				this.wow3Union0ccupyPanel.gameObject.SetActive(true);
				this.unionmain.gameObject.SetActive(false);
				this.modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.modulartitleTxt1", string.Empty);
				GlobalTools.btn = false;
			}
		}
		else if (this.ownNameTxt.gameObject)
		{
			main.showWow3InformationPanel(uid, 1);
		}
	}

	private void OnEnable()
	{
		// Registration runs only when Socket exists and matches the removals in OnDisable one for
		// one.
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_alliance, new GameSocket.SocketCallback(this.onAllianceInfo));
			Socket.addCallBack(CMD.WorldWar_getMemberList, new GameSocket.SocketCallback(this.onMemberInfo));
			Socket.addCallBack(CMD.WorldWar_op, new GameSocket.SocketCallback(this.onOperate));
			Socket.addCallBack(CMD.WorldWar_getApplyList, new GameSocket.SocketCallback(this.onApply));
			Socket.addCallBack(CMD.WorldWar_agree, new GameSocket.SocketCallback(this.onAgree));
			Socket.addCallBack(CMD.WorldWar_reject, new GameSocket.SocketCallback(this.onReject));
			Socket.addCallBack(CMD.WorldWar_exitAlliance, new GameSocket.SocketCallback(this.onExitAlliance));
			Socket.addCallBack(CMD.WorldWar_applyx, new GameSocket.SocketCallback(this.onApplyx));
		}
	}

	private void OnDisable()
	{
		if (Socket)
		{
			// New delegates are passed here; C# delegates with the same target and method compare
			// equal, so these match the ones added in OnEnable.
			Socket.removeCallBack(CMD.WorldWar_alliance, new GameSocket.SocketCallback(this.onAllianceInfo));
			Socket.removeCallBack(CMD.WorldWar_getMemberList, new GameSocket.SocketCallback(this.onMemberInfo));
			Socket.removeCallBack(CMD.WorldWar_op, new GameSocket.SocketCallback(this.onOperate));
			Socket.removeCallBack(CMD.WorldWar_getApplyList, new GameSocket.SocketCallback(this.onApply));
			Socket.removeCallBack(CMD.WorldWar_agree, new GameSocket.SocketCallback(this.onAgree));
			Socket.removeCallBack(CMD.WorldWar_reject, new GameSocket.SocketCallback(this.onReject));
			Socket.removeCallBack(CMD.WorldWar_exitAlliance, new GameSocket.SocketCallback(this.onExitAlliance));
			Socket.removeCallBack(CMD.WorldWar_applyx, new GameSocket.SocketCallback(this.onApplyx));
		}
	}

	private void onAllianceInfo(JsonData msg)
	{
		Data.worldWar.initAllianceInfo(msg["data"]);
		// unionmain is hidden first; show turns it back on unless the occupy panel is open.
		this.unionmain.gameObject.SetActive(false);
		this.show();
	}

	/// <summary>
	/// op and opu carry the type and uid of the last WorldWar_op reply into the next member-list
	/// reply; 0 means a plain member-list request.
	/// </summary>
	private int op=0;
	private string opu;

	private void onMemberInfo(JsonData msg)
	{
		Data.worldWar.initAllianceMemberList(msg["data"]);
		// Clearing the gate here means a further member-list press does nothing while
		// GlobalTools.btn stays false.
		GlobalTools.btn = false;
		if (op==0)
		{
			this.unionmain.gameObject.SetActive(false);
			this.memberPanel.show();
		}
		else
		{
			this.unionmain.gameObject.SetActive(false);
			// Type 3 maps to 1 and any other nonzero type to 0, e.g. op 2 calls onshow(0, opu); op
			// is then reset so the next plain request shows the normal list.
			this.memberPanel.onshow((op == 3) ? 1 : 0, this.opu);
			op = 0;
		}
	}


	private void onOperate(JsonData msg)
	{
		op = (int)msg["data"]["type"];
		opu = (string)msg["data"]["uid"];

		// Type 2 sets the local position to 3 before reloading members; show hides the apply and
		// email buttons for pos 3.
		if (op == 2)
		{
			Data.worldWar.allianceInfo.pos = 3;
		}
		// The member list is always re-requested, and its reply is routed by the op just stored.
		Socket.Send(CMD.WorldWar_getMemberList, null, null);
	}

	private void onApply(JsonData msg)
	{
		Data.worldWar.initAllianceApplyList(msg["data"]);
		this.applyPanel.show();
	}

	private void onAgree(JsonData msg)
	{
		// Agree and reject only hide the item chosen in the apply panel and re-lay the list out.
		this.applyPanel.selectItem.gameObject.SetActive(false);
		this.applyPanel.scrollView.Reposition();
	}

	private void onReject(JsonData msg)
	{
		this.applyPanel.selectItem.gameObject.SetActive(false);
		this.applyPanel.scrollView.Reposition();
	}

	private void onExitAlliance(JsonData msg)
	{
		// After leaving, the panel hides, the role's union id and the world-war map are cleared,
		// and world-war info and tips are requested again.
		Tip.show(Manager.Language.GetString("Wow3UnionPanel.tip2", string.Empty), 20);
		base.gameObject.SetActive(false);
		Data.role.union_id = string.Empty;
		BaseMonoBehaviour.main._worldWarPanel.map.clearWorldWar();
		Socket.Send(CMD.WorldWar_getinfo, null, null);
		Socket.Send(CMD.WorldWar_tips, null, null);
	}

	private void onApplyx(JsonData msg)
	{
		tipNum.show(1, true);
		applyBtn.gameObject.SetActive(true);
		// Displays the stored apply count plus one; allianceInfo.apply_num itself is not changed,
		// so a second push before the next show displays the same number.
		tipTxt.text = Convert.ToString(Data.worldWar.allianceInfo.apply_num + 1);
	}

	private void show()
	{
		// Empty _id is the player's own alliance and shows the action buttons; any other id hides
		// all six.
		if (_id == string.Empty)
		{
			memberBtn.gameObject.SetActive(true);
			exitUnionBtn.gameObject.SetActive(true);
			occupyBtn.gameObject.SetActive(true);
			// The apply button and badge appear only for a pos other than 3 with pending
			// applications, e.g. pos 1 with apply_num 2 shows them, pos 1 with apply_num 0 does
			// not.
			if (Data.worldWar.allianceInfo.pos == 3 || Data.worldWar.allianceInfo.apply_num == 0)
			{
				applyBtn.gameObject.SetActive(false);
			}
			else
			{
				applyBtn.gameObject.SetActive(true);
				tipNum.gameObject.SetActive(true);
			}
			if (Data.worldWar.allianceInfo.pos != 3)
			{
				emailBtn.gameObject.SetActive(true);
			}
			else
			{
				emailBtn.gameObject.SetActive(false);
			}
			// Editing the notice is open to the owner or to pos 2.
			editBtn.gameObject.SetActive(Data.worldWar.allianceInfo.owner == Data.role.uid || Data.worldWar.allianceInfo.pos == 2);
		}
		else
		{
			memberBtn.gameObject.SetActive(false);
			applyBtn.gameObject.SetActive(false);
			editBtn.gameObject.SetActive(false);
			exitUnionBtn.gameObject.SetActive(false);
			emailBtn.gameObject.SetActive(false);
			occupyBtn.gameObject.SetActive(false);
		}
		// Stored for the owner-name click in onClick.
		uid = Data.worldWar.allianceInfo.owner;

		// The occupy panel, once opened, keeps the main view hidden across refreshes.
		if (!this.wow3Union0ccupyPanel.gameObject.activeSelf)
		{
			this.unionmain.gameObject.SetActive(true);
		}
		this.unionNameTxt.text = Data.worldWar.allianceInfo.name;
		this.ownNameTxt.text = Manager.Language.GetString("Wow3UnionPanel.ownNameTxt", string.Empty) + Data.worldWar.allianceInfo.owner_name;
		this.levelTxt.text = string.Format(Manager.Language.GetString("Wow3UnionPanel.levelTxt", string.Empty), Data.worldWar.allianceInfo.level);
		this.memberTxt.text = string.Format(Manager.Language.GetString("Wow3UnionPanel.memberTxt", string.Empty), Data.worldWar.allianceInfo.num, Data.worldWar.allianceInfo.max);
		this.forceTxt.text = Manager.Language.GetString("Wow3UnionPanel.forceTxt", string.Empty) + Convert.ToString(Data.worldWar.allianceInfo.power);
		// The city name comes from the city map cache keyed by the alliance's city value.
		wow_city_map wow_city_map = (wow_city_map)Cache.WowCityMapList[(Data.worldWar.allianceInfo.city)];
		this.cityTxt.text = Manager.Language.GetString("Wow3UnionPanel.cityTxt", string.Empty) + wow_city_map.name;
		this.cityNumTxt.text = Manager.Language.GetString("Wow3UnionPanel.cityNumTxt", string.Empty) + Convert.ToString(Data.worldWar.allianceInfo.city_num);
		this.tipTxt.text = Convert.ToString(Data.worldWar.allianceInfo.apply_num);
		UIInput noticeInput = this.noticeTxt;
		string value;
		// An empty or null notice is written as an empty string, so the input never shows the
		// previous alliance's text.
		if (!string.IsNullOrEmpty(Data.worldWar.allianceInfo.notice))
		{
			value = Data.worldWar.allianceInfo.notice;
		}
		else
		{
			string text = string.Empty;
			this.noticeTxt.value = text;
			value = text;
		}
		noticeInput.value = value;
		// The row for the current level supplies the member cap and the plus percentage.
		wow_alliance_level wow_alliance_level = (wow_alliance_level)Cache.WowalliancelevelList[Convert.ToInt32(Data.worldWar.allianceInfo.level)];
		// Level 1 shows only the member cap in descTxt1; higher levels list the plus percentage on
		// seven lines and move the cap to descTxt8.
		if (Convert.ToInt32(Data.worldWar.allianceInfo.level) == 1)
		{
			this.descTxt1.text = string.Format(Manager.Language.GetString("Wow3UnionPanel.descTxt1", string.Empty), wow_alliance_level.member_max);
			this.descTxt2.text = string.Empty;
			this.descTxt3.text = string.Empty;
			this.descTxt4.text = string.Empty;
			this.descTxt5.text = string.Empty;
			this.descTxt6.text = string.Empty;
			this.descTxt7.text = string.Empty;
			this.descTxt8.text = string.Empty;
		}
		else
		{
			this.descTxt1.text = Manager.Language.GetString("Wow3UnionPanel.ndescTxt1", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt2.text = Manager.Language.GetString("Wow3UnionPanel.descTxt2", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt3.text = Manager.Language.GetString("Wow3UnionPanel.descTxt3", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt4.text = Manager.Language.GetString("Wow3UnionPanel.descTxt4", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt5.text = Manager.Language.GetString("Wow3UnionPanel.descTxt5", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt6.text = Manager.Language.GetString("Wow3UnionPanel.descTxt6", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt7.text = Manager.Language.GetString("Wow3UnionPanel.descTxt7", string.Empty) + wow_alliance_level.plus + "%";
			this.descTxt8.text = string.Format(Manager.Language.GetString("Wow3UnionPanel.descTxt1", string.Empty), wow_alliance_level.member_max);
		}
		// All seven resource labels are cleared first so entries from an earlier show do not
		// remain.
		foreach (UILabel uILabel in this.desList)
		{
			uILabel.text = string.Empty;
		}
		int num = 0;
		// city_res is parsed into items that fill desList labels in order; num advances for every
		// entry, so an unknown sysid leaves its label active but empty, and desnuillTxt shows only
		// when there are no entries.
		List<ItemInfo> list = ResInfo.str2itemList(Data.worldWar.allianceInfo.city_res);
		this.desnuillTxt.gameObject.SetActive(list.Count == 0);
		for (int i = 0; i < list.Count; i++)
		{
			UILabel uILabel2 = (UILabel)this.desList[num];
			uILabel2.gameObject.SetActive(true);
			ItemInfo itemInfo = list[i];
			switch (itemInfo.sysid)
			{
			case "iron":
                uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.descTxt2", string.Empty) + itemInfo.num;
				break;
			case "rock":
                uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.descTxt3", string.Empty) + itemInfo.num;
				break;
			case "wood":
                uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.ndescTxt1", string.Empty) + itemInfo.num;
				break;
			case "food":
                uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.descTxt4", string.Empty) + itemInfo.num;
				break;
			case "hinotama":
				uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.hinotama", string.Empty) + itemInfo.num;
				break;
			case "kinotama":
				uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.kinotama", string.Empty) + itemInfo.num;
				break;
			case "mizunotama":
				uILabel2.text = Manager.Language.GetString("Wow3UnionPanel.mizunotama", string.Empty) + itemInfo.num;
				break;
			}
			num++;
		}
		// A level at or above the cache count is treated as the top level: max text and a full
		// bar.
		if (Convert.ToInt32(Data.worldWar.allianceInfo.level) >= Cache.WowalliancelevelList.Count)
		{
			this.needTxt.text = Manager.Language.GetString("Wow3UnionPanel.needTxt", string.Empty);
			this.foreground.fillAmount = 1f;
		}
		else
		{
			wow_alliance_level wow_alliance_level2 = (wow_alliance_level)Cache.WowalliancelevelList[Convert.ToInt32(Data.worldWar.allianceInfo.level) + 1];
			this.needTxt.text = Convert.ToString(Data.worldWar.allianceInfo.exp) + " /" + Convert.ToString(wow_alliance_level2.next_exp);
			// Scaled by 10000 before dividing, then back: exp 250 with next_exp 1000 gives 2500,
			// so fillAmount is 0.25.
			float num2 = Data.worldWar.allianceInfo.exp * 10000 / wow_alliance_level2.next_exp;
			this.foreground.fillAmount = num2 / 10000f;
		}
	}

	/// <summary>
	/// Re-requests the alliance without an id and leaves _id, close and visibility unchanged.
	/// </summary>
	public void applyshow()
	{
		Socket.Send(CMD.WorldWar_alliance, null, null);
	}

	/// <summary>
	/// Opens another alliance by id; close is set to 1 so closing does not return to the world-war
	/// panel, and the reply is handled by onAllianceInfo.
	/// </summary>
	public void startshow(string id)
	{
		gameObject.SetActive(true);
		_id = id;
		close = 1;
		JsonData data = new JsonData();
		data["id"] = id;
		Socket.Send(CMD.WorldWar_alliance, data, null);
	}

	/// <summary>
	/// Opens the player's own alliance; clearing _id makes show display the action buttons.
	/// </summary>
	public void startshow2()
	{
		gameObject.SetActive(true);
		_id = string.Empty;
		close = 0;
		Socket.Send(CMD.WorldWar_alliance, null, null);
	}

	private static Dictionary<string, int> aei;
}
