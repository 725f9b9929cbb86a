/*
 * One selectable racer row. show fills the name, job, level, cpi and head icon, and restores the
 * checkbox from Data.knightDuel. A click adds or removes the racer in Data.knightDuel for its
 * weapon type, then asks the owning panel to refresh its counts.
 */
using UnityEngine;
using System.Collections;

public class KnightDuelMemberScrollItem : BaseMonoBehaviour {
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel cpiTxt;
	public UILabel majorTxt;
	
	public UISprite icon;
	
	public UIToggle checkBox;
	
	public KnightDuelData.RacerInfo _info;
	
	public KnightDuelMemberPanel panel;


	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(gameObject).onClick = onClick;
	}
	
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Checking is refused once the type already holds typeMax members, for example 3 chosen
		// with a cap of 3. Unchecking still works because the guard applies only while the box is
		// unchecked.
		int maxCount = Data.knightDuel.getTypeCount(_info.weapon_type);
		if (maxCount >= _info.typeMax && !checkBox.value) {
			return;
		}
		checkBox.value = !checkBox.value;
		if (checkBox.value) {
			Data.knightDuel.addList(_info.weapon_type, new KnightDuelData.MemberInfo {uid=_info.uid, name=_info.name, quality=_info.quality, pos=_info.pos, weapon_type=_info.weapon_type});
		} else {
			// Removal is keyed by weapon type and name, while the added MemberInfo also carries
			// uid, quality and pos.
			Data.knightDuel.removeList(_info.weapon_type, _info.name);
		}
		// panel is set by the scroll view's addItem, and clicking a row without it throws here.
		panel.showCount ();
	}
	
	public void show(KnightDuelData.RacerInfo info) {
		_info = info;
		gameObject.SetActive (true);
		// The checked state is read from Data.knightDuel, so rows rebuilt on a tab switch keep
		// earlier picks.
		checkBox.value = Data.knightDuel.getIsCheck (info.weapon_type, info.name);
		nameTxt.text = HeroConstants.getHeroName (info.name, info.quality);
		Hashtable table = Cache.WeaponTypeChangeList;
		weapon_type_change type = (weapon_type_change)table [info.job];
		majorTxt.text = "[00ff00]"+type.name+"[-]";
		levelTxt.text = info.level + "";
		cpiTxt.text = "" + info.cpi + "";
		Res.showHeadIcon (icon, info.mod, true);
	}
}
