/*
 * Shows a monster-encounter panel. show fills the description and the reward slots, then hands
 * showTalk to the avatar panel as a callback; that callback enables the OK button and shows the
 * first dialogue line. Each click on OK shows the next "|"-separated line. Once every line has
 * been shown, a click sends an explore request with the current crossing count and hides the
 * panel. Awake must run before show, because it gathers the six reward slots and their labels by
 * child path.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System;

public class MonsterAttackPanel : BaseMonoBehaviour
{
	public AvatarPanel avatarPanel;

	public HeroBox hero;

	public UIButton okBtn;

	/// <summary>
	/// Reward-slot objects, parallel by index with labelList, filled once in Awake.
	/// </summary>
	private ArrayList itemList;

	private ArrayList labelList;

	private string[] _sayInfo;

	/// <summary>
	/// Index of the next _sayInfo entry; show resets it to 0.
	/// </summary>
	private int count;

	/// <summary>
	/// Event being shown; while it is null, a click only hides the panel.
	/// </summary>
	private main_event _info;

	public UILabel talkTxt;

	public UILabel nameTxt;

	public UILabel btnTxt;

	public UILabel descTxt;

	public UILabel itemDescTxt;

	public void Awake()
	{
		UIEventListener.Get(this.okBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		this.itemList = new ArrayList();
		this.labelList = new ArrayList();
		// Slots are named 1 to 6 in the hierarchy but stored at indexes 0 to 5, the order showItem
		// reads them in.
		for (int i = 1; i <= 6; i++)
		{
			GameObject gameObject = base.transform.FindChild("bg/smallIcon" + i).gameObject;
			this.itemList.Add(gameObject);
			gameObject.SetActive(false);
			UILabel component = base.gameObject.transform.FindChild("bg/itemTxt" + i).gameObject.GetComponent<UILabel>();
			component.text = string.Empty;
			this.labelList.Add(component);
		}
	}

	public void OnEnable()
	{
		if (this.Socket != null)
		{
			this.Socket.addCallBack(CMD.Rich_event, new GameSocket.SocketCallback(this.onInfoBack));
		}
	}

	public void OnDisable()
	{
		if (this.Socket != null)
		{
			this.Socket.removeCallBack(CMD.Rich_event, new GameSocket.SocketCallback(this.onInfoBack));
		}
		base.CancelInvoke();
	}

	private void onInfoBack(JsonData msg)
	{
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (this._info == null)
		{
			BaseMonoBehaviour.main.hideMonsterPanel();
			return;
		}
		// While lines remain, a click only advances the dialogue; the request goes out only after
		// the last line.
		if (this.count < this._sayInfo.Length)
		{
			this.showTalk();
			return;
		}
		JsonData jsonData = new JsonData();
		jsonData["index"] = Data.adventure.getCrossCount();
		this.Socket.Send(CMD.RoleExplore_event, jsonData, null);
		BaseMonoBehaviour.main.hideMonsterPanel();
	}

	public void show(main_event info)
	{
		this.itemDescTxt.text = Manager.Language.GetString("MonsterAttackPanel.itemDescTxt", string.Empty);
		base.gameObject.SetActive(true);
		this._info = info;
		// With no description, the default talk text stays and the dialogue is empty, so the first
		// enabled click sends the request.
		if (string.IsNullOrEmpty(info.event_des))
		{
			this.talkTxt.text = Manager.Language.GetString("MonsterAttackPanel.talkTxt", string.Empty);
			this.count = 0;
			this._sayInfo = new string[0];
		}
		else
		{
			this.count = 0;
			this._sayInfo = StringUtil.Split(info.event_des, "|");
		}
		this.descTxt.text = string.Format(Manager.Language.GetString("MonsterAttackPanel.descTxt", string.Empty), Cache.getDescByCpi(Data.role.cpi, info.cpi));
		// Stays disabled until the avatar panel calls showTalk, so no click can arrive before the
		// dialogue starts.
		this.okBtn.isEnabled = false;
		this.avatarPanel.show(true, info.model_left, info.model, false, new Action(this.showTalk));
		if (!string.IsNullOrEmpty(info.event_des))
		{
			this.talkTxt.text = string.Empty;
		}
		this.nameTxt.text = string.Empty;
		this.hero.hide();
		this.showItem(info.award);
	}

	private void showTalk()
	{
		this.okBtn.isEnabled = true;
		if (this.count >= this._sayInfo.Length)
		{
			return;
		}
		string line = this._sayInfo[this.count];
		this.count++;
		// Empty entries, such as the middle one in "a||b", are skipped by moving straight to the
		// next entry.
		if (string.IsNullOrEmpty(line))
		{
			this.showTalk();
			return;
		}
		// An entry is speaker#model#text with an optional fourth field for the button text; for
		// example, "role#x#Hi" is spoken by the player.
		string[] parts = StringUtil.Split(line, "#");
		if (parts.Length < 2)
		{
			MonoBehaviour.print("对白出错error--> " + line);
		}
		// The player is the speaker when the first field is "role" or when the model field equals
		// the event's left model.
		bool isRole = parts[0] == "role";
		bool hasLeftModel = !string.IsNullOrEmpty(this._info.model_left);
		if (!isRole)
		{
			isRole = (this._info.model_left == parts[1]);
		}
		string speakerName = isRole ? Data.role.role_name : parts[0];
		// When a left model exists, the first field is used as the name even for the player, and
		// the left model replaces the master's model.
		if (hasLeftModel)
		{
			speakerName = parts[0];
		}
		string model = isRole ? (Data.hero.master.mod + string.Empty) : parts[1];
		if (isRole && hasLeftModel)
		{
			model = this._info.model_left;
		}
		string talk = parts[2];
		string buttonText = (parts.Length <= 3) ? Manager.Language.GetString("BtnEnsure", string.Empty) : parts[3];
		// Non-player speakers always use quality 2.
		this.nameTxt.text = HeroConstants.getHeroName(speakerName, isRole ? Data.hero.master.quality : 2);
		this.talkTxt.text = talk;
		this.hero.show(model, isRole ? Data.hero.master.quality : 2, true);
		this.btnTxt.text = buttonText;
		// The emotion is shown on the speaking side's avatar and hidden on the other.
		if (isRole)
		{
			this.avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
			this.avatarPanel.avatarRight.hideEmotion();
			return;
		}
		this.avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
		this.avatarPanel.avatar1.hideEmotion();
	}

	private void showItem(string resStr)
	{
		List<ItemInfo> list = ResInfo.str2itemList(resStr);
		// All six slots are visited, so slots past the item count are hidden and cleared of
		// earlier rewards.
		for (int i = 0; i < 6; i++)
		{
			GameObject gameObject = (GameObject)this.itemList[i];
			UILabel label = (UILabel)this.labelList[i];
			if (i < list.Count)
			{
				gameObject.SetActive(true);
				UISprite box = gameObject.GetComponent<UISprite>();
				UISprite icon = gameObject.transform.FindChild("icon").gameObject.GetComponent<UISprite>();
				Res.showItemIcon(icon, list[i], false);
				// The frame sprite is "smallBox" followed by the item's appraise value.
				box.spriteName = "smallBox" + list[i].baseInfo.appraise;
				label.text = ItemConstants.getColorNameByQuality(list[i]) + " x" + StringUtil.formatCount(list[i].num);
			}
			else
			{
				gameObject.SetActive(false);
				label.text = string.Empty;
			}
		}
	}
}
