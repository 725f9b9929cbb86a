/*
 * Shows one gold sign exchange offer, the required item against the item received, and sends the
 * exchange request once the player confirms a dialog.
 */
using UnityEngine;
using LitJson;


public class ActGoldExchangeItem : BaseMonoBehaviour {
	public UILabel titleTxt;
	public UILabel countTxt;
	public UILabel exchangeTxt;
	public UIButton exchangeBtn;
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	public UISprite discountSign;
	public ActivityData.GoldSignExchange _info;
	private UILabel txt;
	void Awake() {
		txt = exchangeBtn.transform.FindChild("txt").GetComponent<UILabel>();
		txt.text = Manager.Language.GetString("InputKeyPanel.keyBtnTxt");
		UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
	}
	private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == exchangeBtn.gameObject) {
			// The callback receives the confirmation and the checkbox state: the request is sent
			// only on confirmation, and a ticked box is also recorded through Data.addDiamondsTip.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("ActGoldExchangeItem.DiamondsDialog"),ResInfo.str2item(_info.req).num,ResInfo.str2item(_info.req).baseInfo.name,ResInfo.str2item(_info.req).baseInfo.name),Data.checkDiamondsTip(DiamondsTip.ActGoldSignExchange),(boo,check)=>{
				if (boo) {
					JsonData sendMsg = new JsonData();
					sendMsg["id"] = (JsonData)_info.id;
					Socket.Send(CMD.ActGoldSign_exchange,sendMsg);
					if (check) {
						Data.addDiamondsTip(DiamondsTip.ActGoldSignExchange);
					}
				}
			});
		}
	}
	public void show(ActivityData.GoldSignExchange info) {
		_info = info;
		gameObject.SetActive(true);
		titleTxt.text = info.des;
		exchangeTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.exchangeTxt"),info.total);
		// A discount of 1 to 9 selects the sprite named digit plus z, so 8 gives 8z; 0 or anything
		// above 9 hides the sign.
		if (info.discount == 0 || info.discount > 9) {
			discountSign.gameObject.SetActive(false);
		}else{
			discountSign.spriteName = string.Format("{0}z",info.discount);
		}
		ItemInfo reqInfo = ResInfo.str2item(info.req);
		ItemInfo resInfo = ResInfo.str2item(info.res);
		itemBox1.show(reqInfo,true);
		itemBox2.show(resInfo,true);
		// Remaining is max - num, red once num reaches max, and the button stays enabled only
		// while num < max. With max 3 and num 1 it shows 2 left in green.
		countTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.countTxt"),info.num >= info.max ? "[FF0000]" : "[00FF00]",info.max - info.num,info.max);
		exchangeBtn.isEnabled = info.num < info.max;
	}
}
