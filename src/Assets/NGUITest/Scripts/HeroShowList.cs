/*
 * Builds a hero showcase list by cloning the template hidden in Awake under the grid, or under the
 * scroll object. Each clone is activated and its HeroListHeadItem filled.
 */
using UnityEngine;

public class HeroShowList : DynamicScrollView {
	public UIDragScrollView heroItem;

	void Awake() {
		heroItem.gameObject.SetActive(false);
	}

	public GameObject addItem(hero_info info) {
		GameObject item;
		var obj = heroItem.gameObject;
		if (grid) {
			item = NGUITools.AddChild(grid.gameObject, obj);
		} else {
			item = NGUITools.AddChild(scroll.gameObject, obj);
		}
		// A clone of the hidden template starts inactive, so it must be switched on here.
		item.SetActive(true);
		var script = item.GetComponent<HeroListHeadItem>();
		script.show(info);
		return item;
	}
}
