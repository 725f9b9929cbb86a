/*
 * One slot of the goblin merchant shop. show draws the offered item, its full and discounted
 * price, the currency icons and whether it can still be bought. onClick sends Actgoblin_buy,
 * asking first through DiamondsDialog when the price is gold. Holding the box shows a tooltip.
 * act_goblin_shop_sale is static, read from Cache.SettingInfo by the first Awake and shared by all
 * instances, and sets the discount limit for the sale effect.
 */
using System;
using System.Text;
using UnityEngine;
using LitJson;

public class MerchantItem : BaseMonoBehaviour
{
    public UISprite newIcon;
    public UISprite box;
    public UISprite icon;
    public UISpriteAnimation showEffect;

    public GameObject limitSign;

    public GameObject zuan1;
    public GameObject rmb1;
    public UILabel prizeTxt1;

    public GameObject zuan2;
    public GameObject rmb2;
    public UILabel prizeTxt2;

    public GameObject zuan3;
    public GameObject rmb3;
    public UILabel prizeTxt3;

    public UIButton useBtn;
	public UIButton sellBtn;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UILabel limitTxt;
    public UILabel getTxt;

	public act_goblin_shop _info;
	/// <summary>
	/// Price item parsed from info.req in show; onClick reads its sysid and num, so show must run
	/// before any click.
	/// </summary>
	ItemInfo _resInfo;

	private static setting_info act_goblin_shop_sale;

    public void Awake()
    {
        limitTxt.text = Manager.Language.GetString("MerchantItem.limitTxt");
        getTxt.text = Manager.Language.GetString("MerchantItem.getTxt");

        UIEventListener.Get(useBtn.gameObject).onClick = onClick;
        UIEventListener.Get(sellBtn.gameObject).onClick = onClick;

        // Both buttons start hidden until show decides which one applies.
        useBtn.gameObject.SetActive(false);
        sellBtn.gameObject.SetActive(false);

		UIEventListener.Get (box.gameObject).onPress = onPress;

		if(act_goblin_shop_sale == null)
		{
			act_goblin_shop_sale = (setting_info)Cache.SettingInfo ["act_goblin_shop_sale"];
		}
    }

	void onPress(GameObject go,bool state)
	{
		// Pressing shows the quality-colored name plus the description; releasing hides the
		// tooltip.
		if (state) 
		{
			ItemInfo info = ResInfo.str2item(_info.res);
			string desc = ItemConstants.getColorNameByQuality(info) + "\n" + info.baseInfo.desc;
			UITooltip.Show (desc);
		} 
		else
		{
			UITooltip.Hide ();
		}
	}

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == useBtn.gameObject || go == sellBtn.gameObject)
		{
			// Gold prices need confirmation. The amount shown is num * discount / 100 rounded up;
			// for example, 333 at discount 80 gives 266.4, shown as 267.
			if (_resInfo.sysid == "gold")
			{
				ItemInfo info = ResInfo.str2item(_info.res);
				DiamondsDialog.show(
					Manager.Language.GetString("DialogDefaultTitle"),
					string.Format(Manager.Language.GetString("MerchantItem.onClick.DiamondsDialog"),ItemConstants.getColorNameByQuality(info),Mathf.CeilToInt (_resInfo.num * _info.discount / 100.0f)),
					Data.checkDiamondsTip(DiamondsTip.MerchantBuy),
					(boo,check)=>{
						if(boo)
						{	
							JsonData param = new JsonData();
							param["id"] = _info.id;
							
							Socket.Send(CMD.Actgoblin_buy, param);
							// When the dialog returns its check flag as true, the choice is
							// recorded for MerchantBuy.
							if(check){Data.addDiamondsTip(DiamondsTip.MerchantBuy);}
						}
					}
				);
			}
			else
			{
				// Any other currency buys without a dialog.
				JsonData param = new JsonData();
				param["id"] = _info.id;
             
				Socket.Send(CMD.Actgoblin_buy, param);
			}
        }
    }
	
	public void show(act_goblin_shop info,string canBuy)
	{
        _info = info;
		ItemInfo item = ResInfo.str2item(info.res);
        nameTxt.text = ItemConstants.getColorNameByQuality(item) + " x" + StringUtil.formatCount(item.num);
		descTxt.text = info.desc;
		box.spriteName = ItemConstants.getBoxNameByQuality(item.baseInfo.appraise);
		Res.showItemIcon(icon,item,true);

		// Recommended entries get the "hot" icon and the limit sign.
		if (info.is_recommend == 1) 
		{
			newIcon.gameObject.SetActive (true);
			newIcon.spriteName = "hot";
			limitSign.gameObject.SetActive (true);
		} 
		else
		{
			newIcon.gameObject.SetActive (false);
			limitSign.gameObject.SetActive (false);
		}

		ItemInfo req = ResInfo.str2item (info.req);
        _resInfo = req;
		// canBuy "1" means still purchasable. Discount 100 shows useBtn and any other discount
		// shows sellBtn; both buttons lead to the same onClick.
		useBtn.gameObject.SetActive (info.discount == 100 && canBuy == "1");
		sellBtn.gameObject.SetActive (info.discount != 100 && canBuy == "1");

		// The effect plays only when the discount is at or below the sale setting; with a setting
		// of 50, discount 40 qualifies and 60 does not.
		showEffect.gameObject.SetActive (_info.discount <= Convert.ToInt32(act_goblin_shop_sale.value) && canBuy == "1");

		getTxt.gameObject.SetActive (canBuy != "1");

        // Diamond icons for gold prices, the other icons for everything else.
        zuan1.SetActive(req.sysid == "gold");
        zuan2.SetActive(req.sysid == "gold");
        zuan3.SetActive(req.sysid == "gold");

        rmb1.SetActive(req.sysid != "gold");
        rmb2.SetActive(req.sysid != "gold");
        rmb3.SetActive(req.sysid != "gold");
		// Slots 1 and 3 show the discounted price rounded up and slot 2 the full price; num 1000
		// at discount 75 shows 750, 1000, 750.
		prizeTxt1.text = StringUtil.formatCount (Mathf.CeilToInt (req.num / 100.0f * (info.discount)));
        prizeTxt2.text = StringUtil.formatCount(req.num);
		prizeTxt3.text = StringUtil.formatCount (Mathf.CeilToInt (req.num / 100.0f * (info.discount)));
	}

	/// <summary>
	/// Used after a buy reply to switch the slot to bought without redrawing it.
	/// </summary>
	public void showNotBuy()
	{
		sellBtn.gameObject.SetActive (false);
		useBtn.gameObject.SetActive (false);
        getTxt.gameObject.SetActive(true);

		showEffect.gameObject.SetActive (false);
	}
}
