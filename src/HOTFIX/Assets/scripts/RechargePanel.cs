/*
 * Drives the recharge screen. Three card items show pay entries 1 to 3 from Cache.PayInfo, and a
 * scroll list shows the type 2 pay entries in a fixed order. Each time the panel is enabled it
 * requests VIP info, and the reply updates the cards, the gift tip marker and the list. Daily and
 * gift claim replies clear the claimed flag and redraw only the affected item. The buttons close
 * back to the index panel, open the welfare panel, or start a short-term web payment.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RechargePanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject welfareBtn;
	public GameObject webBtn;

	public RechargeCardItem weekGet;
	public RechargeCardItem monthGet;
	public RechargeCardItem foreverGet;

    public TipSign tipNum;

	public RechargeWelfarePanel panel;
	public RechargeScrollView list;

	/// <summary>
	/// When true, every VIP info reply opens the welfare panel and hides the tip marker.
	/// </summary>
	public bool showLimit = false;

	private pay_info payInfo1;
	private pay_info payInfo2;
	private pay_info payInfo3;
    private setting_info card_pay_level;

    private UILabel descTxt;
    private UILabel titleTxt;
	
	public RechargePanel()
	{
		
	}
	
	private void Awake()
	{
        descTxt = transform.FindChild("mbg/lightSp/descTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("mbg/bg1/titleTxt").GetComponent<UILabel>();

        descTxt.text = Manager.Language.GetString("RechargePanel.descTxt");
        titleTxt.text = Manager.Language.GetString("BtnRecharge");
		
		payInfo1 = (pay_info)Cache.PayInfo[1];
		payInfo2 = (pay_info)Cache.PayInfo[2];
		payInfo3 = (pay_info)Cache.PayInfo[3];
		
		UIEventListener.Get(closeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(welfareBtn.gameObject).onClick = onClick;
		UIEventListener.Get(webBtn).onClick = onClick;

		weekGet.show(payInfo1);
		monthGet.show(payInfo2);
		foreverGet.show(payInfo3);

		List<pay_info> l = new List<pay_info>();
		foreach (pay_info info in Cache.PayInfo.Values)
        {
			if (info != null && info.type == 2)
			{
				l.Add(info);
			}
		}

        // Reorders the type 2 list: the fourth entry moves to the end, then the entry that was
        // originally last is inserted at index 3. For entries A B C D E F this gives A B C F E D.
        // At least four type 2 entries are needed, or the index access throws.
        pay_info last = l[3];
        l.RemoveAt(3);
        l.Add(last);

        last = l[l.Count - 2];
        l.RemoveAt(l.Count - 2);
        l.Insert(3, last);

		for (int i = 0; i < l.Count; i++)
		{
			list.addItem(l[i]);
		}
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (closeBtn == go)
		{
			BaseMonoBehaviour.main.hideRechargePanel();
			BaseMonoBehaviour.main.showIndexPanel();
		}
		else if (welfareBtn == go)
		{
			panel.gameObject.SetActive(true);
            tipNum.hide();
        }
		else if (webBtn == go)
		{
			// The payment string joins a fixed prefix, the login channel and the role's server id,
			// separated by '|'.
			BralezaSDK.instance.shortTermPay("shortID|" + Manager.loginMsg.channel + "|" + Data.role.server_id);
        }
    }

	public void OnEnable()
	{
		if ((bool)Socket)
		{
			Socket.addCallBack(CMD.Vip_getinfo, onVipInfo);

			Socket.addCallBack(CMD.Vip_dailyGift, onDailyInfo);
			Socket.addCallBack(CMD.Vip_gift, onGiftInfo);
			
			show();
		}
	}

    public void OnDisable()
    {
        if ((bool)Socket)
        {
			Socket.removeCallBack(CMD.Vip_getinfo, onVipInfo);

			Socket.removeCallBack(CMD.Vip_dailyGift, onDailyInfo);
			Socket.removeCallBack(CMD.Vip_gift, onGiftInfo);
        }
    }

	/// <summary>
	/// The gift flag of whichever card the id names is cleared, then the welfare panel redraws from
	/// the shared card list.
	/// </summary>
	private void onGiftInfo(JsonData msg)
	{
		int id = (int)msg["data"]["id"];
		ActivityData.VipCard info = (ActivityData.VipCard)Data.activity.rechargeInfo.cardList[id];
		info.gift = 0;
		panel.showInfo();
	}

	/// <summary>
	/// Ids 1, 2 and 3 map to the week, month and forever cards, and any other id is ignored. The
	/// card's daily flag is cleared in the shared card list before that card is redrawn from it.
	/// </summary>
	private void onDailyInfo(JsonData msg)
	{
		int id = (int)msg["data"]["id"];
		if (id == 1)
		{
			ActivityData.VipCard info = (ActivityData.VipCard)Data.activity.rechargeInfo.cardList[1];
			info.daily = 0;
			weekGet.showData(info);
		}
		else if (id ==2)
		{
			ActivityData.VipCard info = (ActivityData.VipCard)Data.activity.rechargeInfo.cardList[2];
			info.daily = 0;
			monthGet.showData(info);
		}
		else if (id == 3)
		{
			ActivityData.VipCard info = (ActivityData.VipCard)Data.activity.rechargeInfo.cardList[3];
			info.daily = 0;
			foreverGet.showData(info);
		}
	}
	
	private void onVipInfo(JsonData msg)
	{
		Data.activity.initVipCard(msg["data"]);

		weekGet.showData((ActivityData.VipCard)Data.activity.rechargeInfo.cardList[1]);
		monthGet.showData((ActivityData.VipCard)Data.activity.rechargeInfo.cardList[2]);
		foreverGet.showData((ActivityData.VipCard)Data.activity.rechargeInfo.cardList[3]);
		// Shows the tip marker once if any card still has a gift flag of 1; the loop stops at the
		// first match.
		for (int i = 0; i < Data.activity.rechargeInfo.cards.Length; i++)
		{
			if (Data.activity.rechargeInfo.cards[i].gift == 1)
			{
				tipNum.show(1, true);
				break;
			}
		}
		list.showUpdate();

        if (showLimit)
        {
            panel.gameObject.SetActive(true);
            tipNum.hide();
        }
	}
	
	public void Start()
	{
		
	}
	
	/// <summary>
	/// The web button's visibility changes only when THRID_SUPPORT is set. It is shown when the
	/// role level is at least the card_pay_level value, parsed as an int.
	/// </summary>
	public void show()
    {
        Socket.Send(CMD.Vip_getinfo);
        card_pay_level = (setting_info)Cache.SettingInfo["card_pay_level"];
        if (GlobalTools.THRID_SUPPORT)
        {
            webBtn.SetActive(Data.role.level >= System.Convert.ToInt32(card_pay_level.value));
        }
    }
}
