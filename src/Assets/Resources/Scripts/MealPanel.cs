/*
 * Shows meal activity entries from a cached table and keeps them current through server calls.
 * OnEnable registers callbacks, fills the description on first use and asks for info. onInfo
 * stores the data, redraws through show and starts a 60-second tick that raises mealInfo.online
 * and refreshes the list's times. Reward replies look up the claimed entry, plus the next id for
 * type 2, and hand both to the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;

public class MealPanel : BaseMonoBehaviour {

	public UILabel descTxt;
	public MealScrollView list;

	private setting_info act_meal_desc;

	private UILabel title;
	private UILabel defaultTxt;

	private void Awake(){
		title = transform.FindChild ("titleTxt").GetComponent<UILabel>();
		defaultTxt = transform.FindChild ("timeTxt").GetComponent<UILabel> ();

		title.text = Manager.Language.GetString ("MealPanel.title", string.Empty);
		defaultTxt.text = Manager.Language.GetString ("MealPanel.defaultTxt", string.Empty);
	}
	public void OnEnable(){
		if (Socket) {
			Socket.addCallBack (CMD.ActMeal_reward, onReward);
			Socket.addCallBack (CMD.ActMeal_getinfo, onInfo);
			if(act_meal_desc==null){
				act_meal_desc = (setting_info)Cache.SettingInfo["act_meal_desc"];
				descTxt.text = Regex.Unescape(act_meal_desc.value);
			}

			Socket.Send(CMD.ActMeal_getinfo,null,null);

			Data.role.act_meal = 0;
		}
	}

	public void OnDisable(){
		if (Socket) {
			CancelInvoke();
			Socket.removeCallBack (CMD.ActMeal_reward, onReward);
			Socket.removeCallBack (CMD.ActMeal_getinfo, onInfo);
		}
	}
	
	private void onInfo(JsonData msg)
	{
		Data.activity.initMeal(msg["data"]);
		CancelInvoke();
		// Subtracting one here cancels the immediate updateTime call below, so online first shows
		// its stored value and then rises by one every 60 seconds.
		Data.activity.mealInfo.online -= 1;
		show();
		updateTime();
		InvokeRepeating("updateTime", 60, 60);
	}
	private void updateTime()
	{
		Data.activity.mealInfo.online += 1;
		list.updateTime();
	}
	
	private void onReward(JsonData msg) {
		int id = Convert.ToInt32(msg["data"]["id"].ToString());
		Hashtable mealList = Cache.ActMealList;
		act_meal tempMeal = null;
		foreach (DictionaryEntry entry in mealList) {
			act_meal a = (act_meal)entry.Value;
			if(a.id==id){
				tempMeal = a;
			}
		}
		act_meal nextMeal = null;
		// Only type 2 entries have a successor looked up by id+1; otherwise nextMeal stays null.
		if(tempMeal!=null&&tempMeal.type==2){
			foreach (DictionaryEntry entry in mealList) {
				act_meal a = (act_meal)entry.Value;
				if(a.id==(id+1)){
					nextMeal = a;
				}
			}
		}
		list.showUpdate(tempMeal,nextMeal);
	}

	/// <summary>
	/// Every type 1 entry active on server_day is added. Type 2 entries are sorted by id and only
	/// the first unclaimed one is added; for example, with ids 5, 6 and 7 where 5 is claimed, only
	/// 6 is shown.
	/// </summary>
	public void show(){
		Hashtable list_dic = Cache.ActMealList;
		list.removeItems ();
		ArrayList ls = new ArrayList ();
		foreach (DictionaryEntry entry in list_dic) {
			act_meal item = (act_meal)entry.Value;
			if (Data.role.server_day>=item.start_day && Data.role.server_day<=item.end_day) {
				if(item.type == 1){
					list.addItem(item);
				}else if(item.type==2){
					ls.Add(item);
				}
			}
		}

		ls.Sort (new OrderCompare ());

		for (int i=0; i<ls.Count; i++) {
			act_meal item = (act_meal)ls[i];
			if(!Data.activity.checkMealGet(item.id))
			{
				list.addItem(item);
				break;
			}
		}


		list.Reposition ();
	}
	
	//-------------------------------------
	// UI事件回调函数
	//-------------------------------------
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
	}

	internal class OrderCompare : IComparer {  
		public int Compare(object x, object y) {
			act_meal a=(act_meal)x;
			act_meal b=(act_meal)y;
			// Subtracting the ids gives ascending id order.
			return a.id-b.id;
		}
	}
}
