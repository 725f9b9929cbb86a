/*
 * Adds contact entries to a dynamic scroll view, cloning itemObject and linking each entry to the
 * email write panel.
 */
using UnityEngine;

public class UnioncontactsScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(WorldWarData.AllianceMemberInfo info, Wow3EmailWritePanel writePanel)
    {
        GameObject item;

        var prefab = itemObject;
        // Items go under the grid when one is set, otherwise straight under the scroll.
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        ContactsScrollItem itemComponent = item.GetComponent<ContactsScrollItem>();
        itemComponent.writePanel = writePanel;
        itemComponent.unshow(info);

        return item;
    }
}
