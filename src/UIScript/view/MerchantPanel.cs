/*
 * Goblin merchant panel. While enabled it listens for getinfo, refresh and buy replies, requests
 * info, and fills up to four MerchantItem slots from Data.activity.actgoblin.list. A refresh is
 * free while actgoblin.num > 0; otherwise it costs gold from ActGoblinShopRefreshList and needs
 * confirmation. cdArr holds the reset hours from a setting, cdHour is the one currently chosen,
 * and showCdTxt requests info again once that hour has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class MerchantPanel : BaseMonoBehaviour
{
    public MerchantItem item1;
    public MerchantItem item2;
    public MerchantItem item3;
    public MerchantItem item4;
    public UIButton freshBtn;
    public UILabel freshTxt;
    public UILabel cdTxt;
    public UILabel goldTxt;
	public UIGrid grid;

    UILabel title;

    ArrayList itemList;

	/// <summary>
	/// Reset hours from goblin_shop_reset_time, with 0 stored as 24.
	/// </summary>
	int[] cdArr;
	/// <summary>
	/// Chosen by MathUtil.nearest from the current hour and cdArr. It serves both as the expiry
	/// check and as the countdown text value.
	/// </summary>
	int cdHour;

    void Awake()
    {
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("MerchantPanel.title");

        UIEventListener.Get(freshBtn.gameObject).onClick = onClick;

		// Built only once per instance, on the first Awake.
		if (cdArr == null) 
		{
			cdArr = new int[3];
			setting_info act_next_day_res = (setting_info)Cache.SettingInfo ["goblin_shop_reset_time"];
			string[] configs = StringUtil.Split (act_next_day_res.value, ",");
			for (int i = 0; i < configs.Length; i++) {
				int _hour = Convert.ToInt32 (configs [i]);
				// For example, "0,12,18" becomes {24, 12, 18}.
				if (_hour == 0) {
					_hour = 24;
				}
				cdArr [i] = _hour;
			}
			int now = Data.role.local_time;
			cdHour = MathUtil.nearest (Convert.ToInt32 (StringUtil.timehour (now)), cdArr);
		}

        itemList = new ArrayList()
        {
            item1,
            item2,
            item3,
            item4
        };

        // Slots stay hidden until show fills them.
        for (int i = 0; i < itemList.Count; i++)
        {
            MerchantItem itemb = (MerchantItem)itemList[i];
            itemb.gameObject.SetActive(false);
        }

    }

    public void OnEnable()
    {
        // Handlers are registered only when Socket exists; OnDisable removes the same three.
        if (Socket)
        {
            Socket.addCallBack(CMD.Actgoblin_getinfo, onInfo);
            Socket.addCallBack(CMD.Actgoblin_refresh, onInfo);
            Socket.addCallBack(CMD.Actgoblin_buy, onBuy);

            Socket.Send(CMD.Actgoblin_getinfo);

            // Clears any pending Invoke on this behaviour, then draws the countdown text once.
            CancelInvoke();
            showCdTxt();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            CancelInvoke();
            Socket.removeCallBack(CMD.Actgoblin_getinfo, onInfo);
            Socket.removeCallBack(CMD.Actgoblin_refresh, onInfo);
            Socket.removeCallBack(CMD.Actgoblin_buy, onBuy);
            // Releases the guide targets that show binds.
            main.gameGuide.unbind(item4.gameObject,14002);
            main.gameGuide.unbind(item4.useBtn.gameObject,14005);
        }
    }

    void onBuy(JsonData msg)
    {
        // Searches the grid children for the bought id and switches that slot to bought, stopping
        // at the first match.
        int id = Convert.ToInt32(msg["data"]["id"].ToString());
        int length = grid.transform.childCount;

        for (int i = 0; i < length; i++)
        {
            GameObject obj = grid.transform.GetChild(i).gameObject;
            MerchantItem script = obj.GetComponent<MerchantItem>();
            if (script._info.id == id)
            {
                script.showNotBuy();
                break;
            }
        }
    }

    void onInfo(JsonData msg)
    {
        // Stores the data first, because show reads it back from Data.activity.actgoblin.
        Data.activity.initActGoblin(msg["data"]);
        show();
    }

    public void show()
    {
        CacheWrap<act_goblin_shop> arr = Cache.ActGoblinShopList;

        if (Data.activity.actgoblin.num > 0)
        {
            // A free refresh is shown with a gold cost of "0" and the remaining count.
            goldTxt.text = "0";
            freshTxt.text = string.Format(Manager.Language.GetString("MerchantPanel.freshTxt.1"),Data.activity.actgoblin.num);
        }
        else
        {
			// The buy count is capped at Count - 1 before the lookup at index + 1. With Count 5,
			// buy 2 reads entry 3 and buy 9 reads entry 5.
			int index = Data.activity.actgoblin.buy >= Cache.ActGoblinShopRefreshList.Count ? Cache.ActGoblinShopRefreshList.Count - 1 : Data.activity.actgoblin.buy;
			act_goblin_shop_refresh info = (act_goblin_shop_refresh)Cache.ActGoblinShopRefreshList [index + 1];
            ItemInfo item = ResInfo.str2item(info.req);
            goldTxt.text = item.num + "";
            freshTxt.text = Manager.Language.GetString("MerchantPanel.freshTxt.2");
        }

        IDictionary shopList = Data.activity.actgoblin.list;
        int i = 0;
        // Each pair maps a shop entry key to its canBuy flag. Entries fill slots in enumeration
        // order, and the key looks up act_goblin_shop in ActGoblinShopList.
        foreach (DictionaryEntry pair in shopList)
        {
            int key = Convert.ToInt32(pair.Key.ToString());
            string canBuy = pair.Value.ToString();
            act_goblin_shop info = (act_goblin_shop)arr[key];

            MerchantItem item = (MerchantItem)itemList[i];
            item.gameObject.SetActive(true);
            item.show(info, canBuy);
            i++;
        }

        // Binds guide steps 14002 and 14005 to the fourth slot and its button.
        main.gameGuide.bind(item4.gameObject,14002);
        main.gameGuide.bind(item4.useBtn.gameObject,14005);
    }

    public void showCdTxt()
    {

		// Builds a DateTime from Zerotime of the local time and checks it against cdHour. When it
		// has expired, cdHour is picked again from the current hour and fresh info is requested.
		DateTime date = StringUtil.ConvertIntDateTime (StringUtil.Zerotime(Data.role.local_time));
		if (StringUtil.IsExpriredByHour (date,cdHour)) {
			int now = Data.role.local_time;
			cdHour = MathUtil.nearest (Convert.ToInt32 (StringUtil.timehour (now)), cdArr);
			Socket.Send (CMD.Actgoblin_getinfo);
		}

		// For example, cdHour 18 gives 64800 seconds, which timeFormat turns into the cdTxt text.
		string time = StringUtil.timeFormat(cdHour*3600, true,false);
		
        cdTxt.text = string.Format(Manager.Language.GetString("MerchantPanel.cdTxt"),time);
    }


    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (freshBtn.gameObject == go)
        {
            // Free refreshes are sent without a dialog.
            if (Data.activity.actgoblin.num > 0)
            {
                Socket.Send(CMD.Actgoblin_refresh);
            }
            else
            {
				// Same price lookup as in show, so the dialog quotes the price the panel displays.
				int index = Data.activity.actgoblin.buy >= Cache.ActGoblinShopRefreshList.Count ? Cache.ActGoblinShopRefreshList.Count - 1 : Data.activity.actgoblin.buy;
				act_goblin_shop_refresh info = (act_goblin_shop_refresh)Cache.ActGoblinShopRefreshList [index + 1];
                ItemInfo item = ResInfo.str2item(info.req);
				DiamondsDialog.show(
					Manager.Language.GetString("DialogDefaultTitle"),
					string.Format(Manager.Language.GetString("MerchantPanel.onClick.DiamondsDialog"),item.num),
					Data.checkDiamondsTip(DiamondsTip.MerchantFresh),
					(boo,check)=>{
						if(boo)
						{
							Socket.Send(CMD.Actgoblin_refresh);
							if(check){Data.addDiamondsTip(DiamondsTip.MerchantFresh);}
						}
					}
				);
            }
        }
    }
}
