/*
 * Builds ArenaPlayerItem rows for ladder members and gives each row a reference back to its
 * ArenaPanel. It also lets a caller pass one selected member to every current row.
 */
using UnityEngine;
using LitJson;

public class ArenaScrollView : DynamicScrollView
{
	public UnityEngine.GameObject itemObject;
	public void Start ()
	{
		
	}
	
	public void OnEnable() {
		
	}
	
	public UnityEngine.GameObject addItem(LadderData.Member info, ArenaPanel panel) {
		UnityEngine.GameObject newObj;
		UnityEngine.GameObject icon = itemObject;
		if(grid) {
			newObj = NGUITools.AddChild(grid.gameObject, icon);
		} else {
			newObj = NGUITools.AddChild(scroll.gameObject, icon);
		}
		
		ArenaPlayerItem item = newObj.GetComponent<ArenaPlayerItem>();
		item.show(info);
		item.panel = panel;
		return newObj;
	}
	
	/// <summary>
	/// The same member goes to each row from index 0 to Length()-1, and each row decides how to
	/// show it.
	/// </summary>
	public void showSelect(LadderData.Member info) {
		int count = Length();
		for(int i = 0; i < count; i++) {
			UnityEngine.GameObject obj = getChild(i);
			ArenaPlayerItem item = obj.GetComponent<ArenaPlayerItem>();
			item.showSelect(info);
		}
	}
}
