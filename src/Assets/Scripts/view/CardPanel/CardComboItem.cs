/*
 * Fills one combo-skill entry: show(id) looks up a combine_skill_info in Cache, writes its
 * quality-coloured name and two effect lines, then lists each required hero with an ownership
 * state. Awake collects the heroTxtN labels under Grid once, guarded by initAwake, and show calls
 * Awake itself when Unity has not yet run it, so the label list exists before it is used. Each
 * hero's state comes from checking the owned-hero list first and the bag's hero items second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class CardComboItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel effectTxt1;
    public UILabel effectTxt2;
    public Transform Grid;

    private UILabel labelTxt;
    /// <summary>
    /// Filled in Awake from Grid's children in the order heroTxt1, heroTxt2 and so on, one label
    /// per child of Grid.
    /// </summary>
    private List<UILabel> heroTxtList;

    /// <summary>
    /// Set once heroTxtList is built, so a second Awake (the manual one from show, then Unity's own
    /// on activation) does not rebuild the list.
    /// </summary>
    bool initAwake;
    void Awake()
    {
        labelTxt =  transform.FindChild("label").GetComponent<UILabel>();
		labelTxt.text = Manager.Language.GetString("CardComboItem.labelTxt");
        if (initAwake)
        {
            return;
        }
        heroTxtList = new List<UILabel>();
        // Children must be named heroTxt1 to heroTxtN; a missing name makes Find return null and
        // GetComponent throw.
        for (int i = 1; i <= Grid.childCount; i++)
        {
            UILabel itemGo = Grid.Find(string.Format("heroTxt{0}", i)).GetComponent<UILabel>();
            heroTxtList.Add(itemGo);
        }
        initAwake = true;
    }

    public void show(int id)
    {
        if (!initAwake)
        {
            Awake();
        }
        gameObject.SetActive(true);

        // Fields used from the entry: name and appraise for the title, effect_rate and
        // effect_value for the two effect lines, and hero_list as comma-separated hero ids.
        combine_skill_info info = (combine_skill_info)Cache.CombineSkillInfoList[id];
        nameTxt.text = ItemConstants.getColorNameByQuality(info.name, info.appraise);
        showEffectTxt(effectTxt1, info.effect_rate);
        showEffectTxt(effectTxt2, info.effect_value);

        //先全部隐藏
        for (int i = 0; i < heroTxtList.Count; i++)
        {
            heroTxtList[i].gameObject.SetActive(false);
        }

        List<int> hList = new List<int>();

        //转换数据
        string[] heroList = info.hero_list.Split(',');
        // "101,102" becomes [101, 102]; an empty or non-numeric entry makes Convert.ToInt32 throw.
        for (int i = 0; i < heroList.Length; i++)
        {
            hList.Add(Convert.ToInt32(heroList[i]));
        }

        for (int i = 0; i < hList.Count; i++)
        {
            // Ids beyond the number of labels are not shown.
            if (i < heroTxtList.Count)
            {
                // State 2 means owned with pos 0, 1 owned with any other pos, 3 not owned but a
                // "hero_<id>" item is in the bag, 4 neither, which shows no state text.
                int state = 0;
                HeroInfo heroInBag = getHeroInHeroList(hList[i]);
                if (heroInBag != null)
                {
                    if (heroInBag.pos == 0)
                    {
                        state = 2;
                    }
                    else
                    {
                        state = 1;
                    }
                }
                else
                {
                    string sysId = string.Format("hero_{0}", hList[i]);
                    if (getHeroInBag(sysId))
                    {
                        state = 3;
                    }
                    else
                    {
                        state = 4;
                    }
                }
                //显示处理
                heroTxtList[i].gameObject.SetActive(true);
                // Unowned heroes take their name and quality from static hero config; owned ones
                // use the player's HeroInfo quality.
                if (heroInBag == null)
                {
                    hero_info hInfo = HeroConstants.getHeroInfo(hList[i]);
                    heroTxtList[i].text = string.Format("{0}\n{1}", HeroConstants.getHeroName(hInfo.name, hInfo.appraise), getStateTxt(state));
                }
                else
                {
                    heroTxtList[i].text = string.Format("{0}\n{1}", HeroConstants.getHeroName(heroInBag.name, heroInBag.quality), getStateTxt(state));
                }
            }
        }
    }

    private string getStateTxt(int state)
    {
        switch (state)
        {
            case 1: return Manager.Language.GetString("CardComboItem.stateTxt1");
            case 2: return Manager.Language.GetString("CardComboItem.stateTxt2"); 
            case 3: return Manager.Language.GetString("CardComboItem.stateTxt3");
            case 4: return "";
            default: return "";
        }
    }

    //改变文本
    private void showEffectTxt(UILabel label, string str)
    {
        // str holds prop:value pairs split by ';', e.g. "atk:10;def:5". Each pair fills the label1
        // template with the localized Equip.prop.<prop> name and the value; pairs after the first
        // are appended after a '.'. An entry without ':' throws on effcet[1].
        string[] effcets = str.Split(';');
        for (int i = 0; i < effcets.Length; i++)
        {
            string[] effcet = effcets[i].Split(':');
            if (i == 0)
            {
                label.text = string.Format(Manager.Language.GetString("CardComboItem.label1"), Manager.Language.GetString(string.Format("Equip.prop.{0}", effcet[0])), effcet[1]);
                // Only effectTxt1, the rate line, gets a '%' after each value, so "atk:10" reads
                // as the filled template followed by '%'.
                if (label == effectTxt1)
                {
                    label.text += "%";
                }
            }
            else
            {
                label.text += string.Format("." + Manager.Language.GetString("CardComboItem.label1"), Manager.Language.GetString(string.Format("Equip.prop.{0}", effcet[0])), effcet[1]);
                if (label == effectTxt1)
                {
                    label.text += "%";
                }
            }
        }
    }

    /// <summary>
    /// Linear search of the player's heroes by numeric sysid; null when the list is null, empty, or
    /// has no match.
    /// </summary>
    private HeroInfo getHeroInHeroList(int id)
    {
        ArrayList list = Data.hero.heroList;
        if (list == null || list.Count == 0)
        {
            return null;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            HeroInfo hero = (HeroInfo)list[i];
            if (hero.sysid == id)
            {
                return hero;
            }
        }
        return null;
    }

    /// <summary>
    /// Bag hero items carry string sysids of the form "hero_&lt;id&gt;", which the caller builds
    /// before calling.
    /// </summary>
    private bool getHeroInBag(string sysid)
    {
        ArrayList heroInBag = Data.bag.getItemByType(ItemInfo.TypeHero);

        for (int i = 0; i < heroInBag.Count; i++)
        {
            ItemInfo heroItem = (ItemInfo)heroInBag[i];
            if (heroItem.sysid == sysid)
            {
                return true;
            }
        }
        return false;
    }
}
