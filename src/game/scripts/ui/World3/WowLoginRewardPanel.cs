/*
 * Login reward panel whose rows are the existing children of grid. show() activates it and fills
 * each row from Data.worldWar.loginRewardInfoList by index. A loginReward reply that arrives while
 * the panel is enabled updates that list, removes the login tip and refills the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class WowLoginRewardPanel : BaseMonoBehaviour {
    public UIGrid grid;
	private List<Wow3WonderItem> itemList;
	private UIScrollBar bar;
	private UILabel titleTxt;
	private UILabel closeTimeTxt;

	private UILabel descTxt;

	
	// Use this for initialization
	private void Awake() {
		InitPanel();
	}
	
	private void InitPanel()
	{
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		closeTimeTxt = transform.FindChild("closeTimeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
		bar = transform.FindChild("scrollBar").GetComponent<UIScrollBar>();

		titleTxt.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.5");

		itemList = new List<Wow3WonderItem>();
		// The row count is fixed by the grid's children at Awake. InitValue needs
		// loginRewardInfoList to have at least that many entries.
		for(int i = 0; i < grid.transform.childCount; i++)
		{
			itemList.Add(grid.transform.GetChild(i).GetComponent<Wow3WonderItem>());
		}

		descTxt.text = Manager.Language.GetString("WowLoginRewardPanel.descTxt");
	}

	/// <summary>
	/// Only the reply callback is registered here; nothing is requested, and show() fills the rows
	/// from data already held.
	/// </summary>
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.WorldWar_loginReward, OnGetReward);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_loginReward, OnGetReward);
		}
	}
	
	public void show()
	{
		gameObject.SetActive(true);

		InitValue();
	}

	private void OnGetReward(object msg) {
      
		Data.worldWar.updateLoginRewardInfoList((msg as LitJson.JsonData)["data"]);
		Data.worldWar.deleteTipList(Data.worldWar.loginTip);
		InitValue();
    }

	private void InitValue() {
		for(int i = 0; i < itemList.Count; i++)
		{
			itemList[i].show(Data.worldWar.loginRewardInfoList[i]);
		}
		// The scroll bar goes back to its start on every refill, including after a reward reply.
		bar.value = 0;
		// The end time comes from _loginInfo, so that object must be set before InitValue runs.
		closeTimeTxt.text = string.Format(Manager.Language.GetString("SevenDaysPanel.timeStartTxt"), Data.worldWar._loginInfo.end_time);
	}
}
