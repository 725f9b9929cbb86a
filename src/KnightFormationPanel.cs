/*
 * Shows a read-only view of one knight order, taken from Data.knight.view: short name, level,
 * member count, leader, experience bar, group text, review setting, notice and member list. Awake
 * sets the fixed labels from the language table and wires the close button. show() should be
 * called only after Data.knight.view is filled, because it reads every field from there and
 * rebuilds the member list. The scroll view subclass creates one row per member, under the grid
 * or, if no grid is set, under the scroll object, and passes each member to that row's
 * KnightFormationItem.
 */
using LitJson;
using liteGame;
using UnityEngine;

public class KnightFormationPanel : BaseMonoBehaviour {
	private UILabel memberTxt ;
	private UILabel powerTxt ;
	private UILabel onlineTxt ;
	private UILabel noticeTxt1 ;
	private UILabel notice ;
	private UILabel qqTxt ;

	/// <summary>
	/// Finds fixed labels by their child path under this panel. The paths must match the prefab
	/// hierarchy; otherwise FindChild finds nothing and the GetComponent call on its result fails.
	/// </summary>
	private void InitPanel () {
		memberTxt = transform.FindChild ("upBg/memberTxt").GetComponent<UILabel>();
		powerTxt = transform.FindChild ("upBg/powerTxt").GetComponent<UILabel>();
		onlineTxt = transform.FindChild ("upBg/onlineTxt").GetComponent<UILabel>();
		noticeTxt1 = transform.FindChild ("mbg1/descTxt/noticeTxt").GetComponent<UILabel>();
		notice = transform.FindChild ("mbg1/notice").GetComponent<UILabel>();
		qqTxt = transform.FindChild ("mbg1/QQTxt/qqTxt").GetComponent<UILabel>();
		InitDefaultUIlabel ();
	}
	private void InitDefaultUIlabel() {
		memberTxt.text = Manager.Language.GetString("KnightFormationPanel.memberTxt");
		powerTxt.text = Manager.Language.GetString("KnightFormationPanel.powerTxt");
		onlineTxt.text = Manager.Language.GetString("KnightFormationPanel.onlineTxt");
		noticeTxt1.text = Manager.Language.GetString("KnightFormationPanel.noticeTxt");
		notice.text = Manager.Language.GetString("KnightFormationPanel.notice");
		qqTxt.text = Manager.Language.GetString("KnightFormationPanel.qqTxt");
	}
	#region extends
	public GameObject closeBtn ;
	public UISprite expSp ;
	public KnightFormationScrollView scrollView ;
	public UILabel shortNameTxt ;
	public UILabel knightLevelTxt ;
	public UILabel knightNameTxt ;
	public UILabel memberNumTxt ;
	public UILabel LeaderNameTxt ;
	public UILabel expTxt ;
	public UILabel QQTxt ;
	public UILabel examineTxt ;
	public UILabel noticeTxt ;
	#endregion
	public void Awake () {
		InitPanel ();
		UIEventListener.Get (closeBtn).onClick = onClick ;
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		if(go == closeBtn) {
			gameObject.SetActive(false);
		}
	}

	public void show () {
		gameObject.SetActive (true);
		shortNameTxt.text = Data.knight.view.short_name;
		knightLevelTxt.text = Data.knight.view.level.ToString();
		knightNameTxt.text = string.Format(Manager.Language.GetString("KnightFormationPanel.knightNameTxt"),Data.knight.view.name);
		// Shows the member count in brackets, e.g. num 12 and max 30 give "(12/30)".
		memberNumTxt.text = "(" + Data.knight.view.num + "/" + Data.knight.view.max + ")";
		LeaderNameTxt.text = string.Format(Manager.Language.GetString("KnightFormationPanel.LeaderNameTxt"),Data.knight.view.owner_name);
		// A next_exp of 0 takes the else branch, which draws the bar full with a fixed text, so
		// the division below never runs with a zero divisor.
		if(Data.knight.view.next_exp != 0)
		{
			expTxt.text = Data.knight.view.exp + "/" + Data.knight.view.next_exp ;
			// Casting both values before dividing keeps the fraction, e.g. exp 150 and next_exp
			// 600 give a fill of 0.25.
			expSp.fillAmount = (float)Data.knight.view.exp / (float)Data.knight.view.next_exp;
		}
		else
		{
			expSp.fillAmount = 1F ;
			expTxt.text = Manager.Language.GetString("KnightFormationPanel.expTxt");
		}
		QQTxt.text = Data.knight.view.group ;
		string check ;
		// Check values 1, 2 and 3 each pick their own string; every other value, including 0 or a
		// negative number, falls through to str4.
		switch (Data.knight.view.check) {
		case 1 :
			check = Manager.Language.GetString("KnightFormationPanel.str1");
			break ;
		case 2 :
			check = Manager.Language.GetString("KnightFormationPanel.str2");
			break ;
		case 3 :
			check = Manager.Language.GetString("KnightFormationPanel.str3");
			break ;
		default : 
			check = Manager.Language.GetString("KnightFormationPanel.str4");
			break ;
		}
		examineTxt.text = string.Format(Manager.Language.GetString("KnightFormationPanel.examineTxt"),check);
		noticeTxt.text = Data.knight.view.notice ;
		// Old rows are removed before new ones are added, so repeated show() calls do not pile up
		// duplicate members; Reposition then lays out the new rows.
		scrollView.removeItems () ;
		for (int i = 0 ; i < Data.knight.view.viewList.Count ; i++) {
			scrollView.addItem (Data.knight.view.viewList[i]) ;
		}
		scrollView.Reposition () ;
	}
}

public class KnightFormationScrollView : DynamicScrollView {
	public GameObject itemObject ;
	/// <summary>
	/// Copies the itemObject template as a child, activates the copy so it shows even if the
	/// template is inactive, fills it and returns it to the caller.
	/// </summary>
	public GameObject addItem (KnightData.MemberInfo info) {
		GameObject gameObject;
		GameObject itemObject = this.itemObject;
		// grid and scroll come from DynamicScrollView; when grid is unset or destroyed, this Unity
		// object test is false and the row is attached under the scroll object instead.
		if (grid)
		{
			gameObject = NGUITools.AddChild (grid.gameObject, itemObject);
		}
		else
		{
			gameObject = NGUITools.AddChild (scroll.gameObject, itemObject);
		}
		gameObject.SetActive (true);
		// The template must carry a KnightFormationItem component, whose show fills the row from
		// the member info.
		KnightFormationItem script = gameObject.GetComponent<KnightFormationItem> ();
		script.show (info);
		return gameObject;
	}
}
