/*
 * Shows a panel with a title, three tabs and a return button, all located by fixed child paths
 * under this object. On Awake it caches those widgets, fills every label from the language table
 * and sends all four buttons to one click handler. The handler tells the buttons apart by object
 * identity. Return hides this panel and then asks main to show the world war panel. The tabs only
 * log the clicked object.
 */
using UnityEngine;

public class Wow3RolePanel: BaseMonoBehaviour {

	UILabel titleTxt;
	UIGrid btnGrid;
	GameObject returnBtn;

	GameObject tabBtn1;
	GameObject tabBtn2;
	GameObject tabBtn3;
	UILabel basicGrayTxt;
	UILabel basicHighTxt;
	UILabel manorGrayTxt;
	UILabel manorHighTxt;
	UILabel fortressGrayTxt;
	UILabel fortressHighTxt;
	
	void Awake() {
		InitPanel();
	}
	
	/// <summary>
	/// Each tab label exists twice, under "gray" and "highLight", so both get the same localized
	/// string and the text stays the same whichever state is visible.
	/// </summary>
	void InitPanel() {
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		btnGrid = transform.FindChild("btnGrid").GetComponent<UIGrid>();
		returnBtn = transform.FindChild("returnBtn").gameObject;
		tabBtn1 = transform.FindChild("btnGrid/tabBtn1").gameObject;
		tabBtn2 = transform.FindChild("btnGrid/tabBtn2").gameObject;
		tabBtn3 = transform.FindChild("btnGrid/tabBtn3").gameObject;
		basicGrayTxt = transform.FindChild("btnGrid/tabBtn1/Animation/gray/basicGrayTxt").GetComponent<UILabel>();
		basicHighTxt = transform.FindChild("btnGrid/tabBtn1/Animation/highLight/basicHighTxt").GetComponent<UILabel>();
		manorGrayTxt = transform.FindChild("btnGrid/tabBtn2/Animation/gray/manorGrayTxt").GetComponent<UILabel>();
		manorHighTxt = transform.FindChild("btnGrid/tabBtn2/Animation/highLight/manorHighTxt").GetComponent<UILabel>();
		fortressGrayTxt = transform.FindChild("btnGrid/tabBtn3/Animation/gray/fortressGrayTxt").GetComponent<UILabel>();
		fortressHighTxt = transform.FindChild("btnGrid/tabBtn3/Animation/highLight/fortressHighTxt").GetComponent<UILabel>();
		
		titleTxt.text = Manager.Language.GetString("Wow3RolePanel.titleTxt");
		basicGrayTxt.text = Manager.Language.GetString("Wow3RolePanel.basicTxt");
		basicHighTxt.text = Manager.Language.GetString("Wow3RolePanel.basicTxt");
		manorGrayTxt.text = Manager.Language.GetString("Wow3RolePanel.manorTxt");
		manorHighTxt.text = Manager.Language.GetString("Wow3RolePanel.manorTxt");
		fortressGrayTxt.text = Manager.Language.GetString("Wow3RolePanel.fortressTxt");
		fortressHighTxt.text = Manager.Language.GetString("Wow3RolePanel.fortressTxt");
		
		// All buttons share one handler, so adding a button means adding both a listener here and
		// an identity branch in onMouseClick.
		UIEventListener.Get(returnBtn).onClick = onMouseClick;
		UIEventListener.Get(tabBtn1).onClick = onMouseClick;
		UIEventListener.Get(tabBtn2).onClick = onMouseClick;
		UIEventListener.Get(tabBtn3).onClick = onMouseClick;

	}

	
	/// <summary>
	/// The click sound plays for every button before dispatch. Return deactivates this panel before
	/// main is asked to show the world war panel.
	/// </summary>
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == returnBtn) {
			Debug.Log(returnBtn);
			gameObject.SetActive(false);
			BaseMonoBehaviour.main.showWorldWarPanel();
		} else if (go == tabBtn1) {
			Debug.Log(tabBtn1);
		} else if (go == tabBtn2) {
			Debug.Log(tabBtn2);
		} else if (go == tabBtn3) {
			Debug.Log(tabBtn3);
		}
	}
	
	/// <summary>
	/// If the panel starts inactive, this first activation is what triggers Awake, and with it the
	/// InitPanel setup.
	/// </summary>
	public void show() {
		gameObject.SetActive(true);
	}
}
