using UnityEngine;

public class WorldWarArmyScrollView : DynamicScrollView {
    public GameObject itemObject;
    public GameObject addItem(wow_troop_info wiInfo, wow_troop_multi wmInfo,int type,int maxNum = 0)
    {
        GameObject item;
        GameObject prefab = itemObject;
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, prefab);
        }

        WorldWarArmySlider slider = item.GetComponent<WorldWarArmySlider>();
        slider.show(wiInfo, wmInfo, type, maxNum);
        return item;
    }
}
