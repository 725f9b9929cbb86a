/*
 * Instantiates one LandWarAwardItem row for each rank band, under grid when it is set and
 * otherwise under the scroll object, and fills the row right away.
 */
using UnityEngine;

public class LandWarAwardScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public GameObject addItem(union_war_rank_reward info,int rank)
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
		LandWarAwardItem item = go.GetComponent<LandWarAwardItem>();
		item.show (info,rank);
		return go;
	}
}
