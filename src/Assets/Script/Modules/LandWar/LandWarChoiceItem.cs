/*
 * Shows one union in the selection list with its starred short name, count and localized state,
 * and keeps the union entry so the scroll view can read the id of the toggled item.
 */
using UnityEngine;

public class LandWarChoiceItem : BaseMonoBehaviour {
	public UILabel shortNameTxt;
	public UILabel countTxt;
	public UILabel stateTxt;
	public UIToggle toggle1;

	public LandWarData.UnionList info;
	public void show(LandWarData.UnionList value){
		gameObject.SetActive(true);
		info = value;
		shortNameTxt.text = "☆" + info.short_name + "☆";
		countTxt.text = string.Format(Manager.Language.GetString("LandWarChoiceItem.countTxt"), info.num);
		stateTxt.text = Manager.Language.GetString("UnionState." + info.state);
	}
}
