/*
 * Instantiates the item prefab under the grid when one is set, otherwise under the scroll object,
 * and fills it from one exchange entry before returning the new GameObject.
 */
using UnityEngine;

public class ActGoldExchangeScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public GameObject addItem(ActivityData.GoldSignExchange info)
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

		ActGoldExchangeItem item = newItem.GetComponent<ActGoldExchangeItem>();
		item.show(info);
		
		return newItem;
	}
}
