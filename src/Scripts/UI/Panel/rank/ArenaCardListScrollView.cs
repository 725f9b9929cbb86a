/*
 * Builds one history row per call. addItem copies itemObject under the grid when one is set,
 * otherwise under the scroll view, then hands the entry to the row's ArenaCardHisListScrollItem.
 */
using UnityEngine;

public class ArenaCardListScrollView : DynamicScrollView {
	public GameObject itemObject;
	public void Start()
	{
		
	}
	public void OnEnable()
	{
		
	}
	public GameObject addItem(LadderData.CardHis info)
	{
		
		GameObject obj;
		GameObject _itemObject = itemObject;	
		if(grid)
		{		
			obj = NGUITools.AddChild(grid.gameObject,_itemObject);			
		}else{			
			obj = NGUITools.AddChild(scroll.gameObject,_itemObject);			
		}	
		// If the prefab lacks this component, item is null and the next line throws.
		ArenaCardHisListScrollItem item = obj.GetComponent<ArenaCardHisListScrollItem>();
		item.show (info);
		
		return obj;
	}
}
