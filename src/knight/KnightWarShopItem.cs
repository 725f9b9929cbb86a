/*
 * One shop row shows a crystal exchange item with its price. Its exchange button asks for
 * confirmation before sending the exchange request with the row's id.
 */
using UnityEngine;
using LitJson;

public class KnightWarShopItem :  BaseMonoBehaviour {

	public UILabel nameTxt;
	public UILabel priceTxt;
	public GameObject exchangeBtn;
	public ItemBox itemBox;
	private kingwar_crystal_exchange _info;

	void Awake () {

		UIEventListener.Get(exchangeBtn).onClick = onClick;

	}

	private void onClick(GameObject go){

		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == exchangeBtn) {
			// The dialog text uses the required amount from req, and the third argument comes from
			// Data.checkDiamondsTip. On confirm the request is sent, and when check is also true
			// the tip is recorded through Data.addDiamondsTip.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),
			                    string.Format(Manager.Language.GetString("KnightWarShopItem.exchangeBtn"),ResInfo.str2item(_info.req).num),
			                    Data.checkDiamondsTip(DiamondsTip.KingWarExchange),
			                    (bool boo,bool check) =>
			                    {
				if (boo) {

					JsonData param = new JsonData();
					param["id"] = _info.id;
					Socket.Send(CMD.KingWar_exchange,param);
					if(check)
					{
						Data.addDiamondsTip(DiamondsTip.KingWarExchange);
					}


					
				}
			});


		}

	}

	public void show(kingwar_crystal_exchange info){
		// _info must be set here before the button is clicked, because the click handler reads its
		// id and req.
		_info = info;
		gameObject.SetActive (true);

		ItemInfo item = ResInfo.str2item (info.res);
		ItemInfo itemReq = ResInfo.str2item(info.req);
		itemBox.show (item,true);
		itemBox.countTxt.text = string.Format (Manager.Language.GetString ("KnightWarShopItem.countTxt"), item.num);

		nameTxt.text =  ItemConstants.getColorNameByQuality(item.baseInfo.name,item.quality);
		priceTxt.text = StringUtil.formatCount(itemReq.num);




	
	}

}
