/*
 * Instantiates itemObject under grid, or under scroll when grid is unset, activates the copy,
 * fills its KnightMemberItem from info and returns it.
 */
using UnityEngine;

public class KnightMemberScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public GameObject addItem(KnightData.MemberInfo info){
		GameObject lsObj;
		GameObject prefab = itemObject;
		if(grid){
			lsObj = NGUITools.AddChild (grid.gameObject, prefab);
		}else{
			lsObj = NGUITools.AddChild (scroll.gameObject, prefab);
		}
		lsObj.SetActive (true);
		KnightMemberItem item = lsObj.GetComponent<KnightMemberItem>();
		item.show (info);
		return lsObj;
	}
}
