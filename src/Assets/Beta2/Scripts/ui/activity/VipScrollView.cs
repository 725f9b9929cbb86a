/*
 * Lists VipScrollItem rows cloned from a hidden template under the grid, or under the scroll view
 * without one, and removes a row once its reward is claimed.
 */
using UnityEngine;

public class VipScrollView : DynamicScrollView {
		public GameObject itemObject;
	
		public void Start ()
		{
				itemObject.SetActive (false);
	 	}
		
		public void OnEnable ()
		{
				
		}
	
		public GameObject addItem (act_vip_reward info)
		{
				GameObject itemObj;
				GameObject source = itemObject;
				if (grid) {
						itemObj = NGUITools.AddChild (grid.gameObject, source);
				} else {
						itemObj = NGUITools.AddChild (scroll.gameObject, source);
				}
				itemObj.SetActive (true);
				VipScrollItem item = itemObj.GetComponent<VipScrollItem> ();
				item.show (info);
				return itemObj;
		}
	
		public void showUpdate (int oldId)
		{
				int len = Length ();
				for (int i=0; i < len; i++) {
						GameObject itemObj = getChild (i);
						VipScrollItem item = itemObj.GetComponent<VipScrollItem> ();
						// The parameter is matched against the row's vip_level, not an id, and
						// only the first match is removed.
						if (item._info.vip_level == oldId) {
							removeItem (itemObj);
							break;
						}
				}
		}
}
