/*
 * Fills one hero list entry from a hero_info: weapon icon, class, name, and the new and king
 * markers. A null hero_info hides the hero box and the weapon icon. Clicking opens the card panel
 * for the stored info.
 */
using UnityEngine;
using DG.Tweening;

public class HeroListHeadItem : BaseMonoBehaviour {
	public UISprite major;
	public UISprite classSign;
	public HeroBox hero;
	public UILabel nameTxt;
	public GameObject newSign;
	public GameObject kingSign;

	public hero_info info;
	public void Awake() {
		UIEventListener.Get(gameObject).onClick = onClick;
	}

	void onClick(GameObject go) {
		main.showCardPanel(info);
	}

	public void OnEnable() {
	}

	public void OnDisable() {
	}
	
	public void show(hero_info hinfo, bool isMovie = false) {
		info = hinfo;

		hero.gameObject.SetActive(info != null);
		
		major.gameObject.SetActive(info != null);
		// On null the method returns here, so the name, markers and class keep their earlier
		// values.
		if (info == null) {
			return;
		}
		hero.show(info.model, info.appraise, isMovie);
		major.spriteName = "type" + info.weapon_type;
		nameTxt.text = HeroConstants.getHeroName(hinfo);
		newSign.SetActive(hinfo.is_new == 1);
		kingSign.SetActive(hinfo.king_limit == 1);
		classSign.spriteName = HeroConstants.getClassStr(hinfo);
	}
}
