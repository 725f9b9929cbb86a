/*
 * Scroll list of SevenDayItem rows cloned from a hidden template. addItem clones and draws a row,
 * and showUpdate marks the row for a day as taken.
 */
using UnityEngine;
using LitJson;

public class SevenDayScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {
        itemObject.SetActive(false);
    }

    public void OnEnable()
    {
    }

    public GameObject addItem(act_seven_day info)
    {
        GameObject go;

        GameObject obj = itemObject;
        // Clones go under the grid when one is set, otherwise under the scroll object.
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, obj);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, obj);
        }

        go.SetActive(true);

        SevenDayItem script = go.GetComponent<SevenDayItem>();
        script.show(info);

        return go;
    }

    public void showUpdate(int oldId)
    {
        int length = Length();

        for (int i = 0; i < length; i++)
        {
            GameObject obj = getChild(i);
            SevenDayItem script = obj.GetComponent<SevenDayItem>();
            // Rows are matched on day number, and only the first match is updated.
            if (script._info.day == oldId)
            {
                script.showGet();
                break;
            }
        }
    }

}
