/*
 * Instantiates the day-reward prefab under the grid, or under the scroll object when there is no
 * grid, and fills it with CardCollectDayItem.show without activating it first.
 */
using UnityEngine;

public class CardCollectDayScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public GameObject addItem(int id, int state, int cardId)
	{
		GameObject obj;
		GameObject item = itemObject;
		if( grid)
		{
			obj = NGUITools.AddChild(grid.gameObject, item);
		}
		else
		{
			obj = NGUITools.AddChild(scroll.gameObject, item);
		}
		
		CardCollectDayItem CardCollectDayItem = obj.GetComponent<CardCollectDayItem>();
		CardCollectDayItem.show(id, state, cardId);
		
		return obj;
	}
}
