/*
 * Scroll list of league war cities: addItem clones a hidden template under the grid, or the scroll
 * view if no grid is set, and fills it.
 */
using UnityEngine;


public class WardScrollView : DynamicScrollView {

	public GameObject itemObject;

	public void Start(){
		itemObject.SetActive(false);
	}
	
	public void OnEnable(){

	}

	public GameObject addItem(LeagueWarData.Map info){
		GameObject newObj;
		GameObject go = itemObject;
		if (grid){
			newObj = NGUITools.AddChild(grid.gameObject, go);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, go);
		}
		newObj.SetActive(true);
		WarScrollItem item = newObj.GetComponent<WarScrollItem>();
		item.show(info);
		return newObj;
	}

}
