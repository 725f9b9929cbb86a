/*
 * Adds head-picture entries to the scroll view, cloning itemObject for each one. The int overload
 * shows a hero by id, and the string overload shows an extra picture.
 */
using UnityEngine;

public class HeadPictureScrollView : DynamicScrollView {

	public GameObject itemObject;
	
	public GameObject addItem(int info){
		GameObject go;
		GameObject item = itemObject;
		// New entries go under the grid when one is set, and under the scroll otherwise.
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject,item);
		} else {
			go = NGUITools.AddChild(scroll.gameObject,item);
		}
		HeadPictureItem script = go.GetComponent<HeadPictureItem>();
		script.show (info);
		return go;
	}

	public GameObject addItem(string info){
		GameObject go;
		GameObject item = itemObject;
		if (grid) {
			go = NGUITools.AddChild(grid.gameObject,item);
		} else {
			go = NGUITools.AddChild(scroll.gameObject,item);
		}
		HeadPictureItem script = go.GetComponent<HeadPictureItem>();
		script.show (info);
		return go;
	}

}
