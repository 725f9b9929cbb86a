/*
 * Lets the player pick duel members for each weapon type. Awake reads the per-type caps from
 * "union_tournament_weapon_max". Enabling the panel requests the racer list, and the reply stores
 * it in Data.knightDuel, then shows type 1 and the selection counts. Each tab rebuilds the scroll
 * list with racers of its type and stamps the type's cap onto each racer, so the rows can enforce
 * it. Confirming sends the selected uids as UnionRace_save and destroys the panel, while return
 * destroys it without saving. Selections live in Data.knightDuel, not in the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class KnightDuelMemberPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	public GameObject okBtn;

	public UIToggle btn1;
	public UIToggle btn2;
	public UIToggle btn3;
	public UIToggle btn4;
	public UIToggle btn5;

	public KnightDuelMemberScrollView list;

	/// <summary>
	/// Maps each weapon type to the most members allowed for that type; it is filled once in Awake.
	/// </summary>
	private Dictionary<int, int> typeMaxList;

	#region hardcode on prefab
	public UILabel selectTxt;
	public UILabel majorTxt;
	public UILabel descTxt;
	private UILabel titleTxt1;
	private UILabel titleTxt2;
	private UILabel titleTxt3;
	private UILabel titleTxt4;
	private UILabel equipmentTxt1;
	private UILabel equipmentTxt2;
	private UILabel equipmentTxt3;
	private UILabel equipmentTxt4;
	private UILabel equipmentTxt5;
	private UILabel equipmentTxt11;
	private UILabel equipmentTxt22;
	private UILabel equipmentTxt33;
	private UILabel equipmentTxt44;
	private UILabel equipmentTxt55;
	private UILabel titleTxt;
	private UILabel determineTxt;
	#endregion
	
	private void InitPanel() {
		titleTxt1 = transform.FindChild("bg/itembg/titleTxt1").GetComponent<UILabel>();
		titleTxt2 = transform.FindChild("bg/itembg/titleTxt2").GetComponent<UILabel>();
		titleTxt3 = transform.FindChild("bg/itembg/titleTxt3").GetComponent<UILabel>();
		titleTxt4 = transform.FindChild("bg/itembg/titleTxt4").GetComponent<UILabel>();
		equipmentTxt1 = transform.FindChild("bg/tabBtn1/Animation/gray/equipmentTxt").GetComponent<UILabel>();
		equipmentTxt2 = transform.FindChild("bg/tabBtn2/Animation/gray/equipmentTxt").GetComponent<UILabel>();
		equipmentTxt3 = transform.FindChild("bg/tabBtn3/Animation/gray/equipmentTxt").GetComponent<UILabel>();
		equipmentTxt4 = transform.FindChild("bg/tabBtn4/Animation/gray/equipmentTxt").GetComponent<UILabel>();
		equipmentTxt5 = transform.FindChild("bg/tabBtn5/Animation/gray/equipmentTxt").GetComponent<UILabel>();
		equipmentTxt11 = transform.FindChild("bg/tabBtn1/Animation/highLight/equipmentTxt2").GetComponent<UILabel>();
		equipmentTxt22 = transform.FindChild("bg/tabBtn2/Animation/highLight/equipmentTxt2").GetComponent<UILabel>();
		equipmentTxt33 = transform.FindChild("bg/tabBtn3/Animation/highLight/equipmentTxt2").GetComponent<UILabel>();
		equipmentTxt44 = transform.FindChild("bg/tabBtn4/Animation/highLight/equipmentTxt2").GetComponent<UILabel>();
		equipmentTxt55 = transform.FindChild("bg/tabBtn5/Animation/highLight/equipmentTxt2").GetComponent<UILabel>();
		titleTxt = transform.FindChild("bg/Sprite/titleTxt").GetComponent<UILabel>();
		determineTxt = transform.FindChild("bg/OrangeBtn/determineTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	private void InitDefaultUIlabel() {
		titleTxt1.text = Manager.Language.GetString("KnightDuelMemberPanel.titleTxt1", string.Empty);
		titleTxt2.text = Manager.Language.GetString("KnightDuelMemberPanel.titleTxt2", string.Empty);
		titleTxt3.text = Manager.Language.GetString("KnightDuelMemberPanel.titleTxt3", string.Empty);
		titleTxt4.text = Manager.Language.GetString("KnightDuelMemberPanel.titleTxt4", string.Empty);
		equipmentTxt1.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt1", string.Empty);
		equipmentTxt2.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt2", string.Empty);
		equipmentTxt3.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt3", string.Empty);
		equipmentTxt4.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt4", string.Empty);
		equipmentTxt5.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt5", string.Empty);
		equipmentTxt11.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt1", string.Empty);
		equipmentTxt22.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt2", string.Empty);
		equipmentTxt33.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt3", string.Empty);
		equipmentTxt44.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt4", string.Empty);
		equipmentTxt55.text = Manager.Language.GetString("KnightDuelMemberPanel.equipmentTxt5", string.Empty);
		titleTxt.text = Manager.Language.GetString("KnightDuelMemberPanel.titleTxt", string.Empty);
		determineTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);
	}

	// Use this for initialization
	public void Awake() {
		InitPanel ();
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(btn1.gameObject).onClick = onClick;
		UIEventListener.Get(btn2.gameObject).onClick = onClick;
		UIEventListener.Get(btn3.gameObject).onClick = onClick;
		UIEventListener.Get(btn4.gameObject).onClick = onClick;
		UIEventListener.Get(btn5.gameObject).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;

		typeMaxList = new Dictionary<int, int>();
		// The value is split into ';'-separated "type:max" pairs; for example "1:3;2:4" gives 1→3
		// and 2→4. A duplicate type makes Dictionary.Add throw, and a non-numeric part makes
		// Convert.ToInt32 throw.
		setting_info set = (setting_info)Cache.SettingInfo["union_tournament_weapon_max"];
		string[] set_str = StringUtil.Split(set.value, ";");
		for (int i=0; i<set_str.Length; i++) {
			string[] pair_str = StringUtil.Split(set_str[i], ":");
			typeMaxList.Add(Convert.ToInt32(pair_str[0]), Convert.ToInt32(pair_str[1]));
		}

		descTxt.text = Manager.Language.GetString ("union_tournament_select_des",string.Empty);
	}

	public void OnEnable() {
		if (Socket != null) {
			Socket.addCallBack(CMD.UnionRace_getlist, onListBack);
			Socket.Send(CMD.UnionRace_getlist);
		}
	}
	
	public void OnDisable() {
		if (Socket != null) {
			Socket.removeCallBack(CMD.UnionRace_getlist, onListBack);
		}
	}
	
	/// <summary>
	/// After every list reply the panel shows type 1, whichever tab was active.
	/// </summary>
	public void onListBack(JsonData msg) {
		Data.knightDuel.initRaceList(msg["data"]);
		showTypeList (1);
		showCount ();
	}
	
	/// <summary>
	/// Throws KeyNotFoundException when the setting has no cap for the type. Existing rows are
	/// removed first, so switching tabs replaces the list instead of adding to it.
	/// </summary>
	private void showTypeList(int type) {
		int max = typeMaxList[type];
		list.removeItems ();
		for (int i=0; i<Data.knightDuel.racerList.Count; i++) {
			KnightDuelData.RacerInfo o = Data.knightDuel.racerList[i];
			if (o.weapon_type == type) {
				// The cap is written onto the RacerInfo held in Data.knightDuel, which the row
				// compares with the current count for that type.
				o.typeMax = max;
				list.addItem(o, this);
			}
		}
		list.Reposition ();
	}
	
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (btn1.gameObject == go) {
			showTypeList (1);
		} else if (btn2.gameObject == go) {
			showTypeList (2);
		} else if (btn3.gameObject == go) {
			showTypeList (3);
		} else if (btn4.gameObject == go) {
			showTypeList (4);
		} else if (btn5.gameObject == go) {
			showTypeList (5);
		} else if (okBtn == go) {
			// The save is sent and the panel destroyed at once, so this panel handles no
			// UnionRace_save reply.
			showMember();
			Destroy(gameObject);
		} else if (go == returnBtn) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The total of 15 is fixed here, not read from settings. "[-]" is NGUI markup that closes the
	/// most recent colour.
	/// </summary>
	public void showCount() {
		selectTxt.text = string.Format(Manager.Language.GetString("KnightDuelMemberPanel.selectTxt", string.Empty), Data.knightDuel.getTotalCount() + "/15[-]");
		// The five per-type counts go in as format arguments {0} to {4}, with the closing tag
		// joined to the fifth.
		majorTxt.text = string.Format(Manager.Language.GetString("KnightDuelMemberPanel.majorTxt", string.Empty), Data.knightDuel.getTypeCount(1), Data.knightDuel.getTypeCount(2), Data.knightDuel.getTypeCount(3), Data.knightDuel.getTypeCount(4), Data.knightDuel.getTypeCount(5) + "[-]");
	}
	
	/// <summary>
	/// Sends the value of Data.knightDuel.getTotalName under the "uids" key.
	/// </summary>
	public void showMember() {
		JsonData json = new JsonData ();
		json ["uids"] = Data.knightDuel.getTotalName();
		Socket.Send (CMD.UnionRace_save, json);
	}
}
