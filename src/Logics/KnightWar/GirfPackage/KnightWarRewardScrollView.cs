/*
 * Clones the item prefab under the grid, or under the scroll object when no grid is set, and fills
 * its KnightWarRewardItem with one exchange entry.
 */
using UnityEngine;
using LitJson;

public class KnightWarRewardScrollView : DynamicScrollView {
	
	public GameObject itemObject;

	public GameObject addItem(KingWarData.GiftExchangeInfo info)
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
		
		KnightWarRewardItem item = child.GetComponent<KnightWarRewardItem>();
		item.show(info);

		return child;
	}

}
