/*
 * Builds contact rows by cloning a template that Start hides. addItem parents each clone to the
 * grid, or to the scroll object when no grid is set, then wires and shows it.
 */
using UnityEngine;

public class ContactsScrollView : DynamicScrollView 
{
    public GameObject itemObject;

    public void Start()
    {
        itemObject.SetActive(false);
    }

    public GameObject addItem(WorldWarData.GetContactInfo info,Wow3EmailWritePanel writePanel)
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

        ContactsScrollItem item = tempObj.GetComponent<ContactsScrollItem>();

        item.writePanel = writePanel;

        // show reactivates the hidden clone.
        item.show(info);

        return tempObj;
    }
}
