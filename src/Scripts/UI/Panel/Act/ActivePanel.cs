/*
 * Lists active-task rewards in a scroll view and keeps the list in step with server replies. On
 * enable it registers callbacks, loads the description setting once and requests info; onInfo
 * stores the data, and show rebuilds every row. A reward reply removes the claimed row from the
 * view before updating the stored data, without a full rebuild.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;

public class ActivePanel : BaseMonoBehaviour {

	private UILabel title;
	public UILabel descTxt;
	private UILabel defaultTxt;
	public ActiveScrollView list;
	
	private setting_info act_active_desc;

	private void Awake(){
		title = transform.FindChild("titleTxt").GetComponent<UILabel>();
		defaultTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("ActivePanel.title");
		defaultTxt.text = Manager.Language.GetString("ActivePanel.defaultTxt");
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.ActActive_reward , onReward);
			Socket.addCallBack(CMD.ActActive_getinfo , onInfo);
			
			// The description is read from the setting cache on the first enable only; later
			// enables reuse the field.
			if(act_active_desc == null){
				act_active_desc = (setting_info)Cache.SettingInfo["act_active_desc"];
				descTxt.text = act_active_desc.value;
			}
			
			Socket.Send(CMD.ActActive_getinfo, null, null);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{	
			Socket.removeCallBack(CMD.ActActive_reward , onReward);
			Socket.removeCallBack(CMD.ActActive_getinfo , onInfo);
		}
	}
	
	private void onInfo(JsonData msg){
		Data.activity.initActive(msg["data"]);
		show();
	}
	
	private void onReward(JsonData msg){
		int oldId = System.Convert.ToInt32(msg["data"]["oldid"].ToString());
		list.showUpdate(oldId);
		Data.activity.updateActive(oldId);
	}
	
	public void show(){
		ArrayList alist = Data.activity.activeInfo.getList;
		list.removeItems();
		for(int i = 0; i < alist.Count; i++)
		{
			ActivityData.ActiveList props = (ActivityData.ActiveList)alist[i];
			GameObject go = list.addItem(props);
			// Completed rows, where num is at or above max, are named item1; all other rows are
			// named item2.
			if(props.num >= props.max){
				go.name = "item1";
			}else{
				go.name = "item2";
			}
		}
		list.Reposition();
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
	}
}
