/*
 * Builds quest rows by cloning a hidden template under the grid, or under the scroll view when no
 * grid is set. It returns each row's component so QuestPanel can bind the guide to it.
 */
using UnityEngine;

public class QuestScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public void Start()
	{
		itemObject.SetActive(false);
	}

	public void OnEnable()
	{
	}
	
	public QuestScrollItem addItem(QuestData.QuestInfo info)
	{
		GameObject go;
		GameObject par = itemObject;
		
		if(grid)
		{
			go = NGUITools.AddChild(grid.gameObject,par);	
		}else{
			go = NGUITools.AddChild(scroll.gameObject,par);
		}

		QuestScrollItem itemPrefab = go.GetComponent<QuestScrollItem>();
		itemPrefab.show(info);		
		return itemPrefab;
	}
}
