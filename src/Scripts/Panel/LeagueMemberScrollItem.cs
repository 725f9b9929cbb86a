/*
 * Renders one member row. show stores the member, activates the row and fills name, position,
 * level, contribution, last-seen text, head icon and a highlight for the player's own row; the
 * look button opens that member's player info using the stored uid.
 */
using System;
using UnityEngine;

public class LeagueMemberScrollItem : BaseMonoBehaviour
{
	public UISprite posSign;

	public UISprite icon;

	public GameObject look;

	public GameObject selfBg;

	public UILabel nameTxt;

	public UILabel posTxt;

	public UILabel levelTxt;

	public UILabel donateTxt;

	public UILabel totalTxt;

	public UILabel timeTxt;

	private LeagueData.MemberInfo minfo;

	public void Awake()
	{
		UIEventListener.Get(this.look).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Relies on show having run first, since minfo is set only there.
		BaseMonoBehaviour.main.showPlayerInfoPanel(this.minfo.uid);
	}

	public void show(LeagueData.MemberInfo info)
	{
		this.minfo = info;
		base.gameObject.SetActive(true);
		this.nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		// The position table is keyed by the position number as a string, and the same number
		// names the sprite, e.g. pos 2 gives key "2" and sprite "2icon".
		league_position league_position = (league_position)Cache.LeaguePositionList[info.pos + string.Empty];
		this.posTxt.text = league_position.name;
		this.posSign.spriteName = info.pos + "icon";
		this.levelTxt.text = info.level + string.Empty;
		// A zero or negative daily contribution shows the second localized text instead of a
		// count.
		if (info.daily_point > 0)
		{
			this.donateTxt.text = string.Format(Manager.Language.GetString("LeagueMemberScrollItem.donateTxt.1", string.Empty), StringUtil.formatCount(info.daily_point));
		}
		else
		{
			this.donateTxt.text = Manager.Language.GetString("LeagueMemberScrollItem.donateTxt.2", string.Empty);
		}
		this.totalTxt.text = StringUtil.formatCount(info.point);
		if (info.online == 1)
		{
			this.timeTxt.text = Manager.Language.GetString("LeagueMemberScrollItem.timeTxt.1", string.Empty);
		}
		else
		{
			DateTime dateTime = StringUtil.ConvertIntDateTime(info.time);
			TimeSpan timeSpan = new TimeSpan(dateTime.Ticks);
			TimeSpan timeSpan2 = new TimeSpan(StringUtil.ConvertIntDateTime(Data.role.local_time).Ticks);
			// Duration makes the gap absolute, so a stored time later than the local time still
			// gives a positive span.
			TimeSpan timeSpan3 = timeSpan.Subtract(timeSpan2).Duration();
			// Under 60 minutes shows minutes, up to 24 hours shows hours, otherwise days.
			// Convert.ToInt32 rounds, so 100 minutes becomes 1.67 hours shown as 2, and 59.6
			// minutes shows as 60.
			if (timeSpan3.TotalMinutes < 60.0)
			{
				this.timeTxt.text = string.Format(Manager.Language.GetString("LeagueMemberScrollItem.timeTxt.2", string.Empty), Convert.ToInt32(timeSpan3.TotalMinutes));
			}
			else
			{
				if (timeSpan3.TotalHours <= 24.0)
				{
					this.timeTxt.text = string.Format(Manager.Language.GetString("LeagueMemberScrollItem.timeTxt.3", string.Empty), Convert.ToInt32(timeSpan3.TotalHours));
				}
				else
				{
					this.timeTxt.text = string.Format(Manager.Language.GetString("LeagueMemberScrollItem.timeTxt.4", string.Empty), Convert.ToInt32(timeSpan3.TotalDays));
				}
			}
		}
		Res.showHeadIcon(this.icon, info.mod, true);
		this.selfBg.SetActive(info.uid == Data.role.uid);
	}
}
