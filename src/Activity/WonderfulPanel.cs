/*
 * Displays one activity: its title, description, banner texture, start and end times, a live
 * countdown to the end, and its reward boxes in a WonderScrollView. show fills everything and
 * starts a countdown that repeats every second. While the panel is enabled it listens for
 * ActSplendid_reward replies and forwards each one to the list, which marks the matching box as
 * taken.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WonderfulPanel : BaseMonoBehaviour {
	public UILabel titleTxt;
	public UILabel timeTxt;
	public UILabel cdTxt;
	public UILabel descTxt;
	public UITexture oldTex;
	public UITexture newTex;
	public ActivityData.WonderList info;
	public WonderScrollView list;
	DateTime cdDt;
	
	void Awake() {
	}

	public void OnEnable() {
		if (Socket){
			Socket.addCallBack(CMD.ActSplendid_reward,onReward);
		}
	}

	public void OnDisable() {
		if (Socket){
			Socket.removeCallBack(CMD.ActSplendid_reward,onReward);
			// Stopping the repeating showCD here ends the countdown that show started.
			CancelInvoke();
		}
	}

	void onReward(LitJson.JsonData msg){
		// The reply must carry data.actid and data.boxid, and the list matches on both to find the
		// row.
		string actId = msg["data"]["actid"].ToString();
		string boxId = msg["data"]["boxid"].ToString();
		list.showTaken(actId,boxId);
	}
	
	public void show(ActivityData.WonderList mInfo) {
		info = mInfo;

		titleTxt.text = info.title;
		descTxt.text = info.desc;

		DateTime start = StringUtil.ConvertIntDateTime(mInfo.start_time);
		DateTime end = StringUtil.ConvertIntDateTime(mInfo.end_time);
		print(StringUtil.ConvertIntDateTime(1511287200));
		print(StringUtil.ConvertIntDateTime(1511258400));
		// The custom icon is tried first. If Res.getUIBg returns no texture, the default oldTex is
		// shown instead.
		if (!string.IsNullOrEmpty(mInfo.icon)) {
			oldTex.gameObject.SetActive(false);
			newTex.gameObject.SetActive(true);
			newTex.mainTexture = Res.getUIBg(mInfo.icon);
			if (newTex.mainTexture == null) {
				oldTex.gameObject.SetActive(true);
				newTex.gameObject.SetActive(false);
			}else {
				oldTex.gameObject.SetActive(false);
				newTex.gameObject.SetActive(true);
			}
		}else {
			oldTex.gameObject.SetActive(true);
			newTex.gameObject.SetActive(false);
		}
			
		cdDt = end;
		// showCD runs once right away so the label is filled before the first repeat, which comes
		// one second later.
		showCD();
		InvokeRepeating("showCD",1,1);

		timeTxt.text = string.Format(Manager.Language.GetString("WonderfulPanel.timeTxt",""),
			start.ToString("yyyy-MM-dd HH:mm:ss"),
			end.ToString("yyyy-MM-dd HH:mm:ss")
			);
		// Copying into a new list lets the sort reorder rows without reordering mInfo.box, but the
		// order values are written onto the shared box objects.
		List<ActivityData.WonderBox> wonderBox = new List<ActivityData.WonderBox>(mInfo.box);
		for (int i = 0;i < wonderBox.Count;i++){
			wonderBox[i].order = i + 1;
		}

		// The sort key is done*1000 + order, minus 100 when num >= max. For example, a claimable
		// box at order 3 gets -97, an unfinished box at order 1 gets 1, and a claimed box at order
		// 2 gets 1002. So claimable boxes come first, then unfinished ones, then claimed ones. The
		// groups stay apart while order is below 100.
		wonderBox.Sort(delegate(ActivityData.WonderBox x, ActivityData.WonderBox y) {
			int X = x.done * 1000 + x.order;
			int Y = y.done * 1000 + y.order;
			if (x.num >= x.max) X -= 100;
			if (y.num >= y.max) Y -= 100;
			return X - Y;
        });

		list.removeItems();
		for (int i = 0;i < wonderBox.Count;i++){
			list.addItem(wonderBox[i],mInfo.id);
		}
		list.Reposition();
	}

	void showCD() {
		// The time left is measured from Data.role.local_time to the activity's end.
		cdTxt.text = string.Format(Manager.Language.GetString("WonderfulPanel.cdTxt",""),
			StringUtil.DateDiff(
				cdDt,StringUtil.ConvertIntDateTime(Data.role.local_time)
			)
                       );
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
	}
}
