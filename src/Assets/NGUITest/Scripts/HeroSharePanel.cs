/*
 * Fills an NGUI share panel with the player's profile, best hero and a 15-slot formation grid.
 * Awake caches label, texture, sprite and avatar references by child path and writes the localized
 * fixed captions. initData must run after that; it reads the shared Data.role and Data.hero state
 * to set the player text, head texture, best-hero model and quality sprites, then each formation
 * slot. Slots without a hero show a placeholder and hide the model and class icon.
 */
using UnityEngine;
using DG.Tweening;

public class HeroSharePanel : BaseMonoBehaviour {

	//label
	UILabel timeTxt;
	UILabel channelTxt;
	UILabel nameTxt;
	UILabel majorTxt;
	UILabel cpiTxt;
	UILabel heroNameTxt;
	UILabel heroCpiTxt;

	//显示模型
	UITexture headTex;
	BaseAvatar bestModel;
	UISprite bestPan;
	UISprite ring;

	UILabel defaultTxt1;
	UILabel defaultTxt2;
	UILabel defaultTxt3;
	UILabel defaultTxt4;
	UILabel defaultTxt5;
	UILabel defaultTxt6;
	UILabel defaultTxt7;
	UILabel defaultTxt8;

	/// <summary>
	/// Caching here means initData can use the fields directly, but every path below must exist or
	/// GetComponent is called on a null transform.
	/// </summary>
	void Awake() {
		InitPanel();
	}
	void InitPanel() {
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		channelTxt = transform.FindChild("channelTxt").GetComponent<UILabel>();
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		majorTxt = transform.FindChild("majorTxt").GetComponent<UILabel>();
		cpiTxt = transform.FindChild("cpiTxt").GetComponent<UILabel>();

		heroNameTxt = transform.FindChild("bestModel/heroNameTxt").GetComponent<UILabel>();
		heroCpiTxt = transform.FindChild("bestModel/heroCpiTxt").GetComponent<UILabel>();

		headTex = transform.FindChild("HeadPanel/headTex").GetComponent<UITexture>();
		bestModel = transform.FindChild("bestModel").GetComponent<BaseAvatar>();
		// pan sits under bestModel and ring under pan, so these two lookups depend on the ones
		// before them.
		bestPan = bestModel.transform.FindChild("pan").GetComponent<UISprite>();
		ring = bestPan.transform.FindChild("ring").GetComponent<UISprite>();

		defaultTxt1 = transform.FindChild("Labels/Label1").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild("Labels/Label2").GetComponent<UILabel>();
		defaultTxt3 = transform.FindChild("Labels/Label3").GetComponent<UILabel>();
		defaultTxt4 = transform.FindChild("Labels/Label4").GetComponent<UILabel>();

		// Label5 is a child of bestModel, unlike the other captions under Labels.
		defaultTxt5 = transform.FindChild("bestModel/Label5").GetComponent<UILabel>();
		defaultTxt6 = transform.FindChild("Labels/Label6").GetComponent<UILabel>();

		defaultTxt7 = transform.FindChild("Labels/Label7").GetComponent<UILabel>();
		defaultTxt8 = transform.FindChild("Labels/Label8").GetComponent<UILabel>();

		defaultTxt1.text = Manager.Language.GetString("HeroSharePanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString("HeroSharePanel.defaultTxt2");
		defaultTxt3.text = Manager.Language.GetString("HeroSharePanel.defaultTxt3");
		defaultTxt4.text = Manager.Language.GetString("HeroSharePanel.defaultTxt4");
		defaultTxt5.text = Manager.Language.GetString("HeroSharePanel.defaultTxt5");
		defaultTxt6.text = Manager.Language.GetString("HeroSharePanel.defaultTxt6");
		defaultTxt7.text = Manager.Language.GetString("HeroSharePanel.defaultTxt7");
		defaultTxt8.text = Manager.Language.GetString("HeroSharePanel.defaultTxt8");
	}

	public void OnEnable() {

	}

	public void OnDisable() {
	}
	public void initData() {
		System.DateTime time = StringUtil.ConvertIntDateTime(Data.role.reg_time);
		// Year, month and day are joined with localized suffixes between them, and month and day
		// are not zero-padded, so March becomes 3, not 03.
		timeTxt.text = time.Year + Manager.Language.GetString("HeroSharePanel.timeTxt.1") + time.Month + Manager.Language.GetString("HeroSharePanel.timeTxt.2") + time.Day + Manager.Language.GetString("HeroSharePanel.timeTxt.3");
		channelTxt.text = Data.role.server_name;
		nameTxt.text = Data.role.role_name;
		majorTxt.text = HeroConstants.getTypeStr(Data.hero.master.baseInfo.weapon_type);
		// Concatenating with an empty string turns the number into text.
		cpiTxt.text = string.Empty + Data.role.cpi;
		heroNameTxt.text = HeroConstants.getHeroName(Data.hero.bestHero);
		heroCpiTxt.text = Data.hero.bestHero.cpi + string.Empty;
		Res.showLoginTexture(headTex, string.Empty + Data.role.icon);
		bestModel.show(Data.hero.bestHero.mod);
		bestModel.changeState = BaseAvatar.Action.stand;
		bestPan.spriteName = HeroConstants.getQualityPan(Data.hero.bestHero.quality);
		ring.spriteName = HeroConstants.getQualityRing(Data.hero.bestHero.quality);

		// Slots FormationItem1 to FormationItem15 read fightList at the same index, so fightList
		// needs an index 15, and index 0 is never read.
		for (int i = 1; i <= 15; i++) {
			GameObject formationItem = gameObject.transform.FindChild("items-/FormationItem" + i).gameObject;
			BaseAvatar model = formationItem.transform.FindChild("avatar").GetComponent<BaseAvatar>();
			// This local shadows the heroNameTxt field; it is the slot's own name label, not the
			// best hero's.
			UILabel heroNameTxt = formationItem.transform.FindChild("heroNameTxt").GetComponent<UILabel>();
			GameObject noneSign = formationItem.transform.FindChild("noneSign").gameObject;
			UISprite classSign = formationItem.transform.FindChild("classSign").GetComponent<UISprite>();

			UISprite frame = formationItem.GetComponent<UISprite>();

			// The stand state is set on every slot, including empty ones whose model is hidden
			// just below.
			model.changeState = BaseAvatar.Action.stand;

			// The as cast gives null both for an empty entry and for one that is not a HeroInfo,
			// and both go to the placeholder branch.
			var hero = Data.hero.fightList[i] as HeroInfo;
			if (hero != null) {
				model.gameObject.SetActive(true);
				model.show(hero.mod);
				heroNameTxt.text = HeroConstants.getHeroName(hero);
				noneSign.SetActive(false);
				classSign.gameObject.SetActive(true);
				classSign.spriteName = HeroConstants.getClassStr(hero.baseInfo);
				frame.spriteName = HeroConstants.getQualityPan(hero.quality);
			} else {
				// The frame sprite is not changed here, so an empty slot keeps whatever sprite it
				// had before.
				model.gameObject.SetActive(false);
				heroNameTxt.text = Manager.Language.GetString("HeroSharePanel.heroTxt");
				noneSign.SetActive(true);
				classSign.gameObject.SetActive(false);
			}
		}
	}

}
