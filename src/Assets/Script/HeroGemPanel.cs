/*
 * Shows the heroes in the fighting formation and, for the selected one, the special weapon: its
 * name, level, wake bonuses, the next wake's cost and the next level's cost. Awake reads the wake
 * cap from settings, finds the child widgets and wires the buttons. OnEnable fills the hero slots
 * through show and registers the Gem_wake and Gem_up socket replies. The awake and up buttons send
 * only the selected hero's pid. Each reply reloads that hero from Data.hero, redraws its slot and
 * the detail view through showSelectInfo, and refreshes the tip markers. _selectInfo and
 * _heroItem, set by showSelectInfo, are the state the buttons and replies depend on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using LitJson;
using Assets.Script.Common;
using DG.Tweening;
using Assets.Script.Data;

public class HeroGemPanel : BaseMonoBehaviour {
    private GameObject formationObj;
    private GameObject hasBtn;
    private GameObject awake;
    private GameObject levelUp;
    private UISprite treasureSp;
    private UISprite awakeSp;
    private UISprite levelSp;
    private UITexture icon;
    private GameObject introduceBtn;
    private GameObject awakeDescBtn;
    private ItemBox aItemBox1;
    private ItemBox aItemBox2;
    private GameObject awakeBtn;
    private ItemBox lItemBox1;
    private ItemBox lItemBox2;
    private GameObject upBtn;
    private GameObject btn1;
    private GameObject btn2;
    private GameObject btn3;
    private GameObject btn4;
    private GameObject closeBtn;
    private GameObject awakeDataPanel;

    /// <summary>
    /// The selected hero. Its pid is what the awake and up buttons send.
    /// </summary>
    private HeroInfo _selectInfo;
    /// <summary>
    /// The slot of the selected hero. Both replies look the hero up again by this slot's info.pid.
    /// </summary>
    private HeroGemItem _heroItem;
    /// <summary>
    /// Summed bonuses of the wakes already reached, as coloured text. showSelectInfo builds it and
    /// onPress shows it in the tooltip.
    /// </summary>
    private string addEffectStr;
    /// <summary>
    /// Highest wake level, from the setting sp_weapon_awake_max. It bounds every effect_N and req_N
    /// lookup in showSelectInfo.
    /// </summary>
    private int wakeMax;
    /// <summary>
    /// Weapon-type record of the selected hero, set in showSelectInfo. Its effect_N and req_N
    /// properties are read by reflection.
    /// </summary>
    private hero_sp_weapon_type typeInfo;

    private UILabel nameTxt, levelTxt, cpiTxt, wakeTxt, wakeTxt2, typeTxt, awakeUpTxt, upTxt, descTxt, defaultTxt1, defaultTxt2, defaultTxt3, defaultTxt4
        , awakeBtnTxt, upBtnTxt, defaultTxt5, hasBtnTxt, defaultTxt6, awakeDataPanelTitle, closeBtnTxt;

    public void Awake() {
        // The setting value is text, so Convert.ToInt32 throws if it is not an integer.
        setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_awake_max"];
        wakeMax = System.Convert.ToInt32(si.value);
        InitPanel();
    }

    /// <summary>
    /// The child paths are fixed. If one is missing, FindChild gives null and the following
    /// .gameObject or GetComponent call throws.
    /// </summary>
    private void InitPanel() {
        awake = transform.FindChild("downBg/formationObj/awake").gameObject;
        levelUp = transform.FindChild("downBg/formationObj/levelUp").gameObject;
        formationObj = transform.FindChild("downBg/formationObj").gameObject;
        hasBtn = transform.FindChild("downBg/hasBtn").gameObject;
        treasureSp = transform.FindChild("downBg/formationObj/treasureSp").GetComponent<UISprite>();
        awakeSp = transform.FindChild("downBg/formationObj/awakeSp").GetComponent<UISprite>();
        wakeTxt = transform.FindChild("downBg/formationObj/awakeSp/wakeTxt").GetComponent<UILabel>();
        wakeTxt2 = transform.FindChild("downBg/formationObj/levelSp/wakeTxt").GetComponent<UILabel>();
        levelSp = transform.FindChild("downBg/formationObj/levelSp").GetComponent<UISprite>();
        nameTxt = transform.FindChild("downBg/formationObj/treasureSp/nameTxt").GetComponent<UILabel>();
        levelTxt = transform.FindChild("downBg/formationObj/treasureSp/levelTxt").GetComponent<UILabel>();
        cpiTxt = transform.FindChild("downBg/formationObj/treasureSp/cpiTxt").GetComponent<UILabel>();
        icon = transform.FindChild("downBg/formationObj/treasureSp/icon").GetComponent<UITexture>();
        introduceBtn = transform.FindChild("downBg/formationObj/treasureSp/introduceBtn").gameObject;
        typeTxt = transform.FindChild("downBg/formationObj/treasureSp/introduceBtn/typeTxt").GetComponent<UILabel>();
        awakeDescBtn = transform.FindChild("downBg/formationObj/awake/awakeDescBtn").gameObject;
        aItemBox1 = transform.FindChild("downBg/formationObj/awake/aItemBox1").GetComponent<ItemBox>();
        aItemBox2 = transform.FindChild("downBg/formationObj/awake/aItemBox2").GetComponent<ItemBox>();
        awakeBtn = transform.FindChild("downBg/formationObj/awake/awakeBtn").gameObject;
        awakeUpTxt = transform.FindChild("downBg/formationObj/awake/awakeUpTxt").GetComponent<UILabel>();
        lItemBox1 = transform.FindChild("downBg/formationObj/levelUp/lItemBox1").GetComponent<ItemBox>();
        lItemBox2 = transform.FindChild("downBg/formationObj/levelUp/lItemBox2").GetComponent<ItemBox>();
        upBtn = transform.FindChild("downBg/formationObj/levelUp/upBtn").gameObject;
        upTxt = transform.FindChild("downBg/formationObj/levelUp/upTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("awakeDataPanel/descTxt").GetComponent<UILabel>();
        closeBtn = transform.FindChild("awakeDataPanel/okBtn").gameObject;
        awakeDataPanel = transform.FindChild("awakeDataPanel").gameObject;

        btn1 = transform.FindChild("downBg/formationObj/awake/addBtn1").gameObject;
        btn2 = transform.FindChild("downBg/formationObj/awake/addBtn2").gameObject;
        btn3 = transform.FindChild("downBg/formationObj/levelUp/addBtn3").gameObject;
        btn4 = transform.FindChild("downBg/formationObj/levelUp/addBtn4").gameObject;
        defaultTxt1 = treasureSp.transform.FindChild("Label1").GetComponent<UILabel>();
        defaultTxt2 = treasureSp.transform.FindChild("Label2").GetComponent<UILabel>();
        defaultTxt3 = transform.FindChild("downBg/formationObj/awake/Label1").GetComponent<UILabel>();
        defaultTxt4 = transform.FindChild("downBg/formationObj/levelUp/Label1").GetComponent<UILabel>();
        awakeBtnTxt = awakeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        upBtnTxt = upBtn.transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt5 = transform.FindChild("downBg/formationObj/bg/Label").GetComponent<UILabel>();
        hasBtnTxt = hasBtn.transform.FindChild("Label1").GetComponent<UILabel>();
        defaultTxt6 = hasBtn.transform.FindChild("Label2").GetComponent<UILabel>();
        awakeDataPanelTitle = awakeDataPanel.transform.FindChild("Sprite1/Label").GetComponent<UILabel>();
        closeBtnTxt = closeBtn.transform.FindChild("Label").GetComponent<UILabel>();
       
        // Every button except introduceBtn shares onMouseClick, which tells them apart by
        // reference. introduceBtn uses onPress, so the tooltip stays up only while it is held.
        UIEventListener.Get(hasBtn).onClick = onMouseClick;
        UIEventListener.Get(introduceBtn).onPress = onPress;
        UIEventListener.Get(awakeDescBtn).onClick = onMouseClick;
        UIEventListener.Get(awakeBtn).onClick = onMouseClick;
        UIEventListener.Get(upBtn).onClick = onMouseClick;
        UIEventListener.Get(btn1).onClick = onMouseClick;
        UIEventListener.Get(btn2).onClick = onMouseClick;
        UIEventListener.Get(btn3).onClick = onMouseClick;
        UIEventListener.Get(btn4).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel() {
        defaultTxt1.text = Manager.Language.GetString("HeroGemPanel.defaultTxt1", string.Empty);
        defaultTxt2.text = Manager.Language.GetString("HeroGemPanel.defaultTxt2", string.Empty);
        defaultTxt3.text = Manager.Language.GetString("HeroGemPanel.defaultTxt3", string.Empty);
        defaultTxt4.text = Manager.Language.GetString("HeroGemPanel.defaultTxt4", string.Empty);
        defaultTxt5.text = Manager.Language.GetString("HeroGemPanel.defaultTxt5", string.Empty);
        awakeBtnTxt.text = Manager.Language.GetString("HeroGemPanel.awakeBtnTxt", string.Empty);
        upBtnTxt.text = Manager.Language.GetString("HeroGemPanel.upBtnTxt", string.Empty);
        hasBtnTxt.text = Manager.Language.GetString("HeroGemPanel.hasBtnTxt", string.Empty);
        defaultTxt6.text = Manager.Language.GetString("HeroGemPanel.defaultTxt6", string.Empty);
        awakeDataPanelTitle.text = Manager.Language.GetString("HeroGemPanel.awakeDataPanelTitle", string.Empty);
        // The close button reuses the shared BtnEnsure text rather than a panel-specific key.
        closeBtnTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);  
    }

    private void onPress(GameObject go, bool state) {
        if (state) {
            // typeInfo.desc fills placeholder {0} and addEffectStr fills {1}.
            UITooltip.Show(string.Format(Manager.Language.GetString("HeroGemPanel.onPress.tip ", string.Empty), typeInfo.desc, addEffectStr));
        } else {
            UITooltip.Hide();
        }
    }

    private void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == hasBtn) {
            main.indexPanel.showPanelByMenu(IndexPanel.Menu.CallPanel.ToString());
        } else if (go == awakeDescBtn) {
            awakeDataPanel.SetActive(true);
        } else if (go == awakeBtn) {
            // The request carries only pid. Nothing changes locally until the reply reaches
            // onAwakeInfo.
            JsonData jd = new JsonData();
            jd["pid"] = _selectInfo.pid;
            Socket.Send(CMD.Gem_wake, jd);
        } else if (go == upBtn) {
            JsonData jd = new JsonData();
            jd["pid"] = _selectInfo.pid;
            Socket.Send(CMD.Gem_up, jd);
        } else if (go == btn1) {
            setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_guide_awake"];
            main.showMergyGuidePanel(si.value);
        } else if (go == btn2) {
            setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_guide_awake"];
            main.showMergyGuidePanel(si.value);
        } else if (go == btn3) {
            setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_guide_level_item"];
            main.showMergyGuidePanel(si.value);
        } else if (go == btn4) {
            setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_guide_level_coin"];
            main.showMergyGuidePanel(si.value);
        } else if (closeBtn == go) {
            awakeDataPanel.SetActive(false);
        }
    }

    public void OnEnable() {
        // show runs before the callbacks are added, so a reply arriving during the refresh is not
        // handled here.
        show();
        if (Socket) {
            Socket.addCallBack(CMD.Gem_up, onUpInfo);
            Socket.addCallBack(CMD.Gem_wake, onAwakeInfo);
        }
    }

    public void OnDisable() {
        // The callbacks are removed on disable, so a hidden panel does not redraw on replies.
        if (Socket != null) {
            Socket.removeCallBack(CMD.Gem_up, onUpInfo);
            Socket.removeCallBack(CMD.Gem_wake, onAwakeInfo);
        }
    }

    private void onAwakeInfo(JsonData msg) {
        // The reply body is not read. Fresh values come from Data.hero, looked up by the slot's
        // pid.
        HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
        _heroItem.show(info);
        showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
    }

    private void onUpInfo(JsonData msg) {
        HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
        _heroItem.show(info);
        showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
    }

    /// <summary>
    /// main.checkGemTip runs first. Then every slot from 1 to fight_max that holds a hero rechecks
    /// its own tip marker. Empty slots are skipped.
    /// </summary>
    private void CheckHeroGemTip() {
        main.checkGemTip();
        int maxCount = Data.role.fight_max;
        for (int j = 1;j<= maxCount;j++) {
            GameObject itemGo = gameObject.transform.FindChild("bg/HeroGemItem" + j).gameObject;
            HeroGemItem heroItem = itemGo.GetComponent<HeroGemItem>();
            if (heroItem.info != null) {
                heroItem.checkTip();
            }
        }
    }

    public void show() {
        // Nothing is drawn until hero data has loaded.
        if (!Data.hero.Init) {
            return;
        }
        // All 15 slots are first reset. A slot whose index exceeds fight_max gets true as its
        // second argument, so with fight_max 5, slots 6–15 are marked that way.
        for (int i = 1;i<= 15;i++) {
            GameObject itemGo = gameObject.transform.FindChild("bg/HeroGemItem" + i).gameObject;
            HeroGemItem heroItem = itemGo.GetComponent<HeroGemItem>();
            heroItem.show(i, i > Data.role.fight_max);
        }
        int maxCount = Data.role.fight_max;
        System.Collections.Hashtable formationNo = Data.hero.fightList;
        // With no formation, the slots stay in their reset state and no hero is selected.
        if (formationNo == null || formationNo.Count == 0) {
            return;
        }
        bool isFirst = false;
        // fightList is keyed by slot position, and a missing key gives null. With fight_max 5 and
        // entries {2: A, 4: B}, slots 1, 3 and 5 get null, and only slot 2 receives showSelect.
        for (int i = 1;i<= maxCount;i++) {
            GameObject itemGo = gameObject.transform.FindChild("bg/HeroGemItem" + i).gameObject;
            HeroGemItem heroItem = itemGo.GetComponent<HeroGemItem>();
            HeroInfo hero = null;
            if (formationNo[i] != null) {
                hero = (HeroInfo)formationNo[i];
            }
            heroItem.panel = this;
            heroItem.show(hero);

            if (!isFirst && hero != null) {
                isFirst = true;
                heroItem.showSelect();
            }
        }
    }

    /// <summary>
    /// Clears the highlight on slots 1 to fight_max only. Slots beyond fight_max are never touched.
    /// </summary>
    public void hideSelect() {
        int maxCount = Data.role.fight_max;
        for (int i = 1;i<= maxCount;i++) {
            GameObject itemGo = gameObject.transform.FindChild("bg/HeroGemItem" + i).gameObject;
            HeroGemItem heroItem = itemGo.GetComponent<HeroGemItem>();
            heroItem.hideSelect();
        }
    }

    public void showSelectInfo(HeroInfo info, HeroGemItem heroItem) {
        // The selection is stored before any early return, so later awake or up replies refresh
        // this hero.
        _selectInfo = info;
        _heroItem = heroItem;

        formationObj.gameObject.SetActive(info.baseInfo.sp_weapon_type != 0);
        hasBtn.gameObject.SetActive(info.baseInfo.sp_weapon_type == 0);
        // A hero with no weapon type, or with appraise below 5, stops here. The detail widgets
        // keep whatever the previous selection wrote.
        if (info.baseInfo.sp_weapon_type == 0 || info.baseInfo.appraise < 5) {
            return;
        }

        typeInfo = (hero_sp_weapon_type)Cache.HeroSpWeaponTypeList[info.baseInfo.sp_weapon_type];
        cpiTxt.text = info.gem_cpi + string.Empty;
        string name = HeroConstants.getHeroName(info.baseInfo.weapon, info.baseInfo.appraise);
        if (info.gem_wake > 0) {
            // For example, gem_wake 2 gives "Name+2". Zero adds no suffix.
            name = name + "+" + info.gem_wake;
        }
        nameTxt.text = name;
        Res.showGemIcon(icon, info.baseInfo.sp_weapon_icon + string.Empty);
        levelTxt.text = string.Format("Lv." + info.gem_level);
        levelTxt.gameObject.SetActive(info.gem_level > 0);
        typeTxt.text = typeInfo.name;
        // This is the next wake level, clamped to the cap. With wakeMax 5, gem_wake 2 gives 3, and
        // gem_wake 5 stays at 5.
        int addWakeLevel = (info.gem_wake + 1) > wakeMax ? wakeMax : (info.gem_wake + 1);
        // The property is found by name. If typeInfo has no effect_N for this N, GetProperty
        // returns null and the next line throws.
        PropertyInfo propInfo = typeInfo.GetType().GetProperty("effect_" + addWakeLevel);
        string effect = (string)propInfo.GetValue(typeInfo, null);
        string addEffect = string.Empty;
        Dictionary<string, string> dictEffect1 = HeroConstants.getFightEffect(effect);
        foreach (System.Collections.Generic.KeyValuePair<string, string> e in dictEffect1) {
            // Each stat of the next wake gets one green line with an up arrow.
            addEffect += "[00ff00]" + e.Key + "+" + e.Value ;
            addEffect += " \u2191[-]\n";
        }
        awakeUpTxt.text = addEffect;

        addEffectStr = string.Empty;
        string descStr = string.Empty;
        Dictionary<string, string> dictDesc = new Dictionary<string, string>();
        // One pass over every wake level does two jobs. It adds the bonuses of wakes already
        // reached into dictDesc, and it writes a line per level into descTxt whether reached or
        // not.
        for (int i = 1;i<= wakeMax;i++) {
            propInfo = typeInfo.GetType().GetProperty("effect_" + i);
            effect = (string)propInfo.GetValue(typeInfo, null);
            Dictionary<string, string> dictEffect = HeroConstants.getFightEffect(effect);
            if (i <= info.gem_wake) {
                foreach (KeyValuePair<string, string> e in dictEffect) {
                    if (dictDesc.ContainsKey(e.Key)) {
                        string value = dictDesc[e.Key];
                        // Values are summed as integers. If wake 1 gives atk 10, wake 2 gives atk
                        // 5 and gem_wake is 2, dictDesc holds atk → 15. A non-integer value makes
                        // Convert.ToInt32 throw.
                        dictDesc[e.Key] = (Convert.ToInt32(value) + Convert.ToInt32(e.Value)) + string.Empty;
                    } else {
                        dictDesc[e.Key] = e.Value;
                    }
                }

            }
            descStr += string.Format(Manager.Language.GetString("HeroGemPanel.descTxt", string.Empty), i);
            foreach (KeyValuePair<string, string> e in dictEffect) {
                descStr += " [-]   [00ff00]" + e.Key + "+" + e.Value + " [-]";
            }
            descStr += "\n";
        }
        descTxt.text = descStr;
        int j = 0;
        foreach (System.Collections.Generic.KeyValuePair<string, string> e in dictDesc) {
            addEffectStr += "[00ff00]" + e.Key + "+" + e.Value + " [-]";

            // The break comes after entries 0, 3, 6 and so on. So the first line holds one bonus
            // and each later line holds three.
            if (j % 3 == 0) {
                addEffectStr += "\n";
            }
            j++;
        }
        // When no wake has been reached, a fallback text replaces the empty bonus list.
        if(string.IsNullOrEmpty(addEffectStr)){
            addEffectStr = Manager.Language.GetString("HeroGemPanel.addEffectStr", string.Empty);
        }

        PropertyInfo req = typeInfo.GetType().GetProperty("req_" + addWakeLevel);
        string req_str = (string)req.GetValue(typeInfo, null);
        // The next wake's cost list is parsed and its first two items fill the two boxes. A list
        // with fewer than two items throws here.
        List<ItemInfo> reqListInfo = ResInfo.str2itemList(req_str);
        aItemBox1.show(reqListInfo[0], false);
        aItemBox2.show(reqListInfo[1], false);

        aItemBox1.countTxt.gameObject.SetActive(true);
        aItemBox2.countTxt.gameObject.SetActive(true);
        // The counts show as "have/need", green when enough is held.
        aItemBox1.countTxt.text = getTypeColor(Data.bag.getItemCount(reqListInfo[0].sysid), reqListInfo[0].num);
        aItemBox2.countTxt.text = getTypeColor(Data.bag.getItemCount(reqListInfo[1].sysid), reqListInfo[1].num);

        // This is the record for the next weapon level. A null result means no further level,
        // which hides the level-up section below.
        hero_sp_weapon_level heroLevel = (hero_sp_weapon_level)Cache.HeroSpWeaponLevelList[info.gem_level + 1];
        wakeTxt2.text = info.gem_wake < wakeMax ? string.Format(Manager.Language.GetString("HeroGemPanel.wakeTxt2.state1", string.Empty), (info.gem_wake + 1)) : Manager.Language.GetString("HeroGemPanel.wakeTxt2.state2", string.Empty);

        if (info.master == 1) {
            setting_info role_limit_info = (setting_info)Cache.SettingInfo["sp_weapon_role_limit"];
            Dictionary<int, int> levelLimitDic = new Dictionary<int, int>();
            // The setting is "quality:wakeCap" pairs joined by ';'. For "3:2;4:4", a quality-4
            // hero may wake 4 times. A repeated quality makes Add throw.
            string[] levelAllInfo = StringUtil.Split(role_limit_info.value, ";");
            for (int i = 0;i<levelAllInfo.Length;i++) {
                string[] singleLevelInfo = StringUtil.Split(levelAllInfo[i], ":");
                int hqulity = Convert.ToInt32(singleLevelInfo[0]);
                int gem_wake = Convert.ToInt32(singleLevelInfo[1]);
                levelLimitDic.Add(hqulity, gem_wake);
            }
            // A hero quality that is not in the setting throws KeyNotFoundException.
            int limitWakeCount = levelLimitDic[info.quality];
            if (info.gem_wake != limitWakeCount) {
                wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state1", string.Empty);
            } else {
                wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state2", string.Empty);
            }
            // The awake section shows only while the hero is below both the global cap and its
            // quality cap.
            awake.gameObject.SetActive((info.gem_wake < wakeMax && info.gem_wake < limitWakeCount));
        } else {
            wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state2", string.Empty);
            awake.gameObject.SetActive(info.gem_wake < wakeMax);
        }
        
        // The wake status sprite takes the awake section's place when that section is hidden.
        awakeSp.gameObject.SetActive(!awake.gameObject.activeSelf);
        // Levelling needs a next level whose awake_level the wake count has reached. With
        // awake_level 2 and gem_wake 1, levelUp is hidden and levelSp shows.
        levelUp.gameObject.SetActive(heroLevel != null && !(info.gem_wake < heroLevel.awake_level));
        levelSp.gameObject.SetActive(!levelUp.activeSelf);

        hero_sp_weapon_level infoLevel = (hero_sp_weapon_level)Cache.HeroSpWeaponLevelList[info.gem_level];
        if (heroLevel != null) {
            // Shows the current rate, an arrow, then the next rate in green.
            upTxt.text = string.Empty + infoLevel.effect_rate + "% \u2192[00ff00]" + heroLevel.effect_rate + "%\u2191[-]";
            setting_info si = (setting_info)Cache.SettingInfo["sp_weapon_material_item"];
            string[] sis = StringUtil.Split(si.value, ",");
            // The setting is a comma list indexed by weapon_type - 1, so weapon_type 1 takes the
            // first material id.
            ItemInfo upItem = ItemInfo.createItemInfoByBaseId(sis[info.baseInfo.weapon_type - 1], 1);
            // The material count comes from num_<appraise> and the coin cost from
            // coin_num_<appraise>, both read from the next level record.
            propInfo = heroLevel.GetType().GetProperty("num_" + info.baseInfo.appraise);
            int item_num = (int)propInfo.GetValue(heroLevel, null);
            upItem.num = item_num;
            lItemBox1.show(upItem, false);

            propInfo = heroLevel.GetType().GetProperty("coin_num_" + info.baseInfo.appraise);
            int coin_num = (int)propInfo.GetValue(heroLevel, null);
            ItemInfo coinItem = ItemInfo.createItemInfoByBaseId("coin", 1);
            coinItem.num = coin_num;
            lItemBox2.show(coinItem, true);

            lItemBox1.countTxt.gameObject.SetActive(true);
            lItemBox2.countTxt.gameObject.SetActive(true);
            // this. is required because the local getTypeColor declared just below shares the
            // method's name for the whole block.
            lItemBox1.countTxt.text = this.getTypeColor(Data.bag.getItemCount(upItem.sysid), upItem.num);
            // Coins are checked against Data.role.coin rather than the bag, and the label shows
            // only the formatted cost, not "have/need".
            string getTypeColor = Data.role.coin >= coinItem.num ? "[00ff00]" : "[ff0000]";
            lItemBox2.countTxt.text = getTypeColor + StringUtil.formatCount(coinItem.num) + "[-]";
        } else {
            upTxt.text = string.Empty;
        }
    }

    /// <summary>
    /// Green when the held amount meets the need. For example, (3, 5) gives "[ff0000]3/5[-]".
    /// </summary>
    private string getTypeColor(long value1, long value2) {
        string color = value1 >= value2 ? "[00ff00]" : "[ff0000]";
        return color + value1 + "/" + value2 + "[-]";
    }


    /// <summary>
    /// Sorts in descending order: x and y are swapped, so a hero with a higher score comes first. A
    /// slot pos above 0 adds (50 - pos) * 1000000, so lower positions rank higher. Quality adds
    /// 100000 per point, then cpi is added. For pos 1, quality 3 and cpi 5000, the score is
    /// 49,000,000 + 300,000 + 5,000 = 49,305,000.
    /// </summary>
    internal class HeroCompare : IComparer {
        public int Compare(object x, object y) {
            HeroInfo h1 = (HeroInfo)y;
            HeroInfo h2 = (HeroInfo)x;

            int p1 = h1.pos > 0 ? ((50 - h1.pos) * 1000000) : 0;
            int p2 = h2.pos > 0 ? ((50 - h2.pos) * 1000000) : 0;

            p1 += (h1.quality * 100000);
            p2 += (h2.quality * 100000);

            //按战力
            p1 = p1 + h1.cpi;
            p2 = p2 + h2.cpi;

            return p1 - p2;
        }
    }

}
