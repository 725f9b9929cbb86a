/*
 * Shows one hero's row in the speed-up dialog, where a slider picks how many units from the pool
 * Data.worldWar.con.rnum to spend cutting that hero's remaining conscription time. Awake caches
 * the child widgets and the per-unit time, and show binds a hero and sets its starting allowance.
 * Each slider move runs CaculateSelf on this row, which rebuilds the panel's shared costPrepare
 * total. It then runs CaculateMax on every other row, so each one grows or shrinks to what the
 * pool still allows. All time maths uses the panel's nowTime snapshot rather than a live clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wow3RecruitAccItem : BaseMonoBehaviour
{
    private GameObject lockImg;//空英雄提示

    private UISprite major;
    private BaseAvatar Avatar;
    private UILabel heroNameTxt;
    private UILabel cpiTxt;//武将战斗力
    private GameObject nameBg;
    private UISprite starBox;
    private UISprite star;
    private UISprite ring;
    private UISprite classSign;//兵种
    private UILabel starLabel;

    private UILabel levelTxt;

    private UILabel time1Txt;
    private UILabel time2Txt;
    private UILabel prepareTxt;
    public UISlider slider;
    private Transform foreground;
    private Transform blueground;
    private GameObject noneSign;

    private GameObject infobg;

    private List<ItemInfo> costList;//当前英雄的消耗

    /// <summary>
    /// Units this row has committed; the panel sums every row's num into costPrepare and sends it
    /// alongside the hero id.
    /// </summary>
    public int num;//当前兵力数
    /// <summary>
    /// Upper bound the slider maps onto (num = maxNum * slider.value); set by CaculateMax, or
    /// zeroed when the hero is not conscripting.
    /// </summary>
    public int maxNum;//为可选最大数

    private setting_info wow_troop_conscription_per;//每次征兵时间数
    /// <summary>
    /// Time removed per unit, already reduced by the troop bonus percentage.
    /// </summary>
    private float perTime;

    public WorldWarData.NewTroopHeroInfo _troInfo = null;
    public Wow3RecruitAccPanel recruitAccPanel = null;

    private bool initAwake = false;
    private UILabel defaultTxt1;
    /// <summary>
    /// Caches widgets under infobg, localizes the fixed labels and hooks the slider; initAwake
    /// makes any later call return early.
    /// </summary>
    void Awake()
    {
        if (initAwake)
            return;

        infobg = transform.Find("infobg").gameObject;
        lockImg = infobg.transform.Find("FormationItem/lockImg").gameObject;
        major = infobg.transform.Find("FormationItem/major").GetComponent<UISprite>();
        Avatar = infobg.transform.Find("FormationItem/Container/DragContainer/Avatar").GetComponent<BaseAvatar>();
        heroNameTxt = infobg.transform.Find("FormationItem/heroNameTxt").GetComponent<UILabel>();
        cpiTxt = infobg.transform.Find("FormationItem/cpiTxt").GetComponent<UILabel>();
        nameBg = infobg.transform.Find("FormationItem/nameBg").gameObject;
        starBox = infobg.transform.Find("FormationItem/starBox").GetComponent<UISprite>();
        star = infobg.transform.Find("FormationItem/starBox/star").GetComponent<UISprite>();
        ring = infobg.transform.Find("FormationItem/ring").GetComponent<UISprite>();
        classSign = infobg.transform.Find("FormationItem/ring/class").GetComponent<UISprite>();
        starLabel = infobg.transform.Find("FormationItem/starBox/starLabel").GetComponent<UILabel>();

        levelTxt = infobg.transform.Find("levelTxt").GetComponent<UILabel>();

        time1Txt = infobg.transform.Find("time1Txt").GetComponent<UILabel>();
        time2Txt = infobg.transform.Find("time2Txt").GetComponent<UILabel>();
        prepareTxt = infobg.transform.Find("prepareTxt").GetComponent<UILabel>();
        defaultTxt1 = infobg.transform.Find("bg/Label").GetComponent<UILabel>();
        defaultTxt1.text = Manager.Language.GetString("Wow3RecruitAccItem.defaultTxt1");
        slider = infobg.transform.Find("sliderBack/blue").GetComponent<UISlider>();
        foreground = infobg.transform.Find("sliderBack/fore").transform;
        blueground = infobg.transform.Find("sliderBack/blue").transform;
        noneSign = transform.Find("bg/noneSign").gameObject;
        noneSign.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3RecruitItem.noneSign");

        wow_troop_conscription_per = (setting_info)Cache.SettingInfo["wow_troop_conscription_per"];
        // Per-unit time scaled by the troop bonus: a setting of 60 with bonus 25 gives 60 * 0.75 =
        // 45.
        perTime = (float)Convert.ToDouble(wow_troop_conscription_per.value) * ((100f - Data.worldWar.troop.bonus) / 100f);

        EventDelegate.Add(slider.onChange, DragEvent);

        initAwake = true;
    }

    /// <summary>
    /// This row is recalculated first so costPrepare already holds its new num before every other
    /// row recomputes its maximum against the pool.
    /// </summary>
    void DragEvent()
    {
        CaculateSelf();

        //计算其他
        for (int i = 0; i < recruitAccPanel.itemList.Count; i++)
        {
            var item = recruitAccPanel.itemList[i];
            if (item != this)
            {
                item.CaculateMax();
            }
        }
    }

    void CaculateSelf()
    {
        if (_troInfo == null)
            return;

        // Convert.ToInt32 rounds to nearest with ties to even: maxNum 7 at 0.5 gives 3.5, which
        // becomes 4.
        num = Convert.ToInt32(maxNum * slider.value);
        // costPrepare is rebuilt over every row rather than adjusted, so it always equals the sum
        // of the current num values.
        recruitAccPanel.costPrepare = 0;

        for (int i = 0; i < recruitAccPanel.itemList.Count; i++)
        {
            recruitAccPanel.costPrepare += recruitAccPanel.itemList[i].num;
        }

        recruitAccPanel.prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitAccPanel.prepareTxt"), recruitAccPanel.costPrepare, Data.worldWar.con.rnum);
        reduceTime();
        prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitAccItem.prepareTxt"), num);
    }

    private void CaculateMax()
    {
        if (_troInfo == null || _troInfo.heroid == 0 || _troInfo.conscript == 0)
            return;

        // l is how many units would cover all remaining time, rounded up: 100 left with perTime 45
        // gives ceil(2.22) = 3.
        float l = Mathf.Ceil((float)(_troInfo.expire - recruitAccPanel.nowTime) / perTime);

        int accNum = 0;

        // costPrepare includes this row's own num, so accNum + num is what this row may hold in
        // total.
        accNum = Data.worldWar.con.rnum - recruitAccPanel.costPrepare;

        // Pool-limited case: l 3 with rnum 5, costPrepare 5 and num 1 gives maxNum 1, and both
        // bars shrink to 1/3 width to show the share of the time the pool can cover.
        if (l > (accNum + num))
        {
            maxNum = accNum + num;
            float propor = (float)maxNum / (float)l;
            foreground.localScale = new Vector3(propor, 1, 1);
            blueground.localScale = new Vector3(propor, 1, 1);
        }
        else
        {
            // Time-limited case: the row can take enough units to clear all remaining time, so
            // both bars stay full width.
            maxNum = Convert.ToInt32(l);
            foreground.localScale = Vector3.one;
            blueground.localScale = Vector3.one;

        }

        // Keeps num at the same count on the rescaled slider; maxNum 0 pins the slider to 0
        // instead of dividing by zero.
        if (maxNum == 0)
        {
            slider.value = 0;
        }

        else 
        {
            slider.value = (float)num / (float)maxNum;
        }
    }

    /// <summary>
    /// heroid 0 shows the empty-slot sign instead. A conscripting hero starts at its full allowance
    /// (num = maxNum, slider at 1), while an idle hero gets zero bars and zero times.
    /// </summary>
    public void show(WorldWarData.NewTroopHeroInfo troInfo)
    {
        _troInfo = troInfo;
        infobg.SetActive(true);
        noneSign.SetActive(false);

        if (troInfo.heroid == 0)
        {
            showNone();
            return;
        }
        if (troInfo.conscript == 0)//没有征兵
        {
            maxNum = 0;
            slider.value = 0;
            foreground.localScale = new Vector3(0, 1, 1);
            blueground.localScale = new Vector3(0, 1, 1);

            time1Txt.text = "00:00:00";
            time2Txt.text = "00:00:00";
            prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitAccItem.prepareTxt"), 0);
        }
        else
        {
            CaculateMax();
            num = maxNum;
            slider.value = 1;
            reduceTime();
        }

        nameBg.SetActive(true);
        // Appends "+" and the upgrade level to the name only when upgrade_level is above zero.
        heroNameTxt.text = troInfo.hInfo.upgrade_level > 0 ? HeroConstants.getHeroName(troInfo.hInfo.name, troInfo.hInfo.quality) + "+" + troInfo.hInfo.upgrade_level : HeroConstants.getHeroName(troInfo.hInfo.name, troInfo.hInfo.quality);

        Avatar.gameObject.SetActive(true);
        Avatar.show(troInfo.hInfo.mod);

        major.spriteName = "type" + troInfo.hInfo.baseInfo.weapon_type;
        major.gameObject.SetActive(true);

        levelTxt.text = string.Format(Manager.Language.GetString("Wow3ArmyItem.levelTxt"), troInfo.level);

        cpiTxt.gameObject.SetActive(true);
        cpiTxt.text = string.Empty;

        starLabel.text = troInfo.hInfo.getWakeLevel() + "";
        // The star box shows only for heroes with a wake level; its ring sprite index is star_step
        // + 1.
        starBox.gameObject.SetActive(troInfo.hInfo.wake_level > 0);
        starBox.spriteName = "Ring" + (troInfo.hInfo.star_step + 1);
        star.spriteName = "Star" + troInfo.hInfo.star_step;
        classSign.spriteName = HeroConstants.getClassStr(troInfo.hInfo.baseInfo);
    }

    /// <summary>
    /// time1 is the remaining time and time2 is what remains after num units of perTime, e.g. 100
    /// left with num 2 and perTime 45 leaves 10; each clamps to 00:00:00 at or below zero.
    /// </summary>
    void reduceTime()
    {
        float real_time1 = _troInfo.expire - recruitAccPanel.nowTime;
        float real_time2 = real_time1 - num * perTime;


        if (real_time1 > 0)
        {
            time1Txt.text = StringUtil.timeFormat(real_time1, true, false);
        }

        else
        {
            time1Txt.text = "00:00:00";
            CancelInvoke("reduceTime");
        }

        if (real_time2 > 0)
        {
            time2Txt.text = StringUtil.timeFormat(real_time2, true, false);
        }

        else
        {
            time2Txt.text = "00:00:00";
        }

    }

    private void showNone()
    {
        infobg.SetActive(false);
        noneSign.SetActive(true);
    }
}
