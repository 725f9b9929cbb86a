/*
 * Drives one hero's row in the recruit panel, which is used under either an army panel or a fort
 * panel. An idle hero gets a slider whose maximum is the smallest of three limits: what the
 * remaining wood, food and iron stock pays for, the shared pool when the panel's checkbox is
 * ticked, and the hero's remaining capacity. Moving the slider makes this row recompute num and
 * the panel's resource totals, then makes every other row recompute its maximum against what is
 * left. A hero that is already conscripting shows a live countdown instead, plus a cancel button
 * that asks for confirmation before sending the cancel request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Wow3RecruitItem : BaseMonoBehaviour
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

    private UILabel num1Txt;
    private UILabel num2Txt;
    private UILabel timeTxt;

    private GameObject cancelBtn;

    public UISlider slider;
    private Transform foreground;
    private Transform blueground;
    private GameObject recruitSign;
    private GameObject noneSign;

    private GameObject infobg;
   
    /// <summary>
    /// Per-unit resource cost for this hero's weapon type, taken from the panel in GetCostList.
    /// </summary>
    private List<ItemInfo> costList;//当前英雄的消耗

    public WorldWarData.NewTroopHeroInfo _troInfo = null;
    /// <summary>
    /// Owning panel: supplies the cost lists, the shared resource totals, the checkbox and the army
    /// or fort context.
    /// </summary>
    public Wow3RecruitPanel recruitPanel = null;

    /// <summary>
    /// Units picked on this row; CaculateCost multiplies it by each unit cost to build the panel
    /// totals.
    /// </summary>
    public int num;//当前批复准徐调数
    public int maxNum;//为可选最大数

    private setting_info wow_troop_conscription_per;//每次征兵时间数
    /// <summary>
    /// Unscaled per-unit time; the army or fort bonus is applied only when CaculateSelf formats the
    /// time.
    /// </summary>
    private float perTime;

    private float dragCount;

    private bool initAwake = false;
    /// <summary>
    /// Caches the widgets under infobg, localizes the fixed labels, reads the per-unit time and
    /// hooks both the slider and the cancel button.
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

        num1Txt = infobg.transform.Find("num1Txt").GetComponent<UILabel>();
        num2Txt = infobg.transform.Find("num2Txt").GetComponent<UILabel>();
        timeTxt = infobg.transform.Find("timeTxt").GetComponent<UILabel>();

        cancelBtn = infobg.transform.Find("cancelBtn").gameObject;
        cancelBtn.transform.Find("Label").GetComponent<UILabel>().text = Manager.Language.GetString("BtnCancel");
        slider = infobg.transform.Find("sliderBack/blue").GetComponent<UISlider>();
        foreground = infobg.transform.Find("sliderBack/fore").transform;
        blueground = infobg.transform.Find("sliderBack/blue").transform;
        recruitSign = infobg.transform.Find("recruitSign").gameObject;
        recruitSign.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3ArmyItem.sign.1");
        noneSign = transform.Find("bg/noneSign").gameObject;
        noneSign.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3RecruitItem.noneSign");

        wow_troop_conscription_per = (setting_info)Cache.SettingInfo["wow_troop_conscription_per"];
        perTime = (float)Convert.ToDouble(wow_troop_conscription_per.value);
        EventDelegate.Add(slider.onChange,DragEvent);

        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    void DragEvent()
    {
        // Only idle heroes with a cost list and room below max react to the slider.
        if (_troInfo == null || _troInfo.heroid == 0 || costList == null || _troInfo.conscript != 0 || _troInfo.num >= _troInfo.max)
            return;

        // This row goes first so the panel totals include its new num before the other rows
        // recompute their limits.
        CaculateSelf();
        for (int i = 0; i < recruitPanel.itemList.Count; i++)
        {
            var item = recruitPanel.itemList[i];
            if (item != this)
            {
                item.CaculateMax();
            }
        }
    }

    void onClick(UnityEngine.GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == cancelBtn)
        {
            // Confirmation goes through the panel's tip dialog; the cancel request carrying this
            // hero's id is sent only from that dialog's callback.
            recruitPanel.tipPanel.show(_troInfo, _troInfo.conscript, 1, () => { 
                LitJson.JsonData json = new LitJson.JsonData();
                json["heroid"] = _troInfo.heroid;
                Socket.Send(CMD.WorldWar_cancel, json);
            });
        }
    }
    public void CaculateSelf()
    {
        if(_troInfo == null)
            return;

        // num follows the slider as a fraction of maxNum, rounded to nearest by Convert.ToInt32.
        num = Convert.ToInt32(maxNum * slider.value);
        
        // The totals are zeroed and then rebuilt by every row's CaculateCost, so they always equal
        // the sum over the current num values.
        recruitPanel.costWood = 0;
        recruitPanel.costFood = 0;
        recruitPanel.costIron = 0;

        for (int i = 0; i < recruitPanel.itemList.Count; i++)
        {
            recruitPanel.itemList[i].CaculateCost();
        }

        recruitPanel.showResTxt();

        // The bonus comes from the troop under an army panel, otherwise from the fort; with
        // neither panel, proper stays 0 and the time shows zero. E.g. num 10, perTime 60 and bonus
        // 20 give 10 * 60 * 0.8 = 480.
        float proper = 0;
        if (recruitPanel.armyPanel != null)
        {
            proper = (100f - Data.worldWar.troop.bonus) / 100f;
        }else
        if (recruitPanel.fortPanel != null)
        {
            proper = (100f - Data.worldWar.fort.bonus) / 100f;
        }

        timeTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.timeTxt.1"), StringUtil.timeFormat(num * perTime * proper, true, false));
        num2Txt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.num2Txt"), num);

    }

    /// <summary>
    /// Adds num times each unit cost to the matching panel total, e.g. num 10 with a wood cost of 5
    /// adds 50. Unknown sysid values are ignored, and a null cost list adds nothing.
    /// </summary>
    public void CaculateCost()
    {
        if (costList == null)
            return;
        for (int i = 0; i < costList.Count; i++)
	    {
            ItemInfo item = costList[i];
                switch (item.sysid)
                {
                    case "wood"://消耗木头
                        recruitPanel.costWood += this.num * Convert.ToInt32(item.num);
                        break;
                    case "food":
                        recruitPanel.costFood += this.num * Convert.ToInt32(item.num);
                        break;
                    case "iron":
                        recruitPanel.costIron += this.num * Convert.ToInt32(item.num);
                        break;
                    default:
                        break;
                }
	    }
    }

    /// <summary>
    /// 计算最大征兵量
    /// </summary>
    public void CaculateMax()
    {
        if (_troInfo == null || _troInfo.heroid == 0 || _troInfo.conscript != 0 || _troInfo.num >= _troInfo.max)
            return;

        // resNum becomes the smallest count any listed resource still affords from stock minus
        // what all rows have committed, e.g. wood (1000 - 200) / 20 = 40 and food (500 - 200) / 10
        // = 30 give 30. The committed totals include this row, which is why num is added back
        // below.
        int resNum = 0;

        for (int i = 0; i < costList.Count; i++)
	    {
            ItemInfo item = costList[i];
		    switch(item.sysid)
            {
                case "wood":                    
                    // Integer division drops any leftover stock that does not cover a whole unit.
                    int wood = (Data.role.wood - recruitPanel.costWood) / Convert.ToInt32(item.num);                  
                    if(i == 0)
                    {
                        resNum = wood;
                    }
                    else
                    {
                        if(resNum > wood)
                            resNum = wood;
                    }
                    break;
                case "food":
                    int food = (Data.role.food - recruitPanel.costFood) / Convert.ToInt32(item.num);
                    if (i == 0)
                    {
                        resNum = food;
                    }
                    else
                    {
                        if (resNum > food)
                            resNum = food;
                    }
                    break;
                case "iron":
                    int iron = (Data.role.iron - recruitPanel.costIron) / Convert.ToInt32(item.num);
                    if (i == 0)
                    {
                        resNum = iron;
                    }
                    else
                    {
                        if (resNum > iron)
                            resNum = iron;
                    }
                    break;
                default:
                    
                    break;
            }
	    }

        // With the checkbox ticked, the shared pool also caps the count: rnum minus the sum of
        // every row's num, this row's included.
        if (recruitPanel.checkBox.value)
        {
            int allNum = 0;
            for (int i = 0; i < recruitPanel.itemList.Count; i++)
            {
                allNum += recruitPanel.itemList[i].num;
            }
            if (resNum > (Data.worldWar.con.rnum - allNum))
            {
                resNum = Data.worldWar.con.rnum - allNum;
            }
        }
        // E.g. with max 100 and a hero num of 70, capacity is 30: resNum + num of 25 gives maxNum
        // 25 and bars at 25/30 width, while 30 or more gives maxNum 30 and full bars.
        if ((resNum + num >= (_troInfo.max - _troInfo.num)))//可征兵数大于或者等于可征兵上限
        {
            maxNum = _troInfo.max - _troInfo.num;
            foreground.localScale = Vector3.one;
            blueground.localScale = Vector3.one;
        }else//可征兵数小于征兵上限
        {
            maxNum = (resNum + num);
            float proportion = (float)(resNum + num) / (float)(_troInfo.max - _troInfo.num);
            foreground.localScale = new Vector3(proportion, 1, 1);
            blueground.localScale = new Vector3(proportion, 1, 1);
        }
        // Re-expresses num as a fraction of the new maxNum; maxNum 0 pins the slider to 0 instead
        // of dividing by zero.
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
    /// Binds a hero slot and resets num and maxNum to zero; heroid 0 shows the empty-slot sign and
    /// stops there.
    /// </summary>
    public void show(WorldWarData.NewTroopHeroInfo troInfo)
    {
        if (!initAwake)
            Awake();
        _troInfo = troInfo;
        infobg.SetActive(true);
        noneSign.SetActive(false);
        gameObject.SetActive(true);
        if (troInfo.heroid == 0)
        {
            showNone();
            return;
        }
        GetCostList();
        num = 0;
        maxNum = 0;
        recruitSign.SetActive(troInfo.conscript != 0);
        num2Txt.gameObject.SetActive(troInfo.conscript == 0);
        cancelBtn.SetActive(troInfo.conscript != 0);
        // A conscripting hero shows its countdown at once, then refreshes it every second until
        // reduceTime cancels the repeat at zero.
        if (troInfo.conscript != 0)
        {
            num1Txt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.num1Txt.1"),troInfo.num,troInfo.conscript);
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        }else
		{
            num1Txt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.num1Txt.2"), troInfo.num,troInfo.max);
            num2Txt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.num2Txt"), 0);
            timeTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.timeTxt.1"), "00:00:00");
        }
        
        // The slider starts at 0. Only an idle hero below max under an army or fort panel gets a
        // maximum; any other hero has its slider and thumb colliders turned off and an empty blue
        // bar.
        slider.value = 0;
        if (recruitPanel.armyPanel != null && troInfo.conscript == 0 && troInfo.num < troInfo.max)//能征兵时
        {
            CaculateMax();
        }else
        if (recruitPanel.fortPanel != null && troInfo.conscript == 0 && troInfo.num < troInfo.max)
        {
            CaculateMax();
        }
        else
        {
            slider.thumb.GetComponent<BoxCollider>().enabled = false;
            slider.GetComponent<BoxCollider>().enabled = false;
            blueground.localScale = new Vector3(0, 1, 1);
        }

        nameBg.SetActive(true);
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

    private void showNone()
    {
        infobg.SetActive(false);
        noneSign.SetActive(true);
    }

    /// <summary>
    /// Counts down against the live Data.role.local_time, not a snapshot, and stops its own repeat
    /// once the time reaches zero.
    /// </summary>
    void reduceTime()
    {
        int real_time = _troInfo.expire - Data.role.local_time;

        if (real_time > 0)
        {
            timeTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.timeTxt.2"), StringUtil.timeFormat(real_time, true, false));
        }

        else
        {
            timeTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitItem.timeTxt.2"), "00:00:00");
            CancelInvoke("reduceTime");
        }
    }

    /// <summary>
    /// Weapon types 1 to 5 map to the panel's costList1 to costList5. Any other type keeps a new
    /// empty list, so resources put no entries into CaculateMax and resNum starts at 0.
    /// </summary>
    private void GetCostList()
    {
        costList = new List<ItemInfo>();

        switch (_troInfo.hInfo.baseInfo.weapon_type)
        {
            case 1://冲锋
                costList = recruitPanel.costList1;
                break;
            case 2://射击
                costList = recruitPanel.costList2;
                break;
            case 3://近战
                costList = recruitPanel.costList3;
                break;
            case 4://法术
                costList = recruitPanel.costList4;
                break;
            case 5://恢复
                costList = recruitPanel.costList5;
                break;
            default:
                break;

        }
    }
}
