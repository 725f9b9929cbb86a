/*
 * Shows the target-gift activity. On enable it registers socket callbacks, fills the description
 * and expiry texts once from the setting cache, and asks the server for target info. The info
 * reply is stored in Data.activity and rebuilt into a sorted list of TargetScrollItem rows, while
 * a once-per-second invoke redraws the countdown. Reward replies update a single row in place.
 * OnDisable removes both callbacks and stops the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using LitJson;

public class TargetPanel : BaseMonoBehaviour {
		public UILabel timeTxt;
		public UILabel cdTxt;
		public UILabel descTxt;
		public TargetScrollView list;
		setting_info act_target_gift_desc;

		UILabel title;
	
		void Awake() {
			title = transform.FindChild ("titleTxt").GetComponent<UILabel> ();
			title.text = Manager.Language.GetString ("TargetPanel.title");
		}

		public void OnEnable ()
		{
				if (Socket) {
						Socket.addCallBack (CMD.ActTarget_reward,new GameSocket.SocketCallback (onReward));
						Socket.addCallBack (CMD.ActTarget_getinfo,new GameSocket.SocketCallback (onInfo));
						
						// The setting texts are read only on the first enable, and later enables
						// reuse the labels.
						if (act_target_gift_desc == null) {
								act_target_gift_desc = (setting_info)Cache.SettingInfo ["act_target_gift_desc"];
								descTxt.text = Regex.Unescape (act_target_gift_desc.value);
				
								setting_info info = (setting_info)Cache.SettingInfo ["act_target_gift_expire"];
								timeTxt.text = string.Format (Manager.Language.GetString ("TargetPanel.timeTxt"), info.value);
						}
						// Opening the panel clears the role's act_active value before it requests
						// fresh info.
						Data.role.act_active = 0;
						Socket.Send (CMD.ActTarget_getinfo);
				}
		}

		public void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.ActTarget_reward,new GameSocket.SocketCallback (onReward));
						Socket.removeCallBack (CMD.ActTarget_getinfo,new GameSocket.SocketCallback (onInfo));
				}
				CancelInvoke ();
		}

		private void onInfo (JsonData msg)
		{
				Data.activity.initTarget (msg ["data"]);
				show ();
		}

		private void onReward (JsonData msg)
		{
				// The reward reply describes the row's next entry: id is the new target with its
				// progress num and max, and oldid names the row to replace. An id of 0 makes
				// TargetScrollView.showUpdate drop the row.
				int id = System.Convert.ToInt32 (msg ["data"] ["id"].ToString ());
				int num = System.Convert.ToInt32 (msg ["data"] ["num"].ToString ());
				int max = System.Convert.ToInt32 (msg ["data"] ["max"].ToString ());
				int oldId = System.Convert.ToInt32 (msg ["data"] ["oldid"].ToString ());
		
				ActivityData.TargetList info = new ActivityData.TargetList ();
				info.id = id;
				info.max = max;
				info.num = num;
				info.target_info = (act_target_gift)Cache.ActTargetGiftList [id]; 
		
				list.showUpdate (info, oldId);
				Data.activity.updateTarget (info, oldId);
		}

		public void show ()
		{
				ArrayList tempList = Data.activity.targetInfo.getList;
				tempList.Sort (new OrderCompare ());
				// Rows are rebuilt from scratch each time info arrives.
				list.removeItems ();
				for (int i=0; i<tempList.Count; i++) {
						ActivityData.TargetList info = (ActivityData.TargetList)tempList [i];
						list.addItem (info);
				}

				list.Reposition ();
				showCD ();
				InvokeRepeating ("showCD", 1, 1);
		}
	
		void showCD ()
		{
				System.DateTime nextDt = StringUtil.ConvertIntDateTime (Data.activity.targetInfo.end_time);
				System.TimeSpan nextOffset = new System.TimeSpan (nextDt.Ticks);
		
				System.DateTime curDt = StringUtil.ConvertIntDateTime (Data.role.local_time);
				System.TimeSpan nowOffset = new System.TimeSpan (curDt.Ticks);
		
				// Duration makes the span absolute, so once the end time has passed the text shows
				// time since the end instead of a negative value.
				System.TimeSpan intervalOffset = nextOffset.Subtract (nowOffset).Duration ();
		
				// The text is red under 24 hours. For example, 5 hours left gives ff0000 and 30
				// hours gives ffffff.
				string color = intervalOffset.TotalHours < 24 ? "ff0000" : "ffffff";
				cdTxt.text = string.Format (Manager.Language.GetString ("TargetPanel.cdTxt"), color, StringUtil.Data2Str (intervalOffset));
		}

		void onClick (GameObject go)
		{
				SoundUtils.PlaySFX (SoundUtils.effect.click);
		}

		/// <summary>
		/// Puts entries with num greater than max ahead of the rest. All other pairs compare equal,
		/// and ArrayList.Sort does not keep the prior order among equal entries.
		/// </summary>
		class OrderCompare : IComparer
		{
				public int Compare (object x, object y)
				{
						ActivityData.TargetList a = (ActivityData.TargetList)x;
						ActivityData.TargetList b = (ActivityData.TargetList)y;
						int aTake = a.num > a.max ? 1 : 0;
						int bTake = b.num > b.max ? 1 : 0;
						return bTake - aTake;
				}
		}
}
