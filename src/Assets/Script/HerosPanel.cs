/*
 * Runs a five-tab hero screen. Each tab button is paired by index with a sub-panel, a TipSign and
 * a menu entry whose level decides whether the button is visible. Awake finds the child labels,
 * fills them from the language table, and builds the panels and btns arrays that show relies on,
 * so show must not run before Awake. show(index) refreshes all five badges, selects the chosen
 * toggle, clears that tab's badge and counter, and leaves only its panel active. OnEnable and
 * OnDisable bind and unbind guide steps only when a socket exists.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using TipSystem;

public class HerosPanel : BaseMonoBehaviour
{

	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	public GameObject returnBtn;

	public UIGrid grid;

	public TipSign tip1;
	public TipSign tip2;
	public TipSign tip3;
	public TipSign tip4;
	public TipSign tip5;

	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;
	public GameObject panel4;
	public GameObject panel5;

	/// <summary>
	/// Sub-panels in tab order. panels[i] pairs with btns[i] and with show(i).
	/// </summary>
	private GameObject[] panels;

	/// <summary>
	/// Toggles of btn1 to btn5, in the same order as panels.
	/// </summary>
	private UIToggle[] btns;

	private UILabel title;
	private UILabel btn1hTxt;
	private UILabel btn2hTxt;
	private UILabel btn3hTxt;
	private UILabel btn4hTxt;
	private UILabel btn5hTxt;

	private UILabel btn1gTxt;
	private UILabel btn2gTxt;
	private UILabel btn3gTxt;
	private UILabel btn4gTxt;
	private UILabel btn5gTxt;

	/// <summary>
	/// Finds the title and each tab's highlighted and gray labels by child path, so these paths
	/// must exist under the panel and under each button.
	/// </summary>
	void InitPanel(){
		title=transform.FindChild("title").GetComponent<UILabel>();

		btn1hTxt=btn1.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
		btn2hTxt=btn2.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
		btn3hTxt=btn3.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
		btn4hTxt=btn4.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();
		btn5hTxt=btn5.transform.FindChild("Animation/highLight/Label").GetComponent<UILabel>();

		btn1gTxt=btn1.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
		btn2gTxt=btn2.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
		btn3gTxt=btn3.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
		btn4gTxt=btn4.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
		btn5gTxt=btn5.transform.FindChild("Animation/gray/Label").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}

	private void InitDefaultUIlabel(){
		title.text=Manager.Language.GetString("HerosPanel.title",string.Empty);
		
		// Each tab's gray label copies its highlighted label, so the tab reads the same in either
		// state.
		btn1hTxt.text=Manager.Language.GetString("HerosPanel.btn1Txt",string.Empty);
		btn1gTxt.text=btn1hTxt.text;
		
		btn2hTxt.text=Manager.Language.GetString("HerosPanel.btn2Txt",string.Empty);
		btn2gTxt.text=btn2hTxt.text;
		
		btn3hTxt.text=Manager.Language.GetString("HerosPanel.btn3Txt",string.Empty);
		btn3gTxt.text=btn3hTxt.text;
		
		btn4hTxt.text=Manager.Language.GetString("HerosPanel.btn4Txt",string.Empty);
		btn4gTxt.text=btn4hTxt.text;
		
		btn5hTxt.text=Manager.Language.GetString("HerosPanel.btn5Txt",string.Empty);
		btn5gTxt.text=btn5hTxt.text;
		
	}
	void Awake ()
	{
		InitPanel();

		UIEventListener.Get(returnBtn).onClick = ButtonClick;
		UIEventListener.Get(btn1).onClick = ButtonClick;
		UIEventListener.Get(btn2).onClick = ButtonClick;
		UIEventListener.Get(btn3).onClick = ButtonClick;
		UIEventListener.Get(btn4).onClick = ButtonClick;
		UIEventListener.Get(btn5).onClick = ButtonClick;

		panels = new GameObject[5];
		panels [0] = panel1;
		panels [1] = panel2;
		panels [2] = panel3;
		panels [3] = panel4;
		panels [4] = panel5;

		btns = new UIToggle[5];

		btns [0] = btn1.GetComponent<UIToggle>();
		btns [1] = btn2.GetComponent<UIToggle>();
		btns [2] = btn3.GetComponent<UIToggle>();
		btns [3] = btn4.GetComponent<UIToggle>();
		btns [4] = btn5.GetComponent<UIToggle>();
	}

	public void OnEnable ()
	{
		// Without a socket, the level gating and guide bindings are skipped and the buttons keep
		// their current active state.
		if (Socket != null) {
			menus m1 = (menus)Cache.MenusList[IndexPanel.Menu.HerosPanel_Formation.ToString()];
			menus m2 = (menus)Cache.MenusList[IndexPanel.Menu.HerosPanel_ExpPanel.ToString()];
			menus m3 = (menus)Cache.MenusList[IndexPanel.Menu.HerosPanel_StonePanel.ToString()];
			menus m4 = (menus)Cache.MenusList[IndexPanel.Menu.HerosPanel_EvolutionPanel.ToString()];
			menus m5 = (menus)Cache.MenusList[IndexPanel.Menu.HerosPanel_GemPanel.ToString()];

			// A button shows only when the role level reaches its menu's level: role level 20
			// against m3.level 25 hides btn3.
			btn1.gameObject.SetActive (Data.role.level >= m1.level);
			btn2.gameObject.SetActive (Data.role.level >= m2.level);
			btn3.gameObject.SetActive (Data.role.level >= m3.level);
			btn4.gameObject.SetActive (Data.role.level >= m4.level);
			btn5.gameObject.SetActive (Data.role.level >= m5.level);

			// Binds each button to the listed guide step ids, with the arrow pointing up for the
			// tabs and down for returnBtn.
			main.gameGuide.bind (btn2.gameObject, new ArrayList () { 22002 }, new Vector2(), GuideManager.Dir.UP, false);
			main.gameGuide.bind (btn3.gameObject, new ArrayList () { 70002, 120003, 121003 }, new Vector2(), GuideManager.Dir.UP, false);
			main.gameGuide.bind (returnBtn, new ArrayList () { 60004, 70005,150009, 22005, 121004 }, new Vector2(),GuideManager.Dir.DOWN, false);
		}
		// Repositions the grid after the buttons' visibility may have changed.
		grid.Reposition ();
		main.checkGemTip ();
	}

	void callBack (JsonData msg)
	{
		Data.hero.initData (msg ["data"]);
		Data.hero.init ();
	}
	
	public void OnDisable ()
	{
		if (Socket != null) {
			main.gameGuide.unbind (btn3.gameObject, 0);
			main.gameGuide.unbind (returnBtn, 0);
		}
	}

	/// <summary>
	/// returnBtn hides this panel and shows the index panel. Tab buttons btn1 to btn5 call show
	/// with indices 0 to 4.
	/// </summary>
	private void ButtonClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == returnBtn) {
			main.hideHerosPanel ();
			main.showIndexPanel ();
		}else if (go == btn1) {
			show (0);
		}else if (go == btn2) {
			show (1);
		}else if (go == btn3) {
			show (2);
		}else if (go == btn4) {
			show (3);
		}else if (go == btn5) {
			show (4);
		}
	}

	private void showFormation ()
	{
	}

	private void showAwake ()
	{
	}

	public void show (int count)
	{
		// Until hero data is initialised, no badge, toggle or panel changes.
		if (!Data.hero.Init) {
			return;
		}

		// The first badge gets fightList.Count minus fight_max, so 3 heroes against a maximum of 5
		// gives -2. The other badges get stored counters.
		tip1.show(Data.hero.fightList.Count - Data.role.fight_max,true);
		tip2.show(Data.bag.foodTip, true);
		tip3.show(Data.hero.stoneTip, true);
		tip4.show(Data.hero.evolutionTip, true);
		tip5.show(Data.hero.gemTip, true);

		// count must be 0 to 4. Any other value throws on this index before the switch is reached.
		btns [count].value = true;
		
		// The chosen tab's badge is hidden. For tabs 1 to 4 the counter is also reset to zero, so
		// the next show passes 0. Tab 0's value is computed each time, so nothing is reset for it.
		switch (count) {
		case 0:
			tip1.hide();
			hidePanel (panel1);
			break;
		case 1:
			tip2.hide();
			Data.bag.foodTip = 0;
			hidePanel (panel2);
			break;
		case 2:
			tip3.hide();
			hidePanel (panel3);
			Data.hero.stoneTip = 0;
			break;
		case 3:
			tip4.hide();
			Data.hero.evolutionTip = 0;
			hidePanel (panel4);
			break;
		case 4:
			tip5.hide();
			Data.hero.gemTip = 0;
			hidePanel (panel5);
			break;
		}
	}

	/// <summary>
	/// Turns off every other active panel and then turns go on, so go is the only active panel in
	/// the array.
	/// </summary>
	private void hidePanel (GameObject go)
	{
		for (int i=0; i<panels.Length; i++) {
			if (panels [i] != go && panels [i].gameObject.activeSelf) {
				panels [i].SetActive (false);
			} 
		}
		go.SetActive (true);
	}

}
