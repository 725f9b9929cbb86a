/*
 * Displays a ranking activity: its title, description, the player's rank, start and end times, a
 * countdown that repeats every second, and reward rows taken from Data.activity.actRank.act.box.
 * The times come from the shared act data rather than from mInfo. The ActRank_reward callback is
 * registered while the panel is enabled, but its handler does nothing.
 */
using UnityEngine;
using System;

public class WonderfulRankPanel : BaseMonoBehaviour {
	public ActivityData.RankInfo info;
	public WonderRankScrollView list;
	DateTime cdDt;

	public UILabel titleTxt;
	public UILabel timeTxt;
	public UILabel cdTxt;
	public UILabel descTxt;
	public UILabel rankTxt;
	
	void Awake() {
	}

	public void OnEnable() {
		if (Socket){
			Socket.addCallBack(CMD.ActRank_reward,onReward);
		}
	}

	public void OnDisable() {
		if (Socket){
			Socket.removeCallBack(CMD.ActRank_reward,onReward);
			CancelInvoke();
		}
	}

	void onReward(LitJson.JsonData msg){
	}
	
	public void show(ActivityData.RankInfo mInfo) {
		info = mInfo;

		titleTxt.text = info.title;
		descTxt.text = info.desc;

		// A rank of 0 is shown with a localized text instead of a number.
		string rankStr = mInfo.rank != 0 ? mInfo.rank + "" : Manager.Language.GetString("WonderfulRankPanel.rankStr","");
		rankTxt.text = string.Format(Manager.Language.GetString("WonderfulRankPanel.rankStr1",""),rankStr);

		DateTime start = StringUtil.ConvertIntDateTime(Data.activity.actRank.act.start_time);
		DateTime end = StringUtil.ConvertIntDateTime(Data.activity.actRank.act.end_time);

		cdDt = end;
		showCD();
		InvokeRepeating("showCD",1,1);

		timeTxt.text = string.Format(Manager.Language.GetString("WonderfulRankPanel.timeTxt",""),
			start.ToString("yyyy-MM-dd HH:mm:ss"),
			end.ToString("yyyy-MM-dd HH:mm:ss")
			);
		list.removeItems();

		// The reward rows are looked up in the shared act data by mInfo.id, so that id must exist
		// as a key.
		var wonderBox = Data.activity.actRank.act.box[mInfo.id];
		for (int i = 0;i < wonderBox.Count;i++){
			list.addItem(wonderBox[i],mInfo);
		}
		list.Reposition();
	}

	void showCD() {
		DateTime now = StringUtil.ConvertIntDateTime(Data.role.local_time);
		// Once the local time reaches the end, a fixed localized text replaces the remaining-time
		// display.
		if (now >= cdDt)
		{
			cdTxt.text = Manager.Language.GetString("WonderfulRankPanel.cdTxt","");
		}else
		{
			cdTxt.text = string.Format(Manager.Language.GetString("WonderfulRankPanel.cdTxt1",""),
				StringUtil.DateDiff(cdDt,now));	
		}
	}
}
