/*
 * Hosts the king war screen: five bottom toggles, an emperor-log button and a close button all
 * route through onClick. Each sub-panel is loaded from a prefab on first use and then cached in
 * its field. Every sub-panel except the log panel is also recorded in hidePanelList, so hidePanels
 * can deactivate them before another is shown. On enable the panel requests event info; OnGetInfo
 * stores it and show() opens the panel for whichever toggle is on. Data.role.kingwar holds per-tab
 * notice bits, which are cleared when a tab is visited and counted by showTipSign into badge
 * numbers.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class KnightWarPanel : BaseMonoBehaviour
{

    public UILabel numTxt;
    public UIToggle bottomBtn1;
    public UIToggle bottomBtn2;
    public UIToggle bottomBtn3;
    public UIToggle bottomBtn4;
    public UIToggle bottomBtn5;
    public GameObject emperorBtn;
    public GameObject closeBtn;

    public UIScrollView bottomScrollView;
    public Transform bottomGrid;
    public TipSign tipNum1;
    public TipSign tipNum2;
    public TipSign tipNum3;
    public TipSign tipNum4;
    public TipSign tipNum5;

    public KnightWarFirstPanel firstPanel;
    public KnightWarSignPanel signPanel;
    public KnightWarLandPanel landPanel;
    public KnightWarDuelPanel duelPanel;
    public KnightWarEmperorLogPanel logPanel;
    public KnightWarShopPanel shopPanel;
    public KnightWarRankPanel rankPanel;
    public KnightWarRewardPanel rewardPanel;


    /// <summary>
    /// Written only by dragging(), which copies the bottom scroll view's local position.
    /// </summary>
    private Vector3 lastGridPos;

    /// <summary>
    /// Each lazily loaded sub-panel except the log panel is appended once, at creation.
    /// </summary>
    private List<GameObject> hidePanelList;
     UILabel titleTxt;
    void Awake()
    {
        titleTxt = transform.FindChild("BG/titleTxt").GetComponent<UILabel>();
        titleTxt.text = Manager.Language.GetString("KnightWarPanel.titleTxt",string.Empty);;
        // All seven buttons share one handler, which tells them apart by comparing the sender.
        UIEventListener.Get(bottomBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(bottomBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(bottomBtn3.gameObject).onClick = onClick;
        UIEventListener.Get(bottomBtn4.gameObject).onClick = onClick;
        UIEventListener.Get(bottomBtn5.gameObject).onClick = onClick;
        UIEventListener.Get(emperorBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        hidePanelList = new List<GameObject>();

    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // Tab 1 clears notice bit 2, e.g. kingwar 0b00000101 becomes 0b00000001.
        // Data.kingwar.check then picks the first panel (0), land panel (1) or duel type 1 (2);
        // any other value leaves nothing open after hidePanels.
        if (go == bottomBtn1.gameObject)
        {
            hidePanels();
            Data.role.kingwar &= ~(1 << 2);
            tipNum1.hide();
            if (Data.kingwar.check == 0)
            {
                showFirstPanel();
            }
            else if (Data.kingwar.check == 1)
            {
                showLandPanel();
            }
            else if (Data.kingwar.check == 2)
            {
                showDuelPanel(1);
            }
        }
        else if (go == bottomBtn2.gameObject)
        {
            hidePanels();
            Data.role.kingwar &= ~(1 << 3);
            tipNum2.hide();
            showDuelPanel(2);
        }
        else if (go == bottomBtn3.gameObject)
        {
            // The reward tab's badge counts both bit 0 and bit 1, so both are cleared here.
            hidePanels();
            Data.role.kingwar &= ~(1 << 0);
            Data.role.kingwar &= ~(1 << 1);
            tipNum3.hide();
            showRewardPanel();
        }
        else if (go == bottomBtn4.gameObject)
        {
            // Only the badge is hidden; bits 4–7 stay set, so the next showTipSign counts them
            // again.
            tipNum4.hide();
            hidePanels();
            showRankPanel();
        }
        else if (go == bottomBtn5.gameObject)
        {
            hidePanels();
            showShopPanel();
        }
        else if (go == emperorBtn)
        {
            // Only sends the request; the log panel opens in showLogPanel when the reply arrives.
            Socket.Send(CMD.KingWar_emperorLogs);
        }
        else if (go == closeBtn)
        {
            main.hideKnightWarPanel();
            main.showIndexPanel();
        }
    }

    //获取王座活动信息
    void OnEnable()
    {
        if (Socket)
        {
            // Both handlers are registered before the info request is sent; OnDisable removes the
            // same pair.
            Socket.addCallBack(CMD.KingWar_getinfo, OnGetInfo);
            Socket.addCallBack(CMD.KingWar_emperorLogs, showLogPanel);
            Socket.Send(CMD.KingWar_getinfo);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_getinfo, OnGetInfo);
            Socket.removeCallBack(CMD.KingWar_emperorLogs, showLogPanel);
        }
    }

	void OnGetInfo(JsonData msg)
	{
        Data.kingwar.initData(msg["data"]);
        show();
	}

    /// <summary>
    /// Logs kingwar as eight binary digits, e.g. 5 prints "00000101". The toggles are checked in
    /// the order 1, 5, 3; when tab 2 or 4 is the active one, nothing is opened here, but the badges
    /// are still refreshed.
    /// </summary>
    public void show(int index = 0)
    {
        Debug.Log(Convert.ToString(Data.role.kingwar,2).PadLeft(8,'0'));

        gameObject.SetActive(true);
        hidePanels();
        numTxt.text = Data.kingwar.round.ToString();

        if(bottomBtn1.value)
        {
            Data.role.kingwar &= ~(1 << 2);
            tipNum1.hide();
            if (Data.kingwar.check == 0)
            {
                showFirstPanel();
            }
            else if (Data.kingwar.check == 1)
            {
                showLandPanel();
            }
            else if (Data.kingwar.check == 2)
            {
                showDuelPanel(1);
            }
        }
        else if(bottomBtn5.value)
        {
            showShopPanel();
        }else if(bottomBtn3.value)
        {
            showRewardPanel();
        }

        showTipSign();


    }

    /// <summary>
    /// Each badge count is the sum of its bits: tab 1 uses bit 2, tab 2 bit 3, tab 3 bits 0–1, and
    /// tab 4 bits 4–7. For example, 0b10110000 gives tab 4 a count of 3. The second argument is
    /// true when the named toggle is off.
    /// </summary>
    public void showTipSign()
    {
        tipNum1.show(Convert.ToInt32(Data.role.kingwar>>2&0x01),bottomBtn1.value != true);
        tipNum2.show(Convert.ToInt32(Data.role.kingwar>>3&0x01),bottomBtn1.value != true);
        tipNum3.show(Convert.ToInt32(Data.role.kingwar>>0&0x01)+Convert.ToInt32(Data.role.kingwar>>1&0x01),bottomBtn3.value
            != true);
        tipNum4.show(Convert.ToInt32(Data.role.kingwar>>4&0x01)+Convert.ToInt32(Data.role.kingwar>>5&0x01)+
            Convert.ToInt32(Data.role.kingwar>>6&0x01)+Convert.ToInt32(Data.role.kingwar>>7&0x01),bottomBtn4.value
        != true);
    }

    /// <summary>
    /// Only panels in hidePanelList are deactivated; the log panel is left as it is.
    /// </summary>
    void hidePanels()
    {
        for (int i = 0; i < hidePanelList.Count; i++)
        {
            hidePanelList[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// On first use the prefab is loaded under this transform, recorded for hiding, and given a
    /// back-reference to this panel. show() runs in both branches.
    /// </summary>
    public void showFirstPanel()
    {
        if (firstPanel == null)
        {
            firstPanel = ToolKit.loadPrefab<KnightWarFirstPanel>("panles/KnightWarFirstPanel", transform, "KnightWarFirstPanel");
            hidePanelList.Add(firstPanel.gameObject);
            firstPanel.knightWarPanel = gameObject.GetComponent<KnightWarPanel>();
            firstPanel.show();
        }
        else
        {
            firstPanel.show();
        }

    }

   public void showSignPanel()
    {
        if (signPanel == null)
        {
            signPanel = ToolKit.loadPrefab<KnightWarSignPanel>("panles/KnightWarSignPanel", transform, "KnightWarSignPanel");
            hidePanelList.Add(signPanel.gameObject);
            signPanel.knightWarPanel = gameObject.GetComponent<KnightWarPanel>();
            signPanel.show();
        }
        else
        {
            signPanel.show();
        }
    }

    /// <summary>
    /// Activating the land panel runs its OnEnable, which requests fresh land info; that reply then
    /// redraws it.
    /// </summary>
    public void showLandPanel()
    {
        if (landPanel == null)
        {
            landPanel = ToolKit.loadPrefab<KnightWarLandPanel>("panles/KnightWarLandPanel", transform, "KnightWarLandPanel");
            hidePanelList.Add(landPanel.gameObject);
            landPanel.knightWarPanel = gameObject.GetComponent<KnightWarPanel>();
            landPanel.gameObject.SetActive(true);
        }
        else
        {
            landPanel.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// The type is assigned on every call before the panel is activated, whether the panel is new
    /// or cached.
    /// </summary>
    public void showDuelPanel(int type)
    {
        if (duelPanel == null)
        {
            duelPanel = ToolKit.loadPrefab<KnightWarDuelPanel>("panles/KnightWarDuelPanel", transform, "KnightWarDuelPanel");
            hidePanelList.Add(duelPanel.gameObject);
            duelPanel.knightWarPanel = gameObject.GetComponent<KnightWarPanel>();
            duelPanel.type = type;
            duelPanel.gameObject.SetActive(true);
        }
        else
        {
            duelPanel.type = type;
            duelPanel.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Unlike the other tab panels, the rank panel is given no back-reference to this panel.
    /// </summary>
    public void showRankPanel()
    {

        if (rankPanel == null)
        {
            rankPanel = ToolKit.loadPrefab<KnightWarRankPanel>("panles/KnightWarRankPanel", transform, "KnightWarRankPanel");
            hidePanelList.Add(rankPanel.gameObject);
            rankPanel.gameObject.SetActive(true);
        }
        else
        {
            rankPanel.gameObject.SetActive(true);
        }
    }

    public void showShopPanel()
    {
        if (shopPanel == null)
        {
            shopPanel = ToolKit.loadPrefab<KnightWarShopPanel>("panles/KnightWarShopPanel", transform, "KnightWarShopPanel");
            hidePanelList.Add(shopPanel.gameObject);
            shopPanel.knightWarPanel = gameObject.GetComponent<KnightWarPanel>();
            shopPanel.show();
        }
        else
        {
            shopPanel.show();
        }
    }

    public void showRewardPanel()
    {
        if (rewardPanel == null)
        {
            rewardPanel = ToolKit.loadPrefab<KnightWarRewardPanel>("panles/KnightWarRewardPanel", transform, "KnightWarRewardPanel");
            hidePanelList.Add(rewardPanel.gameObject);
            rewardPanel.gameObject.SetActive(true);
        }
        else
        {
            rewardPanel.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Socket callback for emperor logs: the data is stored first, and then the panel is loaded or
    /// activated and show() redraws it. It is never added to hidePanelList, so switching tabs does
    /// not hide it.
    /// </summary>
    public void showLogPanel(JsonData msg)
    {

        Data.kingwar.initEmperorLog(msg["data"]);
        if (logPanel == null)
        {
            logPanel = ToolKit.loadPrefab<KnightWarEmperorLogPanel>("panles/KnightWarEmperorLogPanel", transform, "KnightWarEmperorLogPanel");
            logPanel.gameObject.SetActive(true);
        }
        else
        {
            logPanel.gameObject.SetActive(true);
        }
        logPanel.GetComponent<KnightWarEmperorLogPanel>().show();
    }

    void dragging()
    {
        lastGridPos = bottomScrollView.transform.localPosition;
    }
}
