/*
 * Drives one recharge-card row: show fills it from a pay_info product for purchase, and showData,
 * when given a non-null VipCard, switches it to the owned-card state. A click pays for the product
 * when no card data has been set, otherwise it asks the server for the daily gift of that card.
 * Labels and the button are found by child path in init, which Awake and show both call.
 */
using UnityEngine;
using LitJson;

public class RechargeCardItem : BaseMonoBehaviour
{
	private UIButton buyBtn;

	private pay_info _dinfo;

	/// <summary>
	/// Null until showData receives a card; onClick uses this to choose between paying and
	/// claiming.
	/// </summary>
	private ActivityData.VipCard _info;

	private UILabel getTxt1;

	private UILabel getTxt2;
	private UILabel desc2Txt;
	private UILabel desc3Txt;
	private UILabel remainTxt;
    private UILabel descTxt;
    private UILabel receivedTxt;
    private UILabel desc1Txt;

    private void init()
	{
		getTxt1 = transform.FindChild("desc1Txt/getTxt1").GetComponent<UILabel>();
		getTxt2 = transform.FindChild("desc1Txt/getTxt2").GetComponent<UILabel>();
		desc2Txt = transform.FindChild("desc2Txt").GetComponent<UILabel>();
		desc3Txt = transform.FindChild("desc3Txt").GetComponent<UILabel>();
		remainTxt = transform.FindChild("remainTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("buyBtn/descTxt").GetComponent<UILabel>();
        receivedTxt = transform.FindChild("receivedTxt").GetComponent<UILabel>();

		buyBtn = transform.FindChild("buyBtn").GetComponent<UIButton>();
        desc1Txt = transform.FindChild("desc1Txt").GetComponent<UILabel>();
		UIEventListener.Get(buyBtn.gameObject).onClick = onClick;
	}

    private void addDefaultComponents()
    {
        receivedTxt.text                = Manager.Language.GetString("BtnGeted");
        desc1Txt.text                   = Manager.Language.GetString("RechargeCardItem.desc1Txt");
    }

	public void Awake()
	{
        init();
        addDefaultComponents();
	}
	
	public void show(pay_info info)
	{
		// Runs the lookups again so the fields are set even if show is called before Awake.
		init();
		_dinfo = info;
		getTxt1.text = _dinfo.gold_now.ToString();
		getTxt2.text = _dinfo.gold_day.ToString();
        // The VIP entry is looked up by the product id, so every product shown needs a matching
        // VipList entry.
        vip v = (vip)Cache.VipList[_dinfo.id];
		desc2Txt.text = string.Format(Manager.Language.GetString("RechargeCardItem.desc2Txt"),v.vip_num);
		
		// A days value of 0 takes a text of its own with no day count.
		if (_dinfo.days != 0)
		{
			desc3Txt.text = string.Format(Manager.Language.GetString("RechargeCardItem.desc3Txt"),_dinfo.days);
		}
		else
		{
			desc3Txt.text = Manager.Language.GetString("RechargeCardItem.desc3Txt1");
		}
		desc3Txt.gameObject.SetActive(true);
		remainTxt.text = string.Format(Manager.Language.GetString("RechargeCardItem.remainTxt"), _dinfo.days);
		descTxt.text = PayProduct.getPrize(_dinfo);

		receivedTxt.gameObject.SetActive(false);
    }

	/// <summary>
	/// A null card changes nothing and leaves _info null, so the button still pays.
	/// </summary>
	public void showData(ActivityData.VipCard info)
	{
		_info = info;
		if (info != null)
		{
			desc3Txt.gameObject.SetActive(false);
			remainTxt.gameObject.SetActive(true);
			// With daily equal to 1, the received label is hidden and the button shows the claim
			// text; any other value shows the label and hides the button.
			receivedTxt.gameObject.SetActive(!(info.daily == 1));
			if (info.expire == 0)
			{
				remainTxt.text = Manager.Language.GetString("RechargeCardItem.remainTxt1");
			}
			else
			{
				remainTxt.text = string.Format(Manager.Language.GetString("RechargeCardItem.remainTxt2"), info.expire);
			}

			//获得
			receivedTxt.gameObject.SetActive(!(info.daily == 1));
			//领取
			if (info.daily == 1)
			{
                descTxt.text = Manager.Language.GetString("BtnGet");
				buyBtn.gameObject.SetActive(true);
			}
			//购买
			else
			{
                buyBtn.gameObject.SetActive(false);
			}
		}
	}
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (_info == null)
		{
			// The price string is parsed and scaled by 100, so "6" becomes 600; a non-numeric
			// price makes float.Parse throw. The order string joins id, channel and server id with
			// "|".
			Manager.pay(float.Parse(_dinfo.price) * 100f, _dinfo.name, _dinfo.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, _dinfo.id + string.Empty , _dinfo);
		}
		//领取奖励
		else
		{
			JsonData data = new JsonData();
			data["id"] = _info.id;
			Socket.Send(CMD.Vip_dailyGift, data);
		}
	}
}
