/// <summary>
/// Runs the seven-day activity screen from server data and cached config. OnEnable registers the
/// socket handlers and asks for activity info, and each info reply passes through onInfo into show.
/// Clicking a day tab asks the server for that day's info, and the reply again ends in show. Each
/// show call rebuilds the day's item list, the paid offer, the deadline labels and the tip markers
/// from Cache, Data.activity and Data.role. Awake must run before any reply arrives, because show
/// and onClick use the lists that Awake creates.
/// </summary>
public class SevenDaysPanel : BaseMonoBehaviour
{
	/// <summary>
	/// Tip state for one day. sale is 0 when the day appears in Data.role.act7_allList (the
	/// special-offer tip is pending), and keeps its default 1 otherwise. welfarre is 1 when the day
	/// appears in the server's task_tips.
	/// </summary>
	public class TipNumData
	{
		public int day;

		public int welfarre;

		public int sale = 1;
	}

	public UnityEngine.GameObject days;

	public UnityEngine.GameObject day1;

	public UnityEngine.GameObject day2;

	public UnityEngine.GameObject day3;

	public UnityEngine.GameObject day4;

	public UnityEngine.GameObject day5;

	public UnityEngine.GameObject day6;

	public UnityEngine.GameObject day7;

	public UnityEngine.GameObject closeBtn;

	public UnityEngine.GameObject buyBtn;

	public SevenDaysScrollView list;

	public ItemBox itembox;

	public UILabel oldPriceTxt;

	public UILabel newPriceTxt;

	public UILabel itemNameTxt;

	public UILabel countTxt;

	public UILabel count1Txt;

	public UnityEngine.GameObject getedTxt;

	public UnityEngine.GameObject tabBtn1;

	public UnityEngine.GameObject tabBtn2;

	/// <summary>
	/// Tip marker on the special-offer tab. tipNum1 to tipNum7 are the markers on the day tabs.
	/// </summary>
	public TipSign tipNum;

	public TipSign tipNum1;

	public TipSign tipNum2;

	public TipSign tipNum3;

	public TipSign tipNum4;

	public TipSign tipNum5;

	public TipSign tipNum6;

	public TipSign tipNum7;

	/// <summary>
	/// Day number taken from each info reply and clamped to 7 in onInfo. Code uses it 1-based, so
	/// nowDay - 1 indexes tipDataList and tipsList.
	/// </summary>
	private int nowDay;

	/// <summary>
	/// Copied from nowDay only on the first show call. It sets how many day tabs get their tip
	/// refreshed, because tabs after it are locked.
	/// </summary>
	private int markDay;

	private bool isNowDayBuy;

	/// <summary>
	/// Config entries for the shown day, sorted by id. The last entry is the paid offer and the
	/// others become rows of the scroll list.
	/// </summary>
	private System.Collections.Generic.List<act_seven_new> sevenDayList;

	/// <summary>
	/// Day-tab markers in day order, so index 0 is day 1. The order comes from the Add calls in
	/// Awake.
	/// </summary>
	private System.Collections.Generic.List<TipSign> tipsList;

	private System.Collections.Generic.List<SevenDaysPanel.TipNumData> tipDataList;

	private UILabel timeStartTxt;

	private UILabel timeEndTxt;

	private UILabel dayTxt;

	private UILabel dayTxt0;

	private UILabel dayTxt1;

	private UILabel dayTxt01;

	private UILabel dayTxt2;

	private UILabel dayTxt02;

	private UILabel dayTxt3;

	private UILabel dayTxt03;

	private UILabel dayTxt4;

	private UILabel dayTxt04;

	private UILabel dayTxt5;

	private UILabel dayTxt05;

	private UILabel dayTxt6;

	private UILabel dayTxt06;

	private UILabel dayTxt7;

	private UILabel dayTxt07;

	private UILabel giveTxt7;

	private UILabel giveTxt07;

	private UILabel dailyspecialTxt1;

	private UILabel dailyspecialTxt01;

	private UILabel dailybenefitsTxt1;

	private UILabel dailybenefitsTxt01;

	private UILabel titleTxt;

	private UILabel originalPrice;

	private UILabel presentPrice;

	private UILabel descTxt;

	private UILabel getedTxt1;

	private UILabel descTxt1;

	private UILabel titleTxt1;

	private UILabel descTxt2;

	private UILabel receivedTxt;

	private UILabel newPriceTxt2;

	/// <summary>
	/// Stays true until the first show call locks the future tabs and selects the current one.
	/// </summary>
	private bool isInit = true;

	public SevenDaysPanel()
	{
	}

	/// <summary>
	/// Looks up labels by hierarchy path and fills them with localized text. A wrong path makes
	/// FindChild return null, and the chained GetComponent call then throws.
	/// </summary>
	private void InitPanel()
	{
		this.timeStartTxt = base.transform.FindChild("bg1/timeStartTxt").GetComponent<UILabel>();
		this.timeEndTxt = base.transform.FindChild("bg1/timeEndTxt").GetComponent<UILabel>();
		// Gray (unselected) variant of each day tab. The path uses the index twice, so tab 3
		// resolves "tabBtn3/.../dayTxt3".
		for (int i = 1; i <= 7; i++)
		{
			UILabel component = base.transform.FindChild(string.Format("bg1/btns/tabBtn{0}/Animation/gray/dayTxt{0}", i)).GetComponent<UILabel>();
			// string.Format with no arguments only returns the key. The day number is passed to
			// GetString as its format argument.
			component.text = Manager.Language.GetString(string.Format("SevenDaysPanel.dayTxt", new object[0]), new object[]
			{
				i
			});
		}
		// Highlighted variant of each tab, whose label names carry a 0 prefix, for example
		// dayTxt03 under tabBtn3.
		for (int j = 1; j <= 7; j++)
		{
			UILabel component2 = base.transform.FindChild(string.Format("bg1/btns/tabBtn{0}/Animation/highLight/dayTxt0{0}", j)).GetComponent<UILabel>();
			component2.text = Manager.Language.GetString(string.Format("SevenDaysPanel.dayTxt", new object[0]), new object[]
			{
				j
			});
		}
		this.giveTxt7 = base.transform.FindChild("bg1/btns/tabBtn7/Animation/gray/giveTxt7").GetComponent<UILabel>();
		this.giveTxt07 = base.transform.FindChild("bg1/btns/tabBtn7/Animation/highLight/giveTxt07").GetComponent<UILabel>();
		this.dailyspecialTxt1 = base.transform.FindChild("btnGrids/tabBtn2/Animation/gray/dailyspecialTxt1").GetComponent<UILabel>();
		this.dailyspecialTxt01 = base.transform.FindChild("btnGrids/tabBtn2/Animation/highLight/dailyspecialTxt01").GetComponent<UILabel>();
		this.dailybenefitsTxt1 = base.transform.FindChild("btnGrids/tabBtn1/Animation/gray/dailybenefitsTxt1").GetComponent<UILabel>();
		this.dailybenefitsTxt01 = base.transform.FindChild("btnGrids/tabBtn1/Animation/highLight/dailybenefitsTxt01").GetComponent<UILabel>();
		this.titleTxt = base.transform.FindChild("titleTxt").GetComponent<UILabel>();
		this.originalPrice = base.transform.FindChild("formation/todaySpeical/originalPrice").GetComponent<UILabel>();
		this.presentPrice = base.transform.FindChild("formation/todaySpeical/presentPrice").GetComponent<UILabel>();
		this.descTxt = base.transform.FindChild("formation/todaySpeical/buyBtn/descTxt").GetComponent<UILabel>();
		this.getedTxt1 = base.transform.FindChild("formation/todaySpeical/getedTxt").GetComponent<UILabel>();
		this.descTxt1 = base.transform.FindChild("formation/todaySpeical/descTxt").GetComponent<UILabel>();
		this.titleTxt1 = base.transform.FindChild("formation/welfareScrollView/item/titleTxt").GetComponent<UILabel>();
		this.descTxt2 = base.transform.FindChild("formation/welfareScrollView/item/receiveBtn/descTxt").GetComponent<UILabel>();
		this.receivedTxt = base.transform.FindChild("formation/welfareScrollView/item/receivedTxt").GetComponent<UILabel>();
		this.newPriceTxt2 = base.transform.FindChild("formation/todaySpeical/presentPrice/countTxt2").GetComponent<UILabel>();
		this.InitDefaultUIlabel();
	}

	private void InitDefaultUIlabel()
	{
		this.giveTxt7.text = Manager.Language.GetString("SevenDaysPanel.giveTxt", string.Empty);
		this.giveTxt07.text = Manager.Language.GetString("SevenDaysPanel.giveTxt", string.Empty);
		this.dailyspecialTxt1.text = Manager.Language.GetString("SevenDaysPanel.dailyspecialTxt", string.Empty);
		this.dailyspecialTxt01.text = Manager.Language.GetString("SevenDaysPanel.dailyspecialTxt", string.Empty);
		this.dailybenefitsTxt1.text = Manager.Language.GetString("SevenDaysPanel.dailybenefitsTxt", string.Empty);
		this.dailybenefitsTxt01.text = Manager.Language.GetString("SevenDaysPanel.dailybenefitsTxt", string.Empty);
		this.titleTxt.text = Manager.Language.GetString("SevenDaysPanel.titleTxt", string.Empty);
		this.originalPrice.text = Manager.Language.GetString("SevenDaysPanel.originalPrice", string.Empty);
		this.presentPrice.text = Manager.Language.GetString("SevenDaysPanel.presentPrice", string.Empty);
		this.descTxt.text = Manager.Language.GetString("BtnBuy", string.Empty);
		this.getedTxt1.text = Manager.Language.GetString("SevenDaysPanel.getedTxt1", string.Empty);
		this.descTxt1.text = Manager.Language.GetString("SevenDaysPanel.descTxt1", string.Empty);
		this.titleTxt1.text = Manager.Language.GetString("SevenDaysPanel.titleTxt1", string.Empty);
		this.descTxt2.text = Manager.Language.GetString("BtnGet", string.Empty);
		this.receivedTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
	}

	/// <summary>
	/// InitPanel must run first so the labels exist before any reply reaches show. Every button
	/// shares the one onClick handler.
	/// </summary>
	private void Awake()
	{
		this.InitPanel();
		UIEventListener.Get(this.day1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day3).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day4).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day5).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day6).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.day7).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.buyBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.tabBtn1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.tabBtn2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		this.sevenDayList = new System.Collections.Generic.List<act_seven_new>();
		this.tipsList = new System.Collections.Generic.List<TipSign>();
		this.tipsList.Add(this.tipNum1);
		this.tipsList.Add(this.tipNum2);
		this.tipsList.Add(this.tipNum3);
		this.tipsList.Add(this.tipNum4);
		this.tipsList.Add(this.tipNum5);
		this.tipsList.Add(this.tipNum6);
		this.tipsList.Add(this.tipNum7);
		// Left empty here. show fills it with seven entries before it is indexed.
		this.tipDataList = new System.Collections.Generic.List<SevenDaysPanel.TipNumData>();
	}

	/// <summary>
	/// Sorts the click by comparing the sender against each button reference. Day buttons only send
	/// a request; the view changes later, when the reply reaches onInfo.
	/// </summary>
	private void onClick(UnityEngine.GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go != this.day1)
		{
			if (go != this.day2)
			{
				if (go != this.day3)
				{
					if (go != this.day4)
					{
						if (go != this.day5)
						{
							if (go != this.day6)
							{
								if (go != this.day7)
								{
									if (go == this.closeBtn)
									{
										BaseMonoBehaviour.main.hideSevenDaysPanel();
										BaseMonoBehaviour.main.showIndexPanel();
									}
									else if (go == this.buyBtn)
									{
										// Uses the last, highest-id entry, which show treats as
										// the purchasable offer. show must have filled
										// sevenDayList first, or index Count - 1 is -1 and throws.
										act_seven_new sInfo = this.sevenDayList[this.sevenDayList.Count - 1];
										// Asks for confirmation with the sale price. In the
										// callback, boo means confirmed and check means the player
										// asked not to be reminded, which is recorded with
										// addDiamondsTip. The captured sInfo fixes the id sent,
										// even if the list changes before the dialog closes.
										DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("SevenDaysPanel.DiamondsDialog", string.Empty), sInfo.sale_price), Data.checkDiamondsTip(DiamondsTip.SevenDaysBuy), delegate(bool boo, bool check)
										{
											if (boo)
											{
												LitJson.JsonData jsonData2 = new LitJson.JsonData();
												jsonData2["id"] = sInfo.id;
												Socket.Send(CMD.ActCrazy7_buy, jsonData2, null);
												if (check)
												{
													Data.addDiamondsTip(DiamondsTip.SevenDaysBuy);
												}
											}
										}, null);
									}
									else
									{
										if (go != this.tabBtn1)
										{
											if (go == this.tabBtn2)
											{
												// The extra price label under the present price is
												// shown only on day 1.
												if (this.nowDay == 1)
												{
													this.newPriceTxt2.gameObject.SetActive(true);
												}
												else
												{
													this.newPriceTxt2.gameObject.SetActive(false);
												}
												// Opening the special tab clears the pending tip for
												// the current day. Removing the day from
												// act7_allList is what keeps it cleared, because
												// show rebuilds tipDataList from that list.
												Data.role.act7_allList.Remove(this.nowDay);
												this.tipDataList[this.nowDay - 1].sale = 1;
												this.tipsList[this.nowDay - 1].hide();
												this.tipNum.hide();
											}
										}
									}
								}
								else
								{
									LitJson.JsonData jsonData = new LitJson.JsonData();
									jsonData["day"] = 7;
									Socket.Send(CMD.ActCrazy7_getinfo, jsonData, null);
								}
							}
							else
							{
								LitJson.JsonData jsonData3 = new LitJson.JsonData();
								jsonData3["day"] = 6;
								Socket.Send(CMD.ActCrazy7_getinfo, jsonData3, null);
							}
						}
						else
						{
							LitJson.JsonData jsonData4 = new LitJson.JsonData();
							jsonData4["day"] = 5;
							Socket.Send(CMD.ActCrazy7_getinfo, jsonData4, null);
						}
					}
					else
					{
						LitJson.JsonData jsonData5 = new LitJson.JsonData();
						jsonData5["day"] = 4;
						Socket.Send(CMD.ActCrazy7_getinfo, jsonData5, null);
					}
				}
				else
				{
					LitJson.JsonData jsonData6 = new LitJson.JsonData();
					jsonData6["day"] = 3;
					Socket.Send(CMD.ActCrazy7_getinfo, jsonData6, null);
				}
			}
			else
			{
				LitJson.JsonData jsonData7 = new LitJson.JsonData();
				jsonData7["day"] = 2;
				Socket.Send(CMD.ActCrazy7_getinfo, jsonData7, null);
			}
		}
		else
		{
			LitJson.JsonData jsonData8 = new LitJson.JsonData();
			jsonData8["day"] = 1;
			Socket.Send(CMD.ActCrazy7_getinfo, jsonData8, null);
		}
	}

	/// <summary>
	/// The handlers are added before the request is sent, so its reply is handled. The request
	/// carries no day, unlike the day-tab requests, and the reply's day becomes nowDay.
	/// </summary>
	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.ActCrazy7_getinfo, new GameSocket.SocketCallback(this.onInfo));
			Socket.addCallBack(CMD.ActCrazy7_reward, new GameSocket.SocketCallback(this.onReward));
			Socket.addCallBack(CMD.ActCrazy7_buy, new GameSocket.SocketCallback(this.onBuy));
			Socket.Send(CMD.ActCrazy7_getinfo, null, null);
		}
	}

	/// <summary>
	/// Removes the same three handlers added in OnEnable and sets the role's act_crazy7 value to 0.
	/// </summary>
	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.ActCrazy7_getinfo, new GameSocket.SocketCallback(this.onInfo));
			Socket.removeCallBack(CMD.ActCrazy7_reward, new GameSocket.SocketCallback(this.onReward));
			Socket.removeCallBack(CMD.ActCrazy7_buy, new GameSocket.SocketCallback(this.onBuy));
			Data.role.update("act_crazy7", 0);
		}
	}

	/// <summary>
	/// The info is stored in Data.activity first, because show reads actCrazy7Info instead of the
	/// message.
	/// </summary>
	private void onInfo(LitJson.JsonData msg)
	{
		Data.activity.initActCrazy7Info(msg["data"]);
		this.nowDay = Data.activity.actCrazy7Info.day;
		// A day past 7 is clamped and day 7 is asked for explicitly, and show is skipped for this
		// reply. The day-7 reply comes back through this method. For example, a reply with day 9
		// sets nowDay to 7 and sends {"day":7}.
		if (this.nowDay > 7)
		{
			this.nowDay = 7;
			LitJson.JsonData jsonData = new LitJson.JsonData();
			jsonData["day"] = 7;
			Socket.Send(CMD.ActCrazy7_getinfo, jsonData, null);
		}
		else
		{
			this.show(this.nowDay);
		}
	}

	private void onReward(LitJson.JsonData msg)
	{
	}

	/// <summary>
	/// Sets done to 2, the value show checks to hide the buy button. The change is applied here
	/// directly so the button hides without a new info request.
	/// </summary>
	private void onBuy(LitJson.JsonData msg)
	{
		Data.activity.actCrazy7Info.done = 2;
		this.buyBtn.SetActive(false);
		this.getedTxt.SetActive(true);
	}

	/// <summary>
	/// type is the open_day whose config entries are listed. The tab state and tips come from
	/// nowDay and markDay.
	/// </summary>
	public void show(int type)
	{
		if (this.isInit)
		{
			// First call only: every tab after the current day is made unclickable and dimmed. For
			// example, with nowDay 3, tabs 4 to 7 have their toggle and collider disabled and
			// their gray sprite tinted to half brightness.
			if (this.nowDay != 7)
			{
				for (int i = this.nowDay + 1; i <= 7; i++)
				{
					UIToggle component = this.days.transform.FindChild("tabBtn" + i).GetComponent<UIToggle>();
					component.enabled = false;
					UnityEngine.BoxCollider component2 = this.days.transform.FindChild("tabBtn" + i).GetComponent<UnityEngine.BoxCollider>();
					component2.enabled = false;
					UISprite component3 = component.transform.Find("Animation/gray").GetComponent<UISprite>();
					component3.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f);
				}
			}
			this.days.transform.FindChild("tabBtn" + this.nowDay).GetComponent<UIToggle>().value = true;
			this.markDay = this.nowDay;
			this.isInit = false;
		}
		// Always reopens the benefits tab, so the special tab's click logic runs again only on a
		// later click.
		this.tabBtn1.GetComponent<UIToggle>().value = true;
		this.sevenDayList.Clear();
		foreach (System.Collections.DictionaryEntry dictionaryEntry in Cache.ActSevenNewList)
		{
			act_seven_new act_seven_new = (act_seven_new)dictionaryEntry.Value;
			if (act_seven_new.open_day == type)
			{
				this.sevenDayList.Add(act_seven_new);
			}
		}
		// Sorting by ascending id makes the last element the paid offer, which the loop below and
		// the buy handler rely on.
		this.sevenDayList.Sort((a, b) => a.id.CompareTo(b.id));
		this.list.removeItems();
		// Stops at Count - 1 so the paid offer is not added as a row. The progress key is the row
		// offset plus the smallest id: with ids 15, 16, 17 and 18, keys 15, 16 and 17 are read.
		for (int j = 0; j < this.sevenDayList.Count - 1; j++)
		{
			ActivityData.ActCrazy7List acInfo = (ActivityData.ActCrazy7List)Data.activity.actCrazy7Info.actCrazy7List[j + this.sevenDayList[0].id];
			UnityEngine.GameObject gameObject = this.list.addItem(this.sevenDayList[j], acInfo);
		}
		this.list.Reposition();
		act_seven_new act_seven_new2 = this.sevenDayList[this.sevenDayList.Count - 1];
		// done == 2 means already bought, so the buy button and the bought label are always shown
		// as opposites.
		this.buyBtn.SetActive(Data.activity.actCrazy7Info.done != 2);
		this.getedTxt.SetActive(Data.activity.actCrazy7Info.done == 2);
		ItemInfo info = ResInfo.str2item(act_seven_new2.goods);
		this.itembox.show(info, true);
		this.itembox.icon.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f);
		this.oldPriceTxt.text = act_seven_new2.original_price.ToString();
		this.newPriceTxt.text = act_seven_new2.sale_price.ToString();
		this.newPriceTxt2.text = string.Format(Manager.Language.GetString("SevenDaysPanel.newPriceTxt2", string.Empty), act_seven_new2.sale_price.ToString());
		this.itemNameTxt.text = act_seven_new2.title;
		// The two settings hold day counts counted from the role's registration day.
		setting_info setting_info = (setting_info)Cache.SettingInfo["act_seven_deadline"];
		setting_info setting_info2 = (setting_info)Cache.SettingInfo["act_seven_real_deadline"];
		// Rounds reg_time down to the start of its day in a UTC+8 frame: the 8 hours (28800
		// seconds) are added, the day is truncated, and the hours are subtracted again below. For
		// example, reg_time 100000 gives 86400; with a setting of 7, that becomes 7*86400 + 86400
		// - 28800 = 662400.
		int num = (Data.role.reg_time + 28800) / 3600 / 24 * 3600 * 24;
		int timeStamp = System.Convert.ToInt32(setting_info.value) * 3600 * 24 + num - 28800;
		int timeStamp2 = System.Convert.ToInt32(setting_info2.value) * 3600 * 24 + num - 28800;
		System.DateTime dateTime = StringUtil.ConvertIntDateTime(timeStamp);
		System.DateTime dateTime2 = StringUtil.ConvertIntDateTime(timeStamp2);
		this.timeStartTxt.text = string.Format(Manager.Language.GetString("SevenDaysPanel.timeStartTxt", string.Empty), dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
		this.timeEndTxt.text = string.Format(Manager.Language.GetString("SevenDaysPanel.timeEndTxt", string.Empty), dateTime2.ToString("yyyy-MM-dd HH:mm:ss"));
		setting_info setting_info3 = (setting_info)Cache.SettingInfo["act_seven_day_gold_num_show"];
		this.countTxt.text = setting_info3.value;
		this.count1Txt.text = setting_info3.value;
		// Adds the server's item_tips to act7_allList only once. The flag set to 1 stops later
		// show calls from adding the same days again.
		if (Data.role.actCrazy7today == 0)
		{
			for (int k = 0; k < Data.activity.actCrazy7Info.item_tips.Count; k++)
			{
				Data.role.act7_allList.Add((int)Data.activity.actCrazy7Info.item_tips[k]);
			}
			Data.role.actCrazy7today = 1;
		}
		this.tipDataList.Clear();
		// Rebuilds all seven entries, one per day in order, so entry day-1 belongs to that day.
		for (int l = 1; l <= 7; l++)
		{
			SevenDaysPanel.TipNumData tipNumData = new SevenDaysPanel.TipNumData();
			tipNumData.day = l;
			for (int m = 0; m < Data.role.act7_allList.Count; m++)
			{
				if (tipNumData.day == Data.role.act7_allList[m])
				{
					tipNumData.sale = 0;
				}
			}
			for (int n = 0; n < Data.activity.actCrazy7Info.task_tips.Count; n++)
			{
				if (tipNumData.day == (int)Data.activity.actCrazy7Info.task_tips[n])
				{
					tipNumData.welfarre = 1;
				}
			}
			this.tipDataList.Add(tipNumData);
		}
		// Only tabs up to markDay get a marker, so the locked tabs stay without one. A day shows
		// its marker if it has either a pending offer or a pending benefit.
		for (int num2 = 0; num2 < this.markDay; num2++)
		{
			if (this.tipDataList[num2].sale == 0 || this.tipDataList[num2].welfarre == 1)
			{
				this.tipsList[num2].show(1, true);
			}
			else
			{
				this.tipsList[num2].hide();
			}
		}
		// The current day's own tab marker is hidden. A pending offer for that day moves to the
		// special-tab marker instead.
		this.tipNum.hide();
		if (this.tipDataList[this.nowDay - 1].sale == 0)
		{
			this.tipsList[this.nowDay - 1].hide();
			this.tipNum.show(1, true);
		}
		// The benefit flag is cleared only in tipDataList. The next show call rebuilds it from
		// task_tips, so the marker returns unless the server data has changed.
		if (this.tipDataList[this.nowDay - 1].welfarre == 1)
		{
			this.tipsList[this.nowDay - 1].hide();
			this.tipDataList[this.nowDay - 1].welfarre = 0;
		}
	}
}
