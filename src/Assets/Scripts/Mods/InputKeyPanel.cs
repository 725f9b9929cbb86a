/*
 * Shows the invite-code event: the player's own code with a copy button, the invite rewards, and a
 * field whose text is sent to fetch a reward. Awake localizes the labels and binds both buttons to
 * onClick. OnEnable registers the info and fetch callbacks and, on first use, reads the reward and
 * level settings and fills the reward boxes. onInfo writes the returned code and invite count, and
 * onClick either sends the typed code or copies the player's own code.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

    public class InputKeyPanel : BaseMonoBehaviour
    {
		public UIInput cdkeyTxt;

		public UIButton copyBtn;

		public UIGrid grid;

		//邀请码奖励物品（类型,数量）
		private setting_info invite_reward;

		private setting_info invite_level;

		public ItemBox item1;

		public ItemBox item2;

		public ItemBox item3;

		public ItemBox item4;

		public ItemBox item5;

		public ItemBox item6;

		private ArrayList itemList;

		public UIButton keyBtn;

		public UIInput keyTxt;

		public UILabel descTxt;
		public UILabel getTxt;
		UILabel copyBtnTxt;
		UILabel keyBtnTxt;
		UILabel titleTxt;

		public InputKeyPanel()
			: base()
		{
		}

		public void Awake()
		{
			copyBtnTxt = copyBtn.transform.FindChild("txt").GetComponent<UILabel>();
			keyBtnTxt = keyBtn.transform.FindChild("txt").GetComponent<UILabel>();
			titleTxt =  transform.FindChild("titleTxt").GetComponent<UILabel>();
			copyBtnTxt.text = Manager.Language.GetString("InputKeyPanel.copyBtnTxt","");
			keyBtnTxt.text = Manager.Language.GetString("InputKeyPanel.keyBtnTxt","");
			titleTxt.text = Manager.Language.GetString("InputKeyPanel.titleTxt","");
			UIEventListener.Get(keyBtn.gameObject).onClick = onClick;
			UIEventListener.Get(copyBtn.gameObject).onClick = onClick;
			cdkeyTxt.defaultText = Manager.Language.GetString("InputKeyPanel.cdkeyTxt","");
			// Submitting the own-code field puts the stored invite code back, so edits to it are
			// undone.
			EventDelegate.Add(keyTxt.onSubmit, () =>
			{
				keyTxt.value = Data.activity.inviteInfo.code;
			}, true);
		}

		public void OnEnable()
		{
			if (Socket != null)
			{
				Socket.addCallBack(CMD.ActGift_getinfo, onInfo);
				Socket.addCallBack(CMD.ActGift_fetch, onReward);
                // invite_reward stays null until this block runs, so the settings are read and the
                // boxes filled on the first enable only. descTxt receives "Lv." and the
                // invite_level value as its two format arguments.
                if (invite_reward == null)
                {
                    invite_reward = (setting_info)Cache.SettingInfo["invite_reward"];
                    invite_level = (setting_info)Cache.SettingInfo["invite_level"];
                    string name5 = "Lv.";
                    descTxt.text = string.Format(Manager.Language.GetString("InputKeyPanel.descTxt",""), name5, invite_level.value);
					if (itemList == null)
					{
						itemList = new ArrayList() { item1, item2, item3, item4, item5, item6 };
					}
					for (int i = 0; i < itemList.Count; i++)
					{
						ItemBox item11 = (ItemBox)itemList[i];
						item11.gameObject.SetActive(false);
					}
					// Every box is hidden, then one box is shown per parsed reward in order; the
					// reward string must hold no more entries than the six boxes.
					List<ItemInfo> item_list = ResInfo.str2itemList(invite_reward.value);
					for (int i = 0; i < item_list.Count; i++)
					{
						ItemBox item11 = (ItemBox)itemList[i];
						item11.show(item_list[i], true);
						item11.gameObject.SetActive(true);
					}
                }
				show();
			}
		}

		public void OnDisable()
		{
			if (Socket != null)
			{
				Socket.removeCallBack(CMD.ActGift_getinfo, onInfo);
				Socket.removeCallBack(CMD.ActGift_fetch, onReward);
			}
		}

		private void onInfo(JsonData msg)
		{
			Data.activity.initInviteInfo(msg["data"]);
			// The code is set as both placeholder and value, so the field still shows it after
			// being emptied.
			keyTxt.defaultText = Data.activity.inviteInfo.code;
			keyTxt.value = Data.activity.inviteInfo.code;
			// 实现逻辑，先把[Tables.xml]->[setting_info]中key为[invite_num_max]的value读出来 
			// 用服务器返回的[count]和读出的value去格式化[getTxt] 
			setting_info max = (setting_info)Cache.SettingInfo["invite_num_max"];
			getTxt.text = string.Format(Manager.Language.GetString("InputKeyPanel.getTxt",""), Data.activity.inviteInfo.count, max.value);
		}

		private void onReward(JsonData msg)
		{
			Tip.show(Manager.Language.GetString("InputKeyPanel.onReward.tip",""), 20);
		}

		public void show()
		{
		}

		private void onClick(GameObject go)
		{
			SoundUtils.PlaySFX(SoundUtils.effect.click);

			if (keyBtn.gameObject == go)
			{
				// 邀请码数据封装 
				JsonData ddata = new JsonData();
				// 封装[邀请码] 
				ddata["id"] = cdkeyTxt.value;
				// The typed code goes out under "id" and the field is cleared right after; the
				// reply reaches onReward, which only shows a tip.
				Socket.Send(CMD.ActGift_fetch, ddata);
				cdkeyTxt.value = "";
			}
			else
			{
				// Only keyBtn and copyBtn are bound to this handler, so this branch is the copy
				// button.
				ClipboardTools.CopyToClipboard(keyTxt.value);
				Tip.show(Manager.Language.GetString("InputKeyPanel.onClick.tip",""), 20);
			}
		}
    }
