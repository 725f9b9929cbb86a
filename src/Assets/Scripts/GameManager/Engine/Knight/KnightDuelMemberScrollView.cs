/*
 * Fills a duel racer list by cloning a hidden template entry, and reads back the uids of checked
 * entries as a comma-separated string.
 */
using UnityEngine;

public class KnightDuelMemberScrollView : DynamicScrollView {
	public GameObject itemObject;
	
	public void Start() {
		// The template stays hidden so that only its clones appear in the list.
		itemObject.SetActive (false);
	}
	public void OnEnable() {
	}
	
	public GameObject addItem(KnightDuelData.RacerInfo info, KnightDuelMemberPanel panel) {
		GameObject item;
		GameObject source = itemObject;
		// Clones go under the grid when there is one, otherwise directly under the scroll.
		if (grid) {
			item = NGUITools.AddChild(grid.gameObject, source);	
		} else {
			item = NGUITools.AddChild(scroll.gameObject, source);	
		}
		item.SetActive(true);
		
		KnightDuelMemberScrollItem scrollItem = item.GetComponent<KnightDuelMemberScrollItem>();
		scrollItem.show(info);
		scrollItem.panel = panel;
		return item;
	}
	
	public string getSelect(int max) {
		string ret = string.Empty;
		int index = 0;
		for (int i=0, c=Length (); i<c; i++) {
			GameObject item = getChild(i);
			KnightDuelMemberScrollItem kndItem = item.GetComponent<KnightDuelMemberScrollItem>();
			if (kndItem.checkBox.value) {
				ret += (index > 0 ? "," : string.Empty) + kndItem._info.uid;
				index ++;
			}
			// The check runs after each entry, so with max 2 and entries 1, 3 and 4 checked the
			// result is "uid1,uid3". With max 0 the first entry is still added if it is checked.
			if (index >= max) {
				break;
			}
		}
		return ret;
	}
}
