/*
 * One day row of the seven-day login reward. show fills up to six reward slots, sets the day title
 * and chooses between the taken label and the get button; the button is enabled only for days up
 * to Data.activity.day7Info.days. Clicking sends Act7Day_reward with the day, and after the reply
 * SevenDayScrollView calls showGet.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

public class SevenDayItem : BaseMonoBehaviour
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
    /// Built on the first show call; reward i goes to slot i.
    /// </summary>
    ArrayList itemList;

    public act_seven_day _info;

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
            // The server keys this reward by day number.
            param["day"] = _info.day;

            Socket.Send(CMD.Act7Day_reward, param);
        }
    }

    public void show(act_seven_day info)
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

        // Hide every slot first so fewer rewards leave no stale slots showing.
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
            itemb.gameObject.SetActive(true);
        }

        for (int i = 0; i < items.Count; i++)
        {
            ItemBox itemb = (ItemBox)itemList[i];
            itemb.show(items[i],true);
            itemb.gameObject.SetActive(true);
        }

		// Lays the grid out again after slots were toggled.
		grid.Reposition ();

        titleTxt.text = string.Format(Manager.Language.GetString("SevenDayItem.titleTxt"),info.day);
        countTxt.text = "";

        // A taken day shows only the label.
        if (Data.activity.checkGet(info.day))
        {
            getTxt.gameObject.SetActive(true);
            getBtn.gameObject.SetActive(false);
        }
        else
        {
            getBtn.gameObject.SetActive(true);
			// With days at 3, day 3 is enabled and day 4 is shown but disabled.
			getBtn.isEnabled = (info.day <= Data.activity.day7Info.days);
            getTxt.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches to the taken state without redrawing the rewards.
    /// </summary>
    public void showGet()
    {
        getBtn.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(true);
    }

}
