/*
 * Clones the template under the grid, or under the scroll view when no grid is assigned, and fills
 * the clone with the given offer.
 */
using UnityEngine;

public class MergyStoneGuideScrollView : DynamicScrollView {

  public GameObject itemObject;

  public GameObject addItem(new_equip_exchange info) {
    GameObject go;
    GameObject item = itemObject;
    if (grid)
      go  = NGUITools.AddChild(grid.gameObject, item);
    else
      go  = NGUITools.AddChild(scroll.gameObject, item);
    MergyStoneGuideItem comItem = go.GetComponent<MergyStoneGuideItem>();
    comItem.show(info);
    return go;
  }
}
