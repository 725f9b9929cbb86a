/*
 * Shows the league blessing panel and handles blessing requests. The OK button sends a League_pray
 * request, and onInfo handles the reply. onInfo stores the league data, plays a crit animation
 * when the multiplier is above 1, and then redraws through show. While the panel is enabled it
 * listens for League_pray replies and for changes to league_medal, and it stops both when
 * disabled. show displays either the free blessings left or the medal cost of the next one, along
 * with the current gift level and its rewards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using LitJson;

/**
 * 军团祝福面板
 */
public class LeagueWelfarePanel : BaseMonoBehaviour
{
	/** 返回按钮 */
	public GameObject returnBtn;
	/** 确定按钮 */
	public UIButton okBtn;
	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;
	public ItemBox itembox5;
	public ItemBox itembox6;
	public UIGrid grid;
	public GameObject bg;

	/** 道具 */
	private ArrayList itemList;
	/** 补充次数文本 */
	public UILabel countTxt;
	/** 军团等级 */
	public UILabel levelTxt; 
	/** 资源文本 */
	public UILabel resTxt;
	public UILabel showTxt;
	private UILabel title;
	private UILabel okBtnTxt;
	void Awake()
	{
		title = transform.FindChild("title").GetComponent<UILabel>();
		okBtnTxt = okBtn.transform.FindChild("txt").GetComponent<UILabel>();
		title.text = 	Manager.Language.GetString("LeagueWelfarePanel.title");
		okBtnTxt.text = Manager.Language.GetString("LeagueWelfarePanel.okBtnTxt");
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		// The box order here decides where each reward appears in show.
		itemList = new ArrayList{itembox1,itembox2,itembox3,itembox4,itembox5,itembox6};
	}
	
	
	/** 开启和关闭时 添加和取消监听 */
	public  void OnEnable()
	{
		if (Socket) {
			Socket.addCallBack(CMD.League_pray, new GameSocket.SocketCallback(onInfo));
			// showMedal redraws resTxt whenever the role's league_medal value changes.
			Data.role.bind("league_medal",showMedal,true);
		}
		// bg is hidden while this panel is enabled and shown again by OnDisable.
		bg.SetActive(false);
	}
	
	
	/** 关闭面板时关闭和取消监听 */
	public  void OnDisable()
	{
		if (Socket) {
			// A new delegate still removes the one added in OnEnable, because C# delegates with
			// the same target and method compare equal.
			Socket.removeCallBack(CMD.League_pray, new GameSocket.SocketCallback(onInfo));
			Data.role.unbind("league_medal",showMedal);
		}
		bg.SetActive(true);
	}
	/** 
	 * 返回主界面数据，并且打开该界面。 
	 */
	protected  void onInfo(JsonData msg)
	{ 
		Data.league.initData(msg["data"]);
		int crit = System.Convert.ToInt32(msg["data"]["crit"].ToString());
		// A crit of 1 is a normal blessing. For crit 3 the text shows the multiplier, scales from
		// 10 down to 1 over 0.15 seconds, and hides itself 2 seconds later.
		if(crit>1){ 
			showTxt.gameObject.SetActive(true);
			showTxt.text = string.Format(Manager.Language.GetString("LeagueWelfarePanel.showTxt"), crit);
			TweenScale t = MovieUtils.getComponent<TweenScale>(showTxt.gameObject);
			t.delay = 0f;
			t.duration = 0.15f;
			t.from =new Vector2(10,10);
			t.to =new Vector2(1,1);
			
			t.ignoreTimeScale=false; 
			t.ResetToBeginning();
			t.PlayForward();
			// Old finish handlers are cleared so that repeated crits do not stack up extra delayed
			// hides.
			t.onFinished.Clear();
			EventDelegate.Add(t.onFinished,()=>{

				MovieUtils.delayCall(showTxt.gameObject,2f, ()=>{
					showTxt.gameObject.SetActive(false);
				}); 
				
				
			});
		} 
		show();
	}
	/** 
	 * 显示资源
	 */
	private void showMedal(object value){
		resTxt.text = string.Format(Manager.Language.GetString("LeagueWelfarePanel.resTxt"),StringUtil.formatCount( Data.role.league_medal)); 
	}
	/** 
	 * 显示数据
	 */
	public void show(){
		gameObject.SetActive(true);
		if (Data.league.pray_num > 0) {
			countTxt.text = string.Format(Manager.Language.GetString("LeagueWelfarePanel.countTxt.1"), Data.league.pray_num);
		}else {
			// A pray_num of 0 gives price id 1, and -3 gives id 4. If id 4 has no entry, the entry
			// for id 3 is used instead.
			int id =  Mathf.Abs(Data.league.pray_num)+1;
			league_gift_pay luckPricePay = (league_gift_pay)Cache.LeagueGiftPayList[id];
			if(luckPricePay==null){
			 	luckPricePay = (league_gift_pay)Cache.LeagueGiftPayList[id-1];
			}
			ItemInfo resInfo = ResInfo.str2item(luckPricePay.req);
			string color = "00ff00";
			// The cost shows green when the role has enough medals and red when it does not.
			if(Data.role.league_medal<resInfo.num){
				color = "ff0000";
			}
			countTxt.text = string.Format(Manager.Language.GetString("LeagueWelfarePanel.countTxt.2"), resInfo.baseInfo.name,color,resInfo.num);
		} 
		string vipStr = "Lv.";
		levelTxt.text = string.Format(Manager.Language.GetString("LeagueWelfarePanel.levelTxt"), vipStr,Data.league.gift_level);
		// The rewards shown come from the gift entry for the current league gift level.
		league_gift luckPriceRes = (league_gift)Cache.LeagueGiftList[Data.league.gift_level];
		for (int i = 0; i < itemList.Count; ++i)
		{
			ItemBox itemBox = (ItemBox)itemList[i];
			itemBox.gameObject.SetActive(false);  
		}
		var items =  ResInfo.str2itemList(luckPriceRes.res);
		for (int i = 0; i < items.Count; ++i)
		{ 
			ItemBox itemBox = (ItemBox)itemList[i];
			itemBox.show(items[i],true);
			itemBox.gameObject.SetActive(true);
		}
		grid.Reposition();

		// When no free blessings are left, the role's league_pray count is set to zero.
		if(Data.league.pray_num<=0){
			Data.role.league_pray = 0;
		} 
	}
	
	
	/** 
	 * 点击按钮触发 
	 * */
	private void onClick(GameObject go)
	{  
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (returnBtn == go) { 
			gameObject.SetActive(false);
		}		
		else if (okBtn.gameObject == go) { 
			// The panel is not redrawn here; it updates when onInfo receives the server reply.
			Socket.Send(CMD.League_pray);
		}
	} 
}
