/*
 * Clones the item prefab under the grid, or under the scroll view when no grid exists, and fills
 * the clone with one report entry.
 */
using UnityEngine;

public class Wow3ReportScrollView : DynamicScrollView
{

    public GameObject itemObject;
    

    public GameObject addItem(WorldWarData.ReportInfo info)
    {
        GameObject go;
        GameObject go2 = itemObject;
        // Unity treats an unassigned or destroyed grid as false here.
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, go2);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, go2);
        }

        Wow3ReportItem si = go.GetComponent<Wow3ReportItem>();
        si.show(info);
        return go;
    }

}
