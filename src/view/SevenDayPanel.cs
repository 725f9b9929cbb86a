/*
 * Seven-day reward panel. On enable it registers the reward handler, loads the description text
 * once from setting act_seven_day, and rebuilds the list from Cache.ActSevenDayList. A reward
 * reply updates the stored seven-day data for that day and marks its row taken.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class SevenDayPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    setting_info act_seven_day;

    public SevenDayScrollView list;

    UILabel title;
    UILabel timeTxt;

    public void Awake()
    {
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("SevenDayPanel.title");
        timeTxt.text = Manager.Language.GetString("SevenDayPanel.timeTxt");
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Act7Day_reward, onReward);

            if (act_seven_day == null)
            {
                act_seven_day = (setting_info)Cache.SettingInfo["act_seven_day"];
				// Regex.Unescape turns escape sequences such as \n in the setting text into real
				// characters.
				descTxt.text = Regex.Unescape(act_seven_day.value);
            }

            show();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Act7Day_reward, onReward);
        }
    }

    void onReward(JsonData msg)
    {
        int day = Convert.ToInt32(msg["data"]["day"].ToString());
        // The stored data is updated before the row changes.
        Data.activity.update7DayInfo(day);
        list.showUpdate(day);
    }

    public void show()
    {
        Hashtable arr = Cache.ActSevenDayList;

        list.removeItems();

        // Rows are added in Hashtable enumeration order, which is not sorted by key.
        foreach (DictionaryEntry pair in arr)
        {
            act_seven_day info = (act_seven_day)pair.Value;
            list.addItem(info);
        }

        list.Reposition();
    }
}
