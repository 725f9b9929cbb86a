/*
 * Creates AwardScrollItem rows from the itemObject prefab, under the grid when one is set and
 * otherwise under the scroll object, and passes each row its reward and rank.
 */
using UnityEngine;
using LitJson;

public class AwardScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;
	public void Start ()
	{
		
	}
	
	public void OnEnable() {
		
	}
	
	public UnityEngine.GameObject addItem(ladder_rank_reward info, int rank) {
		UnityEngine.GameObject newObj;
		UnityEngine.GameObject icon = itemObject;
		if(grid) {
			newObj = NGUITools.AddChild(grid.gameObject, icon);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, icon);
		}
		
		AwardScrollItem item = newObj.GetComponent<AwardScrollItem>();
		item.show(info, rank);
		
		return newObj;
	}
}
