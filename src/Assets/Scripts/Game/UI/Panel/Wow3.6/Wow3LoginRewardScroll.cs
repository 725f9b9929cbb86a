/*
 * Clones the reward-row template under the grid when one is set, otherwise under the scroll
 * object, then activates the clone and returns it to the caller.
 */
using UnityEngine;

public class Wow3LoginRewardScroll : DynamicScrollView 
{
    public GameObject itemObject;

    public GameObject addItem(wow_daily_reward info)
    {
        GameObject tempObj;

        GameObject itemObj = itemObject;

        if (grid)
        {
            tempObj = NGUITools.AddChild(grid.gameObject, itemObj);
        }
        else
        {
            tempObj = NGUITools.AddChild(scroll.gameObject, itemObj);
        }

        // 显示
        tempObj.SetActive(true);

        Wow3WonderItem item = tempObj.GetComponent<Wow3WonderItem>();

        return tempObj;
    }
}
