/*
 * Lets the player choose a purchase amount in steps of 10 and send it to the server. Holding the
 * add or reduce button repeats addNum or reduceNum every 0.05 s until release. Both read the
 * current amount back from countTxt and refresh the description with the amount and its price. The
 * unit price comes from the union_war_double_req setting, and show sets maxCount from the role's
 * gold plus ticket before opening. The panel closes itself when the server answers the buy
 * command.
 */
using System;
using LitJson;
using UnityEngine;

public class LandWarBuyPanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject addBtn;
	public GameObject reduceBtn;
	public GameObject okBtn;
	public GameObject cancelBtn;

	public UILabel descTxt;
	public UILabel countTxt;

	private int count;
	private int maxCount;
	private long prize;
	private int itemNum;
	private const int min = 1;

	private UILabel determineTxt;
	private UILabel cancelTxt;
	public void Awake() {
		determineTxt = transform.FindChild("okBtn/determineTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();
		determineTxt.text = Manager.Language.GetString("BtnEnsure");
		cancelTxt.text = Manager.Language.GetString("BtnCancel");
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
		UIEventListener.Get(cancelBtn).onClick = onClick;
		
		UIEventListener.Get(addBtn).onPress = onPress;
		UIEventListener.Get(reduceBtn).onPress = onPress;
		
		// count acts as the floor for reduceNum; the displayed amount itself is reset to 10 by
		// OnEnable each time the panel opens.
		count = 10;
		countTxt.text = count + "";
		
		setting_info ss = (setting_info)Cache.SettingInfo["union_war_double_req"];
		prize = ResInfo.str2info(ss.value).num;
	}
	
	private void onPress(GameObject go, bool ispress){
		if(reduceBtn == go){
			if(ispress){
				InvokeRepeating("reduceNum", 0.05f, 0.05f);
			}
			else{
				// CancelInvoke with no argument stops every repeating call on this component, so
				// releasing either button stops both counters.
				CancelInvoke();
				return;
			}
		}else if(addBtn == go){
			if(ispress){
				InvokeRepeating("addNum", 0.05f, 0.05f);
			}
			else{
				CancelInvoke();
				return;
			}
		}
	}

	private void addNum(){
		int v = Convert.ToInt32(countTxt.text);
		// The bound is tested on the value before the step: with maxCount 50, a value of 50 passes
		// and becomes 60, while 60 stays put.
		if(v <= maxCount){
			v+=10;
			countTxt.text = v + "";
			showDescTxt(v);
		}
	}
	
	private void reduceNum(){
		int v = Convert.ToInt32(countTxt.text);
		// Steps down by 10 while above count; at or below it the text is pinned to count, e.g. 20
		// becomes 10, then 10 stays 10.
		if(v > count){
			v-=10;
			countTxt.text = v+ "";
		}else{
			v = count;
			countTxt.text = v + "";
		}
		showDescTxt(v);
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(closeBtn == go){
			gameObject.SetActive(false);
		}else if(go == cancelBtn){
			gameObject.SetActive(false);
		}else if(go == okBtn){
			JsonData sd = new JsonData();
			// The amount is sent as the label's string, not as a number.
			sd["num"] = countTxt.text;
			Socket.Send(CMD.UnionWar_buyspeed, sd);
		}
	}

	private void showDescTxt(int value){
		// The cost shown is amount times prize, e.g. 30 with prize 5 shows 150.
		descTxt.text = string.Format(Manager.Language.GetString("LandWarBuyPanel.descTxt"), value, value * prize);
	}

	public void OnEnable() {
		Socket.addCallBack(CMD.UnionWar_buyspeed, onInfo);
		countTxt.text = 10 + "";
		showDescTxt(10);
	}

	public void OnDisable() {
		Socket.removeCallBack(CMD.UnionWar_buyspeed, onInfo);
	}

	private void onInfo(JsonData msg) {
		gameObject.SetActive(false);
	}

	public void show() {
		// (gold + ticket) / 10, floored: 95 + 30 = 125 gives 12, and addNum compares the displayed
		// amount against this value.
		maxCount = Mathf.FloorToInt((Data.role.gold + Data.role.ticket)/10f);
		gameObject.SetActive(true);
	}
}
