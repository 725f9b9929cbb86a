/*
 * Fills a dynamic scroll view with rank rows. It parents each itemObject clone to the grid, or to
 * the scroll if there is no grid, and shows it. showLike then forwards to every existing row.
 */
using UnityEngine;
using LitJson;

public class WorldWarRankScrollView : DynamicScrollView {

	public GameObject itemObject;

	/// <summary>
	/// new hides the base member, so it is reached only through a reference typed as
	/// WorldWarRankScrollView.
	/// </summary>
	public new GameObject addItem(){

		GameObject go;
		GameObject childObj = itemObject;
		if(grid){
			go = NGUITools.AddChild(grid.gameObject, childObj);
		}else{
			go = NGUITools.AddChild(scroll.gameObject, childObj);
		}

		WorldWarRankItem item = go.GetComponent<WorldWarRankItem>();
		item.show();

		return go;
	}
	
	public new void showLike(){
		
		int len = Length();
		for(int i=0; i<len; i++){
			
			GameObject go = getChild(i);
			WorldWarRankItem item = go.GetComponent<WorldWarRankItem>();
			item.showLike();
			
		}
	}

}
