/*
 * Contact list builder: hides its template at Start, then each addItem clones the template under
 * the grid, or under the scroll view when no grid is set, and passes the contact info to the
 * clone's Wow3firendItem.show.
 */
using UnityEngine;
using LitJson;
public class Wow3UnFirenScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public void Start()
    {
        itemObject.SetActive(false);
    }

    public GameObject addItem(WorldWarData.GetContactInfo info)
    {
        GameObject go;
        GameObject prefab = itemObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, prefab);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, prefab);
        }
        Wow3firendItem item = go.GetComponent<Wow3firendItem>();
        item.show(info);
        return go;
    }
}
