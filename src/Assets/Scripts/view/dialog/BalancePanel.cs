/*
 * Shows the rewards held in Data.role.balanceInfo in a dialog. Awake caches ten ItemBox slots from
 * bg/Grid under keys 1 to 10. The show method picks a greeting and background by the local hour
 * and hides all slots. It then fills slots from 1 upward with experience, team experience and coin
 * when each is positive, then with the resource items, and re-lays out the grid. Clicking OK sends
 * an explore update and hides the dialog through main.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

public class BalancePanel : BaseMonoBehaviour {
    public UISprite showBg;
    public UILabel tipTxt;
    public UILabel timeTxt;
    public UIButton okBtn;
    public UIGrid grid;
    /// <summary>
    /// Maps slot numbers 1–10 to the ItemBox children named ItemBox1 to ItemBox10.
    /// </summary>
    Hashtable itemList;
    UILabel okBtnTxt;
    // Use this for initialization
    public void Awake() {
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt.text = Manager.Language.GetString("BtnGet");
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        // The table is only built when it does not exist yet.
        if (itemList == null) {
            itemList = new Hashtable();
            for (int i = 1; i <= 10; i++) {
                ItemBox item = this.transform.FindChild("bg/Grid/ItemBox" + i).gameObject.GetComponent<ItemBox>();
                itemList.Add(i, item);
            }
        }
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData data = new JsonData();
        data["type"] = "";
        data["login"] = 1;
        Socket.Send(CMD.RoleExplore_update, data, null);
        BaseMonoBehaviour.main.hideBanlance();
    }

    public void OnDisable() {
       
    }

    public void show() {
        // With no reward info the panel is not activated.
        if (Data.role.balanceInfo == null)
            return;
        gameObject.SetActive(true);
        timeTxt.text = string.Format(Manager.Language.GetString("BalancePanel.timeTxt"),StringUtil.timeFormat( Data.role.balanceInfo.time,true));
        
        string tipStr = string.Empty;
        string bgstr = string.Empty;
        int serverTime = Data.role.local_time;

        // Hours 6–11 give the morning text, 12–17 dusk and 18–23 night; any other hour, e.g. 3,
        // gets the fourth text with the night background.
        if (System.Convert.ToInt32(StringUtil.timehour(serverTime)) >= 6 && System.Convert.ToInt32(StringUtil.timehour(serverTime)) < 12) {
            tipStr = Manager.Language.GetString("BalancePanel.showStr.1");
            //morningBG
            bgstr = "morningBG";
        } else if (System.Convert.ToInt32(StringUtil.timehour(serverTime)) >= 12 && System.Convert.ToInt32(StringUtil.timehour(serverTime)) < 18) {
            tipStr = Manager.Language.GetString("BalancePanel.showStr.2");
            //duskBG
            bgstr = "duskBG";
        } else if (System.Convert.ToInt32(StringUtil.timehour(serverTime)) >= 18 && System.Convert.ToInt32(StringUtil.timehour(serverTime)) < 24) {
            tipStr = Manager.Language.GetString("BalancePanel.showStr.3");
            //nightBG
            bgstr = "nightBG";
        } else {
            //nightBG
            tipStr = Manager.Language.GetString("BalancePanel.showStr.4");
            bgstr = "nightBG";
        }
        tipTxt.text = tipStr;
        showBg.spriteName = bgstr;

        // Every slot is hidden first so entries from an earlier show do not stay visible.
        for (int i = 1; i <= itemList.Count; i++) {
            ItemBox i1 = (ItemBox)itemList[i];
            i1.gameObject.SetActive(false);
        }

        // Counts the slots taken by fixed rewards, 0 to 3, so the next free key is num1+1.
        int num1 = 0;
        if (Data.role.balanceInfo.exp > 0) {
            num1++;
            ItemBox item1 = (ItemBox)itemList[num1];
            item1.show("exp", 6, Data.role.balanceInfo.exp,true);
            item1.gameObject.SetActive(true);
        }

        if (Data.role.balanceInfo.hero_exp > 0) {
            num1++;
            ItemBox item2 = (ItemBox)itemList[num1];
            item2.show("team_exp", 6, Data.role.balanceInfo.hero_exp,true);
            item2.gameObject.SetActive(true);
        }

        if (Data.role.balanceInfo.coin > 0) {
            num1++;
            ItemBox item3 = (ItemBox)itemList[num1];
            item3.show("coin", 6, Data.role.balanceInfo.coin,true);
            item3.gameObject.SetActive(true);
        }

        List<ItemInfo> _list = ResInfo.str2itemList(Data.role.balanceInfo.res);
        // The loop starts at num1 so key i+1 follows the fixed rewards while list index i-num1
        // starts at 0, e.g. with exp and coin shown the first resource item goes to ItemBox3.
        for (int i = num1; i < _list.Count + num1; i++) {

            ItemBox tempItem = (ItemBox)itemList[i + 1];
            // A Hashtable returns null for a missing key, so once past slot 10 the remaining items
            // are not shown.
            if (tempItem == null)
                break;
            tempItem.show(_list[i - num1],true);
            tempItem.gameObject.SetActive(true);
        }

        // Lays the grid out again after slots were shown or hidden.
        grid.Reposition();
    }
}
