/*
 * Adds rows to a dynamic scroll view: each addItem clones the itemObject template under the grid
 * if one is set, else under the scroll view, and fills the clone's Wow3MapItem with building or
 * fortress data.
 */
using UnityEngine;

public class Wow3MapScrollView : DynamicScrollView {

    public GameObject itemObject;
    //显示Item信息，当Item的内容是Prefab的时候，可以直接实例化Item,而不用预设
    public GameObject addItem(wow_alliance_building_info info,WorldWarData.BuildingInfo bd_info,bool isDuke=false) {
        GameObject copy;
        GameObject item = itemObject; if (grid)
        {
            copy = NGUITools.AddChild(grid.gameObject, item);

        }
        else
        {
            copy = NGUITools.AddChild(scroll.gameObject, item);

        }
        // The template must carry a Wow3MapItem component, or GetComponent returns null here.
        Wow3MapItem scrollItem = copy.GetComponent<Wow3MapItem>();
        scrollItem.show(info,bd_info,isDuke);
        return copy;
    }
    public GameObject addItem(WorldWarData.FortressBasicInfo info)
    {
        GameObject copy;
        GameObject item = itemObject; if (grid)
        {
            copy = NGUITools.AddChild(grid.gameObject, item);

        }
        else
        {
            copy = NGUITools.AddChild(scroll.gameObject, item);

        }
        // Same clone-and-fill path as the building overload, but only fortress basic info is
        // shown.
        Wow3MapItem scrollItem = copy.GetComponent<Wow3MapItem>();
        scrollItem.show(info);
        return copy;
    }
}
