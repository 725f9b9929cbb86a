/*
 * Builds ranking rows by cloning itemObject under the grid, or under the scroll view when there is
 * no grid. It also refreshes the like button on every existing row after a like reply.
 */
using UnityEngine;

//武联排行榜滚动条
public class KnightRankScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(KnightData.RankInfo info)
    {
        GameObject itemObj;
        GameObject gameObject = itemObject;
        // Unity's object-to-bool test picks the grid when one is assigned.
        if (grid)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, gameObject);
        }
        else
        {
            itemObj = NGUITools.AddChild(scroll.gameObject, gameObject);
        }
        KnightRankItem item = itemObj.GetComponent<KnightRankItem>();
        item.show(info);
        return itemObj;
    }

    public void showLike()
    {
        // Walks all current children through the base class's Length and getChild. Each child must
        // carry a KnightRankItem, or GetComponent returns null and the call throws.
        int pos = this.Length();
        for (int i = 0; i < pos; i++)
        {
            GameObject gameObject = this.getChild(i);
            KnightRankItem item = gameObject.GetComponent<KnightRankItem>();
            item.showLike();
        }
    }
}
