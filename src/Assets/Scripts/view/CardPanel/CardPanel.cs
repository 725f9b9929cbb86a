/*
 * Displays a hero card panel. It localizes its fixed labels once in Awake, routes button clicks,
 * and fills the view from either a hero definition (hero_info) or an owned hero (HeroInfo).
 * show(HeroInfo) first runs show(hero_info) on the hero's baseInfo, then overwrites level, model,
 * name, stats, stars and the skill list with the owned hero's values. Each show sends a
 * comment-count request over the socket, and onComment writes the reply only while the panel is
 * enabled. showWow separately reveals the wow block and selects the second tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LitJson;

public class CardPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject sayBtn;
    public GameObject tabBtn1;
    public GameObject tabBtn2;
	public GameObject tabBtn3;
    public GameObject explainBtn;
    public GameObject explainOkBtn;
    public GameObject explainPanel;
    public GameObject newSign;
	public GameObject kingSign;
	public UISprite qualitySign;
	public UISprite majorSign;
	public MovieAvatar avatar;

    public CardComboScrollView comboScrollView;

    /// <summary>
    /// Holds the "star" child of each of the five starGray slots, filled in Awake in the same order
    /// as starBoxList, so index i in both lists is the same slot.
    /// </summary>
    private ArrayList starList;
    private ArrayList starBoxList;
    public UIGrid starGrid;
    public CardSkillList sroll;
    
    /// <summary>
    /// The hero_info last passed to show(hero_info). onComment and the say button read it, so it
    /// must be set before a comment-count reply arrives or the button is clicked.
    /// </summary>
    private hero_info snfo;

    public UILabel heroNameTxt;
    public UILabel heroNameTxt2;
    public UILabel levelTxt;
    public UILabel majorTxt;
    public UILabel descTxt;
    public UILabel quoteTxt;
    public UILabel countTxt;
    public UILabel cpiTxt;
    public UILabel hpTxt;
    public UILabel atkTxt;
    public UILabel defTxt;
    public UILabel speedTxt;
    public UILabel zhunTxt;
    public UILabel dodgeTxt;
    public UILabel baoTxt;
    public UILabel renTxt;
    public UILabel gemTxt;

    public GameObject wow;
    public UILabel wowLevelTxt;
    public UILabel wowStrengthTxt;
    public UILabel wowPowerTxt;
    public UILabel wowSpeedTxt;

    /***********语言包**********/
    UILabel explainBtnTxt;	//说明按钮Text
    UILabel sayBtnTxt; 		//点评按钮Text
    UILabel explainPanelTitle;	//勇者说明Title
    UILabel explainOkBtnTxt; //勇者说明面板确定按钮Text
    UILabel wowStrength;
    UILabel wowPower;
    UILabel wowSpeed;
    UILabel wowLevel;

    /// <summary>
    /// Resolves the localized child labels by fixed hierarchy paths, then fills them. It must run
    /// before InitDefaultUIlabel, which writes to every label found here.
    /// </summary>
    void InitPanel()
    {
        explainBtnTxt = explainBtn.transform.FindChild("Label").GetComponent<UILabel>();
        sayBtnTxt = sayBtn.transform.FindChild("Label").GetComponent<UILabel>();
        explainPanelTitle = explainPanel.transform.FindChild("yellowLight/titleTxt").GetComponent<UILabel>();
        explainOkBtnTxt = explainOkBtn.transform.FindChild("Label").GetComponent<UILabel>();
        wowStrength = wowStrengthTxt.transform.Find("strength").GetComponent<UILabel>();
        wowPower = wowPowerTxt.transform.Find("power").GetComponent<UILabel>();
        wowSpeed = wowSpeedTxt.transform.Find("speed").GetComponent<UILabel>();
        wowLevel = wowLevelTxt.transform.Find("level").GetComponent<UILabel>();

        InitDefaultUIlabel();
    }

    //初始化赋值
    private void InitDefaultUIlabel()
    {
        explainBtnTxt.text = Manager.Language.GetString("CardPanel.explainBtnTxt");
        sayBtnTxt.text = Manager.Language.GetString("CardPanel.sayBtnTxt");
        explainPanelTitle.text = Manager.Language.GetString("CardPanel.explainPanelTitle");
        explainOkBtnTxt.text = Manager.Language.GetString("BtnEnsure");
        wowStrength.text = Manager.Language.GetString("CardPanel.wowStrength");
        wowPower.text = Manager.Language.GetString("CardPanel.wowPower");
        wowSpeed.text = Manager.Language.GetString("CardPanel.wowSpeed");
        wowLevel.text = Manager.Language.GetString("CardPanel.wowLevel");
        
        //勇者说明面板文字
        for (int i = 1; i <= 5; i++)
        {
            UILabel label = explainPanel.transform.FindChild(string.Format("Label{0}", i)).GetComponent<UILabel>();
            label.text = Manager.Language.GetString(string.Format("CardPanel.explainTxt.{0}", i));
        }

        //标题按钮文字
        List<GameObject> tabBtnList = new List<GameObject>(){ tabBtn1, tabBtn2, tabBtn3 };
        // Language keys are numbered from 1, so index i reads key i + 1. The gray label copies the
        // highlight text so both toggle states show the same string.
        for (int i = 0; i < tabBtnList.Count; i++)
        {
            UILabel highLightLabel = tabBtnList[i].transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
            UILabel grayLabel = tabBtnList[i].transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
            highLightLabel.text = Manager.Language.GetString(string.Format("CardPanel.tabBtnTxt.{0}", i + 1));
            grayLabel.text = highLightLabel.text;
        }

        //界面上的属性
        Transform baseText = transform.FindChild("bg/skill/Sprite/Grid1");
        baseText.GetChild(0).GetComponent<UILabel>().text = Manager.Language.GetString("CardPanel.cpi");
        // Child 0 gets the cpi text above. Each remaining child uses its own GameObject name as
        // the key suffix, so a child named "hp" reads "Equip.prop.hp".
        for (int i = 1; i < baseText.childCount; i++)
        {
            UILabel texts = baseText.GetChild(i).GetComponent<UILabel>();
            texts.text = Manager.Language.GetString(string.Format("Equip.prop.{0}", texts.gameObject.name));
        }
    }

    /// <summary>
    /// Labels are localized before any listener is attached. tabBtn1 and tabBtn2 are routed to
    /// ButtonClick but match no branch there, so their clicks only play the click sound.
    /// </summary>
    public void Awake()
    {
        //初始化语言包
        InitPanel();

        UIEventListener.Get(backBtn).onClick = ButtonClick;
        UIEventListener.Get(sayBtn).onClick = ButtonClick;
        UIEventListener.Get(tabBtn1).onClick = ButtonClick;
        UIEventListener.Get(tabBtn2).onClick = ButtonClick;
        UIEventListener.Get(explainBtn).onClick = ButtonClick;
        UIEventListener.Get(explainOkBtn).onClick = ButtonClick;
        starList = new ArrayList();
        starBoxList = new ArrayList();
        for (int i = 1; i <= 5; i++)
        {
			GameObject star = transform.FindChild("bg/Grid/starGray" + i + "/star").gameObject;
            starList.Add(star);

			GameObject starGrays = transform.FindChild("bg/Grid/starGray" + i).gameObject;
			starBoxList.Add(starGrays);
        }
    }

    /// <summary>
    /// The comment-count callback is registered only while the panel is enabled and removed in
    /// OnDisable. Replies that arrive while it is hidden are not handled here.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Comment_getCount, onComment);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Comment_getCount, onComment);
        }
    }

    /// <summary>
    /// The shown total is the server count plus any cached count for the current hero. For example,
    /// a server count of 12 with a cached count of 3 formats 15 into the CardPanel.countTxt string.
    /// With no cached entry, c stays 0.
    /// </summary>
    private void onComment(JsonData msg)
    {
        hero_comment hc = (hero_comment)Cache.HeroCommentList[snfo.uid];
        int c = 0;
        if (hc != null)
        {
            c = hc.count;
        }

        int count = (int)msg["data"]["count"];
        countTxt.text = string.Format(Manager.Language.GetString("CardPanel.countTxt"), (count + c));
    }

    void ButtonClick(GameObject go)
    {

		SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Closing hides the panel and then asks main to check whether a new-hero display should
        // follow.
        if (go == backBtn)
        {
            gameObject.SetActive(false);
			main.checkNewHeroShow();
        }
        else if (go == sayBtn)
        {
			main.showBBSPanel(snfo);
        }else if(go == explainBtn)
        {
            explainPanel.SetActive(true);
        }else if(go == explainOkBtn)
        {
            explainPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Lights star i when the wake level exceeds i, so wake level 3 shows stars 0, 1 and 2. Every
    /// star gets the same sprite, "Star" followed by star_step.
    /// </summary>
    private void showStarBox(HeroInfo info)
    {
        for (int i = 0; i < starBoxList.Count; i++)
        {
			GameObject item = (GameObject)starList [i];
			item.SetActive (info.getWakeLevel() > i);
			UISprite sprite = item.GetComponent<UISprite>();
			sprite.spriteName = "Star" + info.star_step;
        }
    }

    /// <summary>
    /// Resets the view to the first tab with the wow block hidden, requests the comment count for
    /// info.uid, and fills every field from the definition alone.
    /// </summary>
    public void show(hero_info info)
    {
        gameObject.SetActive(true);
        wow.gameObject.SetActive(false);
        tabBtn1.GetComponent<UIToggle>().value = true;

        JsonData msg = new JsonData();
        msg["id"] = info.uid;
        Socket.Send(CMD.Comment_getCount, msg, null);
        snfo = info;
        // A nonzero sp_weapon_type looks up the special weapon type and shows the weapon's name
        // followed by that type's name in brackets. Otherwise the text is cleared.
        if (info.sp_weapon_type!=0)
        {
            hero_sp_weapon_type sp_weapon = (hero_sp_weapon_type)Cache.HeroSpWeaponTypeList[info.sp_weapon_type];
            gemTxt.text = HeroConstants.getHeroName(info.weapon,info.appraise) + " (" + sp_weapon.name + ")";
        }
        else
        {
            gemTxt.text = "";
        }

        qualitySign.spriteName = HeroConstants.getClassStr(info);
        qualitySign.gameObject.SetActive(!GlobalTools.isBanshu);
        majorSign.spriteName = "type" + info.weapon_type;
        avatar.show(info.model);
		avatar.changeState = BaseAvatar.Action.stand;

        heroNameTxt.text = HeroConstants.getHeroName(info);
        newSign.SetActive(info.is_new == 1);
        descTxt.text = info.hero_desc;
        quoteTxt.text = info.quote;

        heroNameTxt2.text = "—— " + info.name;
        string levelStr = "";
        // A hero definition has no level of its own, so the label always shows 1 here.
        levelTxt.text = levelStr + "1";

        sroll.removeItems();
        // Reads the properties hero_skill_1 to hero_skill_8 by reflection and stops at the first
        // zero id, so any skill after an empty slot is not listed. Definition skills are added
        // unlocked, at level 1, with the definition's atk.
        for (int i = 1; i <= 8; i++)
        {
            PropertyInfo prop = info.GetType().GetProperty("hero_skill_" + i);
            int id = (int)prop.GetValue(info, null);
            if (id == 0) { break; }
            sroll.addItem((Skill_info)Cache.SkillInfo[id], false, 1, info.atk);
        }
        sroll.Reposition();

        cpiTxt.text = StringUtil.format(info.comprehensive);
        hpTxt.text = StringUtil.format(info.hp);
        atkTxt.text = StringUtil.format(info.atk);
        // Secondary stats are shown as 0 for a bare definition. show(HeroInfo) overwrites them
        // with real values.
        defTxt.text = 0 + "";
        speedTxt.text = 0 + "";
        zhunTxt.text = 0 + "";
        dodgeTxt.text = 0 + "";
        baoTxt.text = 0 + "";
        renTxt.text = 0 + "";
		kingSign.SetActive(info.king_limit == 1);


        majorTxt.text = info.race + "/" + info.born + "/" + HeroConstants.getSexStr(info.sex) + "/" + info.emotion;
        
        // A freshly constructed HeroInfo supplies default wake level and star step, so the stars
        // reflect no owned progress.
        showStarBox(new HeroInfo());
        sayBtn.gameObject.SetActive(true);

        comboScrollView.removeItems();
        // The combo tab is shown only when at least one co-skill id is nonzero, and each nonzero
        // id adds one entry.
        if (info.co_skill_1 == 0 && info.co_skill_2 == 0)
        {
            tabBtn3.gameObject.SetActive(false);
        }
        else
        {
            tabBtn3.gameObject.SetActive(true);
            if (info.co_skill_1 != 0)
            {
                comboScrollView.addItem(info.co_skill_1);
            }
            if (info.co_skill_2 != 0)
            {
                comboScrollView.addItem(info.co_skill_2);
            }
        }
        comboScrollView.Reposition();
    }

    /// <summary>
    /// The order matters: the base show resets the tabs, the skills and the comment request, and
    /// the lines after it override those fields with the owned hero's data.
    /// </summary>
    public void show(HeroInfo hero)
    {
        wow.gameObject.SetActive(false);
        
        //显示基本信息。
        show(hero.baseInfo);
    
        string levelStr = "";
        levelTxt.text = levelStr + hero.level;
		avatar.show(hero.mod);
        // An upgrade level above zero appends "+N" to the name, so an upgrade level of 2 gives
        // "Name+2".
        heroNameTxt.text = hero.upgrade_level > 0 ? 
                            HeroConstants.getHeroName(hero.name,hero.quality) + "+" + hero.upgrade_level : 
                            HeroConstants.getHeroName(hero.name,hero.quality);
        
        cpiTxt.text = StringUtil.format(hero.cpi);
        hpTxt.text = StringUtil.format(hero.hp);
        atkTxt.text = StringUtil.format(hero.atk);
        defTxt.text = StringUtil.format(hero.def);
        speedTxt.text = StringUtil.format(hero.speed);
        zhunTxt.text = StringUtil.format(hero.hit);
        dodgeTxt.text = StringUtil.format(hero.dodge);
        baoTxt.text = StringUtil.format(hero.crit);
        renTxt.text = StringUtil.format(hero.tenacity);
        
        showStarBox(hero);

        sroll.removeItems();
        for (int i = 1; i <= 8; i++)
        {
            PropertyInfo prop = hero.baseInfo.GetType().GetProperty("hero_skill_" + i);
            int id = (int)prop.GetValue(hero.baseInfo, null);
            if (id == 0) { break; }            
            // Skills past open_skill are listed as locked. For example, open_skill 3 locks skills
            // 4 to 8. Every skill uses the hero's shared skill_level and atk.
            bool isLock = i>hero.open_skill;
            sroll.addItem((Skill_info)Cache.SkillInfo[id], isLock, hero.skill_level, hero.atk);
        }
        sroll.Reposition();

        //界面换装时不能点评
        sayBtn.gameObject.SetActive(hero.master != 1);
    }

    /// <summary>
    /// Shows the wow block and switches to the second tab. Level is written as "Lv.N", and power
    /// and speed go through StringUtil.formatCount.
    /// </summary>
    public void showWow(int level, int stamina,int power,int speed)
    {
        wow.SetActive(true);
        tabBtn2.GetComponent<UIToggle>().value = true;


        wowLevelTxt.text = string.Format("Lv.{0}", level);
        wowPowerTxt.text = StringUtil.formatCount(power);
        wowSpeedTxt.text = StringUtil.formatCount(speed);
        // Stamina is measured against a fixed maximum of 100. For example, stamina 40 shows
        // "40/100" and sets the progress sprite's fill to 0.4.
        wowStrengthTxt.text = string.Format("{0}/{1}",stamina,100);
        UISprite sprite = wowStrengthTxt.transform.Find("progress").GetComponent<UISprite>();
        sprite.fillAmount = ((float)stamina / 100);
    }
}
