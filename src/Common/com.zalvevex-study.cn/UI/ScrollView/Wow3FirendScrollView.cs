/*
 * Adds contact rows by cloning a template object under the grid, or under the scroll view when no
 * grid is set, then filling each copy with contact info.
 */
using UnityEngine;

public class Wow3FirenScrollView : DynamicScrollView {

    public GameObject itemObject;

    public void Start(){
        itemObject.SetActive(false);
    }

    public GameObject addItem(WorldWarData.GetContactInfo info) {
        GameObject newItem;
        GameObject item = itemObject;
        if (grid) {
            newItem = NGUITools.AddChild(grid.gameObject, item);
        } else {
            newItem = NGUITools.AddChild(scroll.gameObject, item);
        }
        // The template must carry a Wow3firendItem component, or fi is null here.
        Wow3firendItem fi = newItem.GetComponent<Wow3firendItem>();
        fi.show(info);
        return newItem;
    }
}
