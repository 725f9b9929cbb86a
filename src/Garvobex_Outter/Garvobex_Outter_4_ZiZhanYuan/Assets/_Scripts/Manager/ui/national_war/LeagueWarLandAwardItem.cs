/*
 * Displays one timed land award: its time, up to four reward item boxes and a claim button. The
 * owning panel sets nowType and calls show with the reward string and two flags. A click marks the
 * reward as claimed in Data.leagueWar.landAward, sends League_cityAward with h set to nowType, and
 * switches the button to the claimed label without waiting for a reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LeagueWarLandAwardItem : BaseMonoBehaviour
{
	public UILabel waitTxt;
	public UILabel cdTxt;
	public UILabel getTxt;
	public UIButton getBtn;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public UIGrid grid;
	private ArrayList itemList;
	/// <summary>
	/// Award slot number sent as h; it is also used to select which get flag gets set.
	/// </summary>
	public int nowType;
	private UILabel getBtnTxt;

	private void Awake()
	{
		getBtnTxt = getBtn.transform.FindChild ("txt").GetComponent<UILabel> ();

		waitTxt.text = Manager.Language.GetString ("LeagueWarLandAwardItem.waitTxt");
		getTxt.text = Manager.Language.GetString ("BtnGeted");
		getBtnTxt.text = Manager.Language.GetString ("BtnGet");

		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
	}

	/// <summary>
	/// A nowType outside 1 to 4 sets no flag but still sends the request.
	/// </summary>
	private void onClick(GameObject go)
	{
		JsonData data = new JsonData();
		data["h"] = nowType;
		if (nowType == 1) {
			Data.leagueWar.landAward.get_1 = 1;
		} else if (nowType == 2) {
			Data.leagueWar.landAward.get_2 = 1;
		} else if (nowType == 3) {
			Data.leagueWar.landAward.get_3 = 1;
		} else if (nowType == 4) {
			Data.leagueWar.landAward.get_4 = 1;
		}
		Socket.Send(CMD.League_cityAward, data);
		getBtn.gameObject.SetActive(false);
		getTxt.gameObject.SetActive(true);
	}

	public void show(string timeStr, string res, bool state, bool isGet)
	{	
		gameObject.SetActive(true);
		cdTxt.text = timeStr;
		// Created on the first show call.
		if(null == itemList)
		{
			itemList = new ArrayList{item1, item2, item3, item4};
		}
		for(int i = 0; i < itemList.Count; i ++)
		{
			ItemBox item = (ItemBox)itemList[i];
			item.gameObject.SetActive(false);
		}
		List<ItemInfo> temList = ResInfo.str2itemList(res);
		// Rewards beyond the fourth are not shown.
		for(int i = 0; i < temList.Count; i ++)
		{
			if(i >= itemList.Count)
			{
				break;
			}
			ItemBox item = (ItemBox)itemList[i];
			item.show(temList[i], true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
		// The waiting text appears only when there is no reward string.
		waitTxt.gameObject.SetActive (string.IsNullOrEmpty (res));
		// If state is false, neither the button nor the claimed label is shown. If state and isGet
		// are both true, only the claimed label is shown.
		getBtn.isEnabled = state && !isGet;
		getBtn.gameObject.SetActive(!isGet && state);
		getTxt.gameObject.SetActive(isGet && state);
	}
}
