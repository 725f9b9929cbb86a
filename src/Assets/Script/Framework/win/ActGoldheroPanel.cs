/*
 * Shows a limited-time activity panel for heroes, driven by server messages. OnEnable registers
 * the socket callbacks and then requests the activity info. onInfo stores the reply in
 * Data.activity and calls show. show turns on one tab per entry, selects a tab, renders it through
 * showInfo and starts a countdown that runs once a second. showInfo keeps the selected entry in
 * _info, which the claim button, the reward callback and the Container click all read. OnDisable
 * removes the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class ActGoldheroPanel : BaseMonoBehaviour
{

	public GameObject	closeBtn;
	public GameObject	goToBtn;
	public GameObject	getBtn;
	public GameObject 	getTxt;
	public GameObject	Container;

	public UIGrid			tabBtnGrid;
	/// <summary>
	/// Built in Awake. show indexes this list by entry position, so the activity must have no more
	/// than three entries.
	/// </summary>
	private List<UIToggle>	tabBtnList;
	public  UIToggle		tabBtn1;
	public  UIToggle		tabBtn2;
	public  UIToggle		tabBtn3;
	
	public  UISprite 		levelSign;
	public  UISprite 		majorSign;
	public  BaseAvatar		avatar;
	private List<UILabel>	heronameGList;
	private List<UILabel>	heronameHList;
	private List<UILabel>	itemnameList;
	/// <summary>
	/// itemList and itemnameList are paired by slot: showInfo fills slot i with reward item i,
	/// which gives six slots in all.
	/// </summary>
	private List<ItemBox>	itemList;
	public  ItemBox			itemBox1;
	public  ItemBox			itemBox2;
	public  ItemBox			itemBox3;
	public  ItemBox			itemBox4;
	public  ItemBox			itemBox5;
	public  ItemBox			itemBox6;
	public UITexture heroTexture;
	/// <summary>
	/// The entry currently shown, set only in showInfo. The getBtn and Container handlers read it,
	/// so they depend on showInfo having run first.
	/// </summary>
	private ActivityData.ActGoldHeroInfo	_info;
	
	public UILabel heronameTxt;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UILabel targetTxt;
	public UILabel timeTxt;
	public UILabel heronameTxtG1;
	public UILabel heronameTxtG2;
	public UILabel heronameTxtG3;
	public UILabel heronameTxtH1;
	public UILabel heronameTxtH2;
	public UILabel heronameTxtH3;
	public UILabel itemnameTxt1;
	public UILabel itemnameTxt2;
	public UILabel itemnameTxt3;
	public UILabel itemnameTxt4;
	public UILabel itemnameTxt5;
	public UILabel itemnameTxt6;

	private UILabel goTxt;
	private UILabel receiveTxt;
	private UILabel get1Txt;
	private UILabel introduceTxt;
	private UILabel moduletitleTxt;
	private UILabel value;

	private void InitPanel()
	{
		// Labels are found by child path, so each path must exist under this object or the
		// GetComponent call throws.
		goTxt = transform.FindChild("goToBtn/goTxt").GetComponent<UILabel>();
		receiveTxt = transform.FindChild("getBtn/receiveTxt").GetComponent<UILabel>();
		get1Txt = transform.FindChild("getTxt").GetComponent<UILabel>();
		introduceTxt = transform.FindChild("descTxt/introduceTxt").GetComponent<UILabel>();
		moduletitleTxt = transform.FindChild("BG/moduletitleTxt").GetComponent<UILabel>();
		value = transform.FindChild ("BG/Label").GetComponent<UILabel>();

		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel()
	{
		goTxt.text = Manager.Language.GetString("ActGoldheroPanel.goTxt", string.Empty);
		receiveTxt.text = Manager.Language.GetString("UpdateWelfarePanel.receiveTxt", string.Empty);
		get1Txt.text = Manager.Language.GetString("BtnGeted", string.Empty);
		introduceTxt.text = Manager.Language.GetString("ActGoldheroPanel.introduceTxt", string.Empty);
		moduletitleTxt.text = Manager.Language.GetString("ActGoldheroPanel.moduletitleTxt", string.Empty);
		// The localized format string receives "=" as its {0} argument.
		value.text = string.Format(Manager.Language.GetString("ActGoldheroPanel.value", string.Empty),"=");
	}



	public void Awake(){
		// InitPanel runs first so the label fields exist before any text is set. Tabs and item
		// slots then start hidden until server data arrives.
		InitPanel();
		this.tabBtnList = new List<UIToggle>{this.tabBtn1,this.tabBtn2,this.tabBtn3};
		this.heronameGList = new List<UILabel>{this.heronameTxtG1,this.heronameTxtG2,this.heronameTxtG3};
		this.heronameHList = new List<UILabel>{this.heronameTxtH1,this.heronameTxtH2,this.heronameTxtH3};
		this.itemnameList = new List<UILabel>{this.itemnameTxt1,this.itemnameTxt2,this.itemnameTxt3,this.itemnameTxt4,this.itemnameTxt5,this.itemnameTxt6};
		this.itemList = new List<ItemBox>{this.itemBox1,this.itemBox2,this.itemBox3,this.itemBox4,this.itemBox5,this.itemBox6};
		for(int i=0; i<this.tabBtnList.Count; i++)
		{
			this.tabBtnList[i].gameObject.SetActive(false);
		}
		for(int i=0; i<this.itemnameList.Count; i++)
		{
			this.itemnameList[i].gameObject.SetActive(false);
		}
		for(int i=0; i<this.itemList.Count; i++)
		{
			this.itemList[i].gameObject.SetActive(false);
		}
		// Every clickable object shares onClick, which dispatches by comparing the sender with
		// each field.
		UIEventListener.Get(this.closeBtn).onClick = onClick;
		UIEventListener.Get(this.getBtn).onClick = onClick;
		UIEventListener.Get(this.goToBtn).onClick = onClick;
		UIEventListener.Get(this.tabBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(this.tabBtn2.gameObject).onClick = onClick;
		UIEventListener.Get(this.tabBtn3.gameObject).onClick = onClick;
		UIEventListener.Get(this.Container).onClick = onClick;
	}
	
	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == this.closeBtn)
		{
			BaseMonoBehaviour.main.hideActGoldheroPanel();
			BaseMonoBehaviour.main.showIndexPanel();
		}
		else if(go == this.getBtn)
		{
			// Sends only the shown entry's index. The panel itself changes only when the server's
			// reward reply reaches onReward.
			JsonData Data = new JsonData();
			Data["index"] = this._info.index;
			Socket.Send(CMD.ActGoldenHero_reward,Data,null);
		}
		else if(go == this.goToBtn)
		{
			BaseMonoBehaviour.main.hideActGoldheroPanel();
			BaseMonoBehaviour.main.showCallPanel();
		}
		else if(go == this.tabBtn1.gameObject)
		{
			showInfo(0);
		}
		else if(go == this.tabBtn2.gameObject)
		{
			showInfo(1);
		}
		else if(go == this.tabBtn3.gameObject)
		{
			showInfo(2);
		}
		else if(go == this.Container)
		{
			// Opens the hero card for the hero of the entry currently shown.
			hero_info info = HeroConstants.getHeroInfo(_info.heroid);
			BaseMonoBehaviour.main.showCardPanel(info);
		}
	}
	
	public void OnEnable()
	{
		
		// The Unity object truth test skips setup when Socket is missing, so no request is sent
		// and the tabs stay hidden.
		if(Socket)
		{
			Socket.addCallBack(CMD.ActGoldenHero_getinfo,onInfo);
			Socket.addCallBack(CMD.ActGoldenHero_reward,onReward);
			// The request is sent after the callbacks are registered, so the reply can reach
			// onInfo.
			Socket.Send(CMD.ActGoldenHero_getinfo, null, null);
		}
	}
	
	public void OnDisable(){
		if(Socket)
		{
			// Removes the same handlers that OnEnable added, so a hidden panel no longer reacts to
			// these replies.
			Socket.removeCallBack(CMD.ActGoldenHero_getinfo,onInfo);
			Socket.removeCallBack(CMD.ActGoldenHero_reward,onReward);
		}
		
	}
	
	private void onInfo(JsonData msg)
	{
		// Stores the parsed data before show reads it from Data.activity, then opens the first
		// tab.
		Data.activity.initActGoldHero(msg["data"]);
		show(0);
	}
	
	private void onReward(JsonData msg)
	{
		// Sets state to 2, which showInfo treats as claimed, and swaps the button for the claimed
		// text.
		this._info.state = 2;
		this.getBtn.SetActive(false);
		this.getTxt.SetActive(true);
	}
	
	public void show(int index=0)
	{
		// Tabs past the entry count keep the hidden state set in Awake. Both name label sets
		// receive the same entry name.
		for(int i=0; i<Data.activity.actGoldHero.actGoldHeroInfoList.Count; i++)
		{
			this.tabBtnList[i].gameObject.SetActive(true);
			this.heronameGList[i].text = Data.activity.actGoldHero.actGoldHeroInfoList[i].name;
			this.heronameHList[i].text = Data.activity.actGoldHero.actGoldHeroInfoList[i].name;
		}
		// index must be below the entry count.
		this.tabBtnList[index].value = true;
		this.tabBtnGrid.Reposition();
		this.showInfo(index);
		// Cancelling first stops repeated show calls from stacking timers. The direct call fills
		// in the text at once instead of waiting one second for the first tick.
		CancelInvoke("reduceTime");
		reduceTime();
		InvokeRepeating("reduceTime", 1, 1);
	}
	
	public void showInfo(int index)
	{
		_info = Data.activity.actGoldHero.actGoldHeroInfoList[index];
		hero_info info = HeroConstants.getHeroInfo(_info.heroid);
		this.avatar.show(info.model);
		this.heronameTxt.text = HeroConstants.getHeroName(info);
		// The sprite name is built from weapon_type: for example, a weapon_type of 3 gives
		// "equipkindbutton3".
		this.majorSign.spriteName = "equipkindbutton"+info.weapon_type;
		this.levelSign.spriteName = HeroConstants.getClassStr(info);
		this.descTxt.text = this._info.desc;
		this.nameTxt.text = this._info.title;
		
		// All slots are hidden and then only the filled ones are turned back on, so slots left
		// over from a previous tab disappear.
		for(int i=0; i<this.itemList.Count; i++)
		{
			this.itemList[i].gameObject.SetActive(false);
		}
		for(int i=0; i<this.itemnameList.Count; i++)
		{
			this.itemnameList[i].gameObject.SetActive(false);
		}
		// Slot i is indexed directly, so the parsed list must hold no more than six items.
		List<ItemInfo> itemInfoList = ResInfo.str2itemList(this._info.res);
		for(int i=0; i<itemInfoList.Count; i++)
		{
			this.itemList[i].show(itemInfoList[i],true);
			this.itemnameList[i].text = ItemConstants.getColorNameByQuality(itemInfoList[i]);
			this.itemList[i].gameObject.SetActive(true);
			this.itemnameList[i].gameObject.SetActive(true);
		}
		// A state of 0 picks the targetTxt2 text; any other state picks targetTxt3.
		this.targetTxt.text = string.Format(Manager.Language.GetString("ActGoldheroPanel.targetTxt1", string.Empty),
		   HeroConstants.getHeroName(info), this._info.state == 0 ? Manager.Language.GetString("ActGoldheroPanel.targetTxt2", string.Empty) : Manager.Language.GetString("ActGoldheroPanel.targetTxt3", string.Empty));
		
		// With state 0 the button is shown but disabled. With state 2 the button is hidden and
		// getTxt is shown. Any other state leaves the button shown and enabled.
		this.getBtn.GetComponent<UIButton>().isEnabled = !(this._info.state == 0);
		this.getBtn.SetActive(!(this._info.state == 2));
		this.getTxt.SetActive(this._info.state == 2);
		
		// The background texture name always resolves to "herotype0".
		Res.showUIbgTexture(this.heroTexture, string.Format("{0}{1}", "herotype", 0));
	}
	
	//消除时间
	private void reduceTime(){
		// Seconds left until end_time. Take 90000: it is above 86400, so the text is yellow. Take
		// 3600: it falls in 1–86400, so the text is red. At 0 or below the ended text is shown.
		int curTime = 0;
		curTime = Data.activity.actGoldHero.end_time - Data.role.local_time;
		if (curTime > 24 * 3600){
			this.timeTxt.text = string.Format("{0}{1}{2}",Manager.Language.GetString("ActGoldheroPanel.timeTxt1 ", string.Empty), "[FFFF00]",StringUtil.timeFormat(curTime, true, true));
		}
		else if(curTime > 0 && curTime <= 24 * 3600){ //保佑期大于0，小于24小时，字体显示为红色
			this.timeTxt.text = string.Format("{0}{1}{2}",Manager.Language.GetString("ActGoldheroPanel.timeTxt1 ", string.Empty), "[FF0000]",StringUtil.timeFormat(curTime, true, true));		
		}
		else if(curTime <= 0){
			timeTxt.text = Manager.Language.GetString("ActGoldheroPanel.timeTxt2", string.Empty);
			//把首页的活动按钮隐藏
			BaseMonoBehaviour.main.indexPanel.giftBtn14.SetActive(false);
			BaseMonoBehaviour.main.indexPanel.giftGrid.Reposition();
			// Stops the repeating timer started in show.
			CancelInvoke("reduceTime");
		}
	}
}
