/*
 * Next-day login reward panel. The reward list comes from setting act_next_day_res and is drawn
 * into up to six slots on the first enable only. Every enable registers handlers, and show hides
 * both the button and the label, then sends Act2day_getinfo. onInfo reveals one of them from
 * nextInfo.state, where 2 means taken. A click sends Act2day_reward, and onReward sets state 2
 * locally.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class NextDayPanel : BaseMonoBehaviour
{
    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;
    public ItemBox item6;
    public UIButton getBtn;
    public UILabel getTxt;

	public UIGrid grid;

    UILabel title;
    UILabel getBtnTxt;

    ArrayList itemList;

    /// <summary>
    /// Null until the first OnEnable, and also marks that the reward slots are already drawn.
    /// </summary>
    setting_info act_next_day_res;

    void Awake()
    {
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        getBtnTxt = getBtn.transform.FindChild("txt").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("NextDayPanel.title");
        getBtnTxt.text = Manager.Language.GetString("BtnGet");
        getTxt.text = Manager.Language.GetString("BtnGeted");

        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Act2day_getinfo, onInfo);
            Socket.addCallBack(CMD.Act2day_reward, onReward);

            if (act_next_day_res == null)
            {
                act_next_day_res = (setting_info)Cache.SettingInfo["act_next_day_res"];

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

                // Hide all slots, then show one per reward parsed from the setting value.
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemBox script = (ItemBox)itemList[i];
                    script.gameObject.SetActive(false);
                }


				List<ItemInfo> items = ResInfo.str2itemList(act_next_day_res.value);
				for (int i = 0; i < items.Count; i++)
				{
					ItemBox itemb = (ItemBox)itemList[i];
					itemb.show(items[i],true);
					itemb.gameObject.SetActive (true);
				}
            }

            // Runs on every enable, so the taken state is fetched fresh each time.
            show();
        }

    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Act2day_getinfo, onInfo);
            Socket.removeCallBack(CMD.Act2day_reward, onReward);
        }
    }

    void onInfo(JsonData msg)
    {
        Data.activity.initNextInfo(msg["data"]);
        // Exactly one of button and label is shown: the label for state 2, the button for any
        // other state.
        getBtn.gameObject.SetActive(Data.activity.nextInfo.state != 2);
        getTxt.gameObject.SetActive(Data.activity.nextInfo.state == 2);
    }

    void onReward(JsonData msg)
    {
        // Updates the stored state as well, so later reads of nextInfo agree with the display.
        Data.activity.nextInfo.state = 2;
        getBtn.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(true);
    }

    public void show()
    {
        // Both stay hidden until the info reply arrives.
        getBtn.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(false);

        Socket.Send(CMD.Act2day_getinfo);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The request carries no parameters.
        Socket.Send(CMD.Act2day_reward);
    }
}
