/*
 * Panel for the login-reward activity. On enable it registers the info and reward callbacks and
 * requests the info. The info reply stores the data, and show builds one entry per configured day,
 * taking each day's claim code from the server list and unlocking days up to the logged-day count.
 * Month claims are allowed once the vip value reaches the so_many_gold_special setting. After
 * building, and after each reward reply, ArrangeShow renames the entries that have nothing to
 * claim and repositions the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ColorDiamonWelfarePanel : BaseMonoBehaviour {
	public ColorDiamondScrollView list;
	public UIButton closeBtn, goToRechargeBtn;

	public UISprite cardSp;

	bool canGetMonth;

	public UILabel timeTxt, cardTxt, daysTxt;

	UILabel moduletitleTxt, buyTxt;

	void InitPanel () {
		moduletitleTxt = transform.FindChild ("bg1/moduletitleTxt").GetComponent<UILabel> ();
		buyTxt = transform.FindChild ("bg1/buyBtn/buyTxt").GetComponent<UILabel> ();
		InitDefaultUIlabel ();
	}

	void InitDefaultUIlabel () {
		moduletitleTxt.text = Manager.Language.GetString ("ColorDiamonWelfarePanel.moduletitleTxt", string.Empty);
		buyTxt.text = Manager.Language.GetString ("ColorDiamonWelfarePanel.buyTxt", string.Empty);
	} 

	public void Awake () {
		InitPanel ();
		cardTxt.text = Manager.Language.GetString ("ColorDiamonWelfarePanel.cardTxt", string.Empty);
		UIEventListener.Get (closeBtn.gameObject).onClick = onClick;
		UIEventListener.Get (goToRechargeBtn.gameObject).onClick = onClick;
	}
	
	public void OnEnable () {
		if (Socket) {
			Socket.addCallBack (CMD.ActManyGold_getinfo, onInfo);
			Socket.addCallBack (CMD.ActManyGold_reward, onReward);
			Socket.Send (CMD.ActManyGold_getinfo, null);
		}
	}

	public void OnDisable () {
		Socket.removeCallBack (CMD.ActManyGold_getinfo, onInfo);
		Socket.removeCallBack (CMD.ActManyGold_reward, onReward);
		// Hides the count badge on the index panel's gift button when the panel closes.
		main.indexPanel.giftBtn1.transform.Find ("tipNum").gameObject.SetActive (false);
	}
	
	void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == closeBtn.gameObject) {
			main.hideColorDiamond ();
			main.showIndexPanel ();
		}
		else if (go == goToRechargeBtn.gameObject) {
			main.hideColorDiamond ();
			main.showRechargePanel ();
		}
	}
	
	void onInfo (JsonData msg) {
		Data.activity.initActManyGold (msg ["data"]);
		show ();
	}

	void onReward (JsonData msg) {
		ArrangeShow ();
	}

	public void show () {
		setting_info info = (setting_info)Cache.SettingInfo ["so_many_gold_special"];
		// The setting value is parsed as an int and compared with vip, so a vip at or above it
		// enables the month claims.
		if (Data.activity.actManyGoldInfo.vip >= System.Convert.ToInt32 (info.value)) {
			canGetMonth = true;
		} else {
			canGetMonth = false;
		}

		timeTxt.text = Manager.Language.GetString ("ColorDiamonWelfarePanel.timeTxt", string.Empty);

		// vip 0 shows the text, while vip 1, 2, and 3 or more show the sprites kword1, kword2 and
		// kword3.
		if (Data.activity.actManyGoldInfo.vip == 0) {
			cardSp.gameObject.SetActive (false);
			cardTxt.gameObject.SetActive (true);
		} else if (Data.activity.actManyGoldInfo.vip == 1) {
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword1";
		} else if (Data.activity.actManyGoldInfo.vip == 2) {
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword2";
		} else if (Data.activity.actManyGoldInfo.vip >= 3) {
			cardTxt.gameObject.SetActive (false);
			cardSp.gameObject.SetActive (true);
			cardSp.spriteName = "kword3";
		}

		list.removeItems ();
		// Indexes the cache by day number, so its keys are expected to run from 1 to Count.
		for (int i = 1; i <= Cache.SoManyGoldList.Count; i ++) {
			so_many_gold item = (so_many_gold)Cache.SoManyGoldList [i];
			// A day with no server entry keeps "0", meaning nothing claimed; server keys are
			// compared as integers.
			string buyed = "0";
			foreach (DictionaryEntry item2 in (IDictionary)Data.activity.actManyGoldInfo.list) {
				if (System.Convert.ToInt32 (item2.Key) == item.day) {
					buyed = item2.Value.ToString ();
					break;
				}
			}
			// A day is unlocked when it does not exceed the number of days logged.
			bool canShow = item.day <= Data.activity.actManyGoldInfo.days ? true : false;
			list.addItem (item, buyed, canShow, canGetMonth);
		}

		ArrangeShow ();

		daysTxt.text = string.Format (Manager.Language.GetString ("ColorDiamonWelfarePanel.daysTxt", string.Empty), Data.activity.actManyGoldInfo.days);
	}

	public void ArrangeShow () {
		// Reads list.grid directly, so a grid must be set. Entries with nothing to claim are
		// renamed: the current day gets 2000 plus the day, locked days 3000 plus the day, and
		// earlier days 4100 minus the day (day 3 gives "4097"). Claimable entries keep 1000 plus
		// the day.
		for (int i = list.grid.transform.childCount - 1; i >= 0; i --) {
			ColorDiamondWelfareItem item = list.grid.transform.GetChild (i).GetComponent <ColorDiamondWelfareItem> ();
			if (item.canGet == false) {
				if (item._info.day == Data.activity.actManyGoldInfo.days) {
					item.gameObject.name = (2000 + item._info.day).ToString ();
				} else {
					if (!item._canShow) {
						item.gameObject.name = (3000 + item._info.day).ToString ();
					} else {
						item.gameObject.name = (4100 - item._info.day).ToString ();
					}
				}
			}
		}
		list.Reposition ();
	}
}
