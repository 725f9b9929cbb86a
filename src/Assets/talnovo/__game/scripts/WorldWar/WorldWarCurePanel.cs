/*
 * Lets the player choose how many wounded troops to heal, shows the summed resource cost and heal
 * time, and sends that choice to the server. show runs Awake if it has not run yet, builds one
 * slider per wound-list entry, then refreshes the running-heal display and the cost summary. Each
 * slider change re-runs showResourceTxt. The cure button either shows the blocking tip set by
 * showResourceTxt or asks for confirmation and sends a WorldWar_cure request. While the panel is
 * enabled, OnCure stores the server's reply and restarts the one-second countdown.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class WorldWarCurePanel : BaseMonoBehaviour {
	
	private UILabel resourceTxt1;        //资源1
	private UILabel resourceTxt2;        //资源2
	private UILabel resourceTxt3;        //资源3
	private UILabel resourceTxt4;        //资源4
	
	private GameObject addBtn1;        //一键gm
	private GameObject addBtn2;        //一键gm
	private GameObject addBtn3;        //一键gm
	private GameObject addBtn4;        //一键gm
	
	private UILabel numTxt1;        //\n同时治疗士兵上限
	private UILabel numTxt2;        //\n已治疗士兵上限：{}\n
	private UILabel timeTxt;        //治疗完成需要的耗时\n无
	
	
	private UILabel cureTimeTxt;        //23:15:00倒计时
	private UILabel cureNumTxt;        //{士兵数}
	
	private GameObject cureBtn;        //治疗
	
	private GameObject flashBtn;        //透视
	
	private WorldWarArmyScrollView scrollView;        //创建列表
	
	
	/// <summary>
	/// Rebuilt in show with one entry per wound-list item, in the same order; showResourceTxt and
	/// the cure button read num from these entries.
	/// </summary>
	private List<WorldWarArmySlider> sliderList ;
	
	wow_troop_multi wm_info;
	
	setting_info troop_recruit_heal_base;
	
	/// <summary>
	/// Soldiers already in the running heal, summed by showDown and counted against the heal cap.
	/// </summary>
	int _cureNum;
	
	/// <summary>
	/// Sum of all slider selections, recomputed by showResourceTxt; zero blocks the cure request.
	/// </summary>
	int _selectNum=0;
	 
	WorldWarStatePanel _statePanel;
	
	/// <summary>
	/// Set at the end of Awake so that show can call Awake early without repeating the lookups.
	/// </summary>
	bool initAwake;
	
	/// <summary>
	/// The child paths must match the prefab hierarchy, or the lookups below fail. Every button
	/// routes to onClick.
	/// </summary>
	void Awake () {
		if(initAwake){
			return;
		}
		resourceTxt1 = transform.FindChild("upGrid/resourceTxt1").GetComponent<UILabel>();
		resourceTxt2 = transform.FindChild("upGrid/resourceTxt2").GetComponent<UILabel>();
		resourceTxt3 = transform.FindChild("upGrid/resourceTxt3").GetComponent<UILabel>();
		resourceTxt4 = transform.FindChild("upGrid/resourceTxt4").GetComponent<UILabel>();
		addBtn1 = transform.FindChild("upGrid/resourceTxt1/addBtn1").gameObject;
		addBtn2 = transform.FindChild("upGrid/resourceTxt2/addBtn2").gameObject;
		addBtn3 = transform.FindChild("upGrid/resourceTxt3/addBtn3").gameObject;
		addBtn4 = transform.FindChild("upGrid/resourceTxt4/addBtn4").gameObject;
		numTxt1 = transform.FindChild("numTxt1").GetComponent<UILabel>();
		numTxt2 = transform.FindChild("numTxt2").GetComponent<UILabel>();
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		cureTimeTxt = transform.FindChild("cureTimeTxt").GetComponent<UILabel>();
		cureNumTxt = transform.FindChild("cureNumTxt").GetComponent<UILabel>();
		cureBtn = transform.FindChild("cureBtn").gameObject;
		flashBtn = transform.FindChild("flashBtn").gameObject;
		scrollView = transform.FindChild("ScrollView1").GetComponent<WorldWarArmyScrollView>();

		UIEventListener.Get(addBtn1).onClick = onClick;
		UIEventListener.Get(addBtn2).onClick = onClick;
		UIEventListener.Get(addBtn3).onClick = onClick;
		UIEventListener.Get(addBtn4).onClick = onClick;
		UIEventListener.Get(cureBtn).onClick = onClick;
		UIEventListener.Get(flashBtn).onClick = onClick;
		initAwake=true;
	}
	
	/// <summary>
	/// Non-empty text means a heal cannot start now; showResourceTxt sets it, and the cure button
	/// shows it instead of the dialog.
	/// </summary>
	string cureTip=string.Empty ;
	
	void onClick( GameObject go ){
		 SoundUtils.PlaySFX( SoundUtils.effect.click );
		// The add-button branches are empty, so clicking those buttons only plays the click sound.
		if( go == this.addBtn1 ){
		}if( go == this.addBtn2 ){
		}if( go == this.addBtn3 ){
		}if( go == this.addBtn4 ){
		}else if( go == this.cureBtn ){
			if( cureTip!=string.Empty){
				Tip.show(cureTip);
			}
			else
			{
					string _str=string.Empty;
					string _obj=string.Empty;
					// Only sliders with a nonzero count are included. _str is the request payload
					// of level:count pairs joined by ';', and _obj is the readable list for the
					// dialog. For example, 30 soldiers at level 2 and 10 at level 5 give
					// "2:30;5:10".
					for (int i = 0; i < sliderList.Count; i++) {	
						if(sliderList[i].num!=0){
							if(_str==string.Empty){
								_str=string.Format("{0}:{1}",sliderList[i].wi_info.level,sliderList[i].num );
								_obj=string.Format("Lv.{0}{1}: {2}",sliderList[i].wi_info.level,sliderList[i].wm_info.name,sliderList[i].num );
							}
							else{
								_str+=string.Format(";{0}:{1}",sliderList[i].wi_info.level,sliderList[i].num );
								_obj+= string.Format("; Lv.{0}{1}: {2}",sliderList[i].wi_info.level,sliderList[i].wm_info.name,sliderList[i].num); 
							}
						}	
					}
					// With nothing selected, both strings stay empty and no request is sent.
					if(_selectNum == 0)
					{
						Tip.show("[FF0000]请选择治疗士兵");
						return ;
					}
					// The request is sent only on confirmation, and the reply comes back through
					// OnCure.
					Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format("确定将 {0} 治疗吗?",_obj ), (yes)=> { 
						if(yes)
						{ 
							JsonData data = new JsonData();
							data["data"] = _str;
							Socket.Send(CMD.WorldWar_cure,data ,null);
						}
					});
			}
		}else if( go == this.flashBtn ){
			// Loaded once under this transform, kept inactive, and reused on later clicks.
			if(_statePanel==null){
				_statePanel = ToolKit.loadPrefab<WorldWarStatePanel>("panles/WorldWarStatePanel", transform, "WorldWarStatePanel");
				_statePanel.gameObject.SetActive(false);
			}
			_statePanel.show();
		}
	}
	
	/// <summary>
	/// The callback exists only while the panel is enabled, so replies that arrive while it is
	/// hidden are not handled here.
	/// </summary>
	void OnEnable() {
		if( Socket ){
			Socket.addCallBack( CMD.WorldWar_cure, OnCure );
		}
	}

	void OnDisable() {
		if( Socket ){
			Socket.removeCallBack( CMD.WorldWar_cure, OnCure );
		}
		// Stops the countdown from updating the label while the panel is hidden.
		CancelInvoke("reduceTime");
	}

	/// <summary>
	/// Parses the reply's data into cure info, then converts its list dictionary into cureList,
	/// each key becoming id and each value num through its string form. For example, {"3":20,"7":5}
	/// gives two entries that showDown sums to 25.
	/// </summary>
	void OnCure(JsonData msg){
		
		Data.worldWar.troopAllInfo.cureInfo= JsonMapper.ToObject<WorldWarData.CureInfo>(msg["data"].ToJson());
		Data.worldWar.troopAllInfo.cureInfo.cureList = new List<WorldWarData.TroopInfo>(); 
		IDictionary dic=	(IDictionary)Data.worldWar.troopAllInfo.cureInfo.list;
		IDictionaryEnumerator enumerator = dic.GetEnumerator();
		while (enumerator.MoveNext()){
			object key = enumerator.Key;  
			object value = enumerator.Value;
			WorldWarData.TroopInfo t = new WorldWarData.TroopInfo();
			t.id=System.Convert.ToInt32(key.ToString());
			t.num=System.Convert.ToInt32(value.ToString());
			Data.worldWar.troopAllInfo.cureInfo.cureList.Add(t);
		}

		showDown();
		showResourceTxt();
	}
	
	public  void show() {
		if(!initAwake){
			Awake();
		}
		gameObject.SetActive (true );
		// Total wounded across all entries, shown as the pool available to heal.
		int woundNum=0;//受伤数量
		for (int i = 0; i < Data.worldWar.troopAllInfo.woundList.Count; i++) {
			woundNum+=(Data.worldWar.troopAllInfo.woundList[i].num);
		}
		numTxt1.text=StringUtil.formatCount(woundNum);
		wm_info = (wow_troop_multi)Cache.WowTroopMultiList[Data.hero.master.baseInfo.job];
		// Old items are cleared and the list is recreated so repeated show calls do not stack
		// sliders.
		scrollView.removeItems();
		
		sliderList=new List<WorldWarArmySlider>();
		
		for (int i = 0; i < Data.worldWar.troopAllInfo.woundList.Count; i++) {
			 WorldWarData.TroopInfo TroopInfo= Data.worldWar.troopAllInfo.woundList[i];
			 wow_troop_info wow = (wow_troop_info)Cache.WowTroopInfoList[ TroopInfo.id ];
			 GameObject go=	scrollView.addItem( wow,wm_info, WorldWarArmyScrollView.Types.cure,TroopInfo.num );
			 WorldWarArmySlider wArmySlider= go.GetComponent<WorldWarArmySlider>();
			 sliderList.Add( wArmySlider );
			 // Every slider move recalculates the selection, the cap text and the costs.
			 EventDelegate.Add(wArmySlider.slider.onChange, showResourceTxt);
		}
		
		scrollView.Reposition();
		// showDown runs first because the cap check in showResourceTxt needs the fresh _cureNum.
		showDown();
		showResourceTxt();
	}
	
	
	/// <summary>
	/// With cure info, the label is painted once at once and then every second. Cancelling first
	/// leaves only a single repeating invoke. Without cure info, the label shows zero time.
	/// </summary>
	void showDown(){
		_cureNum=0;
		if(Data.worldWar.troopAllInfo.cureInfo!=null){
			for (int i = 0; i < Data.worldWar.troopAllInfo.cureInfo.cureList.Count; i++) {
				_cureNum+=Data.worldWar.troopAllInfo.cureInfo.cureList[i].num;
			}
			CancelInvoke("reduceTime");
			reduceTime();
			InvokeRepeating("reduceTime",1,1);
		}
		else{
			CancelInvoke("reduceTime");
			cureTimeTxt.text=StringUtil.timeFormat(0,true); 
		}
		cureNumTxt.text=StringUtil.formatCount(_cureNum); 
	}
	
	void reduceTime(){
		// Example: expire 1000 and local_time 940 give 59. Once t drops below zero, the repeat
		// stops and the label keeps its last value.
		int t = Data.worldWar.troopAllInfo.cureInfo.expire - Data.role.local_time - 1;
		if( t >= 0 ){
			cureTimeTxt.text = StringUtil.timeFormat(t ,true);
		}
		else{
			CancelInvoke("reduceTime");
		}
	}
	
	void showResourceTxt()
	{
		 _selectNum=0;
		for (int i = 0; i < sliderList.Count; i++) {	
			// Each count is the slider's maximum times its 0..1 value, rounded by Convert. For
			// example, max 45 at 0.5 gives 22.5, which rounds to 22.
			sliderList[i].num = System.Convert.ToInt32(sliderList[i]._maxNum*sliderList[i].slider.value) ;
			_selectNum += sliderList[i].num;
		}
		
		troop_recruit_heal_base =(setting_info) Cache.SettingInfo["troop_recruit_heal_base"];
		// The shown capacity is the cap minus soldiers already healing. For example, cap 200, 50
		// healing and 30 selected show "30/150".
		numTxt2.text =string.Format( "治疗士兵上限: {0}/{1}",_selectNum,(System.Convert.ToInt32(troop_recruit_heal_base.value)-_cureNum));
		// The over-cap message takes priority; otherwise any stored cure info blocks a new heal.
		if(_selectNum + _cureNum > System.Convert.ToInt32(troop_recruit_heal_base.value)){ 
			cureTip="[FF0000]治疗士兵超过最大上限";
		}else if(Data.worldWar.troopAllInfo.cureInfo!=null){
			cureTip="[FF0000]治疗中...\n(倒计时结束才能继续治疗)";
		}else{
			cureTip=string.Empty;
		}
		resourceTxt1.text=string.Format( "0/{0}","999");
		resourceTxt2.text=string.Format( "0/{0}","999");
		resourceTxt3.text=string.Format( "0/{0}","999");
		resourceTxt4.text=string.Format( "0/{0}","999");
		addBtn1.SetActive(false );
		addBtn2.SetActive(false );
		addBtn3.SetActive(false );
		addBtn4.SetActive(false );
		
		// Totals for food, wood, iron and crystal in that order, matching resourceTxt1 to 4. Each
		// per-soldier cost in cure_req is multiplied by the selected count, and other sysids are
		// ignored. For example, food 10 with 30 selected adds 300.
		List<int> list= new List<int>(){0,0,0,0};
		
		int time= 0;
		for (int i = 0; i < sliderList.Count; i++) {
			List<ItemInfo> _cureReqList =ResInfo.str2itemList(sliderList[i].wi_info.cure_req);
			for (int j = 0; j < _cureReqList.Count; j++) {
				if(_cureReqList[j].sysid=="food"){
					list[0]+= (System.Convert.ToInt32(_cureReqList[j].num)*sliderList[i].num);
				}
				else if(_cureReqList[j].sysid=="wood"){
					list[1]+= (System.Convert.ToInt32(_cureReqList[j].num)*sliderList[i].num);
				}
				else if(_cureReqList[j].sysid=="iron"){
					list[2]+= (System.Convert.ToInt32(_cureReqList[j].num)*sliderList[i].num);
				}
				else if(_cureReqList[j].sysid=="crystal"){
					list[3]+= (System.Convert.ToInt32(_cureReqList[j].num)*sliderList[i].num);
				}
			}
			// Per-soldier seconds times the count, summed over all sliders.
			time+=(sliderList[i].num*sliderList[i].wi_info.cure_second_req);
		}
		
			resourceTxt1.text=string.Format( "{0}/{1}",list[0],"999");
			resourceTxt2.text=string.Format( "{0}/{1}",list[1],"999");
			resourceTxt3.text=string.Format( "{0}/{1}",list[2],"999");
			resourceTxt4.text=string.Format( "{0}/{1}",list[3],"999");
	
		timeTxt.text =StringUtil.timeFormat(time,true) ;
		
		
		
	}
	
	
}
