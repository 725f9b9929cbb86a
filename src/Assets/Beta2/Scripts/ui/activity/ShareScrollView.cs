/*
 * Lists share-activity rows by cloning a hidden template item under the grid, or under the scroll
 * view when no grid is set, and removes a row once its reward is taken.
 */
using UnityEngine;

public class ShareScrollView : DynamicScrollView {
		public GameObject itemObject;
	
		public void Start ()
		{
				// The template stays hidden, and only its clones are switched on in addItem.
				itemObject.SetActive (false);
	 	}
		
		public void OnEnable ()
		{
				
		}
	
		public GameObject addItem (ActivityData.ShareInfo info)
		{
				GameObject itemObj;
				GameObject source = itemObject;
				if (grid) {
						itemObj = NGUITools.AddChild (grid.gameObject, source);
				} else {
						itemObj = NGUITools.AddChild (scroll.gameObject, source);
				}
				itemObj.SetActive (true);
				ShareScrollItem item = itemObj.GetComponent<ShareScrollItem> ();
				item.show (info);
				return itemObj;
		}

		public void showTaken(int actId)
		{
				int len = Length ();
				for (int i=0; i < len; i++) {
					GameObject item = getChild (i);
					ShareScrollItem shareItem = item.GetComponent<ShareScrollItem> ();
					// Only the first row whose stored id matches is removed.
					if (shareItem._info.id == actId) {
						removeItem (shareItem.gameObject);
						break;
					}
				}
		}
}
