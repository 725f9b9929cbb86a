/*
 * Adds hero rows by cloning heroObject under the grid, or under the scroll object when no grid is
 * set. Each HerolistItem is linked to the awake list before it is shown.
 */
using UnityEngine;
using DG.Tweening;
public class HeroScrollView : DynamicScrollView {
	public GameObject heroObject;

	public void Start() {

	}

	public void OnEnable() {
	}

	public GameObject addItem(HeroInfo info,HeroAwakeList heroList) {
		GameObject obj = heroObject;
		GameObject item;
		if (grid) {
			// The clone is never activated here, so it keeps the active state of heroObject.
			item = NGUITools.AddChild(grid.gameObject, obj);
		} else {
			item = NGUITools.AddChild(scroll.gameObject, obj);
		}
		var script = item.GetComponent<HerolistItem>();
		script.list = heroList;
		script.show(info);
		return item;
	}
}
