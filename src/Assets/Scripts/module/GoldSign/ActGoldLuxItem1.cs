/*
 * One day cell of the premium sign-in list. show lays out the date and marks the current day with
 * the selected icon. Days already signed get a tick, and past days not yet signed get a sign
 * button. Pressing the button asks for confirmation in a diamond dialog, then records this cell on
 * luxPanel and sends the prosign request with its day, so the panel's reply handler knows which
 * cell to redraw.
 */
using UnityEngine;
using LitJson;

public class ActGoldLuxItem1 : BaseMonoBehaviour 
{
	public UISprite icon;
	public GameObject signBtn;
	public GameObject gouSign;
	public UILabel timeTxt;
	public ActGoldLuxPanel luxPanel;

	public int _day;
	
	private UILabel signTxt;
	
	void Awake()
	{	
		signTxt = transform.FindChild("signBtn/Label").GetComponent<UILabel>();
		signTxt.text = Manager.Language.GetString("ActGoldSignItem.signTxt");
		
		UIEventListener.Get(signBtn).onClick = onClick;
	}
	
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == signBtn)
		{							
			// The cost shown in the dialog is the num parsed from the req of the first gift entry.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),
				string.Format(Manager.Language.GetString("ActGoldLuxItem1.DiamondsDialog"),
				             ResInfo.str2item(Data.activity.goldSign.giftList[0].req).num), 
				Data.checkDiamondsTip(DiamondsTip.ActGoldSignProSign), 
				(boo, check)=>
				{
					if(boo)
					{
						luxPanel.signItem1 = this;

						JsonData data = new JsonData();
						data["day"] = _day;
						Socket.Send(CMD.ActGoldSign_prosign, data);

						if(check)
						{
							Data.addDiamondsTip(DiamondsTip.ActGoldSignProSign);
						}
					}
				},null);
		}
	}
	
	public void show(int day)
	{
		gameObject.SetActive(true);
		_day = day;
		
		icon.spriteName = "unselect";
		signBtn.SetActive(false);
		gouSign.SetActive(false);

		// Day 1 falls on start_time and each later day adds 86400 seconds, so day 3 shows
		// start_time + 172800.
		int time = Data.activity.goldSign.start_time + (day-1) * 86400;
		System.DateTime dt = StringUtil.ConvertIntDateTime(time);
		timeTxt.text = dt.ToString(Manager.Language.GetString("ActGoldLuxItem1.timeTxt"));

		// Future days keep only the date, and the current day never gets the button, so only a day
		// that has already passed can be signed from here.
		if(Data.activity.goldSign.day < day)
		{
		}
		else
		{
			if(Data.activity.goldSign.prosignList.Contains(day))
			{
				gouSign.SetActive(true);
			}
			else if(Data.activity.goldSign.day != day)
			{
				signBtn.SetActive(true);
			}
		}
		
		if(Data.activity.goldSign.day == day)
		{
			icon.spriteName = "selected";
		}
	}
}
