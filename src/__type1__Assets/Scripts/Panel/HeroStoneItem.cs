/*
 * Displays one slot of a HeroStonePanel grid. show(pos, Lock) puts the slot into an empty or
 * locked state and records its index. show(HeroInfo) fills it from a hero, or clears it when the
 * hero is null. Clicking the slot while it holds a hero makes the panel clear other selections and
 * show this hero's details, then highlights the slot and hides its red marker. checkTip shows that
 * red marker only for an unselected hero whose pid appears in Data.hero.stoneTipHero.
 */
using System;
using System.Text;
using UnityEngine;
 
public class HeroStoneItem : BaseMonoBehaviour {
	public UISprite major;
	public BaseAvatar Avatar;
	public UILabel heroNameTxt;
	public UILabel cpiTxt;
	public GameObject nameBg;
	public GameObject red;
	public UISprite starBox;
	public UISprite star;
	public UILabel starLabel;
	public UILabel skillLabel;

	public GameObject select;
	public GameObject selectSign;

	public HeroInfo info;
	public GameObject con;
	public HeroStonePanel panel;
	
	public bool isLock;
	public GameObject lockImg;
	public UISprite ring;
	
	public UISprite classSign;
	public int index;

    public void Awake() {
		UIEventListener.Get(con).onClick = onClick;
	}
	
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(info != null) {
			showSelect();
		}
	}
	
	public void showSelect(){
		panel.hideSelect();
		panel.showSelectInfo(info,this);
		select.SetActive(true);
		selectSign.SetActive(true);
		red.SetActive(false);
	}
	
	/// <summary>
	/// Hides all hero visuals. When the slot is locked, the name label shows the level from the
	/// HeroNumList entry for pos if there is one, or a fallback text otherwise.
	/// </summary>
	public void show(int pos,bool Lock){
		isLock = Lock;
		lockImg.SetActive(isLock);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(false);
		nameBg.SetActive(false);
		starBox.gameObject.SetActive(false);
		skillLabel.gameObject.SetActive(false);
		red.SetActive(false);
		
		if(isLock){
			hero_num num = (hero_num)Cache.HeroNumList[pos];
			if(num != null){
				heroNameTxt.text =string.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"),num.level);
			}else{
				heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state2");
			}
		}
		cpiTxt.text =string.Empty;
		index = pos;
	}
	
	public void show(HeroInfo hinfo){
		// show(HeroInfo) does not change isLock; it reuses the value set by the last show(pos,
		// Lock) call.
		lockImg.SetActive(isLock);
		
		info = hinfo;

		if(hinfo == null) {
			hideHero();
			return;
		}
		
		if(hinfo.pos > 0){
			UISprite sp = GetComponent<UISprite>();
			sp.spriteName = "StoneTable";
			UISprite sp2 = select.GetComponent<UISprite>();
			sp2.spriteName = "StoneTableclick";
		}
		
		nameBg.SetActive(true);
		// Adds "+" and the upgrade level only when it is positive; for example, upgrade_level 2
		// shows the hero name followed by "+2".
		heroNameTxt.text = info.upgrade_level>0?HeroConstants.getHeroName(info.name, info.quality)+"+"+info.upgrade_level:HeroConstants.getHeroName(info.name, info.quality);
		Avatar.gameObject.SetActive(true);
		Avatar.show(hinfo.mod);
		
		major.spriteName = "type"+info.baseInfo.weapon_type;
		major.gameObject.SetActive(true);
		
		cpiTxt.gameObject.SetActive(true);
		cpiTxt.text = ""+hinfo.cpi;
		
		checkTip();
		
		skillLabel.text = string.Format(Manager.Language.GetString("HeroStonePanel.skillLabel"),info.skill_level);
		skillLabel.gameObject.SetActive(info.skill_level>1);

		starLabel.text =  info.getWakeLevel()+"";
		starBox.gameObject.SetActive(info.wake_level > 0);
		// The ring and star sprites come from star_step: a star_step of 0 uses "Ring1" and
		// "Star0".
		starBox.spriteName = "Ring"+(info.star_step+1);
		star.spriteName = "Star"+info.star_step;

		classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);

		ring.gameObject.SetActive(!GlobalTools.isBanshu);
	}
	
	private void hideHero() {
		hideSelect();
		starBox.gameObject.SetActive(false);
		lockImg.SetActive(false);
		major.gameObject.SetActive(false);
		Avatar.gameObject.SetActive(false);
		heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state4");
		cpiTxt.gameObject.SetActive(false);
		ring.gameObject.SetActive(false);
	}
	
	public void hideSelect(){
		select.SetActive(false);
		selectSign.SetActive(false);
	}
	
	public void checkTip() {
		// Skipped while the slot is selected, so the red marker that showSelect hid is not shown
		// again over the selection.
		if (!select.gameObject.activeSelf && info != null) {
			red.SetActive(Data.hero.stoneTipHero.IndexOf(info.pid) != -1);
		}
	}
}
