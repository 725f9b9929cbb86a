/*
 * Draws one day of the gold sign-in activity as a list row and turns its buttons into sign
 * requests. show fills the row from a GoldSignSign record. It ranks the row through its object
 * name, dates the title from the activity start and switches the state widgets. It also fills up
 * to five reward boxes. Both buttons send the same sign command for the row's day after storing
 * this row on signPanel, whose reply handler redraws it as signed.
 */
using UnityEngine;
using System.Collections.Generic;
using static Debuger;
using System;
using LitJson;

public class ActGoldSignItem : BaseMonoBehaviour {

	public UILabel titleTxt;
	public GameObject unTxt;
	public GameObject getedTxt;
	public GameObject canSign;
	public GameObject gouSign;
	public GameObject getBtn;
	public GameObject signBtn;

	public Transform Grid;
	private List<ItemBox> boxList;
	private List<UISprite> classList;

	public ActGoldSignPanel signPanel;
	public ActivityData.GoldSignSign _info;

	private bool initAwake;
	private UILabel unTxt1;
	private UILabel getedTxt1;
	private UILabel canSign1;
	private UILabel GetTxt;
	private UILabel signTxt;

	void Awake(){
		unTxt1 = transform.FindChild ("unTxt").GetComponent <UILabel >();
		getedTxt1 = transform.FindChild ("getedTxt").GetComponent <UILabel >();
		canSign1 = transform.FindChild ("canSign").GetComponent <UILabel >();
		GetTxt = transform.FindChild ("getBtn/Label").GetComponent <UILabel >();
		signTxt = transform.FindChild ("signBtn/Label").GetComponent <UILabel >();
		unTxt1.text = Manager.Language.GetString ("ActGoldSignItem.unTxt1");
		getedTxt1.text = Manager.Language.GetString ("BtnGeted");
		canSign1.text = Manager.Language.GetString ("ActGoldSignItem.canSign1");
		GetTxt.text = Manager.Language.GetString ("BtnGet");
		signTxt.text = Manager.Language.GetString ("ActGoldSignItem.signTxt");

		// Label texts are set on every Awake call, but the lists and click handlers are built
		// once, since show may call Awake by hand before Unity does.
		if (initAwake) {
			return;
		}

		boxList = new List<ItemBox>();
		classList = new List<UISprite>();

		for (int i = 1; i <= Grid.childCount; i++) {
			ItemBox box = Grid.FindChild (string.Format ("ItemBox{0}", i)).GetComponent<ItemBox>();
			UISprite classN = box.transform.FindChild ("class").GetComponent<UISprite>();
			boxList.Add (box);
			classList.Add (classN);
		}

		UIEventListener.Get (getBtn).onClick = onClick;
		UIEventListener.Get (signBtn).onClick = onClick;

		initAwake = true;
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == getBtn) {
			// The row must be stored before sending, because the panel's reply handler marks
			// whatever signItem holds as signed.
			signPanel.signItem = this;
			JsonData json = new JsonData ();
			json ["day"] = _info.day;
			Socket.Send (CMD.ActGoldSign_sign, json,null);
		} else if (go == signBtn) {
			// Signing a state-1 day costs diamonds: the dialog shows the amount from _info.req,
			// and only a confirmed answer sends the request; a ticked box is saved through
			// Data.addDiamondsTip.
			DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), string.Format(Manager.Language.GetString ("ActGoldSignItem.DiamondsDialog"), ResInfo.str2item(_info.req).num), Data.checkDiamondsTip (DiamondsTip.ActGoldSignSign), (boo, check) => {
				if (boo) {
					signPanel.signItem = this;
					JsonData json = new JsonData ();
					json ["day"] = _info.day;
					Socket.Send (CMD.ActGoldSign_sign, json,null);
					if (check) {
						Data.addDiamondsTip (DiamondsTip.ActGoldSignSign);
					}
				}
			});
		}
	}

	public void show(ActivityData.GoldSignSign info) {
		if (!initAwake) {
			Awake ();
		}

		this.gameObject.SetActive (true);

		_info = info;
		int order = 0;
		// The name becomes a rank: state 2 rows come first, then states 1, 3 and 4, each ordered
		// by day; for example state 1 on day 3 gives "2003", and an unknown state gives "0".
		switch (info.state) {
		case 1:
			order = 2000 + info.day;
			break;
		case 2:
			order = 1000 + info.day;
			break;
		case 3:
			order = 3000 + info.day;
			break;
		case 4:
			order = 4000 + info.day;
			break;
		default:
			break;
		}

		gameObject.name = order.ToString();

		// Day 1 falls on start_time itself and each later day adds 86400 seconds, so day 3 is
		// start_time + 172800.
		int time = Data.activity.goldSign.start_time + (info.day-1) * 86400;
		DateTime dt = StringUtil.ConvertIntDateTime (time);
		titleTxt.text = string.Format (Manager.Language.GetString ("ActGoldSignItem.titleTxt1"),dt.ToString (Manager.Language.GetString ("ActGoldSignItem.titleTxt2")));

		unTxt.SetActive (false);
		getedTxt.SetActive (false);
		canSign.SetActive (false);
		gouSign.SetActive (false);
		getBtn.SetActive (false);
		signBtn.SetActive (false);

		switch (info.state) {
		case 1:
			signBtn.SetActive (true);
			canSign.SetActive (true);
			break;
		case 2:
			getBtn.SetActive (true);
			break;
		case 3:
			unTxt.SetActive (true);
			break;
		case 4:
			getedTxt.SetActive (true);
			gouSign.SetActive (true);
			break;
		default:
			break; 
		}

		for (int i=0;i<boxList.Count;i++) {
			boxList [i].gameObject.SetActive (false);
			classList [i].gameObject.SetActive (false);
		}

		// Only the first five rewards get a box. A hero reward also gets a class sprite named from
		// its appraise value, such as class4.
		List<ItemInfo> rewards = ResInfo.str2itemList(info.res);
		for (int i = 0; i < rewards.Count; i++) {
			if (i < 5) {
				boxList[i].show(rewards[i],true);
				boxList[i].gameObject.SetActive(true);
				if (rewards[i].baseInfo.type == ItemInfo.TypeHero) {
					classList [i].spriteName = string.Format ("class{0}", rewards[i].baseInfo.appraise);
				}
			}
		}
	}

}
