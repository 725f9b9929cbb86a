/*
 * Runs a festival calendar panel: a grid of day cells, a prayer total measured against five
 * milestone boxes, and a reward popup. show() reads the shared activity data, sorts the milestone
 * thresholds into prayNumList, lays out the day cells after a leading blank offset, and draws the
 * counter. Clicking a box, or calling the public showAwardPanel from outside, opens the popup in
 * one of three modes. Confirming in the popup sends a daily or counter request over the socket.
 * The replies arrive through callbacks registered in OnEnable; they update the activity data and
 * redraw the counter and the two item-count labels. prayNumList is filled only in show(), so box
 * clicks and showCounter need show() to have run first with at least five thresholds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class ActFestivalCalendarPanel : BaseMonoBehaviour {
	private UILabel titleTxt;
	private GameObject closeBtn;
	private UILabel prayTxt;
	private UILabel exchangeTxt;
	private UILabel prayNumTxt;
	private UILabel monthTxt;
	private UILabel weekTxt;
	private GameObject boxBtn1;
	private GameObject boxBtn2;
	private GameObject boxBtn3;
	private GameObject boxBtn4;
	private GameObject boxBtn5;
	private UIProgressBar progress;
    private UILabel progressTxt1;
    private UILabel progressTxt2;
    private UILabel progressTxt3;
    private UILabel progressTxt4;
    private UILabel progressTxt5;
	private GameObject awardPanel;
    private UILabel awTitleTxt;
    private UILabel awDescTxt;
	private GameObject awCloseBtn;
	private GameObject awCancelBtn;
	private GameObject awDailyBtn;
	private GameObject awCountBtn;
	private GameObject awSignBtn;
	private Transform awGrid;
	/// <summary>
	/// Reward slots for the popup, in child order; index i holds the child named ItemBox{i+1}.
	/// </summary>
	private List<ItemBox> awList;
	private Transform Grid;
	private List<ActFestivalCalendarItem> itemList;
	/// <summary>
	/// Milestone thresholds sorted ascending; indexes 0 to 4 go with boxBtn1 to boxBtn5 and
	/// progressTxt1 to progressTxt5.
	/// </summary>
	private List<int> prayNumList;
	/// <summary>
	/// Set from outside this class; its _date is the key into dailyList and is the date sent in
	/// daily requests, and onDailyRes redraws it.
	/// </summary>
	public ActFestivalCalendarItem dailySelect;
	/// <summary>
	/// Threshold of the last box clicked while still unclaimed; award mode 3 and the counter
	/// request both read it.
	/// </summary>
	public int countSelect;
	/// <summary>
	/// Shown again when this panel is closed with closeBtn.
	/// </summary>
	public ActFestivalPanel festivalPanel;
    public GameObject dailyLight;

    void Awake() {
		InitPanel();
	}
	
	private void InitPanel() {
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		closeBtn = transform.FindChild("closeBtn").gameObject;
		prayTxt = transform.FindChild("prayTxt").GetComponent<UILabel>();
		exchangeTxt = transform.FindChild("exchangeTxt").GetComponent<UILabel>();
		prayNumTxt = transform.FindChild("prayNumTxt").GetComponent<UILabel>();
		monthTxt = transform.FindChild("monthTxt").GetComponent<UILabel>();
		weekTxt = transform.FindChild("weekTxt").GetComponent<UILabel>();
		boxBtn1 = transform.FindChild("boxBtn1").gameObject;
		boxBtn2 = transform.FindChild("boxBtn2").gameObject;
		boxBtn3 = transform.FindChild("boxBtn3").gameObject;
		boxBtn4 = transform.FindChild("boxBtn4").gameObject;
		boxBtn5 = transform.FindChild("boxBtn5").gameObject;
		progress = transform.FindChild("progress").GetComponent<UIProgressBar>();
        progressTxt1 = transform.FindChild("progress/progressTxt1").GetComponent<UILabel>();
        progressTxt2 = transform.FindChild("progress/progressTxt2").GetComponent<UILabel>();
        progressTxt3 = transform.FindChild("progress/progressTxt3").GetComponent<UILabel>();
        progressTxt4 = transform.FindChild("progress/progressTxt4").GetComponent<UILabel>();
        progressTxt5 = transform.FindChild("progress/progressTxt5").GetComponent<UILabel>();
		awardPanel = transform.FindChild("awardPanel").gameObject;
        awTitleTxt = transform.FindChild("awardPanel/awTitleTxt").GetComponent<UILabel>();
        awDescTxt = transform.FindChild("awardPanel/awDescTxt").GetComponent<UILabel>();
		awCloseBtn = transform.FindChild("awardPanel/awCloseBtn").gameObject;
		awCancelBtn = transform.FindChild("awardPanel/awCancelBtn").gameObject;
		awDailyBtn = transform.FindChild("awardPanel/awDailyBtn").gameObject;
		awCountBtn = transform.FindChild("awardPanel/awCountBtn").gameObject;
		awSignBtn = transform.FindChild("awardPanel/awSignBtn").gameObject;
		awGrid = transform.FindChild("awardPanel/awGrid");
		awList = new List<ItemBox>();
		// Each index i looks up the child ItemBox{i+1}, so the slots must be named consecutively
		// from 1 up to the child count.
		for (int i = 0; i < awGrid.childCount; i++) {
			ItemBox item = awGrid.transform.FindChild(string.Format("ItemBox{0}", i+1)).GetComponent<ItemBox>();
			awList.Add(item);
		}
		Grid = transform.FindChild("Grid");
		itemList = new List<ActFestivalCalendarItem>();
		// Cells are looked up as "item (1)", "item (2)" and so on, one per child, so the list
		// order follows those numbers rather than the sibling order.
		for (int i = 0; i < Grid.childCount; i++) {
			ActFestivalCalendarItem item = Grid.FindChild(string.Format("item ({0})", i+1)).GetComponent<ActFestivalCalendarItem>();
			itemList.Add(item);
		}
		titleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.titleTxt", string.Empty);
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(boxBtn1).onClick = onMouseClick;
		UIEventListener.Get(boxBtn2).onClick = onMouseClick;
		UIEventListener.Get(boxBtn3).onClick = onMouseClick;
		UIEventListener.Get(boxBtn4).onClick = onMouseClick;
		UIEventListener.Get(boxBtn5).onClick = onMouseClick;
		UIEventListener.Get(awCloseBtn).onClick = onAwardClick;
		UIEventListener.Get(awCancelBtn).onClick = onAwardClick;
		UIEventListener.Get(awDailyBtn).onClick = onAwardClick;
        UIEventListener.Get(awSignBtn).onClick = onAwardClick;
        UIEventListener.Get(awCountBtn).onClick = onAwardClick;
	}
	
	/// <summary>
	/// A box opens the milestone popup only when its threshold is not yet claimed. Whether the
	/// total has reached the threshold is checked later, when the popup's count button is pressed.
	/// </summary>
	private void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive(false);
			festivalPanel.show();
		} else if (go == boxBtn1) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0])) {
                countSelect = prayNumList[0];
                showAwardPanel(3);
            }
		} else if (go == boxBtn2) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1])) {
                countSelect = prayNumList[1];
                showAwardPanel(3);
            }
		} else if (go == boxBtn3) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2])) {
                countSelect = prayNumList[2];
                showAwardPanel(3);
            }
		} else if (go == boxBtn4) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3])) {
                countSelect = prayNumList[3];
                showAwardPanel(3);
            }
		} else if (go == boxBtn5) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4])) {
                countSelect = prayNumList[4];
                showAwardPanel(3);
            }
		}
	}
	
	private void onAwardClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == awCloseBtn) {
			awardPanel.SetActive(false);
		} else if (go == awCancelBtn) {
			awardPanel.SetActive(false);
		} else if (go == awDailyBtn) {
			awardPanel.SetActive(false);
			// The popup closes either way, but the request goes out only when the selected day's
			// state is 1.
			if (dailySelect.state == 1) {
				var msg = new JsonData();
				msg["date"] = dailySelect._date;
				Socket.Send(CMD.ActFestival_dailyRes, msg);
			}
        } else if (go == awSignBtn) {
            // The make-up cost comes from the pray_calendar_repair setting, and its num is shown
            // in the confirmation dialog. On confirm, the same daily command is sent with force
            // set to 1. The check flag stores the player's dialog preference through
            // Data.addDiamondsTip.
            setting_info info = (setting_info)Cache.SettingInfo["pray_calendar_repair"];
            ItemInfo item = ResInfo.str2item(info.value);
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), 
                                string.Format(Manager.Language.GetString("ActGoldSignItem.DiamondsDialog", string.Empty), item.num),
                                Data.checkDiamondsTip(DiamondsTip.ActFestivalCalendarSign), 
                                delegate(bool boo, bool check) {
                if (boo) {
                    awardPanel.SetActive(false);
                    var msg = new JsonData();
                    msg["date"] = dailySelect._date;
                    msg["force"] = 1;
                    Socket.Send(CMD.ActFestival_dailyRes, msg);
                    if (check) {
                        Data.addDiamondsTip(DiamondsTip.ActFestivalCalendarSign);
                    }
                }
            }
                               );
		} else if (go == awCountBtn) {
			awardPanel.SetActive(false);
            // Both the threshold and the claimed state are checked again before sending. For
            // example, with total 7 and countSelect 10 nothing is sent, though the popup has
            // already closed.
            if (Data.activity.actFestival.canlendar.total >= countSelect
                                                        && !Data.activity.actFestival.canlendar.counterDoneList.Contains(countSelect)) {
				var msg = new JsonData();
				msg["num"] = countSelect;
				Socket.Send(CMD.ActFestival_counterRes, msg);
            }
        }
	}

    /// <summary>
    /// Replies are handled only while the panel is active, because the callbacks are removed again
    /// in OnDisable.
    /// </summary>
    public void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.ActFestival_dailyRes, onDailyRes);
            Socket.addCallBack(CMD.ActFestival_counterRes, onCountRes);
        }
    }
    
    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.ActFestival_dailyRes, onDailyRes);
            Socket.removeCallBack(CMD.ActFestival_counterRes, onCountRes);
        }
    }

	/// <summary>
	/// Every reply adds its date to dailyDoneList. A forced reply (a make-up sign) also records the
	/// date in prayList and raises total by one, so the counter is redrawn only in that case. The
	/// reply's date is drawn on dailySelect, so the selection must still be the day the request was
	/// sent for.
	/// </summary>
	private void onDailyRes(JsonData msg) {
        string date = msg["data"]["date"].ToString();
        int force = (int)msg["data"]["force"];
        Data.activity.actFestival.canlendar.dailyDoneList.Add(date);
		if (force == 1) {
            Data.activity.actFestival.canlendar.prayList.Add(date, 1);
            Data.activity.actFestival.canlendar.total += 1;
			showCounter();
		}
		dailySelect.show(date);
		// The pray_ticket and clover counts are read again, since a claim can change the bag.
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}

	/// <summary>
	/// Marks the returned threshold as claimed, then redraws the box lights and labels and the item
	/// counts.
	/// </summary>
	private void onCountRes(JsonData msg) {
		int number = (int)msg["data"]["num"];
        Data.activity.actFestival.canlendar.counterDoneList.Add(number);
		showCounter();
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}
	
	public void show() {
		gameObject.SetActive (true);
		prayNumList = new List<int>();
		// Keys of counterList are converted to ints and sorted, so keys "10","3","20","5","15"
		// give 3,5,10,15,20. At least five keys are needed, because indexes 0 to 4 are read next.
		var enumerator = Data.activity.actFestival.canlendar.counterList.GetEnumerator();
        while (enumerator.MoveNext()) {
			int value = Convert.ToInt32(enumerator.Key.ToString());
			prayNumList.Add(value);
		}
		prayNumList.Sort();
        progressTxt1.text = prayNumList[0].ToString();
        progressTxt2.text = prayNumList[1].ToString();
        progressTxt3.text = prayNumList[2].ToString();
        progressTxt4.text = prayNumList[3].ToString();
        progressTxt5.text = prayNumList[4].ToString();
        ActFestivalCalendarItem todayItem = null;
		// The first space cells are hidden, then the cells show calendarList in order, and any
		// cells left over are hidden. For example, with space 2, 30 days and 42 cells, cells 0-1
		// are hidden, cells 2-31 show days 0-29, and cells 32-41 are hidden.
		for (int i = 0; i < itemList.Count; i++) {
			if (i < Data.activity.actFestival.canlendar.space) {
				itemList[i].gameObject.SetActive(false);
            } else {
                if (i - Data.activity.actFestival.canlendar.space < Data.activity.actFestival.canlendar.calendarList.Count) {
                    string day = Data.activity.actFestival.canlendar.calendarList[i - Data.activity.actFestival.canlendar.space];
                    itemList[i].show(day);
                    if (day == Data.activity.actFestival.canlendar.today) {
                        todayItem = itemList[i];
                    }
                } else {
                    itemList[i].gameObject.SetActive(false);
                }
			}
		}
        showCounter();
        monthTxt.text = Data.activity.actFestival.canlendar.title;
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}

	/// <summary>
	/// The bar fills as total over the largest threshold; total 12 against a top threshold of 20
	/// gives 0.6.
	/// </summary>
	private void showCounter() {
        int force = Data.activity.actFestival.canlendar.total;
		prayNumTxt.text = string.Format(Manager.Language.GetString("ActFestivalCalendarPanel.prayNumTxt", string.Empty), force);
        progress.value = force / (float)prayNumList[4];
		// The roundLight and getedTxt children are looked up again on each redraw.
		GameObject light1 = boxBtn1.transform.FindChild("roundLight").gameObject;
		GameObject light2 = boxBtn2.transform.FindChild("roundLight").gameObject;
		GameObject light3 = boxBtn3.transform.FindChild("roundLight").gameObject;
		GameObject light4 = boxBtn4.transform.FindChild("roundLight").gameObject;
		GameObject light5 = boxBtn5.transform.FindChild("roundLight").gameObject;
        GameObject txt1 = boxBtn1.transform.FindChild("getedTxt").gameObject;
        GameObject txt2 = boxBtn2.transform.FindChild("getedTxt").gameObject;
        GameObject txt3 = boxBtn3.transform.FindChild("getedTxt").gameObject;
        GameObject txt4 = boxBtn4.transform.FindChild("getedTxt").gameObject;
        GameObject txt5 = boxBtn5.transform.FindChild("getedTxt").gameObject;
        // A box glows when the total has reached its threshold and it is unclaimed; its getedTxt
        // shows once it is claimed. For example, with total 12, thresholds 3,5,10,15,20 and 3
        // claimed, boxes 2 and 3 glow and box 1 shows the text.
        light1.SetActive(force >= prayNumList[0] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0]));
        light2.SetActive(force >= prayNumList[1] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1]));
        light3.SetActive(force >= prayNumList[2] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2]));
        light4.SetActive(force >= prayNumList[3] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3]));
        light5.SetActive(force >= prayNumList[4] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4]));
        txt1.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0]));
        txt2.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1]));
        txt3.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2]));
        txt4.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3]));
        txt5.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4]));
	}
	
	/// <summary>
	/// Type 1 is the daily reward, type 2 the make-up sign and type 3 a milestone reward. Each type
	/// shows only its own confirm button, and the cancel button is always hidden. Any other type
	/// value still opens the popup, with every confirm button hidden and the contents left
	/// unchanged.
	/// </summary>
	public void showAwardPanel(int type) {
		awDailyBtn.gameObject.SetActive(type == 1);
		awSignBtn.gameObject.SetActive(type == 2);
		awCancelBtn.gameObject.SetActive(false);
		awCountBtn.gameObject.SetActive(type == 3);
		awardPanel.SetActive(true);
		if (type == 1) {
			awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt", string.Empty);
            awDescTxt.gameObject.SetActive(true);
			// The daily button is moved to a fixed position each time.
			awDailyBtn.transform.localPosition = new Vector3(0, 12.8f);
			// All slots are hidden first so items left from an earlier opening do not remain. Only
			// the first awList.Count rewards are shown, and the grid is repositioned after the
			// slots are toggled.
			for (int i = 0; i < awList.Count; i++) {
				awList[i].gameObject.SetActive(false);
			}
            // The day's rewards come from dailyList under the selected date and are parsed by
            // ResInfo.str2itemList.
            List<ItemInfo> items = ResInfo.str2itemList(Data.activity.actFestival.canlendar.dailyList[dailySelect._date].ToString());
            for (int i = 0; i < items.Count; i++) {
                if (i < awList.Count) {
                    awList[i].gameObject.SetActive(true);
                    awList[i].show(items[i], true);
                }
			}
			awGrid.GetComponent<UIGrid>().Reposition();
		} else if (type == 2) {
			awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt1", string.Empty);
            awDescTxt.gameObject.SetActive(false);

			for (int i = 0; i < awList.Count; i++) {
				awList[i].gameObject.SetActive(false);
			}
            // The make-up popup lists the same rewards for the selected date as the daily popup,
            // but hides the description.
            List<ItemInfo> items = ResInfo.str2itemList(Data.activity.actFestival.canlendar.dailyList[dailySelect._date].ToString());
            for (int i = 0; i < items.Count; i++) {
				if (i < awList.Count) {
					awList[i].gameObject.SetActive(true);
					awList[i].show(items[i], true);
				}
			}
			awGrid.GetComponent<UIGrid>().Reposition();
		} else if (type == 3) {
			awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt2", string.Empty);
            awDescTxt.gameObject.SetActive(false);
			for (int i = 0; i < awList.Count; i++) {
				awList[i].gameObject.SetActive(false);
			}
			// Milestone rewards are read from counterList with countSelect, the threshold set by
			// the box click.
			List<ItemInfo> items = ResInfo.str2itemList(Data.activity.actFestival.canlendar.counterList[countSelect].ToString());
			for (int i = 0; i < items.Count; i++) {
				if (i < awList.Count) {
					awList[i].gameObject.SetActive(true);
					awList[i].show(items[i], true);
				}
			}
			awGrid.GetComponent<UIGrid>().Reposition();
		}
	}
}
