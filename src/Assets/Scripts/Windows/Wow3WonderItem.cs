/*
 * Shows one reward row in one of two modes: a target reward, via show with a TargetInfo, or a
 * daily login reward, via show with a LoginRewardInfo. Awake finds the child labels and buttons by
 * path and wires their clicks. Each show overload records the mode and the id or day that
 * onMouseClick later sends to the server. Both modes fill up to six item boxes from the reward
 * string and colour a progress count.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class Wow3WonderItem : BaseMonoBehaviour
{
	private UILabel titleTxt;
	private UILabel getTxt;
	private UILabel countTxt;
	private UILabel awardTxt;
	private UILabel goTxt;
	private UnityEngine.GameObject getBtn;
	public ItemBox box1;
	public ItemBox box2;
	public ItemBox box3;
	public ItemBox box4;
	public ItemBox box5;
	public ItemBox box6;
	private List<ItemBox> itemList;
	public UIGrid grid;
	public WorldWarData.TargetInfo _info;
	private wow_daily_reward rewardInfo;
	private UnityEngine.GameObject goBtn;

	private void Awake()
	{
		InitPanel();
	}

	private void InitPanel()
	{
		titleTxt = base.transform.FindChild("titleTxt").GetComponent<UILabel>();
		getTxt = base.transform.FindChild("getTxt").GetComponent<UILabel>();
		countTxt = base.transform.FindChild("countTxt").GetComponent<UILabel>();
		getBtn = base.transform.FindChild("getBtn").gameObject;
		awardTxt = base.transform.FindChild("getBtn/awardTxt").GetComponent<UILabel>();
		goBtn = base.transform.FindChild("goBtn").gameObject;
		goTxt = base.transform.FindChild("goBtn/goTxt").GetComponent<UILabel>();
		// Both buttons share one handler, which tells them apart by the clicked object.
		UIEventListener.Get(getBtn).onClick = new UIEventListener.VoidDelegate(onMouseClick);
		if (goBtn)
		{
			UIEventListener.Get(goBtn).onClick = new UIEventListener.VoidDelegate(onMouseClick);
		}
		getTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
		awardTxt.text = Manager.Language.GetString("BtnGet", string.Empty);
		if (goTxt)
		{
			goTxt.text = Manager.Language.GetString("BtnGoto", string.Empty);
		}
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == getBtn)
		{
			// The mode set by the most recent show call decides which request a claim sends.
			if (type == 0)
			{
				JsonData data = new JsonData();
				data["id"] = _info.id;
				Socket.Send(CMD.WorldWar_fetchTargetRes, data, null);
			}
			else if (type == 1)
			{
				JsonData data = new JsonData();
				data["day"] = _day;
				Socket.Send(CMD.WorldWar_loginReward, data, null);
			}
		}
		else if (go == goBtn)
		{
			// The target panel is hidden first, and then the panel named in the target's config is
			// opened.
			main.hideWow3TargetPanel();
            main.indexPanel.showWow3PanelByName(_info._info.panelname, _info._info.sciencepanel);
		}
	}

	public void show(WorldWarData.TargetInfo info)
	{
		type = 0;
		_info = info;
		// With an id of 0, only the mode and info are recorded, and the boxes, buttons and labels
		// keep whatever an earlier show left.
		if (info.id == 0)
		{
			return;
		}
		if (itemList == null)
		{
            itemList = new List<ItemBox>
			{
				box1,
				box2,
				box3,
				box4,
				box5,
				box6
			};
		}
		// All boxes are hidden first so that items from a previously shown reward do not linger.
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> list = ResInfo.str2itemList(info.res);
		// Each reward item uses the box at the same index, so the reward string must hold no more
		// than six items.
		for (int j = 0; j < list.Count; j++)
		{
			itemList[j].show(list[j], true);
			itemList[j].gameObject.SetActive(true);
		}
		// The grid is repositioned after the boxes are toggled so that it lays out only the active
		// ones.
		grid.Reposition();
		// With state 0 and a panel name, the go button replaces the claim button. With state 1,
		// the claim button shows. With state 2, only the claimed label shows.
		goBtn.gameObject.SetActive(info.state == 0 && !string.IsNullOrEmpty(info._info.panelname));
		getBtn.gameObject.SetActive(!goBtn.activeSelf && info.state != 2);
		getTxt.gameObject.SetActive(info.state == 2);
		titleTxt.maxWidth = 447;
		titleTxt.text = info.desc;
		string color = "00ff00";
		// For example, num 3 and max 5 give a white "3 / 5" with claim disabled, while num 5 turns
		// it green and enables claim.
		if (_info.num < _info.max)
		{
			color = "ffffff";
		}
		getBtn.GetComponent<UIButton>().isEnabled = (_info.num >= _info.max);
		countTxt.text = string.Concat(new object[]
		{
			"[",
			color,
			"]",
			_info.num,
			" / ",
			_info.max,
			"[-]"
		});
	}

	public void show(WorldWarData.LoginRewardInfo info)
	{
		type = 1;
		// The reward id serves as the day number and is sent when the reward is claimed.
		_day = info.id;
		if (itemList == null)
		{
			itemList = new List<ItemBox>
			{
				box1,
				box2,
				box3,
				box4,
				box5,
				box6
			};
		}
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> list = ResInfo.str2itemList(info.res);
		for (int j = 0; j < list.Count; j++)
		{
			itemList[j].show(list[j], true);
			itemList[j].gameObject.SetActive(true);
		}
		grid.Reposition();
		if(goBtn)
		goBtn.SetActive(false);
		getBtn.gameObject.SetActive(info.state != 2);
		getTxt.gameObject.SetActive(info.state == 2);
		titleTxt.maxWidth = 447;
		titleTxt.text = string.Format(Manager.Language.GetString("Wow3WonderItem.titleTxt", string.Empty), info.id);
		var temp = "00ff00";
		// The player's login day count is compared with this reward's day.
		if (Data.worldWar._loginInfo.days < info.id)
		{
            temp = "ffffff";
		}
		// Unlike target mode, claiming here depends on state 1 rather than on the progress
		// numbers.
		getBtn.GetComponent<UIButton>().isEnabled = info.state == 1;
		countTxt.text = "[" +temp + "]" + Data.worldWar._loginInfo.days + " / " + info.id + "[-]";
	}

	/// <summary>
	/// 0 means target-reward mode and 1 means login-reward mode.
	/// </summary>
	private int type;
	private int _day;
}
