/*
 * Runs a limited-time offer panel that sells a sequence of discounted items for diamonds. On
 * enable it registers callbacks and requests info. onInfo stores the data, getNowInfo picks the
 * current item, purchase count and title texture by index, and show fills the labels. Buying first
 * asks for confirmation, and the server's buy reply gives the next index. A repeating countdown
 * colours the remaining time; when the time runs out it disables buying and hides the offer button
 * on the index panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ActSpecialPanel : BaseMonoBehaviour {
	
	private UILabel promptTxt;
	private UILabel originalPrice;
	private UILabel presentPrice;
	
	public UISprite discountSign;
	public ItemBox itemBox;
	public UIButton buyBtn;
	public GameObject closeBtn;
	public UITexture titleTexture;
	
	/// <summary>
	/// Purchase count read from the info's count table for the current index.
	/// </summary>
	private int buyCount;
	private ActivityData.ActSpecialList nowItem;
	private string titleTextureName;
	
	public UILabel cdTxt;
	public UILabel descTxt;
	public UILabel buyNumTxt;
	public UILabel countTxt1;
	public UILabel countTxt2;
	public UILabel getTxt;
	public UILabel nameTxt;
	
	private void InitPanel(){
		promptTxt = transform.FindChild("buyBtn/promptTxt").GetComponent<UILabel>();
		originalPrice = transform.FindChild("originalPrice").GetComponent<UILabel>();
		presentPrice = transform.FindChild("presentPrice").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel(){
		promptTxt.text = Manager.Language.GetString("ActSpecialPanel.promptTxt");
		originalPrice.text = Manager.Language.GetString("ActSpecialPanel.originalPrice");
		presentPrice.text = Manager.Language.GetString("ActSpecialPanel.presentPrice");
		getTxt.text = Manager.Language.GetString("ActSpecialPanel.getTxt");
	}
	
	public void Awake(){
		
		InitPanel();

		UIEventListener.Get(buyBtn.gameObject).onClick=onClick;
		UIEventListener.Get(closeBtn).onClick=onClick;
		
		getTxt.gameObject.SetActive(false);
		
	}
	
	public void onClick(GameObject go){
		if(go == buyBtn.gameObject){
			
			string title = Manager.Language.GetString("DialogDefaultTitle");
			// The confirmation text quotes countTxt2, which show sets to the current gold price.
			string desc = string.Format(Manager.Language.GetString("ActSpecialPanel.DiamondsDialog"),countTxt2.text);
			bool disabel = Data.checkDiamondsTip(DiamondsTip.ActSpecialBuy);
			DiamondsDialog.show(title,desc,disabel,delegate (bool boo,bool check){
				if(boo){
					Socket.Send(CMD.ActSpecial_buy , null, null);
					// When the dialog's check box is set, ActSpecialBuy is added to the
					// diamonds-tip record, which is queried before this dialog opens.
					if (check){
						Data.addDiamondsTip(DiamondsTip.ActSpecialBuy);
					}
				}
				
			},null);
			
		}else if(go == closeBtn){
			main.hideActSpecialPanel();
		}
		
	}
	
	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.ActSpecial_getinfo , onInfo);
			Socket.addCallBack(CMD.ActSpecial_buy , onBuy);
			Socket.Send(CMD.ActSpecial_getinfo , null, null);
		}
	}
	
	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.ActSpecial_getinfo , onInfo);
			Socket.removeCallBack(CMD.ActSpecial_buy , onBuy);
		}
	}
	
	private void onBuy(JsonData msg){
		int next = (int)msg["data"]["next"];
		getNowInfo(next);
		// A nonzero next index redraws for the new item; zero keeps the current item and only
		// raises the shown purchase count by one.
		if(next != 0){
			show();
		}else{
			buyNumTxt.text = string.Format(Manager.Language.GetString("ActSpecialPanel.buyNumTxt"),buyCount+1);
		}
	}
	
	private void onInfo(JsonData msg){
		Data.activity.initActSpecialInfo(msg["data"]);
		getNowInfo(Data.activity.actSpecialInfo.index);
		show();
	}
	
	private void getNowInfo(int index){
		
		// Index 0 hides the buy button and shows the claimed label. The index is then replaced by
		// itemList.Count for the lookups below.
		buyBtn.gameObject.SetActive(index!=0);
		getTxt.gameObject.SetActive(index==0);
		
		if(index == 0){
			index = Data.activity.actSpecialInfo.act.itemList.Count;
		}
		
		System.Collections.IDictionary count = Data.activity.actSpecialInfo.count;
		foreach (System.Collections.DictionaryEntry de in count) 
		{
			// Keys are compared after converting their string form to int, so key "2" matches
			// index 2; with no match, buyCount keeps its previous value.
			int iKey = System.Convert.ToInt32(de.Key.ToString());
			if(iKey == index){
				buyCount = System.Convert.ToInt32(de.Value.ToString());
				break;
			}
		}
		
		for(int i = 0; i<Data.activity.actSpecialInfo.act.itemList.Count; i++){
			// Items are matched by their own index field, not by list position; with no match,
			// nowItem is left unchanged.
			if(index == Data.activity.actSpecialInfo.act.itemList[i].index){
				nowItem = Data.activity.actSpecialInfo.act.itemList[i];
				break;
			}
		}
		// For example, index 2 loads the texture ActSpecialBt2.
		titleTextureName = string.Format("{0}{1}","ActSpecialBt",index);
	}
	
	private void show(){
		
		showCd();
		InvokeRepeating("showCd",1.0f,1.0f);
		
		ItemInfo item = ResInfo.str2item(nowItem.res);
		
		descTxt.text = nowItem.desc;
		buyNumTxt.text = string.Format(Manager.Language.GetString("ActSpecialPanel.buyNumTxt"),buyCount);
		
		// The original price is rebuilt from gold and discount: gold 80 at discount 8 gives
		// 80/8*10 = 100.
		countTxt1.text = (nowItem.gold/nowItem.discount*10) +"";
		countTxt2.text = nowItem.gold +"";
		
		itemBox.show(item,true);
		// The discount sprite name is the discount with a z suffix, for example 8z.
		discountSign.spriteName = nowItem.discount+"z";
		
		nameTxt.text = ItemConstants.getColorNameByQuality(item);
		
		Res.showUIbgTexture(titleTexture,titleTextureName);
	}
	
	private void showCd(){
		int cd_time = Data.activity.actSpecialInfo.act.end_time - Data.role.local_time;
		
		// A remaining time above 60*24*60 (86400) is shown in yellow and 1 to 86400 in red, using
		// NGUI colour tags.
		if(cd_time > 60*24*60){
			cdTxt.text = string.Format("{0}{1}","[FFFF00]",StringUtil.timeFormat(cd_time,true,true));
		}else if(cd_time > 0 && cd_time <= 60*24*60){
			cdTxt.text = string.Format("{0}{1}","[FF0000]",StringUtil.timeFormat(cd_time,true,true));
		}else{
			// At zero or less the offer ends: buying is disabled, the role flag is cleared, the
			// index panel's gift button is hidden and its grid re-laid out, and the timer is
			// cancelled so this branch runs once.
			cdTxt.text = Manager.Language.GetString("ActSpecialPanel.cdTxt");
			buyBtn.GetComponent<UIButton>().isEnabled = false;
			Data.role.act_special = 0;
			main.indexPanel.giftBtn13.SetActive(false);
			main.indexPanel.giftGrid.Reposition();
			CancelInvoke("showCd");
		}
	}
	
}
