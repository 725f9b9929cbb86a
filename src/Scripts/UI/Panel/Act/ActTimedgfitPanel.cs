/*
 * Sells a timed gift pack through store payment and shows its remaining time as digit sprites. On
 * enable it requests info; the reply gives a time value and a purchase count, starts a repeating
 * countdown and fills the pack display. The count selects which pack setting and pay entry are
 * shown. Any count other than 0 or 1 hides the buy button and shows a tip instead.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActTimedgfitPanel : BaseMonoBehaviour {
	
	public ItemBox itemBox;
	public UILabel boxnameTxt;
	public UILabel boxdescTxt;
	
	public UILabel payTxt;
	public UIButton buyBtn;
	
	private setting_info act_pack;
	
	/// <summary>
	/// Time value from the server reply; the countdown runs to this value plus 432000, measured
	/// against the role's local time.
	/// </summary>
	private int countTime;
	
	private List<UISprite> numList;
	public Transform numTime;
	
	public UIButton closeBtn;
	
	private int count;
	
	private pay_info _dinfo;
	
	public UILabel tiptxt;
	
	public void Awake(){
		UIEventListener.Get(closeBtn.gameObject).onClick=onClick;
		UIEventListener.Get(buyBtn.gameObject).onClick=onClick;
		numList = new List<UISprite>();
		// Seven digit sprites, taken in order from the first seven children of numTime.
		for(int i=0;i<7;i++){
			numList.Add(numTime.GetChild(i).GetComponent<UISprite>());
		}
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.NewPay_getInfo, onInfo);
			Socket.Send(CMD.NewPay_getInfo , null, null);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.NewPay_getInfo, onInfo);
		}
	}
	
	private void onClick(GameObject go){
		
		//期数购买
		if(buyBtn.gameObject == go){
			// The price string is multiplied by 100, and the panel closes right after the payment
			// call.
			Manager.pay(float.Parse(_dinfo.price)*100,_dinfo.name,_dinfo.id+"|"+Manager.loginMsg.channel+"|"+Data.role.server_id,_dinfo.id+"",_dinfo);
			
			main.hidActTimedgfitPanel();
		}else if(closeBtn.gameObject == go){
			main.hidActTimedgfitPanel();
		}
		
	}
	
	private void onInfo(JsonData msg){
		countTime = (int)msg["data"]["time"];
		count = (int)msg["data"]["count"];
		
		reduceTime();
		
		InvokeRepeating("reduceTime",1.0f,1.0f);
		
		show();
	}
	
	//显示UI
	private void show(){
		
		string setting_price = "";
		int price = 0;
		
		// Count 0 uses setting act_pack_a with pay entry 15; count 1 uses act_pack_b with pay
		// entry 16.
		if(count == 0){
			setting_price = "act_pack_a";
			price = 15;
		}else if(count == 1){
			setting_price = "act_pack_b";
			price = 16;
		}
		
		if(count == 0 || count == 1){
			act_pack = (setting_info)Cache.SettingInfo[setting_price];
			List<ItemInfo> list = ResInfo.str2itemList(act_pack.value);
			
			// Only the first item of the pack setting is displayed; its name and description come
			// from the item cache.
			ItemInfo iteminfo = list[0];
			ItemBox itembox = itemBox;
			itembox.show(iteminfo,true);
			
			item_info item = (item_info)Cache.ItemList[list[0].sysid];
			boxnameTxt.text = item.name;
			boxdescTxt.text = item.desc;
			
			_dinfo = (pay_info)Cache.PayInfo[price];
			payTxt.text = "USD "+_dinfo.price;
			
			buyBtn.gameObject.SetActive(true);
			tiptxt.gameObject.SetActive(false);
		}else{
			buyBtn.gameObject.SetActive(false);
			tiptxt.gameObject.SetActive(true);	
		}
	}
	
	//减倒计时
	public void reduceTime(){
		int zero,num;
		int leng = 0;
		// Sprites are redrawn only while the remaining time is non-negative; after that they keep
		// their last digits.
		if(countTime + 432000 - Data.role.local_time >= 0){
			string sub = StringUtil.timeFormat((countTime + 432000 - Data.role.local_time),true,false);
			int step = 0;
			// Characters at Length-3 and Length-6 are skipped, and leng right-aligns the remaining
			// characters in the seven sprites. With an 8-character string, indices 2 and 5 are
			// skipped and six digits fill sprites 1 to 6. A 9-character string fills all seven
			// sprites from 0.
			zero = sub.Length-3;
			num = sub.Length-6;
			
			if(sub.Length > 6){
				leng = 9-sub.Length;
			}else if (sub.Length > 3){
				leng = 8-sub.Length;
			}else{
				leng = 7-sub.Length;
			}
			
			for(int i= 0;i<sub.Length ; i++){
				
				
				if(i != zero && i != num){
					numList[step + leng].spriteName = "multiple"+sub[i];
					step++;
				}
				
			}
		}
	}
}
