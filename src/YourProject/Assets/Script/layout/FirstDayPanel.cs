/*
 * Runs the first-purchase reward screen. On enable it registers server callbacks, fills up to
 * eight item boxes from the reward setting (loaded only once), and requests the current state. The
 * server state decides the button: 1 means the reward can be claimed, 2 means it was already
 * claimed and the button gives way to a claimed label, and any other value sends the player to
 * recharge. A successful claim switches the screen to the claimed state locally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FirstDayPanel: BaseMonoBehaviour {

    private setting_info act_first_pay_reward;

	public UILabel cdTxt;

	public UIButton getBtn;

    public UILabel getTxt;

	public UIGrid grid;

	public ItemBox item1,item2,item3,item4,item5,item6,item7,item8;
	private ArrayList itemList;

    private UILabel title, timeTxt;

	public void Awake() 
	{
        title = transform.FindChild("titleTxt").GetComponent<UILabel>();
        timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("FirstDayPanel.title");
        timeTxt.text = Manager.Language.GetString("FirstDayPanel.timeTxt");
        getTxt.text = Manager.Language.GetString("BtnGeted");
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
	}

	public void OnEnable()
	{
        if (Socket)
        {  
            Socket.addCallBack(CMD.ActFirstPay_getinfo, onInfo);
            Socket.addCallBack(CMD.ActFirstPay_reward, onReward);
            // The reward setting and boxes are set up once; later enables skip this and only
            // request fresh state.
            if (act_first_pay_reward == null)
            {
                act_first_pay_reward = (setting_info)Cache.SettingInfo["act_first_pay_reward"];

                if (itemList == null)
                {
                    itemList = new ArrayList() { item1, item2, item3, item4, item5, item6, item7, item8 };
                }
                // All eight boxes are hidden first, then the first min(8, reward count) are
                // filled; with 5 rewards, boxes 1 to 5 show and 6 to 8 stay hidden.
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemBox box = (ItemBox)itemList[i];
                    box.gameObject.SetActive(false);
                }

                List<ItemInfo> _awards = ResInfo.str2itemList(act_first_pay_reward.value);
                for (int i = 0; i < 8 && i < _awards.Count; i++)
                {
                    ItemBox box = (ItemBox)itemList[i];
                    box.show(_awards[i],true);
                    box.gameObject.SetActive(true);
                }
            }
            
            show();
        }
	}

	public void OnDisable()
	{
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActFirstPay_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActFirstPay_reward, onReward);
        } 
	}

    private void onInfo(JsonData msg)
    {
        Data.activity.initFirstInfo(msg["data"]);

        getBtn.isEnabled = true;

        UILabel btnTxt = getBtn.GetComponentInChildren<UILabel>();

        // The button text depends on whether state is 1 (claimable) or not.
        btnTxt.text = Data.activity.firstInfo.state == 1 ? Manager.Language.GetString("FirstDayPanel.btTxt.1") : Manager.Language.GetString("FirstDayPanel.btTxt.2");

        // State 2 swaps the button for the claimed label; getTxt is always the opposite of the
        // button's visibility.
        getBtn.gameObject.SetActive(Data.activity.firstInfo.state != 2);
        getTxt.gameObject.SetActive(!getBtn.gameObject.activeSelf);
    }

    private void onReward(JsonData msg)
    {
        //领取成功
        Data.activity.firstInfo.state = 2;
        getBtn.isEnabled = false;
        cdTxt.gameObject.SetActive(false);
        cdTxt.text = string.Empty;
        getBtn.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(!getBtn.gameObject.activeSelf);
    }

	public void show() 
	{
		Socket.Send(CMD.ActFirstPay_getinfo);
		// The button stays disabled from the request until onInfo enables it, so a click cannot
		// act on stale state.
		getBtn.isEnabled = false;
	}

	private void onClick(GameObject go)
	{
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Any state other than 1 opens the recharge panel instead of sending a claim.
		if (Data.activity.firstInfo.state != 1)
        {
            main.showRechargePanel();
        }
        else
        {
            Socket.Send(CMD.ActFirstPay_reward);
        }
	}

    private void showCD() 
    {
        // Once the expiry time has passed, the expired text is shown and pending invokes are
        // cancelled, which stops any repeated calls of this method.
        if (Data.activity.firstInfo.expire < Data.role.local_time) 
        {
            cdTxt.text = Manager.Language.GetString("FirstDayPanel.cdTxt.1");
            CancelInvoke();
            return;
        }

        // Remaining seconds are the difference of the two times: with expire 1000 and local_time
        // 400, 600 seconds are formatted into the countdown text.
        int cd = Data.activity.firstInfo.expire - Data.role.local_time;
        cdTxt.text = string.Format(Manager.Language.GetString("FirstDayPanel.cdTxt.2"), StringUtil.ConvertIntDateTime(cd));
    }
}
