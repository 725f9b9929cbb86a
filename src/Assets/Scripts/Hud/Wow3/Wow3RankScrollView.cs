/*
 * Scroll list of player rank rows. Start hides the template item. addItem clones the template
 * under the grid, or under the scroll view when no grid is set, then fills the clone through show.
 */
using UnityEngine;
using LitJson;

public class Wow3RankScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public Wow3RankScrollView ()
	{
	
	}
	
	public void Start ()
	{
		itemObject.SetActive (false);
	}
	
	public GameObject addItem (WorldWarData.PlayerRankInfo info)
	{
		GameObject go;
		GameObject itemGo = itemObject;
		if (grid == null) {
			go = NGUITools.AddChild (scroll.gameObject, itemGo);
		} else {
			go = NGUITools.AddChild (grid.gameObject, itemGo);
		}
		Wow3RankItem item = go.GetComponent<Wow3RankItem> ();
		item.show (info);
		return go;
	}
	
	
}
