/*
 * Shows details for one of five numbered types, picked with five buttons, and lets the player
 * choose that type as master or level it up. Static text and numbers come from Cache tables; the
 * player's per-type level, cpi and master come from Data.equip.majorInfo. Awake hooks up the
 * clicks and the tip table. OnEnable registers server callbacks and then asks for the current
 * info. Each reply writes into Data.equip.majorInfo and then calls show, which redraws the labels
 * and ends with showTips. The ok and up buttons send requests for whatever type show last stored
 * in _type.
 */
using UnityEngine;
using LitJson;

public class HeroMajorPanel1 : BaseMonoBehaviour
{

    public UnityEngine.GameObject smallCloseBtn;
    public UnityEngine.GameObject equip1;
    public UnityEngine.GameObject equip2;
    public UnityEngine.GameObject equip3;
    public UnityEngine.GameObject equip4;
    public UnityEngine.GameObject equip5;
    public TipSign tipSign1;
    public TipSign tipSign2;
    public TipSign tipSign3;
    public TipSign tipSign4;
    public TipSign tipSign5;
    public UIButton okBtn;
    public UIButton upBtn;
    public UISprite major;
    public BaseAvatar avatar;
    /// <summary>
    /// Keys 1 to 5 are the same type numbers that show and showTips use, so tipList[type] finds the
    /// sign for a type.
    /// </summary>
    System.Collections.Hashtable tipList;             //红点列表
    public UnityEngine.GameObject mainSign;
    public UnityEngine.GameObject auxSign;
    public UILabel introDesc1Txt;
    public UILabel introDesc2Txt;
    public UILabel introDesc3Txt;
    public UILabel majorPromoteTxt;
    public UILabel majorEffectTxt;
    public UILabel majorNeedTxt;
    public UILabel majorLevelTxt;

    private UILabel title;
    private UILabel okBtnTxt;
    private UILabel upBtnTxt;
    private UILabel defaultTxt1;
    private UILabel defaultTxt2;
    private UILabel titleTxt;

    /// <summary>
    /// Type currently on screen. Set by show and by onUp, and read when the ok and up buttons build
    /// their requests.
    /// </summary>
    int _type = 1;

    private void InitPanel()
    {
        // All these child paths must exist under the panel, or the GetComponent calls fail before
        // the labels get their text.
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("descTxt").GetComponent<UILabel>();
        upBtnTxt = upBtn.transform.FindChild("descTxt").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("formation/mbg5/desc2Txt").GetComponent<UILabel>();
        defaultTxt2 = transform.FindChild("formation/mbg5/desc3Txt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("formation/mbg5/titleBgSp/titleTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }
    private void InitDefaultUIlabel()
    {
        this.title.text = Manager.Language.GetString("HeroMajorPanel1.title");

        this.okBtnTxt.text = Manager.Language.GetString("HeroMajorPanel1.okBtnTxt");
        this.upBtnTxt.text = Manager.Language.GetString("BtnLevelUp");
        this.defaultTxt1.text = Manager.Language.GetString("HeroMajorPanel1.defaultTxt1");
        this.defaultTxt2.text = Manager.Language.GetString("HeroMajorPanel1.defaultTxt2");
        this.mainSign.GetComponent<UILabel>().text = Manager.Language.GetString("HeroMajorPanel1.mainSign");
        this.auxSign.GetComponent<UILabel>().text = Manager.Language.GetString("HeroMajorPanel1.auxSign");
        this.titleTxt.text = Manager.Language.GetString("HeroMajorPanel1.titleTxt");
    }

	public void Awake () 
    {
        InitPanel();
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(equip1).onClick = onClick;
        UIEventListener.Get(equip2).onClick = onClick;
        UIEventListener.Get(equip3).onClick = onClick;
        UIEventListener.Get(equip4).onClick = onClick;
        UIEventListener.Get(equip5).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(upBtn.gameObject).onClick = onClick;
        // The tip signs are filled in once here and never rebuilt, so showTips relies on all five
        // entries being present.
        tipList = new System.Collections.Hashtable();
        tipList.Add(1, tipSign1);
        tipList.Add(2, tipSign2);
        tipList.Add(3, tipSign3);
        tipList.Add(4, tipSign4);
        tipList.Add(5, tipSign5);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            // The callbacks are registered before the request goes out so that the getWeaponTypes
            // reply has a handler.
            this.Socket.addCallBack(CMD.RoleTeam_getWeaponTypes, onInfo);
            this.Socket.addCallBack(CMD.RoleTeam_setWeaponType, onType);
            this.Socket.addCallBack(CMD.RoleTeam_upWeaponType, onUp);
            Socket.Send(CMD.RoleTeam_getWeaponTypes);
        }

        // Draws type 1 at once. If majorInfo has not arrived yet, only the static part is filled
        // in until onInfo redraws.
        this.show(1);

        
    }
		
    void OnDisable()
    {
        if (Socket)
        {
            this.Socket.removeCallBack(CMD.RoleTeam_getWeaponTypes, onInfo);
            this.Socket.removeCallBack(CMD.RoleTeam_setWeaponType, onType);
            this.Socket.removeCallBack(CMD.RoleTeam_upWeaponType, onUp);   
            // The majorTip reset only happens when Socket is present, in the same branch as the
            // callback removal.
            Data.equip.majorTip = 0;
        }
    }

    void onUp(LitJson.JsonData msg)
    {
        // The upgraded type from the reply becomes the current type, so the panel switches to the
        // type that was levelled.
        _type = (int)msg["data"]["type"];
        EquipData.MajorList major = Data.equip.majorInfo.getMajorByType(_type);
        major.level = (int)msg["data"]["level"];
        major.cpi = (int)msg["data"]["cpi"];
        // The updated level and cpi are written back with setMajorByType before the redraw, so
        // show reads the new values.
        Data.equip.majorInfo.setMajorByType(_type, major);
        show(_type);
    }

    void onType(LitJson.JsonData msg)
    {
        Tip.show(Manager.Language.GetString("HeroMajorPanel1.onType.tip"), 20);
        // Only master changes here. The redraw keeps the current type, and show then flips the
        // main and aux signs and the ok button for it.
        Data.equip.majorInfo.master = (int)msg["data"]["master"];
        show(_type);
    }

    void onInfo(LitJson.JsonData msg)
    {
        // Replaces the stored info with the server data. It is the first moment show can fill in
        // the level-dependent labels.
        Data.equip.initMajorInfo(msg["data"]);
        show(_type);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (smallCloseBtn == go)
        {
            BaseMonoBehaviour.main.hideMajor();
            // Closing the panel hands control back to the heroes panel, opened with argument 0.
            BaseMonoBehaviour.main.showHerosPanel(0);
        }
        else if (go == equip1)
        {
            show(1);
        }
        else if (go == equip2)
        {
            show(2);
        }
        else if (go == equip3)
        {
            show(3);
        }
        else if (go == equip4)
        {
            show(4);
        }
        else if (go == equip5)
        {
            show(5);
        }
        else if (go == okBtn.gameObject)
        {
            JsonData json = new JsonData();
            json["type"] = _type;
            // Sends the current _type, meaning the type last passed to show.
            Socket.Send(CMD.RoleTeam_setWeaponType, json); 
        }
        else if (go == upBtn.gameObject)
        {
            JsonData json = new JsonData();
            json["type"] = _type;
            Socket.Send(CMD.RoleTeam_upWeaponType, json);
        }
    }

    public void show(int type)
    {
        // Stored first, so any later button press refers to this type even if the rest of the
        // method returns early.
        _type = type;
        weapon_type_info info = (weapon_type_info)Cache.WeaponTypeInfoListList[type];
        // The representative hero id is kept as a value that must be converted to an int before it
        // can be used as a HeroList key.
        hero_info representative = (hero_info)Cache.HeroList[System.Convert.ToInt32(info.representative)];

        introDesc1Txt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.introDesc1Txt"),
            HeroConstants.getTypeStr(type), HeroConstants.getHeroName(representative), info.position);
        introDesc2Txt.text = info.specialty;
        introDesc3Txt.text = info.des;
        avatar.show(representative.model);
        // Everything that depends on the player's own progress is skipped until majorInfo has been
        // loaded.
        if (Data.equip.majorInfo != null)
        {
            EquipData.MajorList major = Data.equip.majorInfo.getMajorByType(type);
            weapon_type_level level = (weapon_type_level)Cache.WeaponTypeLevelListList[major.level];//根据类型等级获取表weapon_type_level 得到自重加成，基础属性加成
            weapon_type_bonus bonus = (weapon_type_bonus)Cache.WeaponTypeBonusList[type];
            setting_info setData = (setting_info)Cache.SettingInfo["weapon_type_main_multi"];
            //Main强化加成Txt
            majorPromoteTxt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.majorPromoteTxt"), setData.value);
            //内政加成Txt
            string strType = HeroConstants.getTypeStr(type);
            // From here on a stored level of 0 is treated as 1, for the level label and for the
            // next-level lookup below.
            if (major.level == 0)
                major.level = 1;
            majorLevelTxt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.majorLevelTxt"), strType, major.level);//当期等级
            // effect_base holds pairs like "a:100;b:50". Each pair is split on ":" into a property
            // key and a base value. With multi_percent 120 this produces +120 and +60, joined by
            // "、".
            string[] baseEffectArr = StringUtil.Split(bonus.effect_base, ";");
            string strProp = string.Empty;
            for (int i = 0; i < baseEffectArr.Length; i++)
            {
                string[] propArr = StringUtil.Split(baseEffectArr[i], ":");//这里得到属性加成和加成数值
                int propPec = getProp(System.Convert.ToInt32(propArr[1]), level.multi_percent);
                strProp += "[ffff00]" + Manager.Language.GetString("Equip.prop." + propArr[0]) + "+" + propPec + "[-]";//加成字符串拼接
                if (i != baseEffectArr.Length - 1)
                {
                    strProp += "、";
                }
            }

            //判断是否有主攻职业
            int count = 0;
            // The cpi shown is scaled by the weapon_type_main_multi setting only when this type is
            // the master; other types show cpi as it is.
            if (Data.equip.majorInfo.master == major.type)
            {
                count = major.cpi * (System.Convert.ToInt32(setData.value) / 100);
            }
            else
            {
                count = major.cpi;
            }
            majorEffectTxt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.majorEffectTxt"), strType, Data.hero.getTypePercent(type), count, strType, strProp);
            item_info major_item_info = (item_info)Cache.ItemList[bonus.req_id];
            // Looks up the row for the next level. A null row means there is no next level, so the
            // need text switches to state2.
            level = (weapon_type_level)Cache.WeaponTypeLevelListList[major.level + 1];//下一等级
            if (level != null)
            {
                // Both branches use the state1 format and differ only in the colour code: green
                // when the bag holds enough of the required item, red when it does not.
                if (Data.bag.getItemCount(major_item_info.id) >= level.req_num)
                {
                    majorNeedTxt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.majorNeedTxt.state1"), major_item_info.name, level.req_num, "[00FF00]", Data.bag.getItemCount(major_item_info.id));
                }
                else
                {
                    majorNeedTxt.text = string.Format(Manager.Language.GetString("HeroMajorPanel1.majorNeedTxt.state1"), major_item_info.name, level.req_num, "[FF0000]", Data.bag.getItemCount(major_item_info.id));
                }
            }
            else
            {
                majorNeedTxt.text = Manager.Language.GetString("HeroMajorPanel1.majorNeedTxt.state2");
            }

            this.major.spriteName = "type" + type + 1;
            mainSign.SetActive(Data.equip.majorInfo.master == type);
            auxSign.SetActive(!(Data.equip.majorInfo.master == type));
            // Choosing a type as master again is blocked by disabling the ok button while it is
            // already the master.
            okBtn.isEnabled = !(Data.equip.majorInfo.master == type);
        }
        // Uses _type, which equals type at this point.
        showTips(_type);
    }

    /// <summary>
    /// 显示红点
    /// </summary>
    private void showTips(int type)
    {
        if (Data.equip.majorInfo == null)
        {
            return;
        }
        // Checks all five types, not only the one on screen.
        for (int i = 1; i <= 5; i++)
        {
            EquipData.MajorList major = Data.equip.majorInfo.getMajorByType(i);
            weapon_type_level nextLevel = (weapon_type_level)Cache.WeaponTypeLevelListList[major.level + 1];//下一等级
            // Types at max level have no next-level row and are skipped, so their tip is left as
            // it was.
            if (nextLevel == null)//满级不做下一步操作
            {
                continue;
            }
            weapon_type_bonus bonus = (weapon_type_bonus)Cache.WeaponTypeBonusList[i];
            item_info itemInfo = (item_info)Cache.ItemList[bonus.req_id];
            TipSign tip = (TipSign)tipList[i];

            if (Data.bag.getItemCount(itemInfo.id) >= nextLevel.req_num)
            {
                // A tip is only switched on here and never switched off, except for the type being
                // viewed.
                tip.show(1, true);
            }
            TipSign tip1 = (TipSign)tipList[type];
            // Runs after each type that is not at max level, so the sign of the type on screen
            // ends up hidden even when that type could be upgraded.
            tip1.hide();
        }
    }

    private int getProp(int popValue, int percent)
    {
        // Integer arithmetic truncates toward zero: 200 at 150 percent gives 300, while 5 at 33
        // percent gives 165 / 100 = 1.
        return popValue * percent / 100;
    }

}
