/*
 * Shows a red-packet activity as a panel with three slots, and each slot offers one reward tier
 * that is either bought by store payment or claimed with a coupon. When the panel is enabled it
 * registers socket callbacks and requests activity info. The reply is stored in Data.activity, and
 * each entry of its redList is handed to the slot at the same position. Claim replies and server
 * notifications both trigger a fresh info request, so every change is redrawn from refreshed data.
 * A repeating timer keeps the remaining-time label current.
 */
using UnityEngine;
using LitJson;

public class ActRedShowItem : BaseMonoBehaviour{
	private GameObject buyBtn;
	private GameObject voucher;
	private UILabel getTxt;
	private UILabel prizeTxt;
	private UILabel desc2Txt;
	private UILabel getTxt1;
	private UILabel getTxt2;
	private UISprite colordiamondSp;
	private UILabel countTxt;
	private ItemBox itemBox;
	private UILabel voucherTxt;
	
	/// <summary>
	/// Entry last passed to show; the click handler reads its index and pay_id from here.
	/// </summary>
	private ActivityData.ActRedInfo info;
	
	/// <summary>
	/// Count of the required coupon item in the bag; a nonzero count turns the buy button into a
	/// direct claim.
	/// </summary>
	private long selfCount;
	
	private void Awake(){
		InitPanel();
	}
	
	private void InitPanel(){
		buyBtn = transform.FindChild("buyBtn").gameObject;
		getTxt = transform.FindChild("getTxt").GetComponent<UILabel>();
		prizeTxt = transform.FindChild("buyBtn/prizeTxt").GetComponent<UILabel>();
		desc2Txt = transform.FindChild("desc/desc2Txt").GetComponent<UILabel>();
		getTxt1 = transform.FindChild("desc/getTxt1").GetComponent<UILabel>();
		getTxt2 = transform.FindChild("desc/getTxt2").GetComponent<UILabel>();
		itemBox = transform.FindChild("showItem").GetComponent<ItemBox>();
		colordiamondSp = transform.FindChild("desc/colordiamondSp").GetComponent<UISprite>();
		countTxt = transform.FindChild("showItem/countTxt").GetComponent<UILabel>();
		voucherTxt = transform.FindChild("buyBtn/voucher/voucherTxt").GetComponent<UILabel>();
		voucher = transform.FindChild("buyBtn/voucher").gameObject;
		
		UIEventListener.Get(buyBtn).onClick=onMouseClick;
		getTxt.text = Manager.Language.GetString("BtnGeted");
	}
	
	private void onMouseClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == buyBtn){
			// Tier index 1, or any held coupon, is claimed directly by sending the tier index;
			// every other case starts a store payment.
			if(info.index == 1 || selfCount > 0){
				//1元，或者充值券
				JsonData json = new JsonData();
				json["index"] = info.index;
				Socket.Send(CMD.ActRedpacket_reward,json, null);
			}else{
				//发送订单
				pay_info pay_item = (pay_info)Cache.PayInfo[info.pay_id];
				// The price string is scaled by 100 ("0.99" gives 99), and the order tag joins
				// product id, login channel and server id with '|'.
				Manager.pay(float.Parse(pay_item.price)*100,pay_item.name,pay_item.id+"|"+Manager.loginMsg.channel+"|"+Data.role.server_id,pay_item.id+"",pay_item);
			}
		}
	}
	
	public void show(ActivityData.ActRedInfo red){
		
		info = red;
		
		//1元红包奖励显示
		System.Collections.Generic.List<ResInfo> result = ResInfo.str2list(red.res);
		// A single base reward uses the one-number text; two or more use the text with the first
		// two numbers.
		if(result.Count < 2){
			getTxt1.text = string.Format(Manager.Language.GetString("ActRedShowItem.getTxt3"),result[0].num);
		}else{
			getTxt1.text = string.Format(Manager.Language.GetString("ActRedShowItem.getTxt1"),result[0].num,result[1].num);
		}
		
		//额外奖励显示
		System.Collections.Generic.List<ItemInfo> result1 = ResInfo.str2itemList(red.res_ex);
		if(result1.Count != 0){
			string strs = Manager.Language.GetString("ActRedShowItem.getStr");
			for(int j= 0;j<result1.Count;j++){
				// The separator goes after every item but the last, so two items read "A x3、B x5".
				strs = strs + ItemConstants.getColorNameByQuality(result1[j]) + "x"+result1[j].num + (j == result1.Count - 1 ? "" :"、");
			}
			desc2Txt.text = strs;
		}else{
			// With no extra rewards the line is hidden.
			desc2Txt.gameObject.SetActive(false);
		}
		
		//红包显示
		red_packet tmp = (red_packet)Cache.RedPacketList[red.red_id];
		if(tmp != null){
			ItemInfo item = ResInfo.str2item(tmp.res);
			// Combines the packet count from the activity entry with the item amount from the
			// cached packet reward.
			getTxt2.text = string.Format(Manager.Language.GetString("ActRedShowItem.getTxt2"),red.red_num,item.num);
		}else{
			getTxt2.gameObject.SetActive(false);
		}
		
		//价格显示
		pay_info pay_item = (pay_info)Cache.PayInfo[red.pay_id];
		ItemInfo req = ResInfo.str2item(info.req);
		prizeTxt.text = Manager.Language.GetString("ActRedShowItem.prizeTxt");
		// The coupon line is reset before the check below, because a slot can be shown again with
		// other data.
		voucherTxt.text = "";
		voucher.SetActive(false);
		if (req != null) {
			selfCount = Data.bag.getItemCount(req.sysid);
		} 
		
		// Owning a coupon shows the coupon line with the price and the count; otherwise the price
		// label takes the product price when the product is found in the cache.
		if(selfCount > 0){
			voucherTxt.text = "Own Coupon" +PayProduct.getPrize(pay_item) +selfCount;
			voucher.SetActive(true);
		}else if(pay_item != null){
			prizeTxt.text = PayProduct.getPrize(pay_item);
		}
		
		//领取按钮
		getTxt.gameObject.SetActive(red.done == 1);
		buyBtn.gameObject.SetActive(red.done != 1);
	}
	
}

public class ActRedpacketPanel : BaseMonoBehaviour {
	
	private GameObject closeBtn;
	
	private UILabel timeTxt;
	private UILabel descTxt;
	
	private System.Collections.Generic.List<ActRedShowItem> itemList;
	
	private void Awake(){
		InitPanel();
		descTxt.text = Manager.Language.GetString("ActRedpacketPanel.descTxt");
	}
	
	private void InitPanel(){
		closeBtn = transform.FindChild("closeBtn").gameObject;
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("BG/texture2/descTxt").GetComponent<UILabel>();
		
		itemList = new System.Collections.Generic.List<ActRedShowItem>();
		// Three slots are bound, named gd/ActRedShowItem0 to gd/ActRedShowItem2. show indexes them
		// by redList position, so redList must hold no more than three entries.
		for(int i=0;i<3;i++){
			itemList.Add(transform.FindChild("gd/ActRedShowItem" + i).GetComponent<ActRedShowItem>());
		}
		
		UIEventListener.Get(closeBtn).onClick=onMouseClick;
	}
	
	private void onMouseClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn){
			main.hideActRedpacketPanel();
		}
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.ActRedpacket_getinfo , onInfo);
			Socket.addCallBack(CMD.ActRedpacket_reward , onReward);
			// Notifications reuse the reward handler, so both paths refetch info.
			Socket.addCallBack(CMD.ActRedpacket_notify , onReward);
			Socket.Send(CMD.ActRedpacket_getinfo , null, null);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.ActRedpacket_getinfo , onInfo);
			Socket.removeCallBack(CMD.ActRedpacket_reward , onReward);
			Socket.removeCallBack(CMD.ActRedpacket_notify , onReward);
		}
	}
	
	private void onReward(JsonData msg){
		// The reward message itself is not applied; the panel requests full info again, and onInfo
		// then redraws.
		Socket.Send(CMD.ActRedpacket_getinfo, null, null);
	}
	
	private void onInfo(JsonData msg){
		Data.activity.initActRedData(msg["data"]);
		show();
	}
	
	private void show(){
		showCd();
		InvokeRepeating("showCd",1.0f,1.0f);
		
		for(int j= 0;j<Data.activity.actRedInfo.redList.Count;j++){
			itemList[j].show(Data.activity.actRedInfo.redList[j]);
		}
	}
	
	private void showCd(){
		// Remaining time is the activity end time minus the role's local time, formatted for the
		// label.
		int cd_time = Data.activity.actRedInfo.end_time - Data.role.local_time;
		timeTxt.text = string.Format(Manager.Language.GetString("ActRedpacketPanel.timeTxt"),(StringUtil.timeFormat(cd_time,true,true)));
	}
	
}
