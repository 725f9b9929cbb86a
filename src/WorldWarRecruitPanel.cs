/*
 * Drives the world-war troop recruitment panel: it shows a level picker, a quantity slider, the
 * per-resource cost and build time of the chosen batch, the food upkeep, an average troop level
 * and the list of available troops. show() fills the picker from the troop cache and calls
 * showUp() and showDown(). The slider and picker re-run showResourceTxt(), and the recruit button
 * sends a request after a confirm dialog. Server replies for recruit and dismiss are handled only
 * while the panel is enabled; they rewrite the shared Data.worldWar.troopAllInfo and refresh the
 * top or bottom half.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WorldWarRecruitPanel : BaseMonoBehaviour {

	private UILabel resourceTxt1;
	private UILabel resourceTxt2;
	private UILabel resourceTxt3;
	private UILabel resourceTxt4;
	
	private GameObject addBtn1;
	private GameObject addBtn2;
	private GameObject addBtn3;
	private GameObject addBtn4;
		
	private UIPopupList popupList; //兵种
	private UILabel popTxt;
		
	private GameObject flashBtn;
	private UILabel recruitTimeTxt;
		
	private GameObject recruitBtn;
	private UILabel timeTxt; //所需时间
	
	private UILabel costTxt; //消耗兵粮
	private UILabel levelTxt; //策略
		
	private UILabel numTxt;//兵力
	private WorldWarArmySlider sliderItem;//滑动条和选择数字

	private WorldWarRecruitScrollView scrollView;

	/// <summary>
	/// wm_info is picked by the hero's job and supplies the troop name; wi_info is the level entry
	/// currently selected in the picker.
	/// </summary>
	private wow_troop_multi wm_info;
	private wow_troop_info wi_info;
	/// <summary>
	/// Highest troop level the picker lists; show() stops adding entries once it reaches this
	/// level.
	/// </summary>
	private int technology = 3; //可以招募的兵种等级
	private WorldWarStatePanel _statePanel;
	private bool initAwake = false;

	private void Awake () {
		
		// show() may call Awake() before Unity does, so this flag keeps lookups and listener
		// hookups from running a second time.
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
		popupList = transform.FindChild("popupList").GetComponent<UIPopupList>();
		popTxt = transform.FindChild("popupList/typeName").GetComponent<UILabel>();
		flashBtn = transform.FindChild("flashBtn").gameObject;
		recruitBtn = transform.FindChild("recruitBtn").gameObject;
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();
		recruitTimeTxt = transform.FindChild("recruitTimeTxt").GetComponent<UILabel>();
		costTxt = transform.FindChild("costTxt").GetComponent<UILabel>();
		levelTxt = transform.FindChild("levelTxt").GetComponent<UILabel>();

		numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
		sliderItem = transform.Find("sliderItem").GetComponent<WorldWarArmySlider>();

		scrollView = transform.Find("ScrollView1").GetComponent<WorldWarRecruitScrollView>();
		
		UIEventListener.Get(addBtn1).onClick = onClick;
		
		UIEventListener.Get(addBtn2).onClick = onClick;
		
		UIEventListener.Get(addBtn3).onClick = onClick;
		
		UIEventListener.Get(addBtn4).onClick = onClick;
		UIEventListener.Get(flashBtn).onClick = onClick;
		UIEventListener.Get(recruitBtn).onClick = onClick;
		// Picking a level goes to onStepChange, and moving the slider goes to showResourceTxt, so
		// cost labels follow both.
		EventDelegate.Add(popupList.onChange, new EventDelegate.Callback(onStepChange));
		EventDelegate.Add(sliderItem.slider.onChange, new EventDelegate.Callback(showResourceTxt));
		initAwake = true;
	}


    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        #region 弹出窗方法
        if (go == addBtn1)
        {
        }
        else if (go == addBtn2)
        {
        }
        else if (go == addBtn3)
        {
        }
        else if (go == addBtn4)
        {
        }
        #endregion


        else if (go == flashBtn)
        {
    	    // The state panel prefab is loaded once and kept hidden until show() is called; later
    	    // clicks reuse the same instance.
    	    if(_statePanel == null){
    		    _statePanel = ToolKit.loadPrefab<WorldWarStatePanel>("panles/WorldWarStatePanel", transform, "WorldWarStatePanel");
    		    _statePanel.gameObject.SetActive(false);
    	    }
            _statePanel.show();
        }else if (go == recruitBtn)
        {
            // A zero quantity never reaches the dialog, so no empty request is sent.
            if (sliderItem.num == 0)
            {
                Tip.show("[FF0000]请选择招募数量", 20);
                return;
            }

            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format("确定招募 Lv{0}{1}: {2} 吗?", sliderItem.wi_info.level, sliderItem.wm_info.name, sliderItem.num),
            (bool yes) =>
            {
                if (yes)
                {
                    JsonData data = new JsonData();
                    // The request id is the level of the panel's selected wi_info, and num is the
                    // slider count at confirm time.
                    data["id"] = wi_info.level;
                    data["num"] = sliderItem.num;
                    Socket.Send(CMD.WorldWar_recruit, data);
                }
            }, 0);
        }
        
    }
    

	private void OnEnable () {
        // Reply handlers are attached only while the panel is enabled, so hidden panels ignore
        // recruit and dismiss replies.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_recruit, new GameSocket.SocketCallback(OnRecruit));
            Socket.addCallBack(CMD.WorldWar_dismiss, new GameSocket.SocketCallback(OnDismiss));
        }
    }

    private void OnDisable () {

        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_recruit, new GameSocket.SocketCallback(OnRecruit));
            Socket.removeCallBack(CMD.WorldWar_dismiss, new GameSocket.SocketCallback(OnDismiss));
        }
        // Stops the recruit countdown so it doesn't keep ticking while the panel is off.
        CancelInvoke("reduceTime");
    }

    
    private void OnRecruit(JsonData msg){
    	// Replaces the in-progress recruit record with the server's data; showUp then sees it as
    	// non-null and switches to countdown mode.
    	Data.worldWar.troopAllInfo.recruitInfo = JsonMapper.ToObject<WorldWarData.RecruitInfo>(msg["data"].ToJson());
		showUp();
    }

    private void OnDismiss(JsonData msg){
    	
    	// The list is an object whose keys are troop ids and whose values are counts, e.g.
    	// {"1":10,"3":5} becomes two TroopInfo entries.
    	JsonData list = msg["data"]["list"];
    	// Rebuilt from scratch, so ids absent from the reply no longer appear in the available
    	// list.
    	Data.worldWar.troopAllInfo.availableList = new List<WorldWarData.TroopInfo>();
    	foreach (var key in list.Keys)
        {
            WorldWarData.TroopInfo info = new WorldWarData.TroopInfo();
            info.id = Convert.ToInt32(key.ToString());
            info.num = Convert.ToInt32(list[key].ToString());
            Data.worldWar.troopAllInfo.availableList.Add(info);
        }

    	showDown();
    }

	public void show(){
		if(!initAwake){
			Awake();
		}
		gameObject.SetActive(true);

		// Both caches are read by key; the troop info cache is indexed from 1 up to its count.
		wm_info = (wow_troop_multi)Cache.WowTroopMultiList[Data.hero.master.baseInfo.job];
		wi_info = (wow_troop_info)Cache.WowTroopInfoList[1];

		popupList.items.Clear();
        // After this loop wi_info holds the last entry visited: the one whose level equals
        // technology, or the final cache entry if none reaches it.
        for (int i = 1; i <= Cache.WowTroopInfoList.Count; ++i)
        {
            wi_info = (wow_troop_info)Cache.WowTroopInfoList[i];
            if (wi_info.level < technology)
            {
                string level = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);
                popupList.items.Add(level);
            }
            else if(wi_info.level == technology)
            {
                string level = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);
                popupList.items.Add(level);
                break;
            }
        }
        // The default selection is built with the same "Lv{level}{name}" format as the items, so
        // it matches the entry for wi_info.
        popupList.value = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);//默认

		showUp();
		showDown();
	}
	
	/// <summary>
	/// Resets the slider for the selected level, refreshes costs, then shows either the recruit
	/// button with its time or the countdown with the speed-up button, depending on whether a
	/// recruit is in progress.
	/// </summary>
	private void showUp(){
		
		sliderItem.show(wi_info, wm_info, 1);
		showResourceTxt();
		
        if (Data.worldWar.troopAllInfo.recruitInfo == null)
        {
            timeTxt.gameObject.SetActive(true);
            recruitBtn.SetActive(true);

            flashBtn.SetActive(false);
            recruitTimeTxt.gameObject.SetActive(false);
        }
        else
        {
            timeTxt.gameObject.SetActive(false);
            recruitBtn.SetActive(false);

            flashBtn.SetActive(true);
            recruitTimeTxt.gameObject.SetActive(true);
            // Cancelled before restarting so repeated showUp calls never stack several one-second
            // timers.
            CancelInvoke("reduceTime");

            // Called once right away so the label is filled before the first repeat one second
            // later.
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        }
	}
	
	private void showDown(){
		// Total upkeep is count times food_cost_sec over available and fighting troops; wounded
		// troops are left out. E.g. 10 of a 2-cost troop plus 5 of a 3-cost troop gives 35.
		int foodNum = 0; //消耗兵粮
		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
        {
            WorldWarData.TroopInfo info = Data.worldWar.troopAllInfo.availableList[i];
            wow_troop_info winfo = (wow_troop_info)Cache.WowTroopInfoList[info.id];
            foodNum += info.num * winfo.food_cost_sec;
        }
        for (int i = 0; i < Data.worldWar.troopAllInfo.fightList.Count; i++)
        {
        	WorldWarData.TroopInfo info = Data.worldWar.troopAllInfo.fightList[i];
		    wow_troop_info winfo = (wow_troop_info)Cache.WowTroopInfoList[info.id];
		    foodNum += info.num * winfo.food_cost_sec;
        }

        costTxt.text = StringUtil.formatCount(foodNum);
		
		//策略
		
		List<int> allNum = new List<int>();//将所有等级兵加起来
		for (int j = 1; j <= Cache.WowTroopInfoList.Count; ++j)
        {
			int tempNum = 0;
			for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
	        {
	            if (Data.worldWar.troopAllInfo.availableList[i].id == j)
	            {
	                tempNum += Data.worldWar.troopAllInfo.availableList[i].num;
	            }
	        }
	        for (int i = 0; i < Data.worldWar.troopAllInfo.woundList.Count; i++)
	        {
	            if (Data.worldWar.troopAllInfo.woundList[i].id == j)
	            {
	                tempNum += Data.worldWar.troopAllInfo.woundList[i].num;
	            }
	        }
	        for (int i = 0; i < Data.worldWar.troopAllInfo.fightList.Count; i++)
	        {
	            if (Data.worldWar.troopAllInfo.fightList[i].id == j)
	            {
	                tempNum += Data.worldWar.troopAllInfo.fightList[i].num;
	            }
	        }
            allNum.Add(tempNum);
        }
        
        double levelSum = 0;
        double allSum = 0;
        for (int i = 0; i < allNum.Count; ++i)
        {
        	// Weighted by level index i+1, so the label shows the average level. E.g. 10 of id 1
        	// and 5 of id 3: (10*1 + 5*3) / 15 = 1.67.
        	levelSum += (int)allNum[i] * (i + 1);
        }
        for (int i = 0; i < allNum.Count; ++i)
        {
        	allSum += (int)allNum[i];
        }
        
        // With no troops at all the division would be zero by zero, so a fixed "0.00" is shown
        // instead.
        if(levelSum == 0d || allSum == 0d){
        	levelTxt.text = "0.00";
        }else{
        	levelTxt.text = Convert.ToDouble(levelSum/allSum).ToString("0.00");
        }
        
		
    	// The scroll list is cleared and refilled from availableList on every call, so it mirrors
    	// the current data.
    	scrollView.removeItems();
		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
        {
            WorldWarData.TroopInfo info = Data.worldWar.troopAllInfo.availableList[i];
            wow_troop_info winfo = (wow_troop_info)Cache.WowTroopInfoList[info.id];
            scrollView.addItem(winfo, wm_info, 2, info.num);
        }
		scrollView.Reposition();
	}

	private void reduceTime(){
        if (Data.worldWar.troopAllInfo.recruitInfo != null)
        {
            // Seconds left until expire, minus one. When it goes negative the timer stops and the
            // label keeps its last value.
            int last = Data.worldWar.troopAllInfo.recruitInfo.expire - Data.role.local_time - 1;
            if (last >= 0)
            {
                recruitTimeTxt.text = StringUtil.timeFormat(last, true);
            }
            else
            {
                CancelInvoke("reduceTime");
            }
        }
        else
        {
	        CancelInvoke("reduceTime");
        }
	}

	private void onStepChange(){

		// Reads the one character after "Lv" in the selected text as the level, e.g. "Lv3..."
		// gives 3, and uses it as the cache key.
		int level = Convert.ToInt32(popupList.value.Substring(2, 1));
		wi_info = (wow_troop_info)Cache.WowTroopInfoList[level];
		sliderItem.show(wi_info, wm_info, 1);
		showResourceTxt();
	}
	
	private void showResourceTxt(){
		
		// Converts the slider fraction into a count. Convert.ToInt32 rounds halves to even, so a
		// max of 50 at value 0.33 gives 16.5, which becomes 16.
		sliderItem.num = Convert.ToInt32(sliderItem._maxNum * sliderItem.slider.value);
		
		var setInfo = (setting_info)Cache.SettingInfo["troop_max_all"];
		int num = 0; //当前士兵个数
        for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
        {
            WorldWarData.TroopInfo info = Data.worldWar.troopAllInfo.availableList[i];
            num += info.num;
        }
		
		int fightNum = 0; //战斗中士兵个数
		for (int i = 0; i < Data.worldWar.troopAllInfo.fightList.Count; i++)
        {
        	WorldWarData.TroopInfo info = Data.worldWar.troopAllInfo.fightList[i];
		    fightNum += info.num;
        }

        // Recruiting is allowed only if the chosen count plus available and fighting troops stays
        // within the troop_max_all setting; wounded troops don't count toward the cap.
        if (sliderItem.num + num + fightNum <= Convert.ToInt32(setInfo.value))
		{
			recruitBtn.GetComponent<UIButton>().isEnabled = true; 
		}
		else
		{
			recruitBtn.GetComponent<UIButton>().isEnabled = false;
		}
	

		// Labels and add buttons are reset first, so with no selected level they stay at zero and
		// hidden.
		resourceTxt1.text = string.Format("0/{0}","999");
		resourceTxt2.text = string.Format("0/{0}","999");
		resourceTxt3.text = string.Format("0/{0}","999");
		resourceTxt4.text = string.Format("0/{0}","999");

		addBtn1.SetActive(false);
		addBtn2.SetActive(false);
		addBtn3.SetActive(false);
		addBtn4.SetActive(false);
		if(wi_info == null){
			return;
		}
		// Each required resource's per-unit amount is multiplied by the chosen count. E.g. 20 food
		// each for 16 troops shows 320.
		List<ItemInfo> list = ResInfo.str2itemList(wi_info.create_req);
		for(int i=0; i<list.Count; i++){
			if(list[i].sysid == "food"){
				resourceTxt1.text = string.Format("{0}/{1}", StringUtil.format(list[i].num * sliderItem.num),"999");
			}else if(list[i].sysid == "wood"){
				resourceTxt2.text = string.Format("{0}/{1}", StringUtil.format(list[i].num * sliderItem.num),"999");
			}else if(list[i].sysid == "iron"){
				resourceTxt3.text = string.Format("{0}/{1}", StringUtil.format(list[i].num * sliderItem.num),"999");
			}else if(list[i].sysid == "crystal"){
				resourceTxt4.text = string.Format("{0}/{1}", StringUtil.format(list[i].num * sliderItem.num),"999");
			}
		}
		
		// Build time grows linearly with the count: count times create_second_req seconds.
		int time = sliderItem.num * wi_info.create_second_req;
		timeTxt.text = StringUtil.timeFormat(time, true);
		
	}

}
