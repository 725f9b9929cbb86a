/*
 * Shows the VIP reward for the role's current VIP level as one row, chosen from the cached reward
 * table, whose Get button sends the claim. A claim reply removes that row and clears the role's
 * vip_gift flag. VipScrollItem reads that flag to choose between the button and the taken label.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class VipPanel : BaseMonoBehaviour {
		public UILabel descTxt;
		public VipScrollView list;
		setting_info act_vip_reward;

		UILabel title;
		UILabel defaultTxt;

		public void Awake() {
			title = transform.FindChild ("titleTxt").GetComponent<UILabel> ();
			defaultTxt = transform.FindChild ("timeTxt").GetComponent<UILabel> ();
			title.text = Manager.Language.GetString ("VipPanel.title");
			defaultTxt.text = Manager.Language.GetString ("VipPanel.defaultTxt");
		}
	
		public void OnEnable ()
		{
				if (Socket) {
						Socket.addCallBack (CMD.ActVip_reward,new GameSocket.SocketCallback (onReward));
						// The description is read from the setting cache only on the first enable.
						if (act_vip_reward == null) {
								act_vip_reward = (setting_info)Cache.SettingInfo ["act_vip_reward"];
								descTxt.text = act_vip_reward.value;
						}
						show ();
				}
		}
	
		public void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.ActVip_reward,new GameSocket.SocketCallback (onReward));
				}
		}
	
		private void onReward (JsonData msg)
		{
				int vip = System.Convert.ToInt32 (msg ["data"] ["vip"].ToString ());
				list.showUpdate (vip);
				Data.role.vip_gift = 0;
		}
	
		public void show ()
		{
				Hashtable roles = Cache.ActVipRewardList;
				list.removeItems ();
				foreach (DictionaryEntry de in roles) {
						act_vip_reward item = (act_vip_reward)de.Value;
						// Only the first entry whose vip_level matches is added. With no match,
						// the list stays empty.
						if (item.vip_level == Data.role.vip) {
								list.addItem (item);
								break;
						}
				}
				list.Reposition ();
		}
}
