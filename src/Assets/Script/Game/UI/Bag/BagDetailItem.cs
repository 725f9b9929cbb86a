/*
 * Shows one bag item's details and turns its buttons into server requests. Bag.showDetail calls
 * show, which stores the ItemInfo in info; onClick reads that field, so show must run before any
 * button is pressed. show picks the visible buttons from the item's can_use, can_compose, can_sell
 * and type fields, and moves the sell button depending on whether merge is visible. The GM-only
 * once button queues every mergeable piece and sends one merge request every 0.6 seconds through a
 * self-rescheduling Invoke.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using LitJson;

public class BagDetailItem : BaseMonoBehaviour {
	public ItemInfo info;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UISprite box;
	public UISprite icon;
	public UISprite arrow;
	public HeroBox hero;

	public UIButton useBtn;
	public UIButton useAllBtn;
	public UIButton mergyBtn;
	public UIButton sellBtn;
	public UIButton detailBtn;
	public UIButton menuBtn;
	public UIButton onceBtn;
	public GameObject lockBtn;
	public GameObject lockSp;

	private UILabel useBtnTxt;
	private UILabel useAllBtnTxt;
	private UILabel mergyBtnTxt;
	private UILabel sellBtnTxt;
	private UILabel detailBtnTxt;
	private UILabel menuBtnTxt;
	private UILabel onceBtnTxt;

	/// <summary>
	/// Base ids waiting to be merged; filled by onceMergy and consumed from the front by
	/// delayMergy.
	/// </summary>
	ArrayList mergyList;
		
	private void InitPanel()
	{
		this.useBtnTxt = useBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.useAllBtnTxt = useAllBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.mergyBtnTxt = mergyBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.sellBtnTxt = sellBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.detailBtnTxt = detailBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.menuBtnTxt = menuBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.onceBtnTxt = onceBtn.transform.FindChild("txt").GetComponent<UILabel>();
		
		this.InitDefaultUIlabel();
	}
		
	private void InitDefaultUIlabel()
	{
		this.useBtnTxt.text = Manager.Language.GetString("BagDetailItem.useBtnTxt", string.Empty);
		this.useAllBtnTxt.text = Manager.Language.GetString("BagDetailItem.useAllBtnTxt", string.Empty);
		this.mergyBtnTxt.text = Manager.Language.GetString("BagDetailItem.mergyBtnTxt", string.Empty);
		this.sellBtnTxt.text = Manager.Language.GetString("BagDetailItem.sellBtnTxt", string.Empty);
		this.detailBtnTxt.text = Manager.Language.GetString("BagDetailItem.detailBtnTxt", string.Empty);
		this.menuBtnTxt.text = Manager.Language.GetString("BagDetailItem.menuBtnTxt", string.Empty);
		this.onceBtnTxt.text = Manager.Language.GetString("BagDetailItem.onceBtnTxt", string.Empty);
	}

	public void Awake() {
		InitPanel ();
		UIEventListener.Get (useBtn.gameObject).onClick = onClick;
		UIEventListener.Get (useAllBtn.gameObject).onClick = onClick;
		UIEventListener.Get (mergyBtn.gameObject).onClick = onClick;
		UIEventListener.Get (sellBtn.gameObject).onClick = onClick;
		UIEventListener.Get (detailBtn.gameObject).onClick = onClick;
		UIEventListener.Get (menuBtn.gameObject).onClick = onClick;
		UIEventListener.Get (onceBtn.gameObject).onClick = onClick;
		UIEventListener.Get (lockBtn.gameObject).onClick = onClick;
		// The once button is visible only for GM roles.
		onceBtn.gameObject.SetActive (Data.role.isGm);
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
		if (useBtn.gameObject == go) {
			// Use and use-all both check use_level; use sends num "1" while use-all sends the
			// whole stack count.
			if (Data.role.level >= info.baseInfo.use_level) {
					JsonData param = new JsonData ();
					param ["id"] = info.id;
					param ["num"] = "1";
					Socket.Send (CMD.RoleItem_use, param);
			} else {
				Tip.show (string.Format (Manager.Language.GetString("BagDetailItem.useBtn.tip", string.Empty), info.baseInfo.use_level), 20);
			}
		} else if (useAllBtn.gameObject==go) {
			if (Data.role.level >= info.baseInfo.use_level) {
					JsonData param = new JsonData ();
					param ["id"] = info.id;
					param ["num"] = info.num;
					Socket.Send (CMD.RoleItem_use, param);
			} else {
				Tip.show (string.Format (Manager.Language.GetString("BagDetailItem.useBtn.tip", string.Empty), info.baseInfo.use_level), 20);
			}
		} else if (mergyBtn.gameObject == go) {
			JsonData param2 = new JsonData ();
			param2["itemid"] = info.baseInfo.id;
			Socket.Send(CMD.RoleItem_merge, param2);
		} else if (sellBtn.gameObject == go) {
			// Selling asks for confirmation; the quoted gold is sell_price times the stack, e.g.
			// price 50 and 4 items shows 200, and on confirm the whole stack is sold.
			Dialog.show("提示", string.Format("您是否确认要出售{0}*{1},出售后可以获得[FFFF00]金币*{2}[-]出售后道具将[FF0000]无法找回[-],请谨慎操作", ItemConstants.getColorNameByQuality(info.baseInfo), info.num, StringUtil.formatCount(info.baseInfo.sell_price * Convert.ToInt32(info.num))),delegate (bool yes) {
					if (!yes) return;
					JsonData param = new JsonData();
					param ["id"] = info.id;
					param ["num"] = info.num;
					Socket.Send(CMD.RoleItem_sell, param);
			}, 0, null);
		} else if (detailBtn.gameObject == go) {
			// The second colon-separated part of loot_id is the hero id looked up in
			// Cache.HeroList for the card panel.
			int id = Convert.ToInt32(StringUtil.Split(info.baseInfo.loot_id, ":")[1]);
			hero_info card = (hero_info)Cache.HeroList[id];
			main.showCardPanel(card);
		} else if (menuBtn.gameObject == go) {
			main.indexPanel.showPanelByMenu(info.baseInfo.menu);
		} else if (onceBtn.gameObject == go) {
			onceMergy();
		} else if (lockBtn == go) {
			// Locking goes through a diamond confirmation that the HeroLock tip flag can suppress,
			// and ticking its checkbox records that flag; unlocking sends the same lock command
			// with no dialog.
			if (info.is_lock == 0){
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty),string.Format(Manager.Language.GetString("BagDetailItem.lockBtn.DiamondsDialog", string.Empty), ItemConstants.getColorNameByQuality(info)),Data.checkDiamondsTip(DiamondsTip.HeroLock),
				                    delegate(bool boo, bool check){
					if (boo){
						JsonData param = new JsonData ();
						param["itemid"] = info.id;
						Socket.Send(CMD.RoleItem_lock, param);
						if(check) Data.addDiamondsTip(DiamondsTip.HeroLock);
					}
				}, null);
			}else if(info.is_lock == 1){
				JsonData param = new JsonData ();
				param["itemid"] = info.id;
				Socket.Send(CMD.RoleItem_lock, param);
			}
		}
	}

	public void onceMergy() {
		this.mergyList = new ArrayList ();
		ArrayList list = Data.bag.getItemByType (ItemInfo.TypeNotEquip);
		foreach (ItemInfo temp in list) {
			// Queues one id per piece item whose stack meets its compose count, however many
			// merges the stack would allow.
			if (!string.IsNullOrEmpty (temp.baseInfo.compose) && temp.baseInfo.type == ItemInfo.TypePiece) {
				int needNum = Convert.ToInt32 (StringUtil.Split (temp.baseInfo.compose, ":") [0]);
				if (temp.num >= needNum) {
					this.mergyList.Add(temp.baseInfo.id);
				}
			}
		}
		// The first merge request goes out 0.6 seconds later.
		Invoke ("delayMergy", 0.6f);
	}

	private void delayMergy() {
		// Each call sends the head, removes it and reschedules itself, so n queued ids finish at
		// about 0.6 × n seconds, with one more call at 0.6 × (n + 1) that ends the chain.
		if (this.mergyList.Count == 0) {
			return;
		}
		string temp = (string)this.mergyList [0];
		JsonData param2 = new JsonData ();
		param2["itemid"] = temp;
		Socket.Send(CMD.RoleItem_merge, param2);
		this.mergyList.RemoveAt (0);
		Invoke ("delayMergy", 0.6f);
	}

	public void show(ItemInfo mInfo) {
		info = mInfo;
		nameTxt.text = ItemConstants.getColorNameByQuality (mInfo);
		if (mInfo.baseInfo.type == ItemInfo.TypeEquip) {
			// Equipment names get the level appended, e.g. level 3 gives "+3".
			nameTxt.text += "+" + mInfo.level;
		}
		descTxt.text = mInfo.baseInfo.desc;

		useBtn.gameObject.SetActive(mInfo.baseInfo.can_use==1);
		// Hero items get only the single-use button, never use-all.
		useAllBtn.gameObject.SetActive(mInfo.baseInfo.can_use==1 && mInfo.baseInfo.type!=ItemInfo.TypeHero);
		detailBtn.gameObject.SetActive (mInfo.baseInfo.type == ItemInfo.TypeHero);
		menuBtn.gameObject.SetActive(mInfo.baseInfo.type == ItemInfo.TypeStuff && !string.IsNullOrEmpty (mInfo.baseInfo.menu));
		mergyBtn.gameObject.SetActive(mInfo.baseInfo.can_compose==1);
		sellBtn.gameObject.SetActive(mInfo.baseInfo.can_sell==1);

		// With merge and sell both shown, sell takes the use button's slot; otherwise it takes the
		// merge button's slot.
		if(mergyBtn.gameObject.activeSelf && sellBtn.gameObject.activeSelf){
			sellBtn.gameObject.transform.localPosition = useBtn.gameObject.transform.localPosition;
		}else{
			sellBtn.gameObject.transform.localPosition = mergyBtn.gameObject.transform.localPosition;
		}

		// Hero items show a hero box and the lock controls; other items show a quality frame and
		// icon, and locking is hidden.
		if (info.baseInfo.type == ItemInfo.TypeHero) {
			box.gameObject.SetActive(false);
			hero.show(info.baseInfo.icon,info.baseInfo.appraise,false);
			lockBtn.SetActive(true);
			lockSp.SetActive(info.is_lock==1);
		} else {
			hero.hide();
			box.spriteName = ItemConstants.getBoxNameByQuality (info.baseInfo.appraise);
			Res.showItemIcon (icon, info.baseInfo.icon + string.Empty, true);
			box.gameObject.SetActive (true);
			lockBtn.SetActive(false);
		}
		// The arrow shows when the stack already meets the compose count.
		if (!string.IsNullOrEmpty (mInfo.baseInfo.compose)) {
			int num = Convert.ToInt32 (StringUtil.Split (mInfo.baseInfo.compose, ":") [0]);
			arrow.gameObject.SetActive(mInfo.num >= num);
		} else {
			arrow.gameObject.SetActive(false);
		}
	}

}
