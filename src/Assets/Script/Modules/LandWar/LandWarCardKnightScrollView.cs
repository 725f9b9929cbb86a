/*
 * Clones the hidden item template under the grid, or under the scroll view when no grid is set,
 * and fills each clone with one card target.
 */
using UnityEngine;

public class LandWarCardKnightScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Awake() {
		// Hiding the template keeps it out of the list; LandWarCardKnightItem.show activates each
		// clone.
		itemObject.SetActive(false);
	}

	public GameObject addItem(LandWarData.CardTarget info){
		GameObject item = (grid ? grid.gameObject : scroll.gameObject);
		GameObject go = NGUITools.AddChild(item, itemObject);
		LandWarCardKnightItem guild = go.GetComponent<LandWarCardKnightItem>();
		guild.show(info);
		return go;
	}
}
