/*
 * Renders one row of ActFourPanel for one of five activity kinds: cumulative recharge (type 1),
 * single recharge (2), mall exchange (3), hero bank (4) and special mall exchange (5). Each show
 * overload stores its info object, sets _type and switches the row's buttons and labels. onClick
 * then reads _type to choose which stored info and which socket command to use. Before sending a
 * claim or exchange, the row stores itself in actFourPanel.select. Replies to these commands are
 * not handled in this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActFourItem : BaseMonoBehaviour {
	
	public GameObject getBtn;
	public GameObject rechargeBtn;
	public GameObject exchangeBtn;
	public GameObject getTxt;
	public Transform Grid;
	public GameObject mall;
	public ItemBox reqBox;
	public ItemBox resBox;
	public UISprite discountSign;

	/// <summary>
	/// Filled from Grid's children named ItemBox1 to ItemBoxN in order; each box stays hidden until
	/// a show overload uses it.
	/// </summary>
	List<ItemBox> boxList;

	public UILabel titleTxt;
	public UILabel exNumTxt;
	public UILabel countTxt;
	public UILabel priceTxt;

	#region 页面UI
	UILabel rechargeTxt;
	UILabel exchange;
	UILabel Receive;
	#endregion

	/// <summary>
	/// Set by the most recent show overload; onClick reads only the info field that matches it.
	/// </summary>
	private int _type = 0;//1,2,3,4,5
	public ActivityData.ActPayMoreInfo payMoreInfo;
	public ActivityData.ActPayOnceInfo payOnceInfo;
	public ActivityData.ActMallInfo mallInfo;
	public ActivityData.ActHeroBankInfo heroBankInfo;

	public ActivityData.ActMallSpecialInfo mallSpecialInfo;

	public ActFourPanel actFourPanel;

	public void Awake()
	{
		rechargeTxt = transform.FindChild ("rechargeBtn/txt").GetComponent<UILabel>();
		exchange = transform.FindChild ("exchangeBtn/txt").GetComponent<UILabel>();

		rechargeTxt.text = Manager.Language.GetString("BtnRecharge", string.Empty);
		exchange.text = Manager.Language.GetString("InputKeyPanel.keyBtnTxt", string.Empty);

		Receive = transform.FindChild ("getBtn/txt").GetComponent<UILabel>();
		Receive.text = Manager.Language.GetString("BtnGet", string.Empty);

		getTxt.GetComponent<UILabel>().text = Manager.Language.GetString("BtnGeted", string.Empty);

		boxList = new List<ItemBox>();
		for (int i = 1; i <= Grid.childCount; i++) {
			ItemBox item = Grid.Find(string.Format ("{0}{1}", "ItemBox", i)).GetComponent<ItemBox>();
			boxList.Add (item);
			item.gameObject.SetActive(false);
		}

		UIEventListener.Get(getBtn).onClick = onClick;
		UIEventListener.Get(rechargeBtn).onClick = onClick;
		UIEventListener.Get(exchangeBtn).onClick = onClick;
	}

	public void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == getBtn) {
			// The row records itself on the panel before any request is sent.
			actFourPanel.select = gameObject.GetComponent<ActFourItem>();
			// Types 3 and 5 hide getBtn in show, so only types 1, 2 and 4 send a claim: types 1
			// and 2 by id, type 4 by day.
			if (_type == 1) {
				LitJson.JsonData json = new LitJson.JsonData();
				json["id"] = payMoreInfo.id;
				Socket.Send (CMD.ActPayMore_reward, json, null);
			}else if (_type == 2) {
				LitJson.JsonData json = new LitJson.JsonData();
				json["id"] = payOnceInfo.id;
				Socket.Send (CMD.ActPayOnce_reward, json, null);
			}else if (_type == 4) {
				LitJson.JsonData json = new LitJson.JsonData();
				json["day"] = heroBankInfo.day;
				Socket.Send (CMD.ActHeroBank_reward, json, null);
			}
		}else if(go == rechargeBtn) {
			main.hideActFourPanel ();
			main.showRechargePanel();
		}else if(go == exchangeBtn) {
			if (_type == 3) {
				actFourPanel.select = gameObject.GetComponent<ActFourItem>();
				ItemInfo reqInfo = ResInfo.str2item (mallInfo.req);
				// Asks for confirmation, showing the required item's count and name; the exchange
				// is sent only when the first callback flag is true, and the second flag records
				// the tip through Data.addDiamondsTip.
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("ActFourItem.DiamondsDialog.show", string.Empty), reqInfo.num, reqInfo.baseInfo.name), Data.checkDiamondsTip(DiamondsTip.ActMallExchange), (bool boo, bool check)=>{
					if(boo) {
						LitJson.JsonData json = new LitJson.JsonData();
						json["id"] = mallInfo.id;
						Socket.Send(CMD.ActMall_exchange, json, null);
						if(check) {
							Data.addDiamondsTip(DiamondsTip.ActMallExchange);
						}
					}
				}, null);
			}else if (_type == 5) {
				// Same flow as type 3 but with the special mall data, command and tip key.
				actFourPanel.select = gameObject.GetComponent<ActFourItem>();
				ItemInfo reqInfo = ResInfo.str2item (mallSpecialInfo.req);
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("ActFourItem.DiamondsDialog.show", string.Empty), reqInfo.num, reqInfo.baseInfo.name), Data.checkDiamondsTip(DiamondsTip.ActMallSpecialExchange), (bool boo, bool check)=>{
					if(boo) {
						LitJson.JsonData json = new LitJson.JsonData();
						json["id"] = mallSpecialInfo.id;
						Socket.Send(CMD.ActMallSpecial_exchange, json, null);
						if(check) {
							Data.addDiamondsTip(DiamondsTip.ActMallSpecialExchange);
						}
					}
				}, null);
			}
		}
		return;
	}

	public void show (ActivityData.ActPayMoreInfo info) {
		_type = 1;
		payMoreInfo = info;
		gameObject.SetActive(true);
		titleTxt.text = string.Format ("{0} {1} {2}", Manager.Language.GetString("ActFourItem.titleTxt1", string.Empty) , info.max, Manager.Language.GetString("ActFourItem.titleTxt2", string.Empty));
		List<ItemInfo> items = ResInfo.str2itemList (info.res);
		// One ItemBox per reward item, in the order str2itemList returns them.
		for (int i = 0; i < items.Count; i++) {
			boxList[i].show (items[i], true);
			boxList[i].gameObject.SetActive(true);
		}
		// Green once progress reaches the target, otherwise red; for example num 300 and max 500
		// show red "300/500".
		countTxt.text = string.Format("{0}{1}{2}{3}{4}",info.num >= info.max ? "[00FF00]" : "[FF0000]", Manager.Language.GetString("ActFourItem.countTxt", string.Empty), info.num, "/", info.max);
		// Same state mapping as the other types: 0 shows recharge, 1 shows claim and 2 shows the
		// claimed text.
		rechargeBtn.SetActive (info.state == 0);
		getBtn.SetActive (info.state == 1);
		getTxt.SetActive (info.state == 2);
	}

	public void show (ActivityData.ActPayOnceInfo info) {
		_type = 2;
		payOnceInfo = info;
		gameObject.SetActive(true);
		titleTxt.text = string.Format ("{0} {1} {2}", Manager.Language.GetString("ActFourItem.titleTxt3", string.Empty) , info.amount, Manager.Language.GetString("ActFourItem.titleTxt4", string.Empty));
		List<ItemInfo> items = ResInfo.str2itemList (info.res);
		for (int i = 0; i < items.Count; i++) {
			boxList[i].show (items[i], true);
			boxList[i].gameObject.SetActive(true);
		}
		// A single recharge reward can be claimed only once, so the counter shows red 0/1 after
		// the claim (state 2) and green 1/1 otherwise.
		countTxt.text = string.Format("{0}{1}{2}{3}",info.state == 2 ? "[FF0000]" : "[00FF00]", Manager.Language.GetString("ActFourItem.countTxt1", string.Empty), info.state == 2 ? "0" : "1", "/1");
		rechargeBtn.SetActive (info.state == 0);
		getBtn.SetActive (info.state == 1);
		getTxt.SetActive (info.state == 2);
	}

	public void show (ActivityData.ActMallInfo info) {
		_type = 3;
		mallInfo = info;
		gameObject.SetActive(true);
		// The mall layout swaps the reward grid for the required/result boxes and shows only the
		// exchange button.
		Grid.gameObject.SetActive (false);
		mall.gameObject.SetActive (true);
		exNumTxt.gameObject.SetActive (true);
		titleTxt.text = info.desc;
		exNumTxt.text = string.Format("{0} {1} {2}", Manager.Language.GetString(string.Empty, string.Empty) , info.total, Manager.Language.GetString("ActFourItem.exNumTxt2", string.Empty));
		ItemInfo red = ResInfo.str2item (info.req);
		ItemInfo res = ResInfo.str2item (info.res);
		reqBox.show (red, true);
		resBox.show (res, true);
		// Shows exchanges left as max minus num; max 5 and num 2 give green "3/5", while num equal
		// to max shows red and disables the exchange button.
		countTxt.text = string.Format("{0}{1}{2}{3}{4}",info.num == info.max ? "[FF0000]" : "[00FF00]", Manager.Language.GetString(string.Empty, string.Empty), info.max - info.num, "/", info.max);
		rechargeBtn.SetActive (false);
		getBtn.SetActive (false);
		getTxt.SetActive (false);
		exchangeBtn.SetActive (true);
		exchangeBtn.GetComponent<UIButton>().isEnabled = info.num == info.max ? false : true;
		
		discountSign.gameObject.SetActive (info.discount != 0);
		// The sprite name is the discount followed by "z", so 8 gives "8z"; the sign is hidden
		// when the discount is 0.
		discountSign.spriteName = string.Format("{0}{1}", info.discount, "z");
	}

	public void show (ActivityData.ActMallSpecialInfo info) {
		_type = 5;
		mallSpecialInfo = info;
		gameObject.SetActive(true);
		Grid.gameObject.SetActive (false);
		mall.gameObject.SetActive (true);
		exNumTxt.gameObject.SetActive (true);
		titleTxt.text = info.desc;
		exNumTxt.text = string.Format("{0} {1} {2}", Manager.Language.GetString(string.Empty, string.Empty) , info.total, Manager.Language.GetString("ActFourItem.exNumTxt2", string.Empty));
		ItemInfo red = ResInfo.str2item (info.req);
		ItemInfo res = ResInfo.str2item (info.res);
		reqBox.show (red, true);
		resBox.show (res, true);
		countTxt.text = string.Format("{0}{1}{2}{3}{4}",info.num == info.max ? "[FF0000]" : "[00FF00]", Manager.Language.GetString(string.Empty, string.Empty), info.max - info.num, "/", info.max);
		rechargeBtn.SetActive (false);
		getBtn.SetActive (false);
		getTxt.SetActive (false);
		exchangeBtn.SetActive (true);
		exchangeBtn.GetComponent<UIButton>().isEnabled = info.num == info.max ? false : true;
		
		discountSign.gameObject.SetActive (info.discount != 0);
		discountSign.spriteName = string.Format("{0}{1}", info.discount, "z");
	}

	public void show(ActivityData.ActHeroBankInfo info) {
		_type = 4;
		heroBankInfo = info;
		gameObject.SetActive(true);

		// Date of this day's entry, counted in whole days from the activity start: day 3 gives
		// start_time + 172800 seconds.
		System.DateTime dt = StringUtil.ConvertIntDateTime (Data.activity.actHeroBank.start_time + (info.day - 1) * 24 * 3600);
		string timeTxt = string.Empty;
		// Once the activity has ended, an extra text is appended after the date in the title.
		if (Data.activity.actHeroBank.end_time <= Data.role.local_time) {
			timeTxt = Manager.Language.GetString("ActFourItem._str1", string.Empty);
		}else if (info.state == 0) {
			timeTxt = string.Empty;
		}
		titleTxt.text = dt.ToString (Manager.Language.GetString("ActFourItem.titleTxt5", string.Empty)) + " " + timeTxt;
		List<ItemInfo> items = ResInfo.str2itemList (info.res);
		for (int i = 0; i < items.Count; i++) {
			boxList[i].show (items[i], true);
			boxList[i].gameObject.SetActive(true);
		}

		rechargeBtn.SetActive (false);
		// This type never shows recharge or a counter; in state 0 it shows the value as the price
		// instead.
		priceTxt.gameObject.SetActive (info.state == 0);
		getBtn.SetActive (info.state == 1);
		getTxt.SetActive (info.state == 2);
		countTxt.gameObject.SetActive (false);
		priceTxt.text = info.value.ToString();
	}
}
