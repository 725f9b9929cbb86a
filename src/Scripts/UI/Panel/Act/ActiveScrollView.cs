/*
 * Creates and removes active-task rows inside a DynamicScrollView, cloning a hidden template row
 * for each entry.
 */
using LitJson;
using UnityEngine;

public class ActiveScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public void Start() 
	{
		itemObject.SetActive(false);	
	}
	
	public void OnEnable()
	{
	}
	
	public GameObject addItem(ActivityData.ActiveList info)
	{
		GameObject go;
		
		GameObject goPanel = itemObject;
		
		if (grid)
		{
			// Rows are added under the grid when one is set, otherwise under the scroll view.
			go = NGUITools.AddChild(grid.gameObject, goPanel);
		}
		else
		{
			go = NGUITools.AddChild(scroll.gameObject, goPanel);
		}
		go.SetActive(true);
		
		ActiveScrollItem sci = go.GetComponent<ActiveScrollItem>();
		sci.show(info);

		return go;
	}
	
	public void showUpdate(int oldId){
		int len = Length();
		for(int i=0; i<len; i++){
			GameObject item = getChild(i);
			ActiveScrollItem component = item.GetComponent<ActiveScrollItem>();
			
			// Only the first row with a matching id is removed.
			if(component._info.id == oldId){
				removeItem(item);
				break;
			}
		}
	}
	
	
}
