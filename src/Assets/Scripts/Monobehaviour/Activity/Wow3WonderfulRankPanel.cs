/*
 * Shows the target list for one of four achievement types. show() takes a server message, stores
 * its data in Data.worldWar, and fills in the title, the description for that type and the time
 * ranges. It then rebuilds the loop list with targets whose state is 1 moved to the front. While
 * the panel is enabled, each WorldWar_fetchTargetRes reply clears the tip list for the type from
 * the last show() call and asks the server for that type's target list again.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class Wow3WonderfulRankPanel : BaseMonoBehaviour
{
	public LoopScrollView list;
	public UIScrollBar bar;

	private List<setting_info> setInfos;

	private UILabel titleTxt;
	private UILabel timeTxt;
	private UILabel descTxt;
	private UILabel closeTimeTxt;

	private int _type;
	
	private void Awake()
	{
		InitPanel();
		
		setInfos = new List<setting_info>();
		// The order of these four entries matters, because show() looks them up by type-1, so type
		// 1 maps to index 0 and type 4 to index 3.
		setInfos.Add((setting_info)Cache.SettingInfo["wow_personal_achievement_des"]);
		setInfos.Add((setting_info)Cache.SettingInfo["wow_alliance_achievement_des"]);
		setInfos.Add((setting_info)Cache.SettingInfo["wow_world_achievement_des"]);
		setInfos.Add((setting_info)Cache.SettingInfo["wow_limit_achievement_des"]);
	}

	private void InitPanel()
	{
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("descTxt").GetComponent<UILabel>();
		closeTimeTxt = transform.FindChild("closeTimeTxt").GetComponent<UILabel>();
	}

	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_fetchTargetRes, RefreshList);
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_fetchTargetRes, RefreshList);
		}
	}

	public void show(JsonData msg)
	{
		gameObject.SetActive(true);

		Data.worldWar.initTargetInfoList(msg["data"]);
		
		// The type must be between 1 and 4, because it indexes setInfos[type-1] below.
		int type = (int)msg["data"]["type"];
		string start = msg["data"]["start"].ToString();
		string end = msg["data"]["end"].ToString();
		string close = msg["data"]["close"].ToString();
		
		Data.worldWar.refreshTipList(type);
		
		titleTxt.text = Manager.Language.GetString(string.Format("Wow3WonderfulRankPanel.titleTxt.{0}", type), string.Empty);
		
		// The type is remembered so that RefreshList, which ignores its own message, can ask for
		// the same type again.
		_type = type;
		descTxt.maxWidth = 296;
		if (setInfos!=null)
		{
			// For example, type 3 reads index 2, which holds wow_world_achievement_des.
			descTxt.text = setInfos[type-1].value;
		}
		// If either start or end is empty, both labels show a fixed text instead of a range.
		if (start==string.Empty || end==string.Empty)
		{
			timeTxt.text = string.Format("{0}{1}", Manager.Language.GetString("Wow3WonderfulRankPanel.timeTxt", string.Empty), Manager.Language.GetString("ColorDiamonWelfarePanel.timeTxt", string.Empty));
			closeTimeTxt.text = string.Format("{0}{1}", Manager.Language.GetString("Wow3WonderfulRankPanel.closeTimeTxt", string.Empty), Manager.Language.GetString("ColorDiamonWelfarePanel.timeTxt", string.Empty));
		}
		else
		{
			timeTxt.text = string.Format("{0}{1}-{2}", Manager.Language.GetString("Wow3WonderfulRankPanel.timeTxt", string.Empty), start, end);
			// The close label runs from start to close, not from end to close.
			closeTimeTxt.text = string.Format("{0}{1}-{2}", Manager.Language.GetString("Wow3WonderfulRankPanel.closeTimeTxt", string.Empty), start, close);
		}

		list.removeItems();
		
		List<LoopItemData> array = new List<LoopItemData>();
		int len = Data.worldWar.targetInfoList.Count;
		for(int i=0; i<len; i++)
		{
			WorldWarData.TargetInfo info = Data.worldWar.targetInfoList[i];
			TargetItemData data = new TargetItemData(info);
			// Each state-1 item is inserted at index 0, so these items come out in reverse of
			// their source order. For example, the source A(1), B(0), C(1) becomes C, A, B.
			if (info.state == 1)
			{
				array.Insert(0, data);
			}
			else
			{
				array.Add(data);
			}
		}
		list.Init(array, OnItemInit);
		list.Reposition();
		// This resets the scroll bar after the list is rebuilt.
		bar.value = 0;
	}

	private void RefreshList(JsonData msg)
	{
		JsonData data = new JsonData();
		data["type"] = _type;

		Data.worldWar.deleteTipList(_type);
		
		Socket.Send(CMD.WorldWar_getTargetList, data);
	}

	private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
	{
		TargetItemData info = data as TargetItemData;
		Wow3WonderItem wow3WonderItem = item.widget.GetComponent<Wow3WonderItem>();
		// If the item data is not a TargetItemData, the widget is left unfilled.
		if (info != null)
		{
			wow3WonderItem.show(info.info);
		}
	}
	
	public class TargetItemData : LoopItemData
	{
		public WorldWarData.TargetInfo info;
		
		public TargetItemData(WorldWarData.TargetInfo _hInfo)
		{
			info = _hInfo;
		}
	}
}
