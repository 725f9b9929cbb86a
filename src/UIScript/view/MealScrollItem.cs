/*
 * Shows one meal reward row. show fills up to six ItemBox slots from the reward string and sets
 * the title. For type 1 rows it also picks the status text and button state by comparing the
 * current hour with a daily hour window. For type 2 rows, updateTime compares
 * Data.activity.mealInfo.online with the row's time value; MealScrollView calls it for every row.
 * Clicking the get button sends ActMeal_reward with the row's id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

public class MealScrollItem : BaseMonoBehaviour
{
    public UIButton getBtn;
    public UILabel titleTxt;
    public UILabel getTxt;
    public UILabel countTxt;
    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;
    public ItemBox item6;
	public UIGrid grid;

    /// <summary>
    /// Built on the first show call from the six slots; reward i is drawn in slot i.
    /// </summary>
    ArrayList itemList;

    /// <summary>
    /// Set by show; onClick, updateTime and MealScrollView.showUpdate read its id, type and time,
    /// so show must run first.
    /// </summary>
    public act_meal _info;

    UILabel getBtnTxt;

    public void Awake()
    {
        getBtnTxt = getBtn.transform.FindChild("txt").GetComponent<UILabel>();
        getBtnTxt.text = Manager.Language.GetString("BtnGet");
        getTxt.text = Manager.Language.GetString("BtnGeted");

        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn.gameObject)
        {
            JsonData param = new JsonData();
            // The server identifies the meal only by the id of the row last passed to show.
            param["id"] = _info.id;

            Socket.Send(CMD.ActMeal_reward, param);
        }
    }

    public void show(act_meal info)
    {
        _info = info;

        if (itemList == null)
        {
            itemList = new ArrayList()
            {
                item1,
                item2,
                item3,
                item4,
                item5,
                item6
            };
        }

        // Hide every slot first, so slots filled by an earlier call with more rewards do not stay
        // visible.
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemBox itemb = (ItemBox)itemList[i];
            itemb.gameObject.SetActive(false);
        }

        List<ItemInfo> items = ResInfo.str2itemList(info.res);
        for (int i = 0; i < items.Count; i++)
        {
			ItemBox itemb = (ItemBox)itemList[i];
			itemb.show(items[i],true);
			itemb.gameObject.SetActive (true);
        }

		// Lays the grid out again after slots were switched on or off.
		grid.Reposition ();

		// For type 1, info.time holds two hours joined by "-". For example, "11-13" gives b = 11
		// and e = 13, which become 39600 and 46800 seconds added to Zerotime of the role's local
		// time and then shown as HH:mm.
		if (info.type == 1)
		{
			string[] time = StringUtil.Split(info.time,"-");
			int b = Convert.ToInt32(time[0]);
			int e = Convert.ToInt32(time[1]);
			DateTime bdt = StringUtil.ConvertIntDateTime (StringUtil.Zerotime(Data.role.local_time) + Convert.ToInt32 (b) * 3600);
			DateTime edt = StringUtil.ConvertIntDateTime (StringUtil.Zerotime(Data.role.local_time) + Convert.ToInt32 (e) * 3600);
			titleTxt.text = string.Format(Manager.Language.GetString("MealPanel.titleTxt.1"),bdt.ToString("HH:mm"),edt.ToString("HH:mm"));

			string countcolor = "00ff00";
			int now = Data.role.local_time;
			// Inside the window when the current hour lies between the start and end hours, both
			// ends included; with "11-13", hours 11, 12 and 13 all match.
			if (Convert.ToInt32 (StringUtil.timehour (now)) >= bdt.Hour && Convert.ToInt32 (StringUtil.timehour (now)) <= edt.Hour) 
			{
				// Already taken: swap the button for the taken label and clear the count text.
				if (Data.activity.checkMealGet (info.id)) 
				{
					countTxt.text = string.Empty;
					getBtn.gameObject.SetActive (false);
					getTxt.gameObject.SetActive (true);
				}
				else 
				{
					countTxt.text = string.Format (Manager.Language.GetString ("MealPanel.countTxt.1"), countcolor);
					getBtn.isEnabled = true;
				}
			} 
			else if (Convert.ToInt32 (StringUtil.timehour (now)) > edt.Hour) 
			{
				// Past the end hour the count text uses white. The button is hidden only if the
				// reward was taken, and is otherwise kept visible but disabled.
				countcolor = "ffffff";
				countTxt.text = string.Format (Manager.Language.GetString ("MealPanel.countTxt.2"), countcolor);
				if (Data.activity.checkMealGet (info.id)) 
				{
					getBtn.gameObject.SetActive (false);
					getTxt.gameObject.SetActive (true);
				} 
				else 
				{
					getBtn.isEnabled = false;
				}
			}
			else
			{
				// Before the start hour only the yellow text changes; the button keeps whatever
				// state it had.
				countcolor = "ffff00";
				countTxt.text = string.Format (Manager.Language.GetString ("MealPanel.countTxt.3"), countcolor);
			}
		}
		else 
		{
			// Other types put the raw time value into a second title format.
			titleTxt.text = string.Format(Manager.Language.GetString("MealPanel.titleTxt.2"),info.time);
		}
    }

	public void updateTime()
	{
		// Only type 2 rows react, reading info.time as a number. For example, time "60" with
		// online 45 gives yellow text and a disabled button, while online 60 gives green text and
		// an enabled button.
		if (_info.type == 2) 
		{
			string countcolor = "ffff00";
			if (Data.activity.mealInfo.online >= Convert.ToInt32 (_info.time)) {
				countcolor = "00ff00";
			}
			countTxt.text = string.Format (Manager.Language.GetString ("MealPanel.countTxt.4"), countcolor, Data.activity.mealInfo.online);
			int time = Convert.ToInt32 (_info.time);
			getBtn.isEnabled = Data.activity.mealInfo.online >= time;
		}
	}
}
