/*
 * Scroll list of mail rows. Rows are cloned from itemObject and filled by EmailScrollItem.show,
 * and removeItemById removes a row by its mail id.
 */
using UnityEngine;

/// <summary>
/// 邮件列表
/// </summary>
public class EmailScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {

    }

    public void OnEnable()
    {
    }

    public GameObject addItem(EmailData.Mail info)
    {
        GameObject item;
        GameObject copy = itemObject;
        if (grid)
        {
            // Rows are placed under the grid when one is assigned, and under the scroll view
            // otherwise.
            item = NGUITools.AddChild(grid.gameObject, copy);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, copy);
        }
        EmailScrollItem sitem = item.GetComponent<EmailScrollItem>();
        sitem.show(info);
        return item;
    }

    /// <summary>
    /// Removes only the first row whose id matches. An unknown id leaves the list unchanged.
    /// </summary>
    public void removeItemById(int id)
    {
        int count = Length();
        for (int i = 0; i < count; i++)
        {
            GameObject go = getChild(i);
            EmailScrollItem item = go.GetComponent<EmailScrollItem>();
            if (item._info.id == id)
            {
                removeItem(go);
                break;
            }
        }
    }
}
