/*
 * Builds one row per detail entry by cloning itemObject under the grid, or under the scroll view
 * when no grid is set, then activating the clone and handing the entry to its KnightWarDetailItem.
 */
using UnityEngine;

/// <summary>
/// 显示王城详细信息
/// </summary>
public class KnightWarDetailScrollView : DynamicScrollView {

    public GameObject itemObject ;

    public KnightWarDetailScrollView(){ }

    //添加item
    public GameObject addItem(KingWarData.DetailMsgListInfo info){
        GameObject go ;
        GameObject item = this.itemObject;
        if(grid)      go = NGUITools.AddChild(grid.gameObject,item);
        else        go = NGUITools.AddChild(scroll.gameObject, item);

        go.SetActive(true);
        KnightWarDetailItem rankItem = go.GetComponent<KnightWarDetailItem>() ;
        rankItem.show(info) ;

        return go;
    }
}
