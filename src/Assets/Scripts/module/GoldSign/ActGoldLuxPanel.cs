/*
 * Runs the premium sign-in tab. show builds one ActGoldLuxItem1 per entry of signList, centres the
 * current day after a short delay and draws the three gift rows from giftList entries 0 to 2.
 * Requests are sent by the item scripts, which first store themselves in signItem1 or signItem2,
 * and OnSign and OnGift then redraw those cells from the socket replies. giftList therefore needs
 * at least three entries, and item1List is shared by showArrow and OnSign.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActGoldLuxPanel : BaseMonoBehaviour 
{
	public ActGoldLuxScrollView scrollView;
	public UICenterOnChild centerChild;
	public UIScrollView uiScrollView;
	public GameObject arrowL;
	public GameObject arrowR;

	public ActGoldLuxItem1 signItem1;
	public ActGoldLuxItem2 signItem2;

	public ActGoldLuxItem2 item1;
	public ActGoldLuxItem2 item2;
	public ActGoldLuxItem2 item3;
	
	private Transform todayItem;
	private List<ActGoldLuxItem1> item1List;

	private bool initAwake = false;	

	private UILabel getTxt1;
	private UILabel getTxt2;
	private UILabel getTxt3;
	private UILabel titleTxt1;
	private UILabel titleTxt2;
	private UILabel titleTxt3;

	void Awake()
	{	
		getTxt1 = transform.FindChild("item1/getBtn/Label").GetComponent<UILabel>();
		getTxt2 = transform.FindChild("item2/getBtn/Label").GetComponent<UILabel>();
		getTxt3 = transform.FindChild("item3/getBtn/Label").GetComponent<UILabel>();
		titleTxt1 = transform.FindChild("item1/title").GetComponent<UILabel>();
		titleTxt2 = transform.FindChild("item2/title").GetComponent<UILabel>();
		titleTxt3 = transform.FindChild("item3/title").GetComponent<UILabel>();
		
		getTxt1.text = Manager.Language.GetString("ActGoldLuxPanel.getTxt1");
		getTxt2.text = Manager.Language.GetString("Arena2ContributeItem.getBtnTxt");
		getTxt3.text = Manager.Language.GetString("Arena2ContributeItem.getBtnTxt");
		titleTxt1.text = Manager.Language.GetString("ActGoldLuxPanel.titleTxt1");
		titleTxt2.text = Manager.Language.GetString("ActGoldLuxPanel.titleTxt2");
		titleTxt3.text = Manager.Language.GetString("ActGoldLuxPanel.titleTxt2");
		
		// Awake can run twice, once called from show and once from Unity when the object
		// activates; the flag keeps the scroll callback wiring to the first run, while the label
		// texts are set each time.
		if(initAwake){return;}
		uiScrollView.onStoppedMoving = this.showArrow;
		initAwake = true;
	}
	
	/// <summary>
	/// The left arrow shows while the first cell is off view, and the right arrow while the cell at
	/// index signList.Count-1 is off view.
	/// </summary>
	public void showArrow()
	{
		arrowR.SetActive(false);
		arrowL.SetActive(false);
		
		UIWidget widget1 = item1List[0].GetComponent<UIWidget>();
		UIWidget widget2 = item1List[Data.activity.goldSign.signList.Count-1].GetComponent<UIWidget>();
		
		if(!item1List[0].GetComponent<UIWidget>().isVisible)
		{
			arrowL.SetActive(true);
		}
		else
		{
			arrowL.SetActive(false);
		}
		
		if(!item1List[Data.activity.goldSign.signList.Count-1].GetComponent<UIWidget>().isVisible)
		{
			arrowR.SetActive(true);
		}
		else
		{
			arrowR.SetActive(false);
		}
	}

	void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.ActGoldSign_prosign, OnSign);
			Socket.addCallBack(CMD.ActGoldSign_progift, OnGift);
		}
	}

	void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.ActGoldSign_prosign, OnSign);
			Socket.removeCallBack(CMD.ActGoldSign_progift, OnGift);
		}
	}

	void OnSign(JsonData msg)
	{
		int day = (int)msg["data"]["day"];
		int num = (int)msg["data"]["num"];

		//活动签到
		if(signItem1 == null)
		{
			for(int i = 0; i < item1List.Count; i++)
			{
				if(item1List[i]._day == day)
				{
					signItem1 = item1List[i];//锁定在门一个
					break;
				}
			}
		}

		Data.activity.goldSign.prosignList.Add(signItem1._day);
		signItem1.show(signItem1._day);
		signItem1 = null;

		//签到奖励第一个
		if(signItem2 != null)
		{
			signItem2._info.state = 2;
			signItem2.show(signItem2._info);
			signItem2 = null;
		}
		
		//其他更新NUM
		for(int i = 1; i < Data.activity.goldSign.giftList.Count; i++)
		{
			ActivityData.GoldSignGift info = Data.activity.goldSign.giftList[i];
			
			info.num = num;

			if(info.state == 0 && info.num >= info.max)
			{
				info.state = 1;
			}
		}
		item2.show(Data.activity.goldSign.giftList[1]);
		item3.show(Data.activity.goldSign.giftList[2]);
	}

	void OnGift(JsonData msg)
	{
		// Relies on signItem2 having been set by the cell that sent the gift request.
		signItem2._info.state = 2;
		signItem2.show(signItem2._info);
		signItem2 = null;
	}

	public void show()
	{
		if(!initAwake)
		{
			Awake();	
		}

		gameObject.SetActive(true);


		item1List = new List<ActGoldLuxItem1>();
		scrollView.removeItems();
		
		for(int i = 1; i <= Data.activity.goldSign.signList.Count; i++)
		{		
			GameObject item = scrollView.addItem(i);
			
			if(Data.activity.goldSign.day == i)
			{
				ActGoldLuxItem1 script = item.GetComponent<ActGoldLuxItem1>();
				todayItem = item.transform;
			}
			
			item1List.Add(item.GetComponent<ActGoldLuxItem1>());
		}
		
		scrollView.Reposition();

			
		// showCenter runs after 0.1 s and showArrow after 0.5 s, so the arrows are judged after
		// centering has moved the view.
		Invoke("showCenter", 0.1f);
		Invoke("showArrow", 0.5f);

		item1.show(Data.activity.goldSign.giftList[0]);
		item2.show(Data.activity.goldSign.giftList[1]);
		item3.show(Data.activity.goldSign.giftList[2]);
	}
	
	/// <summary>
	/// todayItem is set only when a cell matches goldSign.day; otherwise it keeps whatever it held
	/// before.
	/// </summary>
	void showCenter()
	{
		centerChild.CenterOn(todayItem);
	}
}
