/*
 * One slot in a hero list, driven by either a NewFormationPanel or a RuneSetPanel held in its
 * fields. One show overload fills the slot with a hero, or empties it when given null. The other
 * two overloads draw a locked or empty slot for a list position. Clicking a slot that holds a hero
 * hides its tip and asks the owning panel to clear all selections and show this hero. The slot
 * then turns on its own selection markers. info is the shared state: while it is null the slot
 * counts as empty, and clicks and rune tips do nothing.
 */
using UnityEngine;


public class HeroUpItem : BaseMonoBehaviour {

    public GameObject lockImg;
    public UISprite major;
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UILabel cpiTxt;
    public GameObject nameBg;
    public TipSign tip;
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
    public RuneSetPanel runeSetPanel;

    public void Awake() {
        UIEventListener.Get(con).onClick = onClick;
    }

    public void OnDestroy() {
    }

    void onClick(GameObject go) {
        if (info != null) {
            if (tip) tip.hide();
            showSelect();
        }
    }

    /// <summary>
    /// Each parent that is set first clears selection on every slot and then shows this hero. The
    /// markers are turned on after that clearing so they stay visible. If both parents are set,
    /// both are updated.
    /// </summary>
    void showSelect() {
        if (formation != null) {
            formation.hideSelect();
            formation.showSelectInfo(info);
            select.SetActive(true);
            selectSign.SetActive(true);
        }
        if (runeSetPanel != null) {
            runeSetPanel.hideSelect();
            runeSetPanel.showSelectInfo(info);
            select.SetActive(true);
            selectSign.SetActive(true);
        }
    }
    /// <summary>
    ///  显示空位和锁定
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="Lock"></param>
    public void show(int pos, bool Lock) { 
        
        
        isLock = Lock;
        lockImg.SetActive(isLock);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        ring.gameObject.SetActive(false);
        // A locked slot looks up its unlock entry in Cache.HeroNumList by position. If an entry is
        // found, its level is formatted into the name label; otherwise a fallback string is used.
        if (isLock) {
            hero_num hero_num = (hero_num)Cache.HeroNumList[pos];
            if (hero_num!=null)heroNameTxt.text = string.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"), hero_num.level);
            else heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state2");
            tip.hide();
        }
        
        cpiTxt.text = "";
        index = pos;
    }

    public void show(HeroInfo hinfo, bool first=false) {
        if (hinfo == null) {
            info = null;
            hideHero();
            return;
        }
        if (tip) tip.hide();
        info = hinfo;
        nameBg.SetActive(true);
        // A positive upgrade_level adds a suffix to the name, so a hero with upgrade_level 2 shows
        // as "Name+2"; at 0 only the name is shown.
        heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality)+"+"+info.upgrade_level : HeroConstants.getHeroName(info.name, info.quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show(hinfo.mod);
        major.spriteName = "type" + info.baseInfo.weapon_type;
        major.gameObject.SetActive(true);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = "" + hinfo.cpi;
        starLabel.text = info.getWakeLevel() + "";
        // The wake count box is shown only when wake_level is above 0. For example, star_step 1
        // selects ring sprite "Ring2" and star sprite "Star1".
        starBox.gameObject.SetActive(info.wake_level > 0);
        starBox.spriteName = "Ring" + (info.star_step+1);
        star.spriteName = "Star" + info.star_step;
        classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
        ring.gameObject.SetActive(! GlobalTools.isBanshu); 
        
        // A later refresh (first false) always selects this slot, and only index 0 goes on to
        // enable its drag scroll view. On the first fill, only the slot at index 1 becomes
        // selected.
        if (!first) {
            showSelect();
            if (index != 0)return;
            UIDragScrollView uIScrollViewCenterOnChild = con.GetComponent<UIDragScrollView>();
            if (uIScrollViewCenterOnChild) {
                uIScrollViewCenterOnChild.enabled = true;
            }
        } else {
            if (index == 1) {
                showSelect();   
            }
        }
    }

    /// <summary>
    /// Unlike the two-argument overload, this one keeps the current isLock value, always hides the
    /// tip and never sets the name label.
    /// </summary>
    public void show(int pos) {
        lockImg.SetActive(isLock);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        ring.gameObject.SetActive(false);
        tip.hide();

        cpiTxt.text = "";
        index = pos;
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
        // An empty slot always shows its tip, using state 1 with the second flag set.
        tip.show(1,true);
    }

    public void hideSelect() {
        select.SetActive(false);
        selectSign.SetActive(false);
    }
    public void showCpi(HeroInfo minfo) {
        if (minfo == null) return;
        // The number is updated only while the label is active, so an emptied slot keeps its label
        // hidden.
        if (cpiTxt.gameObject.activeSelf) 
            cpiTxt.text = "" + minfo.cpi;


    }

    public void checkRuneTip() {
        // Only an unselected slot that holds a hero gets a rune tip. The state is 1 when the
        // hero's pid is a key in runeTipList and 0 otherwise.
        if (!select.gameObject.activeSelf && info != null) {
            tip.show(Data.worldwarrune.runeTipList.ContainsKey(info.pid) ? 1 : 0);
        }
    }

    public void hideTip() {
        tip.hide();
    }

}
