/*
 * Builds rows for the merge selection list: each addItem clones the template row under the grid
 * and shows the given item in it.
 */
using UnityEngine;

public class MergyItemList : DynamicScrollView {

  public MergyListItem itemObject;

  public GameObject addItem(ItemInfo info, bool isDecompose = false) {
    GameObject go  = NGUITools.AddChild(grid.gameObject, itemObject.gameObject);
    MergyListItem item = go.GetComponent<MergyListItem>();
    item.show(info,isDecompose);
    return go;
  }

}
