/*
 * Scroll list of MealScrollItem rows cloned from a hidden template. addItem clones and draws one
 * row, showUpdate patches the matching row after a reward reply, and updateTime refreshes every
 * row.
 */
using UnityEngine;
using LitJson;

public class MealScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public void Start()
    {
        // The template stays hidden; only its clones are shown.
        itemObject.SetActive(false);
    }

    public void OnEnable()
    {
    }

    public GameObject addItem(act_meal info)
    {
        GameObject go;

        GameObject obj = itemObject;
        // Clones go under the grid when one is set, otherwise directly under the scroll object.
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, obj);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, obj);
        }

        go.SetActive(true);

        MealScrollItem script = go.GetComponent<MealScrollItem>();
        script.show(info);

        return go;
    }

    public void showUpdate(act_meal oldInfo,act_meal newInfo)
    {
        int length = Length();

        for (int i = 0; i < length; i++)
        {
            GameObject obj = getChild(i);
            MealScrollItem script = obj.GetComponent<MealScrollItem>();
            // Rows are matched on the id of the old info, and the loop stops at the first match.
            if (script._info.id == oldInfo.id)
            {
				// Type 1 rows only flip to the taken state. Other rows are redrawn from newInfo,
				// or removed when newInfo is null.
				if(oldInfo.type == 1)
				{
					script.getBtn.gameObject.SetActive(false);
					script.getTxt.gameObject.SetActive(true);
				}
				else
				{
					if(newInfo != null)
					{
						script.show(newInfo);
						script.updateTime();
					}
					else
					{
						removeItem(obj);
					}
				}
                break;
            }
        }
    }

	public void updateTime()
	{
		int length = Length();
		
		for (int i = 0; i < length; i++)
		{
			GameObject obj = getChild(i);
			MealScrollItem script = obj.GetComponent<MealScrollItem>();
			script.updateTime();
		}
	}

}
