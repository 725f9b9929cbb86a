/*
 * Creates WorldWarMarriageItem rows in a DynamicScrollView, and finds or removes a row by matching
 * its _info.id.
 */
using UnityEngine;

public class WorldWarMarriageScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public GameObject addItem(KnightData.MarryInfo info)
	{
		GameObject go;
		GameObject obj = itemObject;
		if(grid)
		{
			go = NGUITools.AddChild (grid.gameObject,obj); 
		}
		else
		{
			go = NGUITools.AddChild (scroll.gameObject,obj); 
		}
		// The row is activated explicitly, so an inactive template still produces a visible row.
		go.SetActive(true);
		WorldWarMarriageItem item = go.GetComponent<WorldWarMarriageItem>();
		item.show (info);
		return go;
	}

	/// <summary>
	/// Removes only the first row whose id matches. If no row matches, nothing happens.
	/// </summary>
	public void cancelItem(int id)
	{
		int length = Length ();
		for(int i = 0; i < length; i++)
		{
			GameObject go = getChild (i);
			WorldWarMarriageItem item = go.GetComponent<WorldWarMarriageItem> ();
			if(item._info.id == id)
			{
				removeItem (go);
				break;
			}
		}
	}
	
	/// <summary>
	/// Passes the change type to the first row with a matching id, which then updates itself
	/// through showMarry.
	/// </summary>
	public void marryItem(int id,int type)
	{
		int length = Length ();
		for(int i = 0; i < length; i++)
		{
			GameObject go = getChild (i);
			WorldWarMarriageItem item = go.GetComponent<WorldWarMarriageItem> ();
			if(item._info.id == id)
			{
				item.showMarry(type);
				break;
			}
		}
	}
}
