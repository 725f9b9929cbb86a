/*
 * Runs the random event dialog in a league war. show() presents the event chosen by
 * Data.leagueWar.type, with odds for both outcomes. Accepting sends choose 1 to the server, and
 * declining sends choose 0 and closes the panel. The server's League_event reply arrives in
 * onInfo, which updates hurt and morale and, if the player accepted, shows the outcome and swaps
 * the two choice buttons for a single acknowledge button. Disabling the panel removes the handler
 * and resets the event type to 0.
 */
using UnityEngine;
using System;
using LitJson;

public class LeagueWarEventPanel : BaseMonoBehaviour
{
	public UIButton okBtn;
	public UIButton cancelBtn;
	public UIButton goodBtn;
	public UISprite msgSign;
	public UITexture bg;
	public UILabel showTxt;
	public UILabel descTxt;

	private UILabel okBtnTxt;     
	private UILabel cancelBtnTxt; 
	private UILabel goodBtnTxt;   
	
	public void Awake()
	{	
		okBtnTxt = okBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		cancelBtnTxt = cancelBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		goodBtnTxt = goodBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		okBtnTxt.text = Manager.Language.GetString ("BtnEnsure");
		cancelBtnTxt.text = Manager.Language.GetString ("LeagueWarEventPanel.cancelBtnTxt");
		goodBtnTxt.text = Manager.Language.GetString ("LeagueWarEventPanel.goodBtnTxt");

		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
		UIEventListener.Get(goodBtn.gameObject).onClick = onClick;
	}

	public void OnEnable()
	{
		if(Socket != null)
		{
			Socket.addCallBack(CMD.League_event, onInfo);
		}
	}

	/// <summary>
	/// Resetting type to 0 happens only when a socket exists.
	/// </summary>
	public void OnDisable()
	{
		if(Socket != null)
		{
			Socket.removeCallBack(CMD.League_event, onInfo);
			Data.leagueWar.type = 0;
		}
	}

	/// <summary>
	/// Hurt and morale are stored even when the panel closes because choose is not 1.
	/// </summary>
	private void onInfo(JsonData msg)
	{
		int choose = (int)msg["data"]["choose"];
		int success = (int)msg["data"]["success"];
		int morale = (int)msg["data"]["morale"];
		int hurt = (int)msg["data"]["hurt"];

		Data.leagueWar.hurt = hurt;
		Data.leagueWar.update("morale", morale);

		msgSign.spriteName = success == 1 ? "goodnews" : "badnews";
		msgSign.MakePixelPerfect();
		if(choose == 1)
		{
			okBtn.gameObject.SetActive(false);
			cancelBtn.gameObject.SetActive(false);
			goodBtn.gameObject.SetActive(true);
			// Still uses Data.leagueWar.type, so this reply must arrive before OnDisable resets it
			// to 0.
			league_war_event _info = (league_war_event)Cache.LeagueWarEventList[Data.leagueWar.type];
			if (success == 1) {
				// The outcome image is named after the current texture, which show set to "event"
				// plus the id. For example, event5 becomes event52 on success or event53 on
				// failure.
				bg.mainTexture = Res.getLeagueEventBg(bg.mainTexture.name + "2");
			} else {
				bg.mainTexture = Res.getLeagueEventBg(bg.mainTexture.name + "3");
			}
			showTxt.text = success == 1 ? _info.desc_success : _info.desc_fail;
			int type = success == 1 ? _info.type_success : _info.type_fail;
			string value = success == 1 ? _info.value_success : _info.value_fail;
			descTxt.text = getResultByType(type, value, success==1);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void Start()
	{

	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(goodBtn.gameObject == go)
		{
			gameObject.SetActive(false);
		}
		else if(cancelBtn.gameObject == go)
		{
			// Decline sends choose 0 and closes at once. Because choose is not 1, any reply to it
			// would also close the panel in onInfo.
			JsonData data = new JsonData();
			data["id"] = Data.leagueWar.cityInfo.id;
			data["choose"] = 0;
			Socket.Send(CMD.League_event, data);
			gameObject.SetActive(false);
		}
		else if(okBtn.gameObject == go)
		{
			// Accept keeps the panel open until onInfo delivers the outcome.
			JsonData data = new JsonData();
			data["id"] = Data.leagueWar.cityInfo.id;
			data["choose"] = 1;
			Socket.Send(CMD.League_event, data);
		}
	}

	public void show()
	{
		gameObject.SetActive(true);
		msgSign.spriteName = "randomevent";
		msgSign.MakePixelPerfect();
		league_war_event _info = (league_war_event)Cache.LeagueWarEventList[Data.leagueWar.type];
		bg.mainTexture = Res.getLeagueEventBg ("event" + _info.id.ToString ());
		showTxt.text = _info.desc;
		string str = string.Empty;
		str += getDescByType(_info.type_success, _info.rate_success, _info.value_success, true);
		str += "\n";
		// The failure chance is the remainder of the success chance; a rate_success of 30 shows 70
		// here.
		str += getDescByType(_info.type_fail, 100 - _info.rate_success, _info.value_fail, false);
		descTxt.text = str;

		okBtn.gameObject.SetActive(true);
		cancelBtn.gameObject.SetActive(true);
		goodBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds one line that previews an outcome: a hex colour (green for success, red for failure),
	/// the chance and a type-specific effect. Types 1 to 4 each use their own template, and any
	/// other type yields an empty string.
	/// </summary>
	public string getDescByType(int type, int rate, string value, bool success)
	{
		string str = string.Empty;
		string sucStr = success ? Manager.Language.GetString("LeagueWarEventPanel.sucStr.1") : Manager.Language.GetString("LeagueWarEventPanel.sucStr.2");
		string color = success ? "00ff00" : "ff0000";
		switch(type)
		{
			case 1 :
				// Positive values get no prefix; zero or negative values get "-". Convert.ToInt32
				// throws if value is not an integer.
				string flag = Convert.ToInt32(value) > 0 ? string.Empty : "-";
				str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getDescByType.1"), color, rate, sucStr, flag, value);
				break;
			case 2 :
				str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getDescByType.2"), color, rate, sucStr, value);
				break;
			case 3 :
			// Type 3 values are parsed as an item, and the line shows its quality-coloured name
			// and count.
			ItemInfo item = ResInfo.str2item(value);
			str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getDescByType.3"), color, rate, sucStr, ItemConstants.getColorNameByQuality(item), item.num);
				break;
			case 4 :
				str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getDescByType.4"), color, rate, sucStr);
				break;
		}

		return str;
	}


	/// <summary>
	/// Builds the same kind of line for the result that actually happened, without a chance. Types
	/// outside 1 to 4 give an empty string.
	/// </summary>
	public string getResultByType(int type, string value, bool success)
	{
		string str = string.Empty;
		string sucStr = success ? Manager.Language.GetString("LeagueWarEventPanel.sucStr.1") : Manager.Language.GetString("LeagueWarEventPanel.sucStr.2");
		string color = success ? "00ff00" : "ff0000";
		switch(type)
		{
			case 1 :
				// Here positive values get "+" and other values are left without a prefix.
				string flag = Convert.ToInt32(value) > 0 ? "+" : string.Empty;
				str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getResultByType.1"), color, sucStr, flag, value);
				break;
			case 2 :
				str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getResultByType.2"), color, sucStr, value);
				break;
		case 3 :
			ItemInfo item = ResInfo.str2item(value);
			str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getResultByType.3"), color, sucStr, ItemConstants.getColorNameByQuality(item), item.num);
				break;
		case 4 :
			str += string.Format(Manager.Language.GetString("LeagueWarEventPanel.getResultByType.4"), color, sucStr);
				break;
		}
		
		return str;
	}
}
