/*
 * Clones itemObject under the grid, or under the scroll view when no grid is set, then activates
 * the clone and fills it with the member through its show method.
 */
using UnityEngine;

public class Wow3UnionMemberScrollView : DynamicScrollView {
		
		public GameObject itemObject;
		
		public GameObject addItem(WorldWarData.AllianceMemberInfo info) {
				GameObject item;
				GameObject itemPrefab = itemObject;
				if (grid) {
						item = NGUITools.AddChild(grid.gameObject, itemPrefab);
				} else {
						item = NGUITools.AddChild(scroll.gameObject, itemPrefab);
				}
				item.SetActive(true);
				Wow3UnionMemberItem scw = item.GetComponent<Wow3UnionMemberItem>();
				scw.show(info);
				return item;
		}

}
