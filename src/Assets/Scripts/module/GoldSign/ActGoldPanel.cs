/*
 * Hosts the gold sign event, with five tabs plus an exchange button. Enabling the panel requests
 * the event info. OnInfo stores that info in Data.activity, and show then sets the title, icon and
 * dates, starts a once-a-second countdown, draws the tab badges and opens the daily sign-in tab.
 * Data.role.act_goldsign holds one badge flag per tab in bits 2 to 6, and opening a tab clears its
 * bit and hides its badge. Every tab switch first hides all four sub panels, while the exchange
 * panel opens on top without hiding them.
 */
using UnityEngine;
using LitJson;

public class ActGoldPanel : BaseMonoBehaviour {

	public UILabel title;
	public UILabel timeTxt1;
	public UILabel timeTxt2;
	public UISprite icon;
	public GameObject returnBtn;
	public GameObject exchangeBtn;

	public UIToggle tabBtn1;
	public UIToggle tabBtn2;
	public UIToggle tabBtn3;
	public UIToggle tabBtn4;
	public UIToggle tabBtn5;
	
	public TipSign tipNum1;
	public TipSign tipNum2;
	public TipSign tipNum3;
	public TipSign tipNum4;
	public TipSign tipNum5;

	public ActGoldSignPanel signPanel;
	public ActGoldLuxPanel luxPanel;
	public ActGoldAimPanel aimPanel;
	public ActGoldWishPanel wishPanel;
	public ActGoldExchangePanel exchangePanel;

	private UILabel exchangeTxt;
	private UILabel timeTxt;
	private UILabel tabTxt1;
	private UILabel tabTxt2;
	private UILabel tabTxt3;
	private UILabel tabTxt4;
	private UILabel tabTxt5;

	private UILabel tabTxt11;
	private UILabel tabTxt12;
	private UILabel tabTxt13;
	private UILabel tabTxt14;
	private UILabel tabTxt15;

	private bool init5 = false;

	void Awake()
	{	
		exchangeTxt = transform.FindChild("exchangeBtn/Label").GetComponent<UILabel>();
		timeTxt = transform.FindChild("downBg/Label1").GetComponent<UILabel>();
		tabTxt1 = transform.FindChild("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
		tabTxt11 = transform.FindChild("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
		tabTxt2 = transform.FindChild("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
		tabTxt12 = transform.FindChild("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
		tabTxt3 = transform.FindChild("btnGrid/tabBtn3/Animation/gray/Label").GetComponent<UILabel>();
		tabTxt13 = transform.FindChild("btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
		tabTxt4 = transform.FindChild("btnGrid/tabBtn4/Animation/gray/Label").GetComponent<UILabel>();
		tabTxt14 = transform.FindChild("btnGrid/tabBtn4/Animation/highLight/Label").GetComponent<UILabel>();
		tabTxt5 = transform.FindChild("btnGrid/tabBtn5/Animation/gray/Label").GetComponent<UILabel>();
		tabTxt15 = transform.FindChild("btnGrid/tabBtn5/Animation/highLight/Label").GetComponent<UILabel>();


		exchangeTxt.text = Manager.Language.GetString("ActGoldPanel.exchangeTxt");
		timeTxt.text = Manager.Language.GetString("ActGoldPanel.timeTxt");
		tabTxt1.text = Manager.Language.GetString("ActGoldPanel.tabTxt1");
		// Each tab has a gray label and a highlighted label, and both must show the same text.
		tabTxt11.text = tabTxt1.text;
		tabTxt2.text = Manager.Language.GetString("ActGoldPanel.tabTxt2");
		tabTxt12.text = tabTxt2.text;
		tabTxt3.text = Manager.Language.GetString("ActGoldPanel.tabTxt3");
		tabTxt13.text = tabTxt3.text;
		tabTxt4.text = Manager.Language.GetString("ActGoldPanel.tabTxt4");
		tabTxt14.text = tabTxt4.text;
		tabTxt5.text = Manager.Language.GetString("ActGoldPanel.tabTxt5");
		tabTxt15.text = tabTxt5.text;
		

		UIEventListener.Get(returnBtn).onClick = onClick;

		
		UIEventListener.Get(tabBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(tabBtn2.gameObject).onClick = onClick;
		UIEventListener.Get(tabBtn3.gameObject).onClick = onClick;
		UIEventListener.Get(tabBtn4.gameObject).onClick = onClick;
		UIEventListener.Get(tabBtn5.gameObject).onClick = onClick;
		UIEventListener.Get(exchangeBtn).onClick = onClick;
	}
	
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == returnBtn)
		{//返回
			main.hideActGoldPanel();
			main.showIndexPanel();
		}
		else if (go == tabBtn1.gameObject) 
		{//每日签到
			// Clears bit 2, so 0b1111100 becomes 0b1111000 and later badge refreshes leave tab 1
			// unmarked.
			Data.role.act_goldsign &= ~(1 << 2);
			tipNum1.hide();

			hidePanels();
			signPanel.show();
		} 
		else if (go == tabBtn2.gameObject) 
		{//超级幸运
			Data.role.act_goldsign &= ~(1 << 3);
			tipNum2.hide();

			hidePanels();
			luxPanel.show();
		}
		else if (go == tabBtn3.gameObject) 
		{//新人目标
			Data.role.act_goldsign &= ~(1 << 4);
			tipNum3.hide();
			
			hidePanels();
			// Tabs 3 and 4 share aimPanel and differ only in the argument passed to show.
			aimPanel.show(1);
		}
		else if (go == tabBtn4.gameObject) 
		{//节日目标
			Data.role.act_goldsign &= ~(1 << 5);
			tipNum4.hide();
			
			hidePanels();
			aimPanel.show(2);
		}
		else if (go == tabBtn5.gameObject) 
		{//许愿池
			Data.role.act_goldsign &= ~(1 << 6);
			tipNum5.hide();
			
			hidePanels();

			// The wish panel is built with show only on its first opening; later openings just
			// reactivate it as it was left.
			if(!init5)
			{
				wishPanel.show();
				init5 = true;
			}
			else
			{
				wishPanel.gameObject.SetActive(true);
			}
		}
		else if (go == exchangeBtn)
		{
			exchangePanel.gameObject.SetActive(true);
		}
	}

	void OnEnable()
	{
		// The reply handler is registered before the request is sent, so the info reply has a
		// receiver when it arrives.
		if(Socket)
		{
			Socket.addCallBack(CMD.ActGoldSign_getinfo, OnInfo);
			Socket.Send(CMD.ActGoldSign_getinfo);
		}
	}
	
	void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.ActGoldSign_getinfo, OnInfo);
		}
	}
	
	void OnInfo(JsonData msg)
	{
		Data.activity.initGoldSign(msg["data"]);
		show();

	}

	public void show()
	{
		if(Data.activity.goldSign.kind == 1)
		{
			title.text = Manager.Language.GetString("ActGoldPanel.title1");
			icon.spriteName = "gold-welfare";
		}
		else
		{
			title.text = Manager.Language.GetString("ActGoldPanel.title2");
			icon.spriteName = "darkgold-welfare";
		}

		System.DateTime stime = StringUtil.ConvertIntDateTime(Data.activity.goldSign.start_time);
		System.DateTime etime = StringUtil.ConvertIntDateTime(Data.activity.goldSign.end_time);
		timeTxt1.text = string.Format("Event Time {0}~{1}",stime.ToString(Manager.Language.GetString("ActGoldPanel.dt1")),
		                              etime.ToString(Manager.Language.GetString("ActGoldPanel.dt1")));
		// Called once directly so the countdown appears at once, then repeated every second until
		// reduceTime cancels itself.
		reduceTime();
		InvokeRepeating("reduceTime", 1, 1);

		showTip();

		// Clears tab 1's bit after showTip has already drawn the badges from the earlier value.
		Data.role.act_goldsign &= ~(1 << 2);
		hidePanels();
		signPanel.show();
	}

	void showTip()
	{
		Debug.Log(System.Convert.ToString(Data.role.act_goldsign, 2).PadLeft(7, '0'));
		// Each badge takes its bit shifted down to 0 or 1, from bit 2 for tab 1 up to bit 6 for
		// tab 5, and the second argument is true while that tab's toggle is off. For example,
		// act_goldsign 0b0010100 gives 1 for tabs 1 and 3.
		tipNum1.show(System.Convert.ToInt32(Data.role.act_goldsign >> 2 & 1), !tabBtn1.value);
		tipNum2.show(System.Convert.ToInt32(Data.role.act_goldsign >> 3 & 1), !tabBtn2.value);
		tipNum3.show(System.Convert.ToInt32(Data.role.act_goldsign >> 4 & 1), !tabBtn3.value);
		tipNum4.show(System.Convert.ToInt32(Data.role.act_goldsign >> 5 & 1), !tabBtn4.value);
		tipNum5.show(System.Convert.ToInt32(Data.role.act_goldsign >> 6 & 1), !tabBtn5.value);
	}

	void hidePanels()
	{
		signPanel.gameObject.SetActive(false);
		luxPanel.gameObject.SetActive(false);
		aimPanel.gameObject.SetActive(false);
		wishPanel.gameObject.SetActive(false);
	}

	void reduceTime()
	{
		// Seconds left are end_time minus local_time, formatted with timeFormat while positive; at
		// zero or below the repeating call is cancelled and the last text stays on screen.
		int time = Data.activity.goldSign.end_time - Data.role.local_time;

		if(time > 0)
		{
			timeTxt2.text = string.Format(Manager.Language.GetString("ActGoldPanel.timeTxt2"), StringUtil.timeFormat(time, true, true));
		}
		else
		{
			CancelInvoke("reduceTime");
		}
	}
}
