/*
 * Drives one activity panel whose variant is chosen by _type (1 to 5). show sends the matching
 * info request, and the reply handler stores the data in Data.activity. It then calls showInfo,
 * which draws the header, fills the scroll view with one ActFourItem per entry and starts a
 * once-per-second countdown. Reward and exchange replies then update whichever item select refers
 * to. OnEnable and OnDisable add and remove the socket handlers for the current _type, so _type
 * has to be set before the panel is enabled and kept until it is disabled.
 */
using UnityEngine;
using LitJson;

public class ActFourPanel : BaseMonoBehaviour {

	public UITexture charaterTex;
	public GameObject closeBtn;
	public GameObject rechargeBtn;
	public GameObject cryNum;
	public UILabel cryNumTxt;
	public GameObject cryAddBtn;
	public UILabel spNumTxt;
	public ActFourScrollView scrollView;
	public GameObject bank;
	/// <summary>
	/// Reward and exchange replies update this item, so it has to point at the item whose request
	/// is pending when the reply arrives.
	/// </summary>
	public ActFourItem select;
	public GameObject mallSpecial;
	public GameObject defaultBg;
	/// <summary>
	/// Picks the activity variant; any value other than 1 to 5 registers no socket handlers, so no
	/// reply ever reaches showInfo.
	/// </summary>
	public int _type;
	public UILabel titleTxt;
	public UILabel descTxt;
	public UILabel timeTxt1;
	public UILabel timeTxt2;
	public UILabel cdTxt;

	private UILabel gotoTxt;
	public void Awake() {
		// Localizes the recharge button label and routes all three buttons to onClick, which tells
		// them apart by comparing the clicked GameObject.
		gotoTxt = transform.FindChild("rechargeBtn/txt").GetComponent<UILabel>();
		gotoTxt.text = Manager.Language.GetString("ActFourPanel.gotoTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(rechargeBtn).onClick = onClick;
		UIEventListener.Get(cryAddBtn).onClick = onClick;
	}
	public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			main.hideActFourPanel();
			main.showIndexPanel();
		} else if (go == rechargeBtn) {
			main.hideActFourPanel();
			main.showRechargePanel();
		} else if (go == cryAddBtn) {
            // The shop button is gated by the level of the KnightWarShopPanel menu entry. Below
            // that level only a tip appears. A nonzero kingwar_open shows the index panel with a
            // tip instead. Otherwise this panel closes and the knight war panel opens.
            menus temp = ((menus)Cache.MenusList["KnightWarShopPanel"]);
            if (Data.role.level < temp.level)
            {
                Tip.show("Coming Soon",20);
            }
            else if (Data.role.kingwar_open != 0)
            {
                main.showIndexPanel();
                Tip.show(Manager.Language.GetString("IndexPanel.KnightWarShopPanel.Tip.1"),20);
            }
            else
            {
                main.hideActFourPanel();
                main.showKnightWarPanel();
                if (main._knightWarPanel != null)
                {
                    // Switches the knight war panel's bottom toggles from the first tab to the
                    // third before showing it again.
                    main._knightWarPanel.bottomBtn1.value = false;
                    main._knightWarPanel.bottomBtn3.value = true;
                    main.showKnightWarPanel();
                }
            }
		}
	}
	public void OnEnable() {
		// Handlers are added per _type and OnDisable removes the same pair, so both switches must
		// stay in step when a variant is added.
		if (Socket) {
			if (_type == 1) {
				Socket.addCallBack(CMD.ActPayMore_getinfo, onPayMoreInfo);
				Socket.addCallBack(CMD.ActPayMore_reward, onPayMoreReward);
			}
			else if (_type == 2) {
				Socket.addCallBack(CMD.ActPayOnce_getinfo, onPayOnceInfo);
				Socket.addCallBack(CMD.ActPayOnce_reward, onPayOnceReward);
			}
			else if (_type == 3) {
				Socket.addCallBack(CMD.ActMall_getinfo, onMallInfo);
				Socket.addCallBack(CMD.ActMall_exchange, onMallExchange);
			}
			else if (_type == 4) {
				Socket.addCallBack(CMD.ActHeroBank_getinfo, onHeroBankInfo);
				Socket.addCallBack(CMD.ActHeroBank_reward, onHeroBankReward);
			}
			else if (_type == 5) {
				Socket.addCallBack(CMD.ActMallSpecial_getinfo, onActMallSpecialInfo);
				Socket.addCallBack(CMD.ActMallSpecial_exchange, onMallSpecialExchange);
			}
		}
	}
	public void OnDisable() {
		if (Socket) {
			if (_type == 1) {
				Socket.removeCallBack(CMD.ActPayMore_getinfo, onPayMoreInfo);
				Socket.removeCallBack(CMD.ActPayMore_reward, onPayMoreReward);
			}
			else if (_type == 2) {
				Socket.removeCallBack(CMD.ActPayOnce_getinfo, onPayOnceInfo);
				Socket.removeCallBack(CMD.ActPayOnce_reward, onPayOnceReward);
			}
			else if (_type == 3) {
				Socket.removeCallBack(CMD.ActMall_getinfo, onMallInfo);
				Socket.removeCallBack(CMD.ActMall_exchange, onMallExchange);
			}
			else if (_type == 4) {
				Socket.removeCallBack(CMD.ActHeroBank_getinfo, onHeroBankInfo);
				Socket.removeCallBack(CMD.ActHeroBank_reward, onHeroBankReward);	
			}
			else if (_type == 5) {
				Socket.removeCallBack(CMD.ActMallSpecial_getinfo, onActMallSpecialInfo);
				Socket.removeCallBack(CMD.ActMallSpecial_exchange, onMallSpecialExchange);
			}
		}
	}
	/// <summary>
	/// Each info reply replaces the stored activity data with msg["data"] and redraws the whole
	/// panel through showInfo.
	/// </summary>
	private void onPayMoreInfo(JsonData msg) {
		Data.activity.initActPayMore(msg["data"]);
		showInfo();
	}
	private void onPayOnceInfo(JsonData msg) {	
		Data.activity.initActPayOnce(msg["data"]);
		showInfo();
	}
	private void onMallInfo(JsonData msg) {
		Data.activity.initActMall(msg["data"]);
		showInfo();
	}
	private void onHeroBankInfo(JsonData msg) {
		Data.activity.initActHeroBank(msg["data"]);
		showInfo();
	}
	private void onActMallSpecialInfo(JsonData msg) {
		Data.activity.initActMallSpecial(msg["data"]);
		showInfo();
	}
	/// <summary>
	/// The reward reply's content is not read: the selected item's state becomes 2 and its claim
	/// button is swapped for the claimed text.
	/// </summary>
	private void onPayMoreReward(JsonData msg) {
		select.payMoreInfo.state = 2;
		select.getBtn.SetActive(false);
		select.getTxt.SetActive(true);
	}
	private void onPayOnceReward(JsonData msg) {
		select.payOnceInfo.state = 2;
		select.getBtn.SetActive(false);
		select.getTxt.SetActive(true);
		// One-off pay rewards also replace the count label with a fixed localized string.
		select.countTxt.text = Manager.Language.GetString("ActFourPanel.select");
	}
	private void onHeroBankReward(JsonData msg) {
		select.heroBankInfo.state = 2;
		select.getBtn.SetActive(false);
		select.getTxt.SetActive(true);
	}
	/// <summary>
	/// The reply's count is the number already exchanged. The label shows what remains of max, red
	/// once num equals max and green otherwise, and the button is disabled at that point. With max
	/// 5 and count 3 it reads 2/5 in green.
	/// </summary>
	private void onMallExchange(JsonData msg) {
		int count = (int)msg["data"]["count"];
		select.mallInfo.num = count;
		select.countTxt.text =	string.Format("{0}{1}{2}{3}{4}",select.mallInfo.num == select.mallInfo.max ? "[FF0000]" : "[00FF00]",Manager.Language.GetString(""),select.mallInfo.max - select.mallInfo.num,"/",select.mallInfo.max);
		select.exchangeBtn.GetComponent<UIButton>().isEnabled = !(select.mallInfo.num == select.mallInfo.max);
		// The crystal counter is redrawn from Data.role.crystal after the exchange.
		cryNumTxt.text = StringUtil.formatCount(Data.role.crystal);
	}
	/// <summary>
	/// Same steps as onMallExchange for the special mall, whose currency is the special_coin bag
	/// item.
	/// </summary>
	private void onMallSpecialExchange(JsonData msg) {
		int count = (int)msg["data"]["count"];
		select.mallSpecialInfo.num = count;
		select.countTxt.text =	string.Format("{0}{1}{2}{3}{4}",select.mallSpecialInfo.num == select.mallSpecialInfo.max ? "[FF0000]" : "[00FF00]",Manager.Language.GetString(""),select.mallSpecialInfo.max - select.mallSpecialInfo.num,"/",select.mallSpecialInfo.max);
		select.exchangeBtn.GetComponent<UIButton>().isEnabled = !(select.mallSpecialInfo.num == select.mallSpecialInfo.max);
		spNumTxt.text = StringUtil.formatCount(Data.bag.getItemCount("special_coin"));
	}
	/// <summary>
	/// Only sends the info request; drawing waits for the reply, which this panel handles only when
	/// type matches _type.
	/// </summary>
	public void show(int type) {
		if (type == 1) {
			Socket.Send(CMD.ActPayMore_getinfo);
		}
		else if (type == 2) {
			Socket.Send(CMD.ActPayOnce_getinfo);
		}
		else if (type == 3) {
			Socket.Send(CMD.ActMall_getinfo);
		}
		else if (type == 4) {
			Socket.Send(CMD.ActHeroBank_getinfo);
		}
		else if (type == 5) {
			Socket.Send(CMD.ActMallSpecial_getinfo);
		}
	}
	private void showInfo(){
		// The character texture is named npc + _type + x, so _type 3 loads npc3x; the special mall
		// variant uses none.
		if (_type != 5) {
			Res.showUIbgTexture(charaterTex, string.Format ("{0}{1}{2}", "npc", _type, "x"));
			charaterTex.MakePixelPerfect ();
		}
		if (_type == 1) {
			showActPayMore();
		}
		else if (_type == 2) {
			showActPayOnce();
		}
		else if (_type == 3) {
			showActMall();
		}
		else if (_type == 4) {
			showActHeroBank();
		}
		else if (_type == 5) {
			showActMallSpecialInfo();
		}
		// Cancelling first keeps repeated info replies from stacking timers. The direct call fills
		// the label at once instead of after one second.
		CancelInvoke("reduceTime");
		reduceTime();
		InvokeRepeating("reduceTime",1,1);
	}

	/// <summary>
	/// Special mall variant: swaps the default background for the mallSpecial one and shows the
	/// special_coin balance before the header and list.
	/// </summary>
	private void showActMallSpecialInfo() {
		spNumTxt.text = StringUtil.formatCount(Data.bag.getItemCount("special_coin"));
		defaultBg.SetActive(false);
		mallSpecial.SetActive(true);
		titleTxt.text = Manager.Language.GetString("ActFourPanel.titleTxt5");
		descTxt.text = Manager.Language.GetString("ActFourPanel.descTxt5");
		// Start and end are converted with StringUtil.ConvertIntDateTime and printed as yyyy-MM-dd
		// HH:mm:ss after their localized prefixes.
		System.DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.actMallSpecial.start_time);
		System.DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.actMallSpecial.end_time);
		
		timeTxt1.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt1"),startTime.ToString("yyyy-MM-dd HH:mm:ss"));
		timeTxt2.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt2"),endTime.ToString("yyyy-MM-dd HH:mm:ss"));
		// The list is rebuilt from scratch: old items removed, one item added per entry in order,
		// then Reposition once after all adds.
		scrollView.removeItems();
		for (int i = 0;i < Data.activity.actMallSpecial.actMallSpecialList.Count;i ++) {
			scrollView.addItem(Data.activity.actMallSpecial.actMallSpecialList[i]);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// Pay-more variant: same header and list steps, fed from actPayMore.
	/// </summary>
	private void showActPayMore() {
		titleTxt.text = Manager.Language.GetString("ActFourPanel.titleTxt1");
		descTxt.text = Manager.Language.GetString("ActFourPanel.descTxt1");
		System.DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.actPayMore.start_time);
		System.DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.actPayMore.end_time);
		
		timeTxt1.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt1"),startTime.ToString("yyyy-MM-dd HH:mm:ss"));
		timeTxt2.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt2"),endTime.ToString("yyyy-MM-dd HH:mm:ss"));
		scrollView.removeItems();
		for (int i = 0;i < Data.activity.actPayMore.payMoreList.Count;i ++) {
			scrollView.addItem(Data.activity.actPayMore.payMoreList[i]);
		}
		scrollView.Reposition();
	}
	private void showActPayOnce() {
		titleTxt.text = Manager.Language.GetString("ActFourPanel.titleTxt2");
		descTxt.text = Manager.Language.GetString("ActFourPanel.descTxt2");
		System.DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.actPayOnce.start_time);
		System.DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.actPayOnce.end_time);
		
		timeTxt1.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt1"),startTime.ToString("yyyy-MM-dd HH:mm:ss"));
		timeTxt2.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt2"),endTime.ToString("yyyy-MM-dd HH:mm:ss"));
		scrollView.removeItems();
		for (int i = 0;i < Data.activity.actPayOnce.payOnceList.Count;i ++) {
			scrollView.addItem(Data.activity.actPayOnce.payOnceList[i]);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// Mall variant: also shows the crystal counter that onMallExchange later refreshes.
	/// </summary>
	private void showActMall() {
		cryNum.gameObject.SetActive(true);
		cryNumTxt.text = StringUtil.formatCount(Data.role.crystal);
		titleTxt.text = Manager.Language.GetString("ActFourPanel.titleTxt3");
		descTxt.text = Manager.Language.GetString("ActFourPanel.descTxt3");
		System.DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.actMall.start_time);
		System.DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.actMall.end_time);
		
		timeTxt1.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt1"),startTime.ToString("yyyy-MM-dd HH:mm:ss"));
		timeTxt2.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt2"),endTime.ToString("yyyy-MM-dd HH:mm:ss"));
		scrollView.removeItems();
		for (int i = 0;i < Data.activity.actMall.actMallList.Count;i ++) {
			scrollView.addItem(Data.activity.actMall.actMallList[i]);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// Hero bank variant: also shows the bank object and the recharge button that opens the
	/// recharge panel.
	/// </summary>
	private void showActHeroBank() {
		bank.SetActive(true);
		rechargeBtn.SetActive(true);
		descTxt.text = Manager.Language.GetString("ActFourPanel.descTxt4");
		titleTxt.text = Manager.Language.GetString("ActFourPanel.titleTxt4");
		System.DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.actHeroBank.start_time);
		System.DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.actHeroBank.end_time);
		
		timeTxt1.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt1"),startTime.ToString("yyyy-MM-dd HH:mm:ss"));
		timeTxt2.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.timeTxt2"),endTime.ToString("yyyy-MM-dd HH:mm:ss"));
		scrollView.removeItems();
		for (int i = 0;i < Data.activity.actHeroBank.heroBankList.Count;i ++) { 
			scrollView.addItem(Data.activity.actHeroBank.heroBankList[i]);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// Seconds left are the active activity's end_time minus Data.role.local_time. The label
	/// depends on whether that is over one day (86400 seconds), between 0 and one day, or negative.
	/// </summary>
	private void reduceTime() {
		int cd = 0;
		if (_type == 1) {
			cd = Data.activity.actPayMore.end_time - Data.role.local_time;
		}
		else if (_type == 2) {
			cd = Data.activity.actPayOnce.end_time - Data.role.local_time;
		}
		else if (_type == 3) {
			cd = Data.activity.actMall.end_time - Data.role.local_time;
		}
		else if (_type == 4) {
			cd = Data.activity.actHeroBank.end_time - Data.role.local_time;	
		}
		else if (_type == 5) {
			cd = Data.activity.actMallSpecial.end_time - Data.role.local_time;
		}
		// E.g. end_time 100000 and local_time 10000 give cd 90000, over one day, so the cdTxt1
		// prefix is used; exactly 86400 falls into the second branch.
		if (cd > 24*60*60) {
			cdTxt.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.cdTxt1"),StringUtil.timeFormat(cd,true,true));
		}
		else if (cd <= 24*60*60 && cd >= 0){
			cdTxt.text = string.Format("{0}{1}",Manager.Language.GetString("ActFourPanel.cdTxt2"),StringUtil.timeFormat(cd,true,true));
		}
		else {
			// Once the end has passed the label shows the ended text and the repeating call stops
			// until showInfo starts it again.
			cdTxt.text = Manager.Language.GetString("ActFourPanel.cdTxt3");
			CancelInvoke("reduceTime");
		}
	}
}
