/*
 * Drives a two-entry picker: the select button opens a grid of choices over a backdrop, and
 * picking an entry sets the displayed sprite and closes the picker. Clicking the backdrop closes
 * it without a change.
 */
using UnityEngine;
using System.Collections;

public class AdventrueGroup : BaseMonoBehaviour {
	public UIButton selectBtn;
	public UISprite selected;
	public GameObject black;
	public UIGrid grid;
	ArrayList list;
	
	void Awake() {
		UIEventListener.Get(selectBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(black.gameObject).onClick = ButtonClick;
		list = new ArrayList();
		for (int i = 0;i < 2;i++){
			// The grid children must be named "selectListBtn0" and "selectListBtn1", because
			// GroupClick reads the index back from the name.
			GameObject go = grid.transform.FindChild("selectListBtn" + i).gameObject;
			list.Add(go);
			UIEventListener.Get(go).onClick = GroupClick;
		}
	}
	
	void GroupClick (GameObject go) {
		// The prefix "selectListBtn" is 13 characters long, so "selectListBtn1" yields "1". Any
		// other suffix leaves the sprite as it is but still closes the picker.
		string index = go.name.Substring(13);
		if(index == "1") {
			selected.spriteName = "emeng";
		}
		else if(index == "0") {
			selected.spriteName = "nomal";
		}
		
		hide();
	}
	
	void ButtonClick (GameObject go) {
		if(go == black) {
			hide();
		}else if(selectBtn.gameObject == go) {
			hide (false);
		}
	}
	
	void OnEnable() {
		
	}
	
	void OnDisable() {
		
	}
	
	/// <summary>
	/// The parameter is inverted: true (the default) hides the grid and backdrop, and false shows
	/// them.
	/// </summary>
	void hide(bool show = true) {
		grid.gameObject.SetActive(!show);
		black.SetActive(!show);
		
		// When the picker opens while the "nomal" sprite is shown, the first entry's toggle is
		// switched on so that the list matches the current choice.
		if(!show) {
			GameObject go = (GameObject)list[0];
			UIToggle toggle = go.GetComponent<UIToggle>();
			if(selected.spriteName == "nomal") {
				toggle.value = true;
			}
		}
	}
}
