/*
 * Creates a day cell from the item prefab under the grid, or under the scroll object when no grid
 * is set, and calls its show with the 1-based day before returning it.
 */
using UnityEngine;

public class ActGoldLuxScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public GameObject addItem(int day)
	{
		GameObject newItem;
		GameObject item1 = itemObject;
		
		if( grid)
		{
			newItem = NGUITools.AddChild( grid.gameObject, item1);
		}
		else
		{
			newItem = NGUITools.AddChild( scroll.gameObject, item1);
		}

		ActGoldLuxItem1 item = newItem.GetComponent<ActGoldLuxItem1>();
		item.show(day);
		
		return newItem;
	}
}
