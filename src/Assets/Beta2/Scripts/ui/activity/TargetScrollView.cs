/*
 * Lists TargetScrollItem rows cloned from a hidden template, and replaces or removes a single row
 * when a reward reply arrives.
 */
using UnityEngine;

public class TargetScrollView : DynamicScrollView {
		public GameObject itemObject;
	
		public void Start ()
		{
				itemObject.SetActive (false);
	 	}
		
		public void OnEnable ()
		{
				
		}
	
		public GameObject addItem (ActivityData.TargetList info)
		{
				GameObject itemObj;
				GameObject source = itemObject;
				if (grid) {
						itemObj = NGUITools.AddChild (grid.gameObject, source);
				} else {
						itemObj = NGUITools.AddChild (scroll.gameObject, source);
				}
				itemObj.SetActive (true);
				TargetScrollItem item = itemObj.GetComponent<TargetScrollItem> ();
				item.show (info);
				return itemObj;
		}
	
		public void showUpdate (ActivityData.TargetList info, int oldId)
		{
				int len = Length ();
				for (int i=0; i < len; i++) {
						GameObject itemObj = getChild (i);
						TargetScrollItem item = itemObj.GetComponent<TargetScrollItem> ();
						// The row is found by the id it showed before the reward. A new id of 0
						// means there is no next target, so the row is removed; otherwise the same
						// row is redrawn with the next target. Only the first match is touched.
						if (item._info.id == oldId) {
								if (info.id == 0) {
										removeItem (itemObj);
								} else {
										item.show (info);
								}
						
								break;
						}
				}
		}
}
