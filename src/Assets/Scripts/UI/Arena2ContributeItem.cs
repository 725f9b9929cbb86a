/*
 * Renders one arena contribution reward row and lets the player claim it. Awake collects the
 * reward boxes and class badges once; show fills in the title, up to five rewards, a progress
 * count, and the label or button for the row's state. Clicking the claim button registers this row
 * on contributePanel and sends a claim request for its id.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Arena2ContributeItem : BaseMonoBehaviour
{
	public UILabel titleTxt;
	public UILabel numTxt;
	public Transform Grid;
	public UILabel unTxt;
	public UILabel getedTxt;
	public UnityEngine.GameObject getBtn;
	List<ItemBox> boxList;
	List<UISprite> classList;
	public ArenaData.ContributeList _info;
	public Arena2ContributePanel contributePanel;
	/// <summary>
	/// Set at the end of Awake, so show can call Awake itself if it runs first without building the
	/// lists twice.
	/// </summary>
	bool initAwake = false;
	
	UILabel getBtnTxt;
	void InitPanel()
	{
		getBtnTxt = getBtn.transform.Find("Label").GetComponent<UILabel>();
		getBtnTxt.text = Manager.Language.GetString("Arena2ContributeItem.getBtnTxt");
		unTxt.text = Manager.Language.GetString("Arena2ContributeItem.unTxt");
		getedTxt.text = Manager.Language.GetString("Arena2ContributeItem.getedTxt");
	}
	
	void Awake() {
		if(initAwake) return;
		boxList = new List<ItemBox>();
		classList = new List<UISprite>();
		// Children must be named ItemBox1 through ItemBoxN, each with a "class" sprite, keeping
		// boxList and classList index-aligned.
		for(int i = 1; i <= Grid.childCount; i++)
		{
			ItemBox box = Grid.FindChild(string.Format("ItemBox{0}", i)).GetComponent<ItemBox>();
			UISprite classBg = box.transform.FindChild("class").GetComponent<UISprite>();
			boxList.Add(box);
			classList.Add(classBg);
		}
		UIEventListener.Get(getBtn).onClick = onClick;
		
		InitPanel();
		
		initAwake = true;
	}
	
	void onClick(UnityEngine.GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == getBtn)
		{
			contributePanel.getItem = this;
			JsonData sendObj = new JsonData();
			sendObj["id"] = _info.id;
			Socket.Send(CMD.Arena_achievementres, sendObj);
		}
	}

	public void show(ArenaData.ContributeList info)
	{
		if(!initAwake) Awake();
		_info = info;
		gameObject.SetActive(true);
		titleTxt.text = info.desc;
		for(int i = 0; i < boxList.Count; i++)
		{
			boxList[i].gameObject.SetActive(false);
			classList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> itemList = ResInfo.str2itemList(info.res);
		for(int i = 0; i < itemList.Count; i++) {
			if(i < 5)
			{
				boxList[i].show(itemList[i], true);
				boxList[i].gameObject.SetActive(true);
				// Hero rewards also show a class badge built from appraise, e.g. appraise 3 gives
				// sprite "class3".
				if(itemList[i].baseInfo.type == ItemInfo.TypeHero) {
					classList[i].spriteName = string.Format("class{0}", itemList[i].baseInfo.appraise);
					classList[i].gameObject.SetActive(true);
				}
			}
		}
		// Type 1 tracks rank, shown red while it is above the target value; other types track
		// glory, shown green once it reaches the target and shown as value/value after state
		// leaves 0.
		int temp = (info.type == 1) ? Data.arena.rank : Data.arena.glory;
		if(info.type == 1) {
			numTxt.text = string.Format("{0}{1}/{2}", (temp > info.value) ? "[FF0000]" : "[00FF00]", temp, info.value);
		} else {
			if(info.state == 0) {
				numTxt.text = string.Format("{0}{1}/{2}", (temp >= info.value) ? "[00FF00]" : "[FF0000]", temp, info.value);
			} else {
				numTxt.text = string.Format("{0}{1}/{2}", "[00FF00]", info.value, info.value);
			}
		}
		unTxt.gameObject.SetActive(false);
		getBtn.gameObject.SetActive(false);
		getedTxt.gameObject.SetActive(false);
		switch(info.state)
		{
		case 0:
			unTxt.gameObject.SetActive(true);
			// The name is a state prefix plus id + 100000, e.g. id 7 in state 1 gives "1100007".
			// Compared as strings, claimable rows come first, then unfinished rows, then claimed
			// rows.
			name = string.Format("2{0}", info.id + 100000);
			break;
		case 1:
			getBtn.gameObject.SetActive(true);
			name = string.Format("1{0}", info.id + 100000);
			break;
		case 2:
			getedTxt.gameObject.SetActive(true);
			name = string.Format("3{0}", info.id + 100000);
			break;
		}
	}
}
