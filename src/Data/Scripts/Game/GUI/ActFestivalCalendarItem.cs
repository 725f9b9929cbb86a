/*
 * One day cell in the festival calendar. show compares the cell's dot-separated date with the
 * calendar's today, sets the visible parts and sets a state code. OnClick uses that code to send a
 * daily reward request, open the award panel in mode 2 or mode 1, or do nothing. Cells without a
 * daily reward have their collider disabled.
 */
using UnityEngine;
using LitJson;

public class ActFestivalCalendarItem : BaseMonoBehaviour
{
	private UILabel dateTxt;
	private UISprite stateSp;
	private UISprite boxSp;
	private UILabel prayTxt;
	private GameObject signObj;
	private GameObject signedObj;
	private UILabel signTxt;
	private GameObject dailyLight;

	public ActFestivalCalendarPanel calendarPanel;

	public string _date;
	public int state;//1.能领  2,空白  3.领取奖励 4.已领取  5.不能领取
	
	/// <summary>
	/// Lets show run InitPanel itself when Unity has not yet called Awake, as happens on an
	/// inactive object.
	/// </summary>
	private bool initAwake=false;
	
	void Awake()
	{
		if(initAwake)	return;
		InitPanel();
		initAwake=true;
	}

	void OnClick()
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		
		// Stored before any branch, so the calendar panel knows which cell was clicked even when
		// nothing is sent.
		calendarPanel.dailySelect = this;
		if(state == 1)
		{
			JsonData data=new JsonData();
			data["date"]=_date;
			Socket.Send(CMD.ActFestival_dailyRes,data);
		}else if(state == 3)
		{
			calendarPanel.showAwardPanel(2);
		}
		else if(state != 4)
			calendarPanel.showAwardPanel(1);
	}
	
	void InitPanel()
	{
		dateTxt=transform.FindChild("dateTxt").GetComponent<UILabel>();
		stateSp=transform.FindChild("stateSp").GetComponent<UISprite>();
		boxSp=transform.FindChild("boxSp").GetComponent<UISprite>();
		prayTxt=transform.FindChild("prayTxt").GetComponent<UILabel>();
		signObj=transform.FindChild("signObj").gameObject;
		signedObj=transform.FindChild("signedTxt").gameObject;
		signTxt=transform.FindChild("signObj/signTxt").GetComponent<UILabel>();
		dailyLight=transform.FindChild("dailyLight").gameObject;
	}

	public void show(string date)
	{
		if(!initAwake)
			Awake();

		_date=date;
		dateTxt.gameObject.SetActive(false);boxSp.gameObject.SetActive(false);
		stateSp.gameObject.SetActive(false);
		prayTxt.gameObject.SetActive(false);signObj.SetActive(false);
		dailyLight.SetActive(false);
		
		// Fields are read by position: the first dot-separated part goes to dated and the second
		// to datem, for both this date and today. The label shows the second part.
		int datem= System.Convert.ToInt32(date.Split('.')[1]);
		int dated= System.Convert.ToInt32(date.Split('.')[0]);
		int currentm= System.Convert.ToInt32(Data.activity.actFestival.canlendar.today.Split('.')[1]);
		int currentd= System.Convert.ToInt32(Data.activity.actFestival.canlendar.today.Split('.')[0]);
		
		dateTxt.gameObject.SetActive(true);
		dateTxt.text=datem.ToString();
		if(Data.activity.actFestival.canlendar.dailyList.Contains(date))//此日有签到奖励
		{
			gameObject.GetComponent<BoxCollider>().enabled = true;
			//显示箱子
			boxSp.gameObject.SetActive(true);
			boxSp.spriteName="case";
			stateSp.gameObject.SetActive(true);
			// && binds before ||. Example: today 5.3 against date 4.3 gives 3 >= 3 and 5 >= 4, so
			// this branch runs. Against 6.3, both tests fail, so the cell turns red with state 2.
			if(currentm >= datem && currentd>=dated || currentd > dated)//签到此日之后
			{
				stateSp.spriteName="brownbox";
				if(Data.activity.actFestival.canlendar.dailyDoneList.Contains(date))
				{state=4;
					boxSp.spriteName="case-open";
					prayTxt.gameObject.SetActive(true);
					// Expects prayList to hold an entry for a done date, since the value is
					// unboxed straight to int.
					int times=(int)Data.activity.actFestival.canlendar.prayList[date];
					prayTxt.text=string.Format("Prayer\ntime  x{0}",times);
				}else//可领取
				{state=5;
					signObj.SetActive(true);
					prayTxt.gameObject.SetActive(false);
					if(Data.activity.actFestival.canlendar.prayList.Contains(date))
					{signObj.SetActive(false);
						int times=(int)Data.activity.actFestival.canlendar.prayList[date];
						if(times !=0)
						{ 
							prayTxt.text=string.Format("Prayer\ntime  x{0}",times);
							prayTxt.gameObject.SetActive(true);              
							dailyLight.SetActive(true);
							state=1;
						}
					}
					if(currentm == datem)//当天的情况特殊
					signObj.SetActive(false);
				}
				// Ends as 3 only when the date is not done, has no prayList entry and has a second
				// field that differs from today's. A prayList entry of 0 times leaves the state at
				// 5.
				if(signObj.activeSelf)state=3;
			}
			else//此日 祷告记录显示红色
			{
				stateSp.spriteName="redbox";
				state=2;
			}
		}else//此日无签到奖励
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
