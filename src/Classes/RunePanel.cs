/*
 * Hosts the rune screen as four tabs, each pairing a toggle button with a sub-panel (set, ecm,
 * dev, dec). Enabling the object asks the server for the rune list. Its reply is stored and
 * triggers a request for hero runes, and that reply is stored and then opens the tab held in
 * panelID. show(WorldWarPanel, int) records that tab and activates the object, which starts the
 * chain. Tab clicks call show(int, info) directly, which sets the toggle, prepares the sub-panel
 * and leaves it as the only active one.
 */
using UnityEngine;
using LitJson;

public class RunePanel : BaseMonoBehaviour
{
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject returnBtn;
    public UIGrid grid;
	public TipSign tip1;
	public TipSign tip2;
	public TipSign tip3;
	public TipSign tip4;

    public GameObject panel1;
    public GameObject panel2;
    public GameObject panel3;
    public GameObject panel4;

    RuneSetPanel setPanel;
    RuneEcmPanel ecmPanel;
    RuneDevPanel devPanel;
    RuneDecPanel decPanel;

    /// <summary>
    /// Indexed by tab number 0–3 in show and hidePanel, in the same order as btn1–btn4 and
    /// panel1–panel4.
    /// </summary>
    GameObject[] panels;
    UIToggle[] btns;

    /// <summary>
    /// Tab opened once hero runes arrive; only show(WorldWarPanel, int) sets it, so tab clicks
    /// leave it unchanged.
    /// </summary>
    int panelID;

    WorldWarPanel _worldWarPanel;

    UILabel title;
    UILabel btn1hTxt;
    UILabel btn2hTxt;
    UILabel btn3hTxt;
    UILabel btn4hTxt;
    UILabel btn1gTxt;
    UILabel btn2gTxt;
    UILabel btn3gTxt;
    UILabel btn4gTxt;

    void InitPanel()
    {
        title = base.transform.FindChild("title").GetComponent<UILabel>();
        btn1hTxt = btn1.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
        btn2hTxt = btn2.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
        btn3hTxt = btn3.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
        btn4hTxt = btn4.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
        btn1gTxt = btn1.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
        btn2gTxt = btn2.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
        btn3gTxt = btn3.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
        btn4gTxt = btn4.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    /// <summary>
    /// The highlighted and gray labels of each button share one localized string.
    /// </summary>
    void InitDefaultUIlabel()
    {
        title.text = Manager.Language.GetString("RunePanel.title");
        btn1hTxt.text = Manager.Language.GetString("RunePanel.btn1Txt");
        btn1gTxt.text = btn1hTxt.text;
        btn2hTxt.text = Manager.Language.GetString("RunePanel.btn2Txt");
        btn2gTxt.text = btn2hTxt.text;
        btn3hTxt.text = Manager.Language.GetString("RunePanel.btn3Txt");
        btn3gTxt.text = btn3hTxt.text;
        btn4hTxt.text = Manager.Language.GetString("RunePanel.btn4Txt");
        btn4gTxt.text = btn4hTxt.text;
    }

    void Awake()
    {
        InitPanel();
        UIEventListener.Get(returnBtn).onClick = ButtonClick;
        UIEventListener.Get(btn1).onClick = ButtonClick;
        UIEventListener.Get(btn2).onClick = ButtonClick;
        UIEventListener.Get(btn3).onClick = ButtonClick;
        UIEventListener.Get(btn4).onClick = ButtonClick;

        panels = new GameObject[4];
        panels[0] = panel1;
        panels[1] = panel2;
        panels[2] = panel3;
        panels[3] = panel4;

        btns = new UIToggle[4];
        btns[0] = btn1.GetComponent<UIToggle>();
        btns[1] = btn2.GetComponent<UIToggle>();
        btns[2] = btn3.GetComponent<UIToggle>();
        btns[3] = btn4.GetComponent<UIToggle>();

        // Each panel object must carry its sub-panel component, because show calls them without a
        // null check.
        setPanel = panel1.GetComponent<RuneSetPanel>();
        ecmPanel = panel2.GetComponent<RuneEcmPanel>();
        devPanel = panel3.GetComponent<RuneDevPanel>();
        decPanel = panel4.GetComponent<RuneDecPanel>();
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.WorldWar_getRuneList, OnGetRuneList);
            Socket.addCallBack(CMD.WorldWar_getHeroRune, OnGetHeroRune);
        }

        grid.Reposition();
        // This reply's handler sends WorldWar_getHeroRune, and only that second reply displays a
        // tab, so the callbacks must be registered before this send.
        Socket.Send(CMD.WorldWar_getRuneList);
    }

    public void OnDisable()
    {
        // Removes the same handlers so a hidden panel no longer reacts to replies.
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.WorldWar_getRuneList, OnGetRuneList);
            Socket.removeCallBack(CMD.WorldWar_getHeroRune, OnGetHeroRune);
        }
    }

    void OnGetRuneList(JsonData msg)
    {	
        Data.worldwarrune.InitRuneList(msg["data"]);
        Socket.Send(CMD.WorldWar_getHeroRune);
    }

    void OnGetHeroRune(JsonData msg)
    {
        Data.worldwarrune.InitHeroRuneList(msg["data"]);
        show(panelID,null);
    }

    /// <summary>
    /// Activating the object runs OnEnable, which loads data and then opens panelid; if the object
    /// is already active, OnEnable does not run again and only the stored values change.
    /// </summary>
    public void show(WorldWarPanel worldpanel,int panelid = 0)
    {
        _worldWarPanel = worldpanel;
        panelID = panelid;
        this.gameObject.SetActive(true);
    }

    void ButtonClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == returnBtn)
        {
            base.gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
        else if (go == btn1)
        {
            // An int argument selects the show(int, info) overload, with no rune info.
            show(0);
        }
        else if (go == btn2)
        {

            show(1);
        }
        else if (go == btn3)
        {
            show(2);
        }
        else if (go == btn4)
        {
            show(3);
        }
    }

    public void show(int count, WorldWarRuneData.RuneInfo info = null)
    {
        // Does nothing until hero data is initialized; count must be 0–3 because it indexes btns.
        if (!Data.hero.Init) return;
        btns[count].value = true;
        switch (count)
        {
            case 0:
                setPanel.show();
                hidePanel(panel1);
                break;
            case 1:
                ecmPanel.show(info);
                hidePanel(panel2);
                break;
            case 2:
                // The dev panel gets the rune's id, or 0 when no rune was passed.
                devPanel.show(info == null ? 0 : info.id);
                hidePanel(panel3);
                break;
            case 3:
                decPanel.show();
                hidePanel(panel4);
                break;
        }
    }

    /// <summary>
    /// Deactivates every other active panel and then activates go, leaving go as the only active
    /// panel.
    /// </summary>
    void hidePanel(GameObject go)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != go && panels[i].gameObject.activeSelf)
            {
                panels[i].SetActive(false);
            }
        }
        go.SetActive(true);
    }
}
