/*
 * Renders one member row and handles its two buttons. show writes a MemberInfo into the icon,
 * position badge, labels and last-seen text, and keeps it in _info so the click handler can use
 * its uid. The look button opens that player's info panel. The operate button loads one
 * KnightTipPanel under knightMemberPanel on its first click and reuses it after that.
 */
using UnityEngine;
using System;
using LitJson;

public class KnightMemberItem : BaseMonoBehaviour
{
	public UISprite icon;
	public GameObject leaderSign;
	public Transform knightMemberPanel;
	public GameObject lookBtn;
	public GameObject opreateBtn;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public UILabel todayNumTxt;
    public UILabel stateTxt;

	public KnightData.MemberInfo _info;

	private KnightTipPanel tipPanel;
	/// <summary>
	/// Rank keys written by KnightPanel after each member-list reply and combined into this
	/// GameObject's name to order the rows.
	/// </summary>
	public int timeIndex;
	public int totalIndex;

	public void Awake()
	{
		UIEventListener.Get (lookBtn).onClick = onClick;
		UIEventListener.Get (opreateBtn).onClick = onClick;
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == lookBtn) {
			main.showPlayerInfoPanel(_info.uid);
		}else if(go == opreateBtn){
			if(tipPanel == null){
				tipPanel = ToolKit.loadPrefab<KnightTipPanel>("panles/KnightTipPanel",knightMemberPanel,"KnightTipPanel") as KnightTipPanel;
			}
			tipPanel.show(_info.uid);
	
		}
	}

	public void show(KnightData.MemberInfo info){
		_info = info;

		Res.showHeadIcon (icon, info.mod, true);

		// Position 4 hides the badge. Positions 1, 2 and 3 each set their own sprite, and any
		// other value shows the badge with whatever sprite it already had.
		if (info.pos != 4) {
			leaderSign.SetActive (true);
			UISprite sp = leaderSign.GetComponent<UISprite>();
			if(info.pos == 1){
				sp.spriteName = "dtz";
			}else if(info.pos == 2){
				sp.spriteName = "ftz";
			}else if(info.pos == 3){
				sp.spriteName = "gjqs";
			}
		} else {
			leaderSign.SetActive (false);
		}

        nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);

        levelTxt.text = info.level.ToString ();

		// Only a viewer whose own union_pos is 1 sees this button, and never on their own row.
		opreateBtn.gameObject.SetActive (Data.role.union_pos == 1 && info.uid != Data.role.uid);

		numTxt.text = info.total.ToString ();
		todayNumTxt.text = info.daily == 0 ? Manager.Language.GetString("KnightMemberItem.todayNumTxt") : StringUtil.formatCount(info.daily);

		if (info.online == 1) {
			stateTxt.text = Manager.Language.GetString("KnightPanel.onlineTxt");
		} else {
			DateTime memberDate = StringUtil.ConvertIntDateTime (info.time);
			TimeSpan memberTick = new TimeSpan (memberDate.Ticks);
			TimeSpan roleTick = new TimeSpan (StringUtil.ConvertIntDateTime (Data.role.local_time).Ticks);

			// Duration makes the gap absolute, so the order of the two timestamps doesn't matter.
			// Convert.ToInt32 rounds halves to the nearest even number: 90 minutes gives
			// TotalHours 1.5 and shows 2. A gap of 59.6 minutes shows 60 in the minutes text.
			TimeSpan diff = memberTick.Subtract (roleTick).Duration ();

			if(diff.TotalMinutes < 60){
				stateTxt.text = string.Format(Manager.Language.GetString("KnightMemberItem.stateTxt1"),Convert.ToInt32(diff.TotalMinutes));
			}else if(diff.TotalHours <= 24){
				stateTxt.text = string.Format(Manager.Language.GetString("KnightMemberItem.stateTxt2"),Convert.ToInt32(diff.TotalHours));
			}else{
				stateTxt.text = string.Format(Manager.Language.GetString("KnightMemberItem.stateTxt3"),Convert.ToInt32(diff.TotalDays));
			}
		}
	}
}
