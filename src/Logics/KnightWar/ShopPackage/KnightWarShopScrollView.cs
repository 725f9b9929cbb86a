/*
 * Clones the item prefab under the grid, or under the scroll object when no grid is set, and fills
 * its KnightWarShopItem with one crystal exchange row.
 */
using UnityEngine;
using LitJson;

public class KnightWarShopScrollView: DynamicScrollView {
	
	public GameObject itemObject;
	
	public GameObject addItem(kingwar_crystal_exchange info)
	{
		GameObject child;
		
		GameObject go = itemObject;
		if (grid)
		{
			child = NGUITools.AddChild(grid.gameObject,go);
		}else
		{
			child = NGUITools.AddChild(scroll.gameObject,go);
		}
		
		KnightWarShopItem item = child.GetComponent<KnightWarShopItem>();
		item.show(info);
		
		return child;
	}
	
}
