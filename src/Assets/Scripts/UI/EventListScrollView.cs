/*
 * Builds ArenaCardListScrollItem rows for ladder events and returns the item component rather than
 * the GameObject. Rows can be removed by event id.
 */
using UnityEngine;
using LitJson;

public class EventListScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;
	public void Start ()
	{
		
	}
	
	public void OnEnable() {
		
	}
	
	public ArenaCardListScrollItem addItem(LadderData.Event info) {
		UnityEngine.GameObject newObj;
		UnityEngine.GameObject icon = itemObject;
		if(grid) {
			newObj = NGUITools.AddChild(grid.gameObject, icon);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, icon);
		}
		
		ArenaCardListScrollItem item = newObj.GetComponent<ArenaCardListScrollItem>();
		item.show(info);
		
		return item;
	}
	
	/// <summary>
	/// The loop stops at the first row whose event id matches, so only one row is removed even if
	/// ids repeat. If nothing matches, the list is left unchanged.
	/// </summary>
	public void removeItemByID(int id) {
		int count = Length();
		for(int i = 0; i < count; i++) {
			UnityEngine.GameObject obj = getChild(i);
			ArenaCardListScrollItem item = obj.GetComponent<ArenaCardListScrollItem>();
			if(item._info.id == id) {
				removeItem(obj);
				break;
			}
		}
	}
}
