/*
 * One row of the recharge list. show() binds a pay_info and fills its price, gold and extra gold
 * labels. The buy button starts a payment for that bound entry, and update() toggles the
 * first-recharge marker from the recharge logs.
 */
using UnityEngine;

public class RechargeScrollItem : BaseMonoBehaviour
{
	public UIButton getBtn;
	public UILabel getTxt;
	public UILabel titleTxt;
	public UILabel extraTxt;
	public ItemBox item;
    public GameObject first;
	
	private pay_info nowInfo;
	
	public RechargeScrollItem()
	{
		
	}

	public void Awake()
	{
        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
    }
	
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == getBtn.gameObject)
		{
			pay_info info = nowInfo;

			// The price is parsed from its string and multiplied by 100, so "6.99" becomes about
			// 699. The order string joins the entry id, the login channel and the server id with
			// '|'.
			Manager.pay(float.Parse(info.price) * 100, info.name, info.id + "|" + Manager.loginMsg.channel + "|" + Data.role.server_id, info.id + string.Empty, null); 
		}
	}
	
	public void show(pay_info info)
	{
		nowInfo = info;
		getTxt.text = PayProduct.getPrize(info);
		titleTxt.text = string.Format(Manager.Language.GetString("RechargeScrollItem.titleTxt1"),info.gold_now);
		extraTxt.text = string.Format(Manager.Language.GetString("RechargeScrollItem.titleTxt2"), info.gold_extra);
		ItemInfo item_diamond = ResInfo.str2item("2:gold:1");
		item.show(item_diamond, false);
        first.gameObject.SetActive(false);
    }
	
	public void update()//首次充值ui
	{
		int r;
		// A missing log entry leaves r at 0, so an entry that has never been recharged shows both
		// the first-recharge marker and the extra gold label.
		Data.activity.rechargeInfo.logs.TryGetValue(string.Empty + nowInfo.id, out r);
		extraTxt.gameObject.SetActive(r == 0);
        first.SetActive(r == 0);
    }
}
