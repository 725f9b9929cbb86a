/*
 * Drives one slot in the knight shop grid. show() looks up the slot's definition in
 * Cache.UnionWarShopList by id and fills name, amount, price and the owned-versus-required text.
 * The exchange button sends Union_exchange with the slot id; KnightHomePanel handles the reply and
 * calls show() again with state set to 1.
 */
using LitJson;
using liteGame;
using UnityEngine;

public class KnightHomeItem :BaseMonoBehaviour{
	private UILabel exchangedTxt1;
	public void Awake(){
		exchangedTxt1 = transform.FindChild ("exchangedTxt").GetComponent<UILabel>();
		exchangedTxt1.text = Manager.Language.GetString("KnightHomeItem.exchangedTxt");
		UIEventListener.Get (exchangeBtn.gameObject).onClick = onClick ;
	}
	#region extends
	public ItemBox itemBox;
	public UIButton exchangeBtn;
	/// <summary>
	/// Kept so the click handler knows which id to send, and so KnightHomePanel can match an
	/// exchange reply to this slot.
	/// </summary>
	public KnightData.ShopInfo _info;
	public GameObject exchangedTxt;
	public UILabel nameTxt ;
	public UILabel numTxt ;
	public UILabel countTxt ;
	public UILabel priceTxt ;
	#endregion
	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		JsonData jd = new JsonData ();
		jd ["id"] = _info.id;
		Socket.Send (CMD.Union_exchange, jd, null);
	}

	public void show(KnightData.ShopInfo ks_info ){
		_info = ks_info;
		union_war_shop info = (union_war_shop)Cache.UnionWarShopList [ks_info.id];
		ItemInfo item = ResInfo.str2item (info.res);

		nameTxt.text = ItemConstants.getColorNameByQuality(item);
		countTxt.text = "x" + item.num;
		// When merge_req is above 0, the bag count is shown against the requirement, coloured
		// green when enough is owned and white otherwise, e.g. 3 owned of 5 needed shows a white
		// "3/5".
		if (info.merge_req > 0) {
			numTxt.gameObject.SetActive (true);
			long bagNum = Data.bag.getItemCount (item.sysid) ;
			long req = info.merge_req ;
			numTxt.text = Manager.Language.GetString("KnightHomeItem.numTxt") +(bagNum >= req ? "[00FF00]" : "[FFFFFF]" ) + bagNum + "/" + req;
		} else {
			numTxt.gameObject.SetActive (false);
		}
		// The price text is the amount of the definition's req item followed by a language suffix.
		priceTxt.text = ResInfo.str2item (info.req).num + Manager.Language.GetString("KnightHomeItem.priceTxt");
		itemBox.show (item,false);
		// A state of 0 shows the exchange button; any other state hides it and shows the exchanged
		// marker.
		if (ks_info.state == 0) {
			exchangeBtn.gameObject.SetActive (true);
			exchangedTxt.SetActive(false);
		} else {
			exchangeBtn.gameObject.SetActive (false);
			exchangedTxt.SetActive(true);
		}
	}
}
