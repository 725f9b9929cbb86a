/*
 * Holds release-note rows under a UITable instead of the base grid, so adding, finding and laying
 * out rows all go through that table.
 */
using UnityEngine;

public class VersionScrollView : DynamicScrollView {
		public GameObject itemObject;
		public UITable table;
	
		public void Start ()
		{
				itemObject.SetActive (false);
	 	}
		
		public void OnEnable ()
		{
				
		}
	
		public GameObject addItem (release_logs info)
		{
				GameObject source = itemObject;
				GameObject itemObj = NGUITools.AddChild (table.gameObject, source);
				itemObj.SetActive (true);
				VersionScrollItem item = itemObj.GetComponent<VersionScrollItem> ();
				item.show (info);
				return itemObj;
		}
	
		public void showUpdate (int Id)
		{
				// Scans the table's children directly rather than the base list, and changes only
				// the first row with the id.
				int len = table.transform.childCount;
				for (int i=0; i < len; i++) {
						GameObject itemObj = table.transform.GetChild (i).gameObject;
						VersionScrollItem item = itemObj.GetComponent<VersionScrollItem> ();
						if (item._info.id == Id) {								
								item.showBtnDisable ();						
								break;
						}
				}
		}
	
		public void Reposition ()
		{
				// Lays out the table first, then resets the scroll position against the new
				// content.
				table.Reposition ();
				scroll.ResetPosition ();
		}
}
