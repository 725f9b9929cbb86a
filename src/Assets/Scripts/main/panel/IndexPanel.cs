using System.Collections;
using UnityEngine;

/// <summary>
/// 主界面: 角色的名字与等级
/// </summary>
public class IndexPanel : BaseMonoBehaviour {
    /// <summary>
    /// 主界面的活动气泡提示
    /// </summary>
    public class tipInfo {
        public bool isClickClose;
    }

    /// <summary>
    /// 配置里的菜单名(guide_menu), 即界面名
    /// </summary>
    public enum Menu {
        ChatPanel,
        SettingPanel,
        CallPanel,
        knightMarriagePanel,
        HerosPanel_Formation,
        HerosPanel_ExpPanel,
        HerosPanel_StonePanel,
        HerosPanel_EvolutionPanel,
        HerosPanel_GemPanel
    }

    public UILabel nameTxt;
    public UILabel levelTxt;
    public TipSign redPacketTipSign;

    /// <summary>
    /// 金币、钻石、门票与时间
    /// </summary>
    public CommonResPanel resPanel;
    public GameObject chatBtn;
    public GameObject bagBtn;
    public GameObject emailBtn;
    public GameObject friendBtn;
    public GameObject friendFightBtn;
    public GameObject shareBtn;
    public GameObject equipBtn;
    public GameObject magicBtn;
    public GameObject callBtn;
    public GameObject arenaBtn;
    public GameObject ladderBtn;
    public GameObject knightBtn;
    public GameObject worldWarBtn;

    /// <summary>
    /// 活动入口(按活动排在一个格子里)
    /// </summary>
    public UIGrid giftGrid;
    public GameObject giftBtn1;
    public GameObject giftBtn11;
    public GameObject giftBtn14;

    /// <summary>
    /// 角色头像, 点击更换
    /// </summary>
    public UISprite headIcon;

    /// <summary>
    /// 活动气泡: 每个活动一条, 点过关闭或前往后本次登录不再显示
    /// </summary>
    public IndexTipPanel tipPanel;
    private readonly Hashtable tipList = new Hashtable();

    /// <summary>
    /// 气泡提示正在收起
    /// </summary>
    public bool inHideMovie;

    void Awake() {
        main.indexPanel = this;
        tipPanel.gameObject.SetActive(false);
        UIEventListener.Get(chatBtn).onClick = onClick;
        UIEventListener.Get(bagBtn).onClick = onClick;
        UIEventListener.Get(emailBtn).onClick = onClick;
        UIEventListener.Get(friendBtn).onClick = onClick;
        UIEventListener.Get(friendFightBtn).onClick = onClick;
        UIEventListener.Get(shareBtn).onClick = onClick;
        UIEventListener.Get(equipBtn).onClick = onClick;
        UIEventListener.Get(magicBtn).onClick = onClick;
        UIEventListener.Get(callBtn).onClick = onClick;
        UIEventListener.Get(arenaBtn).onClick = onClick;
        UIEventListener.Get(ladderBtn).onClick = onClick;
        UIEventListener.Get(knightBtn).onClick = onClick;
        UIEventListener.Get(worldWarBtn).onClick = onClick;
        UIEventListener.Get(headIcon.gameObject).onClick = onClick;
        main.gameGuide.bind(bagBtn, 2);
    }

    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == chatBtn) {
            main.showChatPanel();
        } else if (go == bagBtn) {
            main.showBagPanel();
        } else if (go == emailBtn) {
            main.showEmailPanel();
        } else if (go == friendBtn) {
            main.showFirendPanel();
        } else if (go == friendFightBtn) {
            main.showFriendFightPanel();
        } else if (go == shareBtn) {
            main.showSharePanel();
        } else if (go == equipBtn) {
            main.showEquipPanel();
        } else if (go == magicBtn) {
            main.showMagicAndProfilePanel();
        } else if (go == callBtn) {
            main.showCallPanel();
        } else if (go == arenaBtn) {
            main.showArena2Panel();
        } else if (go == ladderBtn) {
            main.showArenaPanel();
        } else if (go == knightBtn) {
            main.showKnightPanel();
        } else if (go == worldWarBtn) {
            main.showWorldWarPanel();
        } else if (go == headIcon.gameObject) {
            main.showHeadPicturePanel();
        }
    }

    /// <summary>
    /// 给一个动态生成的按钮注册点击
    /// </summary>
    public static void RegistUIButton(GameObject go, UIEventListener.VoidDelegate onClick) {
        UIEventListener.Get(go).onClick = onClick;
    }

    public void show() {
        nameTxt.text = Data.role.role_name;
        levelTxt.text = "Lv." + Data.role.level;
        Res.showHeadIcon(headIcon, Data.role.mod, true);
        showTip();
    }

    /// <summary>
    /// 显示一个到了等级、今天开放、还没关闭的活动气泡
    /// </summary>
    void showTip() {
        string week = StringUtil.TimeWeek(Data.role.local_time).ToString();
        foreach (DictionaryEntry entry in Cache.ActBubbleUpList) {
            act_bubble_up info = (act_bubble_up)entry.Value;
            tipInfo tip = (tipInfo)tipList[info.id] ?? new tipInfo();
            tipList[info.id] = tip;
            if (!tip.isClickClose && Data.role.level >= info.level && System.Array.IndexOf(info.week.Split(','), week) >= 0) {
                tipPanel.show(tip, info);
                tipPanel.showMovie();
                return;
            }
        }
    }

    /// <summary>
    /// 按菜单名打开界面(菜单名如 HerosPanel_ExpPanel, 取第一段为界面名)
    /// </summary>
    public bool showPanelByMenu(string menu) {
        if (string.IsNullOrEmpty(menu)) {
            return false;
        }
        main.showPanel(menu.Split('_')[0]);
        return true;
    }

    /// <summary>
    /// 世界战争目标的前往: 科技目标打开主城科技的第 sciencepanel 页, 其他打开名为 panelname 的界面
    /// </summary>
    public void showWow3PanelByName(string panelname, int sciencepanel) {
        if (sciencepanel != 0) {
            main.skip2Wow3SciencePanel(sciencepanel, 0);
        } else {
            main.showPanel(panelname);
        }
    }
}
