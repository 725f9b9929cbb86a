/*
 * Builds the picker's scroll list by cloning itemObject for each item and filling it through
 * EquipScrollItem.show.
 */
using UnityEngine;

public class EquipScrollView : DynamicScrollView
{

	public GameObject itemObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	}

	public GameObject addItem(ItemInfo info, int major, int index)
	{
		GameObject retObj;
		GameObject obj = itemObject;

		// Rows go under the grid when one is set, otherwise directly under the scroll view.
		if (grid)
		{
			retObj = NGUITools.AddChild(grid.gameObject, obj);
		}
		else
		{
			retObj = NGUITools.AddChild(scroll.gameObject, obj);
		}

		EquipScrollItem item = retObj.GetComponent<EquipScrollItem>();
		item.show(info, major, index);
		return retObj;
	}
}
