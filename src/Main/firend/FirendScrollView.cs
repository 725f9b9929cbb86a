/*
 * Spawns FirendScrollItem rows from itemObject. Rows go under grid when one exists, otherwise
 * under scroll. Each row gets a back-reference so it can remove or move itself. checkBless and
 * removeUser walk the current children by index.
 */
using UnityEngine;

public class FirendScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public void Start()
    {
    }

    public void OnEnable()
    {
        
    }
	
	public GameObject addItem(FirendData.FirendInfo info, FirendScrollItem.showType type)
	{
		GameObject obj;
		GameObject itemObj = this.itemObject;
		if(grid)
		{
			obj = NGUITools.AddChild(grid.gameObject, itemObj);
		}
		else
		{
			obj = NGUITools.AddChild(scroll.gameObject, itemObj);
		}
		FirendScrollItem item = obj.GetComponent<FirendScrollItem>();
		// show runs before list is assigned, so nothing in show may use the row's list.
		item.show(info, type);
		item.list = this;
		return obj;
	}
	
	public GameObject addItem(FirendData.BlessInfo info)
	{
		GameObject obj;
		GameObject itemObj = this.itemObject;
		if(grid)
		{
			obj = NGUITools.AddChild(grid.gameObject, itemObj);
		}
		else
		{
			obj = NGUITools.AddChild(scroll.gameObject, itemObj);
		}
		FirendScrollItem item = obj.GetComponent<FirendScrollItem>();
		item.show(info);
		item.list = this;
		return obj;
	}
	
	/// <summary>
	/// 检查祝福状态
	/// </summary>
	public void checkBless()
	{
		// Re-applies the blessed state to every current row, for example after blessOutList
		// changes.
		int length = this.Length();
		for(int i = 0; i < length; i++)
		{
			GameObject go = this.getChild(i);
			FirendScrollItem item = go.GetComponent<FirendScrollItem>();
			item.checkBless();
		}
	}

    public void removeUser(string uid)
    {
        // Removes the first row whose _info uid matches. The break stops the loop before it uses
        // the length taken before the removal.
        int length = this.Length();
        for(int i = 0; i < length; i++)
        {
            GameObject go = this.getChild(i);
            FirendScrollItem item = go.GetComponent<FirendScrollItem>();
            if(item._info.uid == uid)
            {
                this.removeItem(go);
                break;
            }
        }
    }
}
