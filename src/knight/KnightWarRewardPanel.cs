/*
 * Drives the gift panel, which has three sections: a daily crystal gift with bonus rates, up to
 * three luck card rewards, and a scrolling list of crystal exchanges. Enabling the panel registers
 * socket callbacks and requests the gift data. The reply is stored in Data.kingwar, and show()
 * draws every section from that store. Claim buttons send requests, and each response handler
 * updates the stored state before redrawing only the affected part. Callbacks are removed on
 * disable, so replies that arrive while the panel is hidden are not handled here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LitJson;
using DG.Tweening;

public class KnightWarRewardPanel : BaseMonoBehaviour {
	//礼包领取
	public UILabel numTxt;
	public GameObject closeBtn;
	public Transform daily;
	public UILabel additionTxt;
	public UILabel numberTxt;
	public UIButton receiveBtn;
	public GameObject receivedTxt;
	public GameObject roundLight;
	/// <summary>
	/// Holds the five welfare labels under daily, in order. show() writes dailyList entry i into
	/// label i, so dailyList must not exceed five entries.
	/// </summary>
	private List<UILabel> welfareTxtList;

	public Transform Grid1;
	public Transform Grid2;
	public Transform Grid3;

	public UILabel freTxt1;
	public UILabel freTxt2;
	public UILabel freTxt3;

	public UIButton receiveBtn1;
	public GameObject receivedTxt1;

	public UIButton receiveBtn2;
	public GameObject receivedTxt2;

	public UIButton receiveBtn3;
	public GameObject receivedTxt3;
	/// <summary>
	/// Each luck card has its own grid with five ItemBox slots, and showLuckCard fills slot j with
	/// reward j.
	/// </summary>
	private List<ItemBox> boxList1;
	private List<ItemBox> boxList2;
	private List<ItemBox> boxList3;

	//兑换
	public KnightWarRewardScrollView scrollView;

	//右箭头
	public UIScrollView uiScrollView;
	public GameObject arrow;

	private setting_info kingwar_base_crystal;

	private UILabel timeTxt1;
	private UILabel timeTxt2;
	private UILabel smallTxt1;// 今日领取
	private UILabel smallTxt2;// 期限内任意领取   小标题
	private UILabel smallTxt3; // 水晶兑换 小标题
	private UILabel receiveTxt1; // 领取
	private UILabel receiveTxt2; // 领取
	private UILabel receiveTxt3; // 领取
	private UILabel receiveTxt4; // 领取
	private UILabel receivedTxt11; // 已领取
	private UILabel receivedTxt12; // 已领取
	private UILabel receivedTxt13; // 已领取
	private UILabel receivedTxt14; // 已领取
	private UILabel welfareTxt1; //开服福利
	private UILabel welfareTxt2; //要塞福利
	private UILabel welfareTxt3; //战争福利
	private UILabel welfareTxt4; // 帝位福利
	private UILabel welfareTxt5; // 联盟主福利

	private UILabel titleTxt; // 标题
	void Awake() {
		titleTxt = transform.FindChild ("titleTxt").GetComponent<UILabel> ();
		timeTxt1 = transform.FindChild ("scrollView/timeTxt1").GetComponent<UILabel> ();
		timeTxt2 = transform.FindChild ("scrollView/timeTxt2").GetComponent<UILabel> ();
		smallTxt1 = transform.FindChild ("scrollView/daily/smalltitle/smallTxt").GetComponent<UILabel> ();
		smallTxt2 = transform.FindChild ("scrollView/luckcard/smalltitle /smallTxt").GetComponent<UILabel> ();
		smallTxt3 = transform.FindChild ("scrollView/goldexchange/smallTxt").GetComponent<UILabel> ();
		receiveTxt1 = transform.FindChild ("scrollView/daily/receivebtn/receiveTxt").GetComponent<UILabel> ();
		receiveTxt2 = transform.FindChild ("scrollView/luckcard/receivebtn1/receiveTxt").GetComponent<UILabel> ();
		receiveTxt3 = transform.FindChild ("scrollView/luckcard/receivebtn2/receiveTxt").GetComponent<UILabel> ();
		receiveTxt4 = transform.FindChild ("scrollView/luckcard/receivebtn3/receiveTxt").GetComponent<UILabel> ();
		receivedTxt11 = transform.FindChild ("scrollView/daily/receivedTxt").GetComponent<UILabel> ();
		receivedTxt12 = transform.FindChild ("scrollView/luckcard/receivedTxt1").GetComponent<UILabel> ();
		receivedTxt13 = transform.FindChild ("scrollView/luckcard/receivedTxt2").GetComponent<UILabel> ();
		receivedTxt14 = transform.FindChild ("scrollView/luckcard/receivedTxt3").GetComponent<UILabel> ();
		welfareTxt1 = transform.FindChild ("scrollView/daily/welfareTxt1").GetComponent<UILabel> ();
		welfareTxt2 = transform.FindChild ("scrollView/daily/welfareTxt2").GetComponent<UILabel> ();
		welfareTxt3 = transform.FindChild ("scrollView/daily/welfareTxt3").GetComponent<UILabel> ();
		welfareTxt4 = transform.FindChild ("scrollView/daily/welfareTxt4").GetComponent<UILabel> ();
		welfareTxt5 = transform.FindChild ("scrollView/daily/welfareTxt5").GetComponent<UILabel> ();

		titleTxt.text = Manager.Language.GetString ("QuestScrollItem.defaultTxt");
		timeTxt1.text =	Manager.Language.GetString ("KnightWarRewardPanel.timeTxt1");
		timeTxt2.text = Manager.Language.GetString ("KnightWarRewardPanel.timeTxt2");
		smallTxt1.text = Manager.Language.GetString ("KnightWarRewardPanel.smallTxt1");
		smallTxt2.text = Manager.Language.GetString ("KnightWarRewardPanel.smallTxt2");
		smallTxt3.text = Manager.Language.GetString ("KnightWarRewardPanel.smallTxt3");
		receiveTxt1.text = Manager.Language.GetString ("BtnGet");
		receiveTxt2.text = Manager.Language.GetString ("BtnGet");
		receiveTxt3.text = Manager.Language.GetString ("BtnGet");
		receiveTxt4.text = Manager.Language.GetString ("BtnGet");
		receivedTxt11.text = Manager.Language.GetString ("BtnGeted");
		receivedTxt12.text = Manager.Language.GetString ("BtnGeted");
		receivedTxt13.text = Manager.Language.GetString ("BtnGeted");
		receivedTxt14.text = Manager.Language.GetString ("BtnGeted");
		// These fixed percentage texts are only initial content. show() later rewrites the
		// welfareTxt1 to welfareTxt5 children of daily with server names and rates.
		welfareTxt1.text = Manager.Language.GetString ("KnightWarRewardPanel.welfareTxt1") + "+50%";
		welfareTxt2.text = Manager.Language.GetString ("KnightWarRewardPanel.welfareTxt2") + "+50%";
		welfareTxt3.text = Manager.Language.GetString ("KnightWarRewardPanel.welfareTxt3") + "+50%";
		welfareTxt4.text = Manager.Language.GetString ("KnightWarRewardPanel.welfareTxt4") +"+500%";
		welfareTxt5.text = Manager.Language.GetString ("KnightWarRewardPanel.welfareTxt5") + "+300%";

		welfareTxtList = new List<UILabel>();

		boxList1 = new List<ItemBox> ();
		boxList2 = new List<ItemBox> ();
		boxList3= new List<ItemBox> ();

		for (int i = 1; i <= 5; i++) {
			var txt = daily.Find(string.Format("welfareTxt{0}",i)).GetComponent<UILabel>();
			welfareTxtList.Add(txt);
		}
			
		// Each grid must have children named ItemBox1 to ItemBox5. The boxes start hidden, and
		// only showLuckCard turns on those that hold rewards.
		for (int i = 1; i <= 5; i++) {

			var box = Grid1.Find (string.Format ("ItemBox{0}", i)).GetComponent<ItemBox> ();
			boxList1.Add (box);
			box.gameObject.SetActive (false);

		}

		for (int i = 1; i <= 5; i++) {

			var box = Grid2.Find (string.Format ("ItemBox{0}", i)).GetComponent<ItemBox> ();
			boxList2.Add (box);
			box.gameObject.SetActive (false);

		}

		for (int i = 1; i <= 5; i++) {

			var box = Grid3.Find (string.Format ("ItemBox{0}", i)).GetComponent<ItemBox> ();
			boxList3.Add (box);
			box.gameObject.SetActive (false);

		}

		// All claim buttons and the close button share one handler, which tells them apart by the
		// clicked object.
		UIEventListener.Get(receiveBtn.gameObject).onClick = onClick;
		UIEventListener.Get(receiveBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(receiveBtn2.gameObject).onClick = onClick;
		UIEventListener.Get(receiveBtn3.gameObject).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;

		// The arrow check runs only when scrolling stops, not while the list is moving.
		uiScrollView.onStoppedMoving += showArrow;
		

	}

	/// <summary>
	/// Finds the last exchange row by name. show() names rows item1 to itemN, so item{childCount}
	/// is the final row, and the arrow stays visible while that row is outside the visible area.
	/// </summary>
	private void showArrow(){

		var lastItem  = scrollView.grid.transform.Find (string.Format ("item{0}", scrollView.grid.transform.childCount)).GetComponent<UIWidget> ();
		if (lastItem.isVisible) {
			arrow.SetActive (false);
		} else {
			arrow.SetActive (true);
		}
			
	}

	private void onClick(GameObject go){

		SoundUtils.PlaySFX(SoundUtils.effect.click);

		// The daily gift request carries no parameters. The luck card requests send the id of card
		// 0, 1 or 2 in luckcardList, matching button 1, 2 or 3.
		if (go == receiveBtn.gameObject) {
			Socket.Send (CMD.KingWar_dailyGift);
		}else if(go ==receiveBtn1.gameObject)
		{
			JsonData param = new JsonData();
			param["id"] = Data.kingwar.gift.luckcardList[0].id;
			Socket.Send(CMD.KingWar_luckCardGift,param);
		}else if(go == receiveBtn2.gameObject)
		{
			JsonData param = new JsonData();
			param["id"] = Data.kingwar.gift.luckcardList[1].id;
			Socket.Send(CMD.KingWar_luckCardGift,param);
		}else if(go == receiveBtn3.gameObject)
		{
			JsonData param = new JsonData();
			param["id"] = Data.kingwar.gift.luckcardList[2].id;
			Socket.Send(CMD.KingWar_luckCardGift,param);
		}else if(go == closeBtn)
		{
			main.hideKnightWarPanel();
			main.showIndexPanel();
		}


	}

	void OnEnable () 
	{
		// Each enable requests fresh gift data, so the panel redraws from the server reply rather
		// than from what was shown before.
		if(Socket)
		{
			Socket.addCallBack(CMD.KingWar_gift,OnGiftInfo);
			Socket.addCallBack(CMD.KingWar_dailyGift,OnDailyGift);
			Socket.addCallBack(CMD.KingWar_luckCardGift,OnLuckCardGift);
			Socket.addCallBack(CMD.KingWar_goldExchange,OnGoldExchange);
			
			Socket.Send(CMD.KingWar_gift);
		}
	}
	
	void OnDisable () 
	{	
		if(Socket)
		{
			Socket.removeCallBack(CMD.KingWar_gift,OnGiftInfo);
			Socket.removeCallBack(CMD.KingWar_dailyGift,OnDailyGift);
			Socket.removeCallBack(CMD.KingWar_luckCardGift,OnLuckCardGift);
			Socket.removeCallBack(CMD.KingWar_goldExchange,OnGoldExchange);
		}
	}
	

	private void OnGiftInfo(JsonData msg){
		// The store is replaced first because show() reads everything from Data.kingwar.
		Data.kingwar.initGiftInfo(msg["data"]);
		show();	
	}

	private void OnDailyGift(JsonData msg){

		// The reply content is not read. Instead, done is set to 1 locally, which hides the claim
		// button and glow and shows the claimed label, the same rule show() applies.
		Data.kingwar.gift.done = 1;
		receiveBtn.gameObject.SetActive(Data.kingwar.gift.done != 1);
		receivedTxt.SetActive(Data.kingwar.gift.done == 1);
		roundLight.SetActive(Data.kingwar.gift.done != 1);

		numTxt.text = StringUtil.formatCount(Data.role.crystal);

	}

	private void OnLuckCardGift(JsonData msg){

		// State 2 marks a card as claimed. Only the first card with the returned id changes, and
		// then all cards are redrawn so the freTxt counts update as well.
		var id = (int)msg["data"]["id"];
		for (int i = 0; i < Data.kingwar.gift.luckcardList.Count; i++) {
			KingWarData.GiftLuckcardInfo info2 = Data.kingwar.gift.luckcardList[i];
			if(info2.id == id)
			{
				info2.state = 2;
				break;
			}
		}
		showLuckCard();
		numTxt.text = StringUtil.formatCount(Data.role.crystal);
	}

	private void OnGoldExchange(JsonData msg){

		var id = (int)msg["data"]["id"];
		var num = (int)msg["data"]["num"];
		for (int i = 0; i < Data.kingwar.gift.exchangeList.Count; i++) {
			KingWarData.GiftExchangeInfo info = Data.kingwar.gift.exchangeList[i];
			if(info.id == id)
			{
				info.num = num;
				// The row is looked up as item{id}, while show() names rows by their 1-based list
				// position, so this finds the intended row when ids equal those positions. Only
				// that row is redrawn, not the whole list.
				var item = scrollView.transform.Find(string.Format("item{0}",info.id)).GetComponent<KnightWarRewardItem>();
				item.show(info);
				break;
			}
		}
		numTxt.text = StringUtil.formatCount(Data.role.crystal);
	}

	public void  show(){
		numTxt.text = StringUtil.formatCount(Data.role.crystal);
		for (int i = 0; i < Data.kingwar.gift.dailyList.Count; i++) {
			KingWarData.GiftDatlyInfo info = Data.kingwar.gift.dailyList[i];
			// State 1 colours the entry [00FF00] and any other state [7D7D7D]. For example, state
			// 1 with rate 50 gives [00FF00], then the name, then +50%.
			welfareTxtList[i].text = string.Format("{0}{1} +{2}%",info.state == 1?"[00FF00]":"[7D7D7D]",info.name,info.rate);
		}

		additionTxt.text = string.Format(Manager.Language.GetString("KnightWarRewardPanel.additionTxt"), Data.kingwar.gift.rate);

		kingwar_base_crystal = (setting_info)Cache.SettingInfo["kingwar_base_crystal"];
		// The base amount comes from the kingwar_base_crystal setting, and the bonus is num times
		// rate/100f, where the float division keeps fractional rates. For example, num 200 and
		// rate 150 give 200 followed by +300 in the [18E605] colour.
		var num = Convert.ToInt32(ResInfo.str2item(kingwar_base_crystal.value).num);
		numberTxt.text = string.Format("{0}[18E605]+{1}",num,num * (Data.kingwar.gift.rate / 100f));

		// done equal to 1 means claimed; any other value leaves the claim button and round light
		// visible.
		receiveBtn.gameObject.SetActive(Data.kingwar.gift.done != 1);
		receivedTxt.SetActive(Data.kingwar.gift.done == 1);
		roundLight.SetActive(Data.kingwar.gift.done !=1);

		showLuckCard();

		// Old rows are removed before rebuilding so repeated show() calls do not stack duplicates.
		// New rows are named item1 to itemN, which showArrow relies on.
		scrollView.removeItems();

		for (int i = 0; i < Data.kingwar.gift.exchangeList.Count; i++) 
		{
			KingWarData.GiftExchangeInfo info = Data.kingwar.gift.exchangeList[i];
			GameObject item = scrollView.addItem(info);
			item.name = string.Format("item{0}",i+1);
		}

		scrollView.Reposition();
	}

	private void showLuckCard(){
		var sum = 0;
		// All fifteen boxes are hidden first, so a card with fewer rewards than before leaves no
		// stale slots visible.
		for (int i=0; i < 5; i++) {

			boxList1 [i].gameObject.SetActive (false);
			boxList2 [i].gameObject.SetActive (false);
			boxList3 [i].gameObject.SetActive (false);
		}
		// Only the first three cards are drawn, and each card's reward list must have at most five
		// items to fit its grid.
		for (int i = 0; i < Data.kingwar.gift.luckcardList.Count; i++) {
			KingWarData.GiftLuckcardInfo info = Data.kingwar.gift.luckcardList[i];
			List<ItemInfo> reslist = ResInfo.str2itemList(info.res);

			if (i == 0) {
				for (int j = 0; j < reslist.Count; j++) {
					boxList1[j].show(reslist[j],true);
					boxList1[j].gameObject.SetActive (true);
				}

				// State 1 enables the claim button, and state 2 hides it and shows the claimed
				// label. Any other state shows a disabled button. Cards with state 1 or higher add
				// to sum.
				receiveBtn1.isEnabled = info.state == 1;
				receiveBtn1.gameObject.SetActive(info.state != 2);
				receivedTxt1.SetActive(info.state == 2);

				if(info.state >= 1)
				{
					sum++;
				} 

			}else if(i == 1)
			{
				for (int j = 0; j < reslist.Count; j++) {
					boxList2[j].show(reslist[j],true);
					boxList2[j].gameObject.SetActive (true);
				}
				
				receiveBtn2.isEnabled = info.state == 1;
				receiveBtn2.gameObject.SetActive(info.state != 2);
				receivedTxt2.SetActive(info.state == 2);

				if(info.state >= 1)
				{
					sum++;
				} 
				
			}else if(i == 2)
			{
				for (int j = 0; j < reslist.Count; j++) {
					boxList3[j].show(reslist[j],true);
					boxList3[j].gameObject.SetActive (true);
				}

				receiveBtn3.isEnabled = info.state == 1;
				receiveBtn3.gameObject.SetActive(info.state != 2);
				receivedTxt3.SetActive(info.state == 2);

				if(info.state >= 1)
				{
					sum++;
				} 
				
			}
		}

		// Each threshold label turns green once sum reaches 1, 2 or 3, and is red before that. For
		// example, states 2, 1, 0 give sum 2, so freTxt1 and freTxt2 are green and freTxt3 is red.
		freTxt1.text = string.Format(Manager.Language.GetString("KnightWarRewardPanel.freTxt1"),sum >= 1?"[00FF00]":"[FF0000]",sum);
		freTxt2.text = string.Format(Manager.Language.GetString("KnightWarRewardPanel.freTxt2"),sum >= 2?"[00FF00]":"[FF0000]",sum);
		freTxt3.text = string.Format(Manager.Language.GetString("KnightWarRewardPanel.freTxt3"),sum >= 3?"[00FF00]":"[FF0000]",sum);

	}

}
