/*
 * Adds exchange rows to the scroll view by cloning a template row and filling it with one offer.
 * Repositioning is left to the caller.
 */
using UnityEngine;
using LitJson;

public class ExchangeScrollView : DynamicScrollView
{
    public GameObject itemObject;

   
    public void Start()
    {
       
    }

    public void OnEnable()
    {
       
    }

    public GameObject addItem(friendship_exchange info)
    {
        GameObject temp = null;

        GameObject item = itemObject;

        // New rows go under the grid when one is assigned, and otherwise straight under the scroll
        // object.
        if (grid)
        {
            temp = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            temp = NGUITools.AddChild(scroll.gameObject, item);
        }

        ExchangeScrollItem itemInfo = temp.GetComponent<ExchangeScrollItem>();
        itemInfo.show(info);

        return temp;
    }

}
