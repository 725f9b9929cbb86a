/*
 * Runs the knight home screen: donations, order level and experience, and a refreshable shop of
 * item slots. While the screen is enabled, it registers socket callbacks for home info, shop
 * refresh, exchange and donation replies, requests home info at once and binds the union_medal
 * role field. Disabling removes all of these and sends Union_getinfo. Each reply updates
 * Data.knight and then calls show(), which redraws the screen from Data.knight and the cached
 * donate and refresh tables. Actions that cost diamonds go through DiamondsDialog first, and its
 * callback sends the request only when the player confirms.
 */
using System;
using System.Collections.Generic;
using LitJson;
using liteGame;
using UnityEngine;

public class KnightHomePanel : BaseMonoBehaviour {
	private UILabel modulartitleTxt ;
	private UILabel knightNameTxt ;
	private UILabel medalTxt ;
	private UILabel reflashtxt ;
	#region extends
	public GameObject closeBtn ;
	public UISprite expSp ;
	public UISprite expLine ;
	public GameObject coinGiveBtn1 ;
	public GameObject coinGiveBtn2 ;
	public GameObject goldGiveBtn1 ;
	public GameObject goldGiveBtn2 ;
	public GameObject flashBtn ;
	public Transform grid ;
	/// <summary>
	/// Filled in Awake from the children named Item1 to ItemN under grid, in that order; show()
	/// pairs shopList entries with these slots by index.
	/// </summary>
	private List<KnightHomeItem> homeItemList ;

	public UILabel shortNameTxt ;
	public UILabel knightLevelTxt ;
	public UILabel expDescTxt ;
	public UILabel nextTxt ;
	public UILabel coinNeedTxt1 ;
	public UILabel coinGiveTxt1 ;
	public UILabel coinNeedTxt2 ;
	public UILabel coinGiveTxt2 ;
	public UILabel goldNeedTxt1 ;
	public UILabel goldGiveTxt1 ;
	public UILabel goldNeedTxt2 ;
	public UILabel goldGiveTxt2 ;
	public UILabel medalNumTxt ;
	public UILabel mostTxt ; 
	public UILabel flashTxt ;
	public UILabel goldTxt ;
	#endregion

	private void InitPanel () {
		modulartitleTxt = transform.FindChild ("bg/modulartitleTxt").GetComponent<UILabel>();
		knightNameTxt = transform.FindChild ("formation/knightSp/knightNameTxt").GetComponent<UILabel>();
		medalTxt = transform.FindChild ("market/mbg/medalTxt").GetComponent<UILabel>();
		reflashtxt = transform.FindChild ("market/flashBtn/reflashtxt").GetComponent<UILabel>();
		InitDefaultUIlabel ();
	}
	private void InitDefaultUIlabel() {
		modulartitleTxt.text = Manager.Language.GetString("KnightHomePanel.modulartitleTxt");
		knightNameTxt.text = Manager.Language.GetString("KnightHomePanel.knightNameTxt");
		medalTxt.text = Manager.Language.GetString("KnightHomePanel.medalTxt");
		reflashtxt.text = Manager.Language.GetString("KnightHomePanel.reflashtxt");
	}
	public void Awake ()
	{
		InitPanel ();
		UIEventListener.Get (closeBtn).onClick = onClick ;
		UIEventListener.Get (coinGiveBtn1).onClick = onClick ;
		UIEventListener.Get (coinGiveBtn2).onClick = onClick ;
		UIEventListener.Get (goldGiveBtn1).onClick = onClick ;
		UIEventListener.Get (goldGiveBtn2).onClick = onClick ;
		UIEventListener.Get (flashBtn).onClick = onClick ;
		homeItemList = new List<KnightHomeItem> () ;
		// The children must be named Item1 up to the child count with no gaps; a missing name
		// makes Find return null, and the GetComponent call on it then fails.
		for (int i = 1 ; i <=  grid.childCount ; i++) {
			KnightHomeItem k_item = grid.Find ("Item" + i).GetComponent<KnightHomeItem> ();
			homeItemList.Add (k_item);
		}
	}

	public void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		// The two coin donations send type 1 or 2 straight away; show() enables their buttons only
		// when my_max covers the cost.
		if (go == coinGiveBtn1) {
			JsonData jdata = new JsonData ();
			jdata ["type"] = 1 ;
			Socket.Send (CMD.Union_donate , jdata);
		} else if (go == coinGiveBtn2) {
			JsonData jdata = new JsonData ();
			jdata ["type"] = 2 ;
			Socket.Send (CMD.Union_donate , jdata);
		} else if (go == goldGiveBtn1) {
			// A gold donation reads its cost from donate entry 3 or 4 and asks for confirmation
			// first. On confirm it sends the matching type, and if check came back true it records
			// the tip key with Data.addDiamondsTip; Data.checkDiamondsTip for that key is what the
			// dialog receives as its third argument.
			union_donate union_item = (union_donate)Cache.UnionDonateList [3];
			DiamondsDialog.show (Manager.Language.GetString("KnightHomePanel.DiamondsDialog1"),
			                     string.Format(Manager.Language.GetString("KnightHomePanel.DiamondsDialog2"),ResInfo.str2item(union_item.req).num),
			                     Data.checkDiamondsTip(DiamondsTip.KnightDonate1),
			                    ((bool boo , bool check)=>{
				if(boo){
					JsonData jd = new JsonData ();
					jd["type"] = 3 ;
					Socket.Send ( CMD.Union_donate,jd);
					if(check){
						Data.addDiamondsTip(DiamondsTip.KnightDonate1);
					}
				}
			}));
		} else if (go == goldGiveBtn2) {
			union_donate union_item = (union_donate)Cache.UnionDonateList [4];
			DiamondsDialog.show (Manager.Language.GetString("KnightHomePanel.DiamondsDialog1"),
			                     string.Format(Manager.Language.GetString("KnightHomePanel.DiamondsDialog2"),ResInfo.str2item(union_item.req).num),
			                     Data.checkDiamondsTip(DiamondsTip.KnightDonate2),
			                    ((bool boo , bool check)=>{
				if(boo){
					JsonData jd = new JsonData ();
					jd["type"] = 4 ;
					Socket.Send ( CMD.Union_donate,jd);
					if(check){
						Data.addDiamondsTip(DiamondsTip.KnightDonate2);
					}
				}
			}));
		} else if (go == flashBtn) {
			// With no free refreshes left, the cost comes from refresh entry shop_buy + 1, e.g.
			// after 2 paid refreshes it comes from entry 3, and a dialog asks for confirmation.
			// With free refreshes left, the refresh request is sent without a dialog.
			if(Data.knight.shop_free == 0){
				union_war_shop_refresh union_item = (union_war_shop_refresh)Cache.UnionWarShopRefreshList[Data.knight.shop_buy + 1];
				DiamondsDialog.show (Manager.Language.GetString("KnightHomePanel.DiamondsDialog1"),
				                     string.Format(Manager.Language.GetString("KnightHomePanel.DiamondsDialog3"),ResInfo.str2item(union_item.req).num),
				                     Data.checkDiamondsTip(DiamondsTip.KnightMarketFresh),
				                    ((bool boo , bool check)=>{
					if(boo){
						Socket.Send (CMD.Union_refresh);
						if(check){
							Data.addDiamondsTip(DiamondsTip.KnightMarketFresh);
						}
					}
				}));
			}else{
				Socket.Send (CMD.Union_refresh);
			}
		} else if (go == closeBtn) {
			gameObject.SetActive (false);
		}
	}

	public void OnEnable () {
		// Callbacks are registered before Union_home is sent, so the handler is in place when the
		// reply arrives.
		if (Socket != null) {
			Socket.addCallBack (CMD.Union_home, onHomeInfo) ;
			Socket.addCallBack (CMD.Union_refresh, onRefresh) ;
			Socket.addCallBack (CMD.Union_exchange, onExchange) ;
			Socket.addCallBack (CMD.Union_donate, onDonate) ;
			Socket.Send (CMD.Union_home) ;
			Data.role.bind("union_medal",UpdateUnionMedal,true);
		} 
	}

	public void OnDisable () {
		if (Socket != null) {
			Socket.removeCallBack (CMD.Union_home, onHomeInfo) ;
			Socket.removeCallBack (CMD.Union_refresh, onRefresh) ;
			Socket.removeCallBack (CMD.Union_exchange, onExchange) ;
			Socket.removeCallBack (CMD.Union_donate, onDonate) ;
			Data.role.unbind("union_medal",UpdateUnionMedal);
			// Every disable that has a socket also sends Union_getinfo; this panel has no callback
			// for that command.
			Socket.Send(CMD.Union_getinfo);
		} 
	}

	/// <summary>
	/// The passed value is ignored; the label always shows the current Data.role.union_medal.
	/// </summary>
	void UpdateUnionMedal(object value){
		medalNumTxt.text = Data.role.union_medal.ToString();
	}

	void onHomeInfo (JsonData msg ) {
		// initData takes the whole data object and initShopInfo takes its shop sub-object, so
		// Data.knight holds both before show() reads them.
		Data.knight.initData (msg["data"]);
		Data.knight.initShopInfo (msg["data"]["shop"]);
		union_donate union_item1 = (union_donate)Cache.UnionDonateList [1];
		union_war_shop union_war_item1 = (union_war_shop)Cache.UnionWarShopList [9001];
		union_war_shop_refresh union_refresh_item1 = (union_war_shop_refresh)Cache.UnionWarShopRefreshList [1];
		show ();
	}

	void onRefresh (JsonData msg) {
		// A refresh reply carries the new paid and free refresh counts and a new shop list. All
		// three are stored before show() runs, because show() reads the counts to choose the
		// button text and cost.
		Data.knight.shop_buy = (int)msg["data"]["shop_buy"];
		Data.knight.shop_free = (int)msg["data"]["shop_free"];
		Data.knight.initShopInfo (msg["data"]["shop"]);
		show () ;
	}

	void onExchange (JsonData msg) {
		// Only the slot whose id matches the reply changes: its state is set to 1 locally and the
		// slot is redrawn, so the button gives way to the exchanged marker without another home
		// request.
		foreach (KnightHomeItem k_item in homeItemList) {
			if(k_item._info.id == (int)msg["data"]["id"]){
				k_item._info.state = 1 ;
				k_item.show(k_item._info);
			}
		}
	}

	void onDonate (JsonData msg) {
		// Only initData runs here; the shop list is not re-read from a donation reply.
		Data.knight.initData(msg["data"]);
		show();
	}

	public void show() {
		shortNameTxt.text = Data.knight.short_name;
		knightLevelTxt.text = Data.knight.level.ToString();
		// A next_exp of 0 draws both bars full with a fixed text and skips the division. Otherwise
		// both bars get the same fraction, e.g. 40 of 160 fills both to 0.25.
		if(Data.knight.next_exp != 0)
		{
			expDescTxt.text = Data.knight.exp + "/" + Data.knight.next_exp;
			expSp.fillAmount = (float)Data.knight.exp / (float)Data.knight.next_exp;
			expLine.fillAmount = (float)Data.knight.exp / (float)Data.knight.next_exp;
		}
		else
		{
			expSp.fillAmount = 1F;
			expLine.fillAmount = 1F;
			expDescTxt.text = Manager.Language.GetString("KnightHomePanel.expDescTxt");
		}
		// Donate entries 1 to 4 drive the four donate rows. The req item's amount is the cost
		// shown, and res must list at least two items, whose amounts fill the reward text.
		union_donate union_item1 = (union_donate)Cache.UnionDonateList [1];
		coinNeedTxt1.text = string.Format (Manager.Language.GetString("KnightHomePanel.coinNeedTxt1"),StringUtil.formatCount(ResInfo.str2item(union_item1.req).num));
		List<ItemInfo> coinList1 = ResInfo.str2itemList (union_item1.res);
		coinGiveTxt1.text =string.Format (Manager.Language.GetString("KnightHomePanel.coinGiveTxt1"),coinList1[0].num,coinList1[1].num);

		union_donate union_item2 = (union_donate)Cache.UnionDonateList [2];
		coinNeedTxt2.text=string.Format (Manager.Language.GetString("KnightHomePanel.coinNeedTxt1"),StringUtil.formatCount(ResInfo.str2item(union_item2.req).num));
		List<ItemInfo> coinList2 = ResInfo.str2itemList (union_item2.res);
		coinGiveTxt2.text=string.Format (Manager.Language.GetString("KnightHomePanel.coinGiveTxt1"),coinList2[0].num,coinList2[1].num);

		union_donate union_item3 = (union_donate)Cache.UnionDonateList [3];
		goldNeedTxt1.text=string.Format (Manager.Language.GetString("KnightHomePanel.goldNeedTxt1"),ResInfo.str2item(union_item3.req).num);
		List<ItemInfo> goldList1 = ResInfo.str2itemList (union_item3.res);
		goldGiveTxt1.text=string.Format (Manager.Language.GetString("KnightHomePanel.coinGiveTxt1"),goldList1[0].num,goldList1[1].num);

		union_donate union_item4 = (union_donate)Cache.UnionDonateList [4];
		goldNeedTxt2.text=string.Format (Manager.Language.GetString("KnightHomePanel.goldNeedTxt1"),ResInfo.str2item(union_item4.req).num);
		List<ItemInfo> goldList2 = ResInfo.str2itemList (union_item4.res);
		goldGiveTxt2.text=string.Format (Manager.Language.GetString("KnightHomePanel.coinGiveTxt1"),goldList2[0].num,goldList2[1].num);

		// Only the coin buttons are gated here, each by comparing my_max against that row's cost;
		// the gold buttons are not changed by show().
		coinGiveBtn1.GetComponent<UIButton>().isEnabled = Data.knight.my_max >= ResInfo.str2item(union_item1.req).num;
		coinGiveBtn2.GetComponent<UIButton>().isEnabled = Data.knight.my_max >= ResInfo.str2item(union_item2.req).num;

		mostTxt.text = string.Format(Manager.Language.GetString("KnightHomePanel.mostTxt"),StringUtil.formatCount(Data.knight.my_max),StringUtil.formatCount(Data.knight.total_max));
		nextTxt.text = string.Format(Manager.Language.GetString("KnightHomePanel.nextTxt"),Data.knight.next_member_max) ;

		// With no free refreshes: if shop_buy equals the number of refresh entries, the button is
		// disabled; otherwise the next entry's cost is shown. With free refreshes, the remaining
		// count is shown with a cost of 0.
		if(Data.knight.shop_free == 0){
			if(Data.knight.shop_buy == Cache.UnionWarShopRefreshList.Count){
				flashTxt.text =  Manager.Language.GetString("KnightHomePanel.flashTxt1");
				flashBtn.GetComponent<UIButton>().isEnabled = false;
			}else{
				// Refresh entries are keyed from 1, so shop_buy + 1 gives the next paid refresh,
				// e.g. shop_buy 0 reads entry 1.
				union_war_shop_refresh union_item = (union_war_shop_refresh)Cache.UnionWarShopRefreshList[Data.knight.shop_buy + 1];
				flashTxt.text = Manager.Language.GetString("KnightHomePanel.flashTxt2");
				goldTxt.text = ResInfo.str2item(union_item.req).num.ToString();
			}
		}else{
			flashTxt.text = string.Format(Manager.Language.GetString("KnightHomePanel.flashTxt3"),Data.knight.shop_free);
			goldTxt.text = "0" ;
		}
		// Slots are filled by index from shopList, so homeItemList needs at least as many slots as
		// shopList has entries.
		for (int i = 0 ; i < Data.knight.shopList.Count ; i ++) {
			KnightData.ShopInfo ks_info = (KnightData.ShopInfo)Data.knight.shopList[i];
			homeItemList[i].show(ks_info);
		}
	}
}
