/*
 * Drives one formation slot, which shows a locked slot, an empty slot, or a hero's avatar, name,
 * power, level and wake stars. show(int, bool) sets the lock state and the slot index.
 * show(HeroInfo, bool) then fills the slot with a hero or clears it, and reads that index to
 * decide selection. Clicking opens the card panel only while a hero is set. Selection runs through
 * the NewFormationPanel.
 */
using UnityEngine;
using Debuger = Kernel.Debuger;

public class HeroInfoItem : BaseMonoBehaviour {
	public GameObject lockImg;
	public UISprite major;
	public BaseAvatar Avatar;
	public UILabel heroNameTxt;
	public UILabel cpiTxt;
	public GameObject nameBg;

	public TipSign tip;
	public UILabel levelLabel;
	public UISprite starBox;
	public UISprite star;
	public UISprite ring;
	public UISprite classSign;
	public UILabel starLabel;

	public GameObject select;
	public GameObject selectSign;

	public HeroInfo info;
	public int index;
	public bool isLock;

	public GameObject con;

	public NewFormationPanel formation;
	
	
	public void Awake() {
		// The click handler goes on con, not on this object, so con must be assigned before Awake
		// runs.
		UIEventListener.Get(con).onClick = onClick;
	}

	void onClick(GameObject go) {
		if (info!=null) {
			main.showCardPanel(info);
		}
	}

	void showSelect() {
		if (formation!=null) {
			// The panel's hideSelect runs before this item turns on its own highlight, so the
			// highlight set here stays on.
			formation.hideSelect();
			formation.showSelectInfo(info);
			select.SetActive(true);
			selectSign.SetActive(true);
		}
	}

	/// <summary>
	/// The index stored here is read later by show(HeroInfo, bool), so call this overload first.
	/// </summary>
	public void show(int pos,bool Lock) {
		isLock = Lock;
		lockImg.SetActive(isLock);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(false);
		nameBg.SetActive(false);
		ring.gameObject.SetActive(false);
		levelLabel.gameObject.SetActive(false);
		starBox.gameObject.SetActive(false);
		if (isLock) {
			// The `as` cast gives null for a missing or non-hero_num entry, which falls back to
			// the state2 text.
			hero_num hnum = Cache.HeroNumList[pos] as hero_num;
			if (hnum!=null) {
				heroNameTxt.text = string.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"),hnum.level );
			} else {
				heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state2");
			}
			tip.hide();
		}

		cpiTxt.text = string.Empty;
		index = pos;
	}

	public void show(HeroInfo hinfo,bool first = false) {
		if (hinfo==null) {
			info = null;
			hideHero();
			return;
		} else if (tip) {
			tip.hide();
		}
		info = hinfo;
		nameBg.SetActive(true);

		// An upgrade_level of 2 appends "+2" to the name; a level of 0 shows the bare name.
		heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name,info.quality) + "+" + info.upgrade_level : HeroConstants.getHeroName(info.name, info.quality);
		
		Avatar.gameObject.SetActive(true);
		Avatar.show(hinfo.mod);
		major.spriteName = "type" + info.baseInfo.weapon_type;
		major.gameObject.SetActive(true);
		cpiTxt.gameObject.SetActive(true);
		cpiTxt.text = string.Empty + hinfo.cpi;
		starLabel.text = info.getWakeLevel() + string.Empty;
		starBox.gameObject.SetActive(info.wake_level > 0);
		// The star box shows only when wake_level > 0. A star_step of 1 picks the sprites "Ring2"
		// and "Star1".
		starBox.spriteName = "Ring" + (info.star_step + 1);
		star.spriteName = "Star" + info.star_step;
		classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
        ring.gameObject.SetActive(!GlobalTools.isBanshu);
		showLevel();
		// On the first fill only slot 1 auto-selects. Later fills select every slot, and only slot
		// 0 also re-enables drag scrolling.
		if (first) {
			if (index==1) {
				showSelect();
			}
		} else {
			showSelect();
			if (index != 0) {
				return;
			}
			UIDragScrollView d = con.GetComponent<UIDragScrollView>();
			if (d) {
				d.enabled = true;
			}
		}
	}

	void hideHero() {
		hideSelect();
		starBox.gameObject.SetActive(false);
		lockImg.SetActive(false);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(false);
		nameBg.SetActive(false);
		heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state3");
		cpiTxt.gameObject.SetActive(false);
		ring.gameObject.SetActive(false);
		tip.show(1, true);
	}

	public void hideSelect() {
		select.SetActive(false);
		selectSign.SetActive(false);
	}

	public void showCpi(HeroInfo minfo) {
		if (minfo == null) {
			return;
		}
		// The label is active only after a hero was shown, so empty slots stay blank.
		if (cpiTxt.gameObject.activeSelf) {
			cpiTxt.text = string.Empty + minfo.cpi;
        }
	}
	
	public void showLevel() {
		levelLabel.gameObject.SetActive(true);
		// info must be non-null, or this line throws.
		levelLabel.text = info.level.ToString();
	}
}
