/*
 * Shows one reward card of the limited welfare panel, set up by show with type 1 (week card
 * reward), 2 (VIP special offer) or 3 (first-pay reward). show picks the reward list, label sprite
 * and claimed state for that type and rebuilds the icon grid. Clicking either claims type 1
 * directly, or closes the panel and opens the recharge panel or the activity panel's btn6 tab.
 */
using UnityEngine;

public class LimitWelfareItem : BaseMonoBehaviour {
    public GameObject getBtn, getTxt;
    public ItemBox item;
    public UISprite labelSp;
    public UIGrid grid;
    public UILabel yellowCountTxt;

    setting_info act_first_pay_reward;
    int itemType;
    private UILabel receivedTxt,descTxt;

    private void InitPanel(){
        receivedTxt = transform.FindChild("receivedTxt").GetComponent<UILabel>();
        descTxt = transform.FindChild("receiveBtn/descTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel(){
        receivedTxt.text = Manager.Language.GetString("BtnGeted");
        descTxt.text = Manager.Language.GetString("BtnGet");
    }

    public void Awake(){
        InitPanel();
        UIEventListener.Get (getBtn).onClick = onClick;
	}

	public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn) {
            switch (itemType) {
            case 1:
                Socket.Send(CMD.ActTimeLimit_reward);
                // The button is swapped for the claimed label at once, without waiting for the
                // server's reply.
                getBtn.SetActive(false);
                getTxt.SetActive(true);

                break;
            case 2:
                main.hideLimitwelfare();
                main.showRechargePanel();
                break;
            case 3:
                main.hideLimitwelfare();
                main.showActivityPanel(false);
                // The activity panel is opened first so that its btn6 toggle can be selected;
                // firstTip is then cleared.
                main.activityPanel.btn6.GetComponent<UIToggle>().value = true;
                Data.activity.firstTip = 0;
                break;
            default:
                break;
            }
        }
    }

    public void show(int type) {
        itemType = type;
        act_week_card_bonus card = Cache.ActWeekCardBonusList[1] as act_week_card_bonus;
        act_first_pay_reward = Cache.SettingInfo ["act_first_pay_reward"] as setting_info;
        vip vipIns = Cache.VipList[1] as vip;
        System.Collections.Generic.List<ItemInfo> list = new System.Collections.Generic.List<ItemInfo>();
        switch (type) {
        case 1:
            list = ResInfo.str2itemList (card.reward);
            labelSp.spriteName = "welfare11";
            // Each type has its own claimed flag: done and gift count as claimed at 1, firstpay
            // only at 2, so any other firstpay value keeps the button visible.
            getBtn.SetActive(Data.activity.actTimeLimit.done == 0);
            getTxt.SetActive(Data.activity.actTimeLimit.done == 1);
            break;
        case 2:
            list = ResInfo.str2itemList (vipIns.special_offer);
            labelSp.spriteName = "welfare33";
            getBtn.SetActive(Data.activity.actTimeLimit.gift == 0);
            getTxt.SetActive(Data.activity.actTimeLimit.gift == 1);
            break;
        case 3:
            list = ResInfo.str2itemList (act_first_pay_reward.value);
            labelSp.spriteName = "welfare22";
            getBtn.SetActive(Data.activity.actTimeLimit.firstpay != 2);
            getTxt.SetActive(Data.activity.actTimeLimit.firstpay == 2);
            break;
        default:
            break;
        }

        // Old icons are destroyed before up to five new ones are cloned from the template item,
        // each icon scaled to 0.65.
        for (int i = 0; i < grid.transform.childCount; i++) {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
        
        for (int i = 0; i < Mathf.Min(5, list.Count); i++) {
            GameObject gameObject = NGUITools.AddChild(grid.gameObject, item.gameObject);
            gameObject.SetActive(true);
            ItemBox box = gameObject.GetComponent<ItemBox>();
            box.show(list[i], type != 1);
            box.icon.transform.localScale = new Vector3(0.65f, 0.65f, 0f);
            // Ends holding the last icon's count text, and is shown only for type 1.
            yellowCountTxt.text = box.countTxt.text;
        }

        grid.transform.GetChild(0).localPosition = Vector3.zero;
        grid.Reposition();

        yellowCountTxt.gameObject.SetActive(type == 1);

        // With card at 0, both the button and the claimed label are hidden, overriding the state
        // set for the type.
        if (Data.activity.actTimeLimit.card == 0) {
            getBtn.SetActive(false);
            getTxt.SetActive(false);
        }
    }
}
