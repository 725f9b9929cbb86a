/*
 * Builds reward rows by cloning a hidden template. showTaken finds the row for a confirmed claim,
 * moves it to the end and marks it claimed.
 */
using UnityEngine;

public class WonderScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start(){
		itemObject.SetActive(false);
	}

	public void OnEnable() {
	}

	public GameObject addItem(ActivityData.WonderBox info,string actId){
		GameObject go;
		GameObject prefeb = itemObject;
		if(grid){
			// New rows go under the grid if one is assigned, otherwise under the scroll's object.
			go = NGUITools.AddChild(grid.gameObject,prefeb);
		}else{
			go = NGUITools.AddChild(scroll.gameObject,prefeb);
		}
		go.SetActive(true);
		WonderScrollItem item = go.GetComponent<WonderScrollItem>();
		item.show(info,actId);
		return go;
	}

	public void showTaken(string actId,string boxId) {
		for (int i = 0;i < Length();i++) {
			GameObject go = getChild(i);
			WonderScrollItem item = go.GetComponent<WonderScrollItem>();
			// Both the box id and the activity id must match, and only the first matching row is
			// updated.
			if (item._info.id == boxId && item.actId == actId) {			
				moveToLast(item.gameObject);
				item.showTaken();
				break;
			}
		}
	}
}
