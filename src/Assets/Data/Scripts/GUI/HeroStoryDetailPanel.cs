/*
 * Shows one hero story in detail and lets the player claim its reward. The panel shows up to four
 * reward boxes, the hero's name, six formatted attribute lines, the story text, a rating sprite
 * and an animated avatar. show fills everything, re-enables the claim button and schedules a jump
 * animation two seconds later; OnDisable cancels that pending call. Claiming sends the story's uid
 * to the server and hides the panel at once, without waiting for a reply.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class HeroStoryDetailPanel : BaseMonoBehaviour
{
	public GameObject smallCloseBtn;//关闭小按钮

	public UIButton okBtn;//领取按钮

	public MovieAvatar avatar;//显示的avatar

	public UISprite titleImg;//评级

	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;

	public UIGrid grid;

	public UILabel heroNameTxt;//名字
	public UILabel txt1;//txt1
	public UILabel txt2;//txt2
	public UILabel txt3;//txt3
	public UILabel txt4;//txt4
	public UILabel txt5;//txt5
	public UILabel txt6;//txt6
	public UILabel descTxt;//故事

	private hero_info _info;

	private List <ItemBox> list;

	private UILabel Claim;

	void Awake()
	{
		Claim = transform.FindChild ("bg/OrangeBtn/Label").GetComponent<UILabel> ();
		Claim.text = Manager.Language.GetString("HeroStoryDetailPanel.Claim");

		UIEventListener.Get(smallCloseBtn).onClick = onClick;

		UIEventListener.Get(okBtn.gameObject).onClick = onClick;

		// Fixed order of the four reward slots; show fills them by index, so reward i goes to slot
		// i.
		list = new List <ItemBox>();
		list.Add(item1);
		list.Add(item2);
		list.Add(item3);
		list.Add(item4);
	}

	public void OnEnable()
	{
		if (Socket)
		{
		}
	}
	
	public void OnDisable()
	{
		if (Socket)
		{
		}
		CancelInvoke ();
	}
	
	void onMsg(JsonData msg)
	{
	}

	public void show(hero_info info)
	{
		// Re-enabled on every show because claiming disables it, and the same panel object is
		// reused for the next story.
		okBtn.isEnabled = true;
		gameObject.SetActive(true);
		_info = info;

		List <ItemInfo> itemList = ResInfo.str2itemList(_info.reward);
		for(int i=0;i < list.Count;i++)
		{
			// Slots beyond the reward count are hidden, and rewards past the fourth have no slot
			// and are not shown. Example: two rewards fill item1 and item2 and hide item3 and
			// item4.
			if(i < itemList.Count)
			{
				list[i].show(itemList[i],true);
				list[i].gameObject.SetActive(true);
			}else{
				list[i].gameObject.SetActive(false);
			}
		}

		heroNameTxt.text = HeroConstants.getHeroName(info);
		descTxt.text = info.hero_desc;
		txt1.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt1"),Manager.Language.GetString("hero.sex."+info.sex));
		txt2.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt2"),info.emotion);
		txt3.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt3"),info.race);
		txt4.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt4"),info.born);
		txt5.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt5"),info.weapon);
		txt6.text = string.Format(Manager.Language.GetString("HeroStoryDetailPanel.txt6"),info.sp_skill);

		avatar.show(info.model);
		avatar.changeState = BaseAvatar.Action.stand;

		grid.Reposition();

		// The sprite name is built from the rating, so appraise 3 gives title3.
		titleImg.spriteName = "title" + info.appraise;

		// Runs showJump after two seconds; CancelInvoke in OnDisable drops the call if the panel
		// closes first.
		Invoke ("showJump",2);
	}

	private void showJump()
	{
		avatar.showJump(Vector2.zero, Vector2.zero, null);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if(smallCloseBtn == go)
		{
			gameObject.SetActive (false);
		}
		else if(okBtn.gameObject == go)
		{
			// Disabled before sending so another click cannot send a second claim while the panel
			// is still up; show enables it again.
			okBtn.isEnabled = false;

			JsonData data = new JsonData();
			data["id"] = _info.uid;
			Socket.Send(CMD.RoleScout_getHeroReward,data);

			gameObject.SetActive(false);
		}
	}

}
