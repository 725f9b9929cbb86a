/*
 * Builds the formation of the troop in _info from shared world-war data, so _info must be set
 * before show. show runs checkTroopInfo, which fills the slot and bench lists, and then showPanel,
 * which binds the slot items and rebuilds the scroll list. While the panel is enabled, each
 * sethero reply sends a new conscription request for this troop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 一支部队的布阵: 上方各阵位的英雄, 下方空闲的英雄(拖动上阵、下阵、交换); 征兵与加速
/// </summary>
public class Wow3ArmyPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel powerTxt;
    public UILabel numTxt;
    public GameObject closeBtn;
    public GameObject recruitBtn;
    public GameObject accBtn;
    public Transform upGrid;
    public Wow3ArmyScrollView scroll;
    public Wow3RecTipPanel tipPanel;
    public Wow3RecruitPanel recruitPanel;
    public Wow3RecruitAccPanel recruitAccPanel;

    public WorldWarData.NewTroopInfo _info;

    /// <summary>
    /// 拖动上阵的方式与原来的位置(拖动时记下)
    /// </summary>
    public int setType;
    public int setOldPos;

    /// <summary>
    /// 各阵位的英雄(空阵位 heroid 为 0), 空闲的英雄
    /// </summary>
    public List<WorldWarData.NewTroopHeroInfo> upInfoList = new List<WorldWarData.NewTroopHeroInfo>();
    public List<WorldWarData.NewTroopHeroInfo> downInfoList = new List<WorldWarData.NewTroopHeroInfo>();

    void Awake()
    {
        tipPanel.gameObject.SetActive(false);
        recruitPanel.gameObject.SetActive(false);
        recruitAccPanel.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(recruitBtn).onClick = onMouseClick;
        UIEventListener.Get(accBtn).onClick = onMouseClick;
    }

    void OnEnable()
    {
        // The sethero callback exists only while the panel is active, so replies that arrive while
        // it is hidden send no request.
        Socket.addCallBack(CMD.WorldWar_sethero, onSetHero);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.WorldWar_sethero, onSetHero);
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == recruitBtn)
        {
            recruitPanel.show();
        }
        else if (go == accBtn)
        {
            recruitAccPanel.show();
        }
    }

    /// <summary>
    /// 布阵改变后重新取这支部队的征兵信息
    /// </summary>
    void onSetHero(JsonData msg)
    {
        // The reply content is not read; only _info.id is sent.
        JsonData data = new JsonData();
        data["troopid"] = _info.id;
        Socket.Send(CMD.WorldWar_conscriptinfo, data);
    }

    public void show()
    {
        gameObject.SetActive(true);
        checkTroopInfo();
        showPanel();
    }

    /// <summary>
    /// 按征兵信息(英雄 -> 阵位)排出各阵位与空闲的英雄
    /// </summary>
    public void checkTroopInfo()
    {
        upInfoList.Clear();
        downInfoList.Clear();
        // 英雄的资料(征兵加速的条目显示名字、星级与兵种), 同出征确认
        for (int i = 0; i < Data.hero.heroList.Count; i++)
        {
            HeroInfo hero = (HeroInfo)Data.hero.heroList[i];
            // Only heroes found in the troop hero table, which is keyed by pid, get their HeroInfo
            // attached.
            if (Data.worldWar.troop.heroList.Contains(hero.pid))
            {
                ((WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[hero.pid]).hInfo = hero;
            }
        }
        // Slots are numbered from 1 to posmax. Each slot starts as a new entry that carries only
        // its pos. It is replaced by the troop record of any hero that con.heroList maps to that
        // slot, and the last such key wins. Example: posmax 3 and the map {A:2} give [empty 1, A,
        // empty 3].
        for (int pos = 1; pos <= _info.posmax; pos++)
        {
            WorldWarData.NewTroopHeroInfo info = new WorldWarData.NewTroopHeroInfo();
            info.pos = pos;
            foreach (DictionaryEntry e in Data.worldWar.con.heroList)
            {
                if ((int)e.Value == pos && Data.worldWar.troop.heroList.Contains(e.Key))
                {
                    info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[e.Key];
                }
            }
            upInfoList.Add(info);
        }
        // The bench takes every troop hero whose troopid is 0, in the table's enumeration order.
        foreach (WorldWarData.NewTroopHeroInfo info in Data.worldWar.troop.heroList.Values)
        {
            if (info.troopid == 0)
            {
                downInfoList.Add(info);
            }
        }
    }

    public void showPanel()
    {
        titleTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.nameTxt"), _info.id);
        powerTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.powerTxt"), _info.power);
        numTxt.text = string.Format("{0} {1}/{2}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), _info.num, _info.max);
        for (int i = 0; i < upInfoList.Count; i++)
        {
            // Slot items are found by the names upItem1, upItem2 and so on, so upGrid needs one
            // for each slot up to posmax. pos and the drag links are set before show.
            Wow3ArmyItem item = upGrid.Find("upItem" + (i + 1)).GetComponent<Wow3ArmyItem>();
            item.pos = i + 1;
            item.dragItem.self = item;
            item.dragItem.scroll = scroll;
            item.dragItem.formation = this;
            item.show(upInfoList[i]);
        }
        // The bench is cleared and rebuilt on every call. downPos counts from 1 in list order.
        scroll.removeItems();
        for (int i = 0; i < downInfoList.Count; i++)
        {
            scroll.addItem(downInfoList[i], i + 1, this);
        }
        scroll.Reposition();
    }
}
