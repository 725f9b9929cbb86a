/*
 * A scroll list that builds one guide row per act_guide under the grid, or under the scroll view
 * if there is no grid.
 */
using UnityEngine;

public class AdventureGuideScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public GameObject addItem(act_guide info){
		GameObject go;
		GameObject prefab = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject, prefab);
		} else {
			go = NGUITools.AddChild(scroll.gameObject, prefab);
		}
        AdventureGuideItem script = go.GetComponent<AdventureGuideItem>();
        script.show(info);
		return go;
	}
}
