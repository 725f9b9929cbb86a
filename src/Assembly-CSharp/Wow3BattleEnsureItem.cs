/*
 * Renders one hero slot of a troop in the attack confirmation panel. Child widgets are looked up
 * once. After that, show fills the name, avatar, weapon-type sprite, level and wake-star sprites
 * from a NewTroopHeroInfo, or blanks the slot when heroid is 0. showLock sets isLock and the lock
 * caption, but show is what toggles lockTxt from isLock, so a caller must call showLock before
 * show for the caption to appear. Both public methods run Awake themselves, so they work even if
 * Unity has not yet awakened the object.
 */
using UnityEngine;

public class Wow3BattleEnsureItem : BaseMonoBehaviour
{
    private GameObject lockImg;
    //英雄
    private UISprite major; //兵种
    private BaseAvatar Avatar; //头像
    private GameObject nameBg;
    private UILabel heroNameTxt; //名字
    private UILabel cpiTxt; //战力
    private UILabel strengthTxt; //体力
    private UILabel levelTxt; //等级

    private UISprite starBox;
    private UISprite star;
    private UISprite ring;
    private UISprite classSign;
    private UILabel starLabel;

    public bool isLock = false;
    private UILabel lockTxt;

    /// <summary>
    /// Guards InitPanel so the child lookups run once, whether Awake is triggered by Unity or
    /// called from show or showLock.
    /// </summary>
    private bool initAwake = false;

    private void Awake()
    {
        if (initAwake)
            return;
        InitPanel();
        initAwake = true;
    }

    private void InitPanel()
    {
        lockImg = transform.Find("lockImg").gameObject;
        //英雄
        heroNameTxt = transform.FindChild("heroNameTxt").GetComponent<UILabel>();
        cpiTxt = transform.FindChild("cpiTxt").GetComponent<UILabel>();
        strengthTxt = transform.FindChild("strengthTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("levelTxt").GetComponent<UILabel>();
        major = transform.Find("major").GetComponent<UISprite>();
        Avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();
        nameBg = transform.Find("nameBg").gameObject;
        starBox = transform.Find("starBox").GetComponent<UISprite>();
        star = transform.Find("starBox/star").GetComponent<UISprite>();
        ring = transform.Find("ring").GetComponent<UISprite>();
        classSign = transform.Find("ring/class").GetComponent<UISprite>();
        starLabel = transform.Find("starBox/starLabel").GetComponent<UILabel>();
        lockTxt = transform.FindChild("lockTxt").GetComponent<UILabel>();
    }

    public void show(WorldWarData.NewTroopHeroInfo info)
    {
        if (!initAwake)
        {
            Awake();
        }
        lockTxt.gameObject.SetActive(isLock);
        // A heroid of 0 marks an empty slot, and showNone hides the hero widgets. lockTxt
        // visibility was already set above, so an empty slot can still show its lock caption.
        if (info.heroid == 0)
        {
            showNone();
            return;
        }
        nameBg.SetActive(true);
        // Appends the upgrade level after a plus sign only when it is positive; for example,
        // upgrade_level 3 gives the hero name followed by "+3".
        heroNameTxt.text = info.hInfo.upgrade_level > 0 ? HeroConstants.getHeroName(info.hInfo.name, info.hInfo.quality) + "+" + info.hInfo.upgrade_level : HeroConstants.getHeroName(info.hInfo.name, info.hInfo.quality);
        Avatar.gameObject.SetActive(true);
        Avatar.show(info.hInfo.mod);
        major.spriteName = "type" + info.hInfo.baseInfo.weapon_type;
        major.gameObject.SetActive(true);
        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = info.num.ToString();
        levelTxt.gameObject.SetActive(true);
        levelTxt.text = string.Format(Manager.Language.GetString("Wow3ArmyItem.levelTxt"), info.level);

        starLabel.text = "" + info.hInfo.getWakeLevel();
        starBox.gameObject.SetActive(info.hInfo.wake_level > 0);
        // The ring sprite is one step ahead of the star sprite: star_step 2 selects "Ring3" and
        // "Star2".
        starBox.spriteName = "Ring" + (info.hInfo.star_step + 1);
        star.spriteName = "Star" + info.hInfo.star_step;
        classSign.spriteName = HeroConstants.getClassStr(info.hInfo.baseInfo);
    }

    public void showLock(WorldWarData.NewTroopInfo info)
    {
        if (!initAwake)
        {
            Awake();
        }
        isLock = true;
        // Substring(4) drops the first four characters of the object name. The panel finds slots
        // by the names "Item1", "Item2" and so on, so "Item4" passes "4" next to the troop id.
        lockTxt.text = string.Format(Manager.Language.GetString("Wow3ArmyItem.lockTxt"), info.id, gameObject.name.Substring(4));
    }

    private void showNone()
    {
        starBox.gameObject.SetActive(false);
        lockImg.SetActive(false);
        major.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        nameBg.SetActive(false);
        heroNameTxt.text = "";
        cpiTxt.gameObject.SetActive(false);
        ring.gameObject.SetActive(false);
        levelTxt.gameObject.SetActive(false);
    }
}
