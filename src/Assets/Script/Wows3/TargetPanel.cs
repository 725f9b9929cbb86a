/*
 * Drives a tabbed target screen for the world-war mode: a menu of tab buttons switches among four
 * child panels, and four of the tabs ask the server for a target list by a type number from 1 to
 * 4. Awake looks up the buttons and labels, sets localized captions and routes every click to one
 * handler. show is the entry point from the world-war panel. Activating an inactive object
 * triggers OnEnable, which registers the reply callback and requests type 1, and each reply
 * reaches the ranking panel through targetShow. Tip markers on the tabs mirror
 * Data.worldWar.tipsList and are hidden when their tab is clicked; OnDisable drops the callback
 * and asks the opener to recheck its tips.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class Wow3TargetPanel :BaseMonoBehaviour
{
    public Wow3WonderfulRankPanel wonderPanel;
    public Wow3RuleMsgPanel ruleMsgPanel;
    public WowCityRankPanel cityRankPanel;
    public WowLoginRewardPanel loginRewardPanel;
	/// <summary>
	/// Holds the four child panels in a fixed order (ranking, rules, city rank, login reward);
	/// showPanel scans it to make one visible and hide the rest.
	/// </summary>
	private List< GameObject> panels;

    private GameObject returnBtn;
    private UILabel titleTxt;

    private GameObject tabBtn2;
    private GameObject tabBtn12;
    private UIGrid btnGrid;

    private GameObject tabBtn1;
    private GameObject tabBtn3;
    private GameObject tabBtn4;
    private GameObject tabBtn5;
    private GameObject tabBtn6;
    private GameObject tabBtn7;
    private GameObject tabBtn8;
    private GameObject tabBtn9;
    private GameObject tabBtn10;
    private GameObject tabBtn11;
    private GameObject tabBtn13;
    private GameObject tabBtn14;
    private GameObject tipSign1;
    private GameObject tipSign10;
    private GameObject tipSign13;
    private GameObject tipSign14;
    private GameObject tipSign4;

    private UILabel tabBtnTxt1;
    private UILabel tabBtnTxt10;
    private UILabel tabBtnTxt13;
    private UILabel tabBtnTxt14;
    private UILabel tabBtnTxt3;
    private UILabel tabBtnTxt4;
    private UILabel tabBtnTxt5;


    /// <summary>
    /// The world-war panel passed to show; OnDisable calls back into it so it can refresh its
    /// target tips, and it stays null until show has run once.
    /// </summary>
    private WorldWarPanel _panel;
    private void Awake()
    {
        InitPanel();
    }
    private void InitPanel()
    {
        // Every FindChild path must exist under this transform, because a null result makes the
        // following .gameObject or GetComponent call throw, so renaming a node in the prefab needs
        // a matching change here.
        returnBtn = transform.FindChild("returnBtn").gameObject;
        titleTxt = transform.FindChild("bg/titleTxt").GetComponent<UILabel>();

        tabBtn2 = transform.FindChild("menuBg/tabBtn2").gameObject;
        tabBtn12 = transform.FindChild("menuBg/tabBtn12").gameObject;
        btnGrid = transform.FindChild("menuBg/Scroll View/btnGrid").GetComponent<UIGrid>();
        tabBtn1 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn1").gameObject;
        tabBtn3 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn3").gameObject;
        tabBtn4 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn4").gameObject;
        tabBtn5 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn5").gameObject;
        tabBtn6 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn6").gameObject;
        tabBtn7 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn7").gameObject;
        tabBtn8 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn8").gameObject;
        tabBtn9 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn9").gameObject;
        tabBtn10 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn10").gameObject;
        tabBtn11 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn11").gameObject;
        tabBtn13 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn13").gameObject;
        tabBtn14 = transform.FindChild("menuBg/Scroll View/btnGrid/tabBtn14").gameObject;

        // Only tabs 1, 10, 13, 14 and 4 carry a tip marker; show turns them on from the data and
        // the click handler turns them off.
        tipSign1 = tabBtn1.transform.FindChild("Animation/tipNum").gameObject;
        tipSign10 = tabBtn10.transform.FindChild("Animation/tipNum").gameObject;
        tipSign13 = tabBtn13.transform.FindChild("Animation/tipNum").gameObject;
        tipSign14 = tabBtn14.transform.FindChild("Animation/tipNum").gameObject;
        tipSign4 = tabBtn4.transform.FindChild("Animation/tipNum").gameObject;

        tabBtnTxt1 = tabBtn1.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt10 = tabBtn10.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt13 = tabBtn13.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt14 = tabBtn14.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt3 = tabBtn3.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt4 = tabBtn4.transform.FindChild("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt5 = tabBtn5.transform.FindChild("Animation/Label").GetComponent<UILabel>();

        // Tabs 1, 10, 13 and 14 all feed the same ranking panel, so their captions come from its
        // numbered keys, as do tabs 4 and 5, while tab 3 takes the rule panel's title.
        tabBtnTxt1.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.1");
        tabBtnTxt10.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.2");
        tabBtnTxt13.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.3");
        tabBtnTxt14.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.4");
        tabBtnTxt3.text = Manager.Language.GetString("Wow3RuleMsgPanel.titleTxt");
        tabBtnTxt4.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.5");
        tabBtnTxt5.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.6");

        titleTxt.text = Manager.Language.GetString("Wow3TargetPanel.titleTxt");

        // Every button shares onMouseClick, which tells them apart by object reference.
        UIEventListener.Get(returnBtn).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn12).onClick = onMouseClick;
        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
        UIEventListener.Get(tabBtn4).onClick = onMouseClick;
        UIEventListener.Get(tabBtn5).onClick = onMouseClick;
        UIEventListener.Get(tabBtn6).onClick = onMouseClick;
        UIEventListener.Get(tabBtn7).onClick = onMouseClick;
        UIEventListener.Get(tabBtn8).onClick = onMouseClick;
        UIEventListener.Get(tabBtn9).onClick = onMouseClick;
        UIEventListener.Get(tabBtn10).onClick = onMouseClick;
        UIEventListener.Get(tabBtn11).onClick = onMouseClick;
        UIEventListener.Get(tabBtn13).onClick = onMouseClick;
        UIEventListener.Get(tabBtn14).onClick = onMouseClick;
		
		// The inspector fields must be assigned before Awake runs, since each line reads
		// .gameObject from them.
		panels = new List<GameObject>();
		panels.Add (wonderPanel.gameObject);
		panels.Add (ruleMsgPanel.gameObject);
		panels.Add (cityRankPanel.gameObject);
		panels.Add (loginRewardPanel.gameObject);
    }

    /// <summary>
    /// Plays the click sound for every button, then dispatches on which button was clicked by
    /// comparing references.
    /// </summary>
    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == returnBtn)
        {
            // Hiding this screen also runs OnDisable, so the reply callback is removed and the
            // opener rechecks its tips before the world-war panel is reopened.
            gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
        else if(go==tabBtn2)
        {
            // Tabs 2, 12, 6, 7, 8, 9 and 11 only write the clicked object to the log.
            Debug.Log(tabBtn2);
        }
        else if (go == tabBtn12)
        {
            Debug.Log(tabBtn12);
        }
        else if (go == tabBtn1)
        {
            // Requests target list type 1; the panel switch happens later in targetShow when the
            // reply arrives, while the tip marker is hidden at once.
            JsonData nd = new JsonData();
            nd["type"] = 1;
            Socket.Send(CMD.WorldWar_getTargetList, nd);
            tipSign1.SetActive(false);
        }
        else if (go == tabBtn3)
        {
            showPanel(ruleMsgPanel.gameObject);
        }
        else if (go == tabBtn4)
        {
            tipSign4.SetActive(false);
            // Refreshes the login reward panel before making it the only visible child.
            loginRewardPanel.show();
            showPanel(loginRewardPanel.gameObject);
        }
        else if(go == tabBtn5)
        {
            cityRankPanel.show();
            showPanel(cityRankPanel.gameObject);
        }
        else if (go == tabBtn6)
        {
            Debug.Log(tabBtn6);
        }
        else if (go == tabBtn7)
        {
            Debug.Log(tabBtn7);
        }
        else if (go == tabBtn8)
        {
            Debug.Log(tabBtn8);
        }
        else if (go == tabBtn9)
        {
            Debug.Log(tabBtn9);
        }
        else if (go == tabBtn10)
        {
            // Same request as tab 1 but with type 2; tabs 13 and 14 below send 3 and 4, and every
            // reply lands in the same ranking panel.
            JsonData nd = new JsonData();
            nd["type"] = 2;
            Socket.Send(CMD.WorldWar_getTargetList, nd);
            tipSign10.SetActive(false);
        }
        else if (go == tabBtn11)
        {
            Debug.Log(tabBtn11);
        }
        else if (go == tabBtn13)
        {
            JsonData nd = new JsonData();
            nd["type"] = 3;
            Socket.Send(CMD.WorldWar_getTargetList, nd);
            tipSign13.SetActive(false);
        }
        else if (go == tabBtn14)
        {
            JsonData nd = new JsonData();
            nd["type"] = 4;
            Socket.Send(CMD.WorldWar_getTargetList, nd);
            tipSign14.SetActive(false);
        }
    }
    /// <summary>
    /// Registers targetShow for the target-list reply and immediately requests type 1, so the
    /// screen opens on the first ranking each time it becomes active.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getTargetList, targetShow);
        }
		JsonData nd = new JsonData();
        nd["type"] = 1;
        Socket.Send(CMD.WorldWar_getTargetList, nd);
    }

    /// <summary>
    /// Removing the callback keeps replies that arrive while hidden from touching these panels; the
    /// opener is notified only if show supplied one.
    /// </summary>
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getTargetList, targetShow);
        }
        if (_panel != null)
        {
            _panel.checkTargetTips();
        }
    }
    /// <summary>
    /// Handles every WorldWar_getTargetList reply, whatever type was requested: the ranking panel
    /// becomes the only visible child and receives the raw message.
    /// </summary>
    private void targetShow(JsonData msg)
    {
        showPanel(wonderPanel.gameObject);
        wonderPanel.show(msg);
    }

    /// <summary>
    /// SetActive(true) runs OnEnable when the object was inactive, so the first request is already
    /// sent before _panel is stored. Tab 4 appears only when _loginInfo.open is 1 and tab 14 only
    /// when target_open is 1.
    /// </summary>
    public void show(WorldWarPanel panel)
    {
        gameObject.SetActive(true);
        _panel = panel;
        tabBtn4.SetActive(Data.worldWar._loginInfo.open == 1);
        tabBtn14.SetActive(Data.worldWar.target_open == 1);
        // A marker shows when tipsList contains its tab's type number; for example, a list holding
        // 2 and 4 lights tipSign10 and tipSign14 only, and a null list hides all five.
        tipSign1.SetActive((Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(1) != -1));
        tipSign10.SetActive((Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(2) != -1));
        tipSign13.SetActive((Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(3) != -1));
        tipSign14.SetActive((Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(4) != -1));
        // The login tab's marker matches on Data.worldWar.loginTip rather than a fixed number.
        tipSign4.SetActive((Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(Data.worldWar.loginTip) != -1));
    }

    /// <summary>
    /// Activates the entry equal to go and deactivates the other three; passing an object that is
    /// not in panels hides all of them.
    /// </summary>
    private void showPanel(GameObject go)
    {
		for(int i =0;i<panels.Count ;i++){
			if(panels[i] == go){
				panels[i].SetActive(true);
			}else{
				panels[i].SetActive(false);
			}
		}
    }

}
