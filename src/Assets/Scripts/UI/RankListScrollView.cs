/*
 * Creates RankListScrollItem rows from the itemObject prefab, under the grid or under the scroll
 * object when no grid is set, and passes each row its member and zero-based rank.
 */
using UnityEngine;
using LitJson;

public class RankListScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;
	public void Start ()
	{
		
	}
	
	public void OnEnable() {
		
	}
	
	public UnityEngine.GameObject addItem(LadderData.RankMember info, int rank) {
		UnityEngine.GameObject newObj;
		UnityEngine.GameObject icon = itemObject;
		if(grid) {
			newObj = NGUITools.AddChild(grid.gameObject, icon);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, icon);
		}
		
		RankListScrollItem item = newObj.GetComponent<RankListScrollItem>();
		item.show(info, rank);
		
		return newObj;
	}
}
