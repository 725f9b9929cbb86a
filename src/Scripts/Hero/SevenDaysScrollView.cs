/*
 * Scroll list for the seven-day activity. The template child "item" supplies localized button
 * captions in Awake and is hidden in Start. addItem clones it under the grid, or under the scroll
 * view when no grid is set.
 */
using UnityEngine;
public class SevenDaysScrollView : DynamicScrollView
{
    public GameObject itemObject;
	private UILabel descTxt3;
	private UILabel descTxt4;
    void Awake()
    {
		descTxt3 = transform.FindChild("item/goBtn/descTxt").GetComponent<UILabel>();
        descTxt4 = transform.FindChild("item/rechargeBtn/descTxt").GetComponent<UILabel>();
		descTxt3.text = Manager.Language.GetString("BtnGoto");
        descTxt4.text = Manager.Language.GetString("BtnRecharge");
    }
    public void Start()
    {
        itemObject.SetActive(false);
    }
    public GameObject addItem(act_seven_new as_info, ActivityData.ActCrazy7List ac_info)
    {
        GameObject newObject;
        GameObject sourceObject = itemObject;
        if (grid)
        {
            newObject = NGUITools.AddChild(grid.gameObject, sourceObject);
        }
        else
        {
            newObject = NGUITools.AddChild(scroll.gameObject, sourceObject);
        }
        newObject.SetActive(true);
        SevenDaysItem svt = newObject.GetComponent<SevenDaysItem>();
        // The clone name is the entry id offset by state: state 1 adds 1000, state 2 adds 3000 and
        // any other state adds 2000, so id 4 in state 2 is named "3004".
        if (ac_info.state == 1)
        {
            newObject.name = (1000 + as_info.id).ToString();
        }
        else if (ac_info.state == 2)
        {
            newObject.name = (3000 + as_info.id).ToString();
        }
        else
        {
            newObject.name = (2000 + as_info.id).ToString();
        }
        svt.show(as_info, ac_info);
        return newObject;
    }
}
