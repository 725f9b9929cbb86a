/*
 * Scroll view for the anniversary panel: each call instantiates the shared item prefab under the
 * grid, or under the scroll object when there is no grid. It activates the copy and fills it, with
 * show for a day-reward row and show1 for an exchange row.
 */
using UnityEngine;

public class AnniversaryScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public GameObject addItem(ActivityData.ActAnniversaryList info)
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
		// The copy is activated before it is filled, so its AnniversaryItem runs with the object
		// active.
		obj.SetActive(true);
		AnniversaryItem AnniversaryItem = obj.GetComponent<AnniversaryItem>();
		AnniversaryItem.show(info);
		
		return obj;
	}

	public GameObject addItem1(ActivityData.ActAnniversaryExchangeList info)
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
		obj.SetActive(true);
		AnniversaryItem AnniversaryItem = obj.GetComponent<AnniversaryItem>();
		AnniversaryItem.show1(info);
		
		return obj;
	}
}
