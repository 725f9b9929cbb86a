/*
 * Drives the formation screen, where heroes are placed into up to 15 slots, bench heroes are
 * listed, and the selected hero's name, weapon type and skills are shown. Enabling the panel wires
 * every slot, draws the placed heroes, fills the bench list and, when a socket exists, subscribes
 * to server replies and data bindings that disabling removes again. Clicks on slots or list items
 * come back through showSelectInfo, which rebuilds the skill row that showSkillInfo and SkillBox
 * then render. A server reply to a placement refreshes slot power, bench markers and any combo
 * result, and ends an active arrow guide.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 站位界面
/// </summary>
public class NewFormationPanel : BaseMonoBehaviour
{
    /// <summary>
    /// 英雄列表
    /// </summary>
    public HeroNewFormationList scroll;

    /// <summary>
    /// 英雄炒鱿鱼对话框
    /// </summary>
    public HeroFireOutPanel fireOutPanel;

    /// <summary>
    /// 详细信息按钮
    /// </summary>
    public GameObject infoBtn;

    /// <summary>
    /// 战前对话按钮
    /// </summary>
    public GameObject sayBtn;

    /// <summary>
    /// 专精按钮
    /// </summary>
    public GameObject majorBtn;

    /// <summary>
    /// 评论按钮
    /// </summary>
    public GameObject commentBtn;

    /// <summary>
    /// 背包按钮
    /// </summary>
    public GameObject bagBtn;

    /// <summary>
    /// 专精按钮上的红点
    /// </summary>
    public TipSign majorTip;

    /// <summary>
    /// 专精按钮显示的兵种图标
    /// </summary>
    public UISprite majorSign;

    /// <summary>
    /// 技能box
    /// </summary>
    public SkillBox skillBox;

    /// <summary>
    /// 技能容器
    /// </summary>
    public UIGrid skillGrid;

    /// <summary>
    /// 指引用的箭头1
    /// </summary>
    public GameObject guideArrow1;

    /// <summary>
    /// 指引用的箭头2
    /// </summary>
    public GameObject guideArrow2;

    /// <summary>
    /// 当前选中英雄数据
    /// </summary>
    HeroInfo _selectInfo;

    /// <summary>
    /// 推荐兵种比例下限
    /// </summary>
    private int checkMin = 0;

    /// <summary>
    /// 推荐兵种比例上限
    /// </summary>
    private int checkMax = 0;

    /// <summary>
    /// 指引时用的临时变量
    /// </summary>
    HeroUpItem _guideUp;

    /// <summary>
    /// 是否正在指引
    /// </summary>
    private bool isGuide = false;

    /// <summary>
    /// 战斗结果类
    /// </summary>
    public CollectBattleResultPanel collectBattleResultPanel;
    //界面文本
    public UILabel heroNameTxt;
    public UILabel onlineTxt;
    public UILabel fightTxt;
    public UILabel skillNameTxt;
    public UILabel skillTxt;
    public UILabel bagNumTxt;
    UILabel bagDefaultTxt;

    public void Awake()
    {
        // The bag button's child label is looked up once here and given its localized default
        // text, so the bag button needs a child named descTxt.
        bagDefaultTxt = bagBtn.transform.FindChild("descTxt").GetComponent<UILabel>();
        bagDefaultTxt.text = Manager.Language.GetString("NewFormationPanel.bagDefaultTxt");

        // All five buttons share one handler, which tells them apart by comparing the sender.
        UIEventListener.Get(infoBtn).onClick = onClick;
        UIEventListener.Get(sayBtn).onClick = onClick;
        UIEventListener.Get(majorBtn).onClick = onClick;
        UIEventListener.Get(commentBtn).onClick = onClick;
        UIEventListener.Get(bagBtn.gameObject).onClick = onClick;
        //清除所有技能子节点
        TransformUtils.removeAllChilds(skillGrid.gameObject, false);

        // Guide 60002 sets the guide flag and shows both arrows; guide 150007 sets only the flag.
        // In both cases the next placement reply advances the guide.
        main.gameGuide.bindFinish(60002, showGuide);//60002引导完成
        main.gameGuide.bindFinish(150007, showGuide2);
    }

    private void showGuide2()
    {
        isGuide = true;
    }

    /// <summary>
    /// 60002引导完成后显示箭头指引
    /// </summary>
    private void showGuide()
    {
        isGuide = true;
        guideArrow1.SetActive(true);
        guideArrow2.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == infoBtn)
        {
            if (_selectInfo != null)
            {
                main.showCardPanel(_selectInfo);
            }
        }
        else if (go == majorBtn)
        {
            majorTip.hide();
            Data.equip.majorTip = 0;
            main.showMajorPanel();
        }
        else if (go == commentBtn)
        {
            if (_selectInfo != null)
            {
                main.showBBSPanel(_selectInfo.baseInfo);
            }
        }
        else if (go == bagBtn)
        {
            main.showBagPanel();
        }
        else
        {
            // Any sender not matched above, which among the registered buttons is sayBtn, opens
            // the fire-out dialog for the selected hero.
            if (_selectInfo != null)
            {
                fireOutPanel.show(_selectInfo);
            }
        }
    }

    public void OnEnable()
    {
        //清空红点 数据
        Data.hero.formationTip = 0;

        // Slots are wired by child name, bg/FormationItem1 to bg/FormationItem15, so all 15 must
        // exist. The second argument to show is true only past the role's limit: with fight_max 5,
        // slots 6 to 15 get true.
        for (int i = 1; i <= 15; i++)
        {
            GameObject fi = transform.FindChild("bg/FormationItem" + i).gameObject;
            HeroUpItem fiItem = fi.GetComponent<HeroUpItem>();
            FormationDragItem fiDItem = fi.GetComponentInChildren<FormationDragItem>();
            // Only slots holding a FormationDragItem get the dialog, list and panel references,
            // and those references must be set before a drag begins.
            if (fiDItem)
            {
                fiDItem.firePanel = fireOutPanel;
                fiDItem.scroll = scroll;
                fiDItem.formation = this;
            }
            fiItem.formation = this;
            fiItem.show(i, i > Data.role.fight_max);
        }

        show();
        showHeroList();

        // Server callbacks, data bindings and the major-button guide are registered only when a
        // socket exists, and OnDisable removes them under the same check.
        if (Socket != null)
        {
            Socket.addCallBack(CMD.RoleTeam_sethero, onUpBack);
            Socket.addCallBack(CMD.RoleHero_sell, onSellBack);
            Data.role.bind("cpi", showFightTxt, true);
            Data.hero.bind("showList", onShowList, false);
            main.gameGuide.bind(majorBtn, 106005, Vector2.zero, GuideManager.Dir.UP, false);
            //红点
            majorTip.show(Data.equip.majorTip, majorBtn.gameObject.activeSelf);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleTeam_sethero, onUpBack);
            Socket.removeCallBack(CMD.RoleHero_sell, onSellBack);
            Data.role.unbind("cpi", showFightTxt);
            //tip
            if (_guideUp != null)
            {
                // The guide bound to the first bench item in showHeroList is released here, and
                // the reference is cleared so a later disable does not unbind it twice.
                main.gameGuide.unbind(_guideUp.major.gameObject);
                _guideUp = null;
            }
            Data.hero.unbind("showList", onShowList);
            main.gameGuide.unbind(majorBtn);
        }
    }

    void onShowList(object value)
    {
        showHeroList();
    }

    void showFightTxt(object cpi)
    {
        fightTxt.text = string.Format(Manager.Language.GetString("NewFormationPanel.fightTxt"), cpi);
    }

    //服务器推送回来. 炒鱿鱼之后
    void onSellBack(JsonData msg)
    {
        showHeroList();
    }
    //服务器推送回来以后设置站位
    void onUpBack(JsonData msg)
    {
        // A guide started by either guide callback moves on once the first placement reply
        // arrives, and the arrows are hidden.
        if (isGuide)
        {
            main.gameGuide.checkNext();
            guideArrow1.SetActive(false);
            guideArrow2.SetActive(false);
            isGuide = false;
        }
        onlineTxt.text = Data.hero.fightList.Count + "/" + Data.role.fight_max;
        showHeroType();
        //数据缓存
        int max = Data.role.fight_max;
        Hashtable t = Data.hero.fightList;
        // An empty or missing fight list returns early, skipping the slot refresh, the bench
        // refresh and the combo check below.
        if (t == null || t.Count == 0)
        {
            return;
        }
        for (int i = 1; i <= max; i++)
        {
            GameObject fi = transform.FindChild("bg/FormationItem" + i).gameObject;
            HeroUpItem fiItem = fi.GetComponent<HeroUpItem>();
            HeroInfo info = null;
            // The fight list is keyed by slot number, so a slot with no entry yields null and the
            // slot shows as empty.
            if (t[i] != null)
            {
                info = (HeroInfo)t[i];
            }
            fiItem.showCpi(info);
        }
        //左边菜单列表上的上阵图标 需要根据战斗时 选中的英雄对应还原。
        ArrayList heroList = Data.hero.heroList;
        if (heroList == null || heroList.Count == 0)
        {
            return;
        }
        // The list is sorted in place with the same order showHeroList uses, so bench markers
        // follow the order of the list items.
        heroList.Sort(new HeroCompare());
        int heroCount = heroList.Count;
        for (int j = 0; j < heroCount; j++)
        {
            HeroInfo info = (HeroInfo)heroList[j];
            if (info.pos == 0)
            {
                scroll.showCpi(info);
            }
        }

        // A non-empty combo array in the reply opens the battle result panel with that array.
        if (msg["data"]["combo"].Count != 0)
        {
            collectBattleResultPanel.show(msg["data"]["combo"]);
        }
    }

    public void show()
    {
        int max = Data.role.fight_max;
        showHeroType();
        onlineTxt.text = Data.hero.fightList.Count + "/" + max;
        Hashtable t = Data.hero.fightList;
        if (t == null || t.Count == 0)
        {
            return;
        }

        // Only slots 1 to fight_max are filled; the locked slots keep the state OnEnable gave
        // them.
        for (int i = 1; i <= max; i++)
        {
            GameObject fi = transform.FindChild("bg/FormationItem" + i).gameObject;
            HeroUpItem fiItem = fi.GetComponent<HeroUpItem>();
            HeroInfo info = null;
            if (t[i] != null)
            {
                info = (HeroInfo)t[i];
            }
            fiItem.show(info, true);
        }

        //显示背包按钮
        setting_info s = (setting_info)Cache.SettingInfo["hero_to_bag_level"];
        // The bag button is hidden once the role reaches the configured level. Below that level it
        // shows the count of type-4 bag items, prefixed with the green color code when the count
        // is above zero.
        if (Data.role.level >= System.Convert.ToInt32(s.value))
        {
            bagBtn.SetActive(false);
        }
        else
        {
            if (Data.bag.getItemByType(4).Count > 0)
            {
                bagNumTxt.text = "[00FF00]" + Data.bag.getItemByType(4).Count;
            }
            else
            {
                bagNumTxt.text = Data.bag.getItemByType(4).Count.ToString();
            }
        }
    }

    private void showHeroType()
    {
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string getColor(double type, int major)
    {
        // The recommended range is read lazily from the comma-separated setting on the first call;
        // while checkMin stays 0, the setting is parsed again on every call.
        if (checkMin == 0)
        {
            setting_info s = (setting_info)Cache.SettingInfo["hero_weapon_type_recommend"];
            string[] h = StringUtil.Split(s.value, ",");
            checkMin = System.Convert.ToInt32(h[0]);
            checkMax = System.Convert.ToInt32(h[1]);
        }
        string col;
        var txtType = HeroConstants.getTypeStr(major);
        // A ratio near zero or inside the range stays uncolored, and anything else is wrapped in
        // red. With a range of 20 to 40, a ratio of 50 gives the red form with 50%, while 0 or 30
        // stays plain.
        if (Math.Abs(type) < 0.01f || type >= checkMin && type <= checkMax)
        {
            col = txtType + type + "%";
        }
        else
        {
            col = "[ff0000]" + txtType + type + "%[-]";
        }
        return col;
    }

    /// <summary>
    /// 英雄排序后展示
    /// </summary>
    public void showHeroList()
    {
        // The list is rebuilt from scratch each time, and only heroes with pos 0, which are not
        // placed, are added.
        scroll.removeItems();
        //数据缓存
        ArrayList heroList = Data.hero.heroList;
        if (heroList == null || heroList.Count == 0)
        {
            return;
        }
        heroList.Sort(new HeroCompare());
        int heroCount = heroList.Count;
        for (int i = 0; i < heroCount; i++)
        {
            HeroInfo info = (HeroInfo)heroList[i];
            if (info.pos == 0)
            {
                GameObject go = scroll.addItem(info, this);

                HeroUpItem fiItem = go.GetComponent<HeroUpItem>();
                // The first bench item added gets guide 106003 on its major widget. This item is
                // kept in _guideUp so OnDisable can release it.
                if (scroll.Length() == 1)
                {
                    _guideUp = fiItem;
                    main.gameGuide.bind(_guideUp.major.gameObject, 106003, Vector2.zero, GuideManager.Dir.DOWN, true);
                }
            }
        }
        scroll.Reposition();
    }
    /// <summary>
    /// 左边英雄列表或者右边上阵英雄点击都会调用这
    /// </summary>
    public void showSelectInfo(HeroInfo info)
    {
        _selectInfo = info;
        // The two branches format the name the same way, adding " +level" only when the upgrade
        // level is above zero. They differ only in the label before the hero level.
        if (!GlobalTools.isBanshu)
        {
            heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality) + " +" + info.upgrade_level + "  Lv." + info.level : HeroConstants.getHeroName(info.name, info.quality) + "  Lv." + info.level;
        }
        else
        {
            heroNameTxt.text = info.upgrade_level > 0 ? HeroConstants.getHeroName(info.name, info.quality) + " +" + info.upgrade_level + "  议长." + info.level : HeroConstants.getHeroName(info.name, info.quality) + "  议长." + info.level;
        }
        majorSign.spriteName = "type" + info.baseInfo.weapon_type;
        //遍历1-8 取到对应的字段
        TransformUtils.removeAllChilds(skillGrid.gameObject, false);
        // Skill ids are read by reflection from properties hero_skill_1 to hero_skill_8, and the
        // loop stops at the first id of 0. Skill i counts as unlocked when i is at most
        // open_skill: with open_skill 2, skills 1 and 2 are unlocked and the rest are greyed.
        for (int i = 1; i <= 8; i++)
        {
            hero_info baseInfo = info.baseInfo;
            System.Reflection.PropertyInfo fU = ((System.Type)baseInfo.GetType()).GetProperty("hero_skill_" + i);
            int skillId = (int)fU.GetValue(baseInfo, null);
            if (skillId == 0)
            {
                break;
            }
            GameObject go = NGUITools.AddChild(skillGrid.gameObject, skillBox.gameObject);
            go.SetActive(true);
            SkillBox sb = go.GetComponent<SkillBox>();
            bool isOpen = i <= info.open_skill;
            sb.show((Skill_info)Cache.SkillInfo[skillId], info.skill_level, info.atk, isOpen);
            // The first skill is shown in detail right away, so the text panel always matches the
            // hero that was just selected.
            if (i == 1)
            {
                showSkillInfo((Skill_info)Cache.SkillInfo[skillId], sb);
            }
            //绑定技能点击事件
            UIEventListener.Get(sb.gameObject).onClick = onSkillClick;
        }
        skillGrid.Reposition();

        // The comment button is hidden for heroes whose master value is 1.
        commentBtn.SetActive(info.master != 1);
    }

    void onSkillClick(GameObject go)
    {
        SkillBox sb = go.GetComponent<SkillBox>();
        showSkillInfo(sb.info, sb);
        SoundUtils.PlaySFX(SoundUtils.effect.click);
    }

    void showSkillInfo(Skill_info info, SkillBox box)
    {
        if (info != null)
        {
            // This reads level and attack from _selectInfo, so showSelectInfo must run before any
            // skill is shown. Locked skills get a localized suffix after the level.
            skillNameTxt.text = info.name + "Lv." + _selectInfo.skill_level;
            skillNameTxt.text += !box.isOpen ? Manager.Language.GetString("NewFormationPanel.skillNameTxt") : string.Empty;
            skillTxt.text = info.skillDesc(_selectInfo.skill_level, _selectInfo.atk);
        }
        else
        {
            skillNameTxt.text = string.Empty;
            skillTxt.text = string.Empty;
        }

        //技能列表中的选中框
        for (int i = 0; i < skillGrid.transform.childCount; i++)
        {
            GameObject go = skillGrid.transform.GetChild(i).gameObject;
            SkillBox sb = go.GetComponent<SkillBox>();
            sb.select.SetActive(false);
        }
        box.select.SetActive(true);
    }
    /// <summary>
    /// 清除上阵那边选中状态
    /// </summary>
    public void hideSelect()
    {
        // Only slots up to the role's limit are cleared, along with the bench list's own
        // selection.
        int max = Data.role.fight_max;
        for (int i = 1; i <= max; i++)
        {
            GameObject fi = transform.FindChild("bg/FormationItem" + i).gameObject;
            HeroUpItem fiItem = fi.GetComponent<HeroUpItem>();
            fiItem.hideSelect();
        }
        scroll.hideSelect();
    }


    /// <summary>
    /// x and y are swapped, so the sort is descending. The key is power times ten plus quality, so
    /// quality breaks ties in power: at power 120, quality 4 scores 1204 and sorts ahead of quality
    /// 2 at 1202.
    /// </summary>
    internal class HeroCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            HeroInfo info1 = (HeroInfo)y;
            HeroInfo info2 = (HeroInfo)x;


            int org1 = info1.cpi * 10;
            int org2 = info2.cpi * 10;

            org1 += info1.quality;
            org2 += info2.quality;
            return org1 - org2;
        }
    }


}
