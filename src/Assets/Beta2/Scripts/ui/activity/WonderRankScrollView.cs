/*
 * Lists WonderRankScrollItem rows, each built from a reward tier plus the player's rank info, and
 * can redraw every row's claim state at once.
 */
using UnityEngine;

public class WonderRankScrollView : DynamicScrollView {
		public GameObject itemObject;
	
		public void Start ()
		{
				itemObject.SetActive (false);
	 	}
		
		public void OnEnable ()
		{
				
		}

		public GameObject addItem (ActivityData.ActBoxInfo info, ActivityData.RankInfo mInfo)
		{
				GameObject itemObj;
				GameObject source = itemObject;
				if (grid) {
						itemObj = NGUITools.AddChild (grid.gameObject, source);
				} else {
						itemObj = NGUITools.AddChild (scroll.gameObject, source);
				}
				itemObj.SetActive (true);
				WonderRankScrollItem item = itemObj.GetComponent<WonderRankScrollItem> ();
				item.show (info, mInfo);
				return itemObj;
		}

		public void showTaken ()
		{
				int len = Length ();
				// Every row is refreshed, not just one, since each row decides its button from its
				// own stored rank info.
				for (int i=0; i < len; i++) {
						GameObject itemObj = getChild (i);
						WonderRankScrollItem item = itemObj.GetComponent<WonderRankScrollItem> ();
						item.showTaken ();
				}
		}
}
