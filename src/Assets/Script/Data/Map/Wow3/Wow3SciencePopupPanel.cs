/*
 * Shows a popup for one technology among ids 4 to 7, with a tab for each: its level, its current
 * and next-level effects, its upgrade cost against the role's iron, rock and wood, and a countdown
 * while a timer runs. show(id) drives everything. HandleFormation loads the server entry and
 * config rows into shared fields. The later steps (effects, cost, timer, unlock check, buttons)
 * read those fields, so they must run after it. Buttons send upgrade or speed-up requests through
 * Socket, while showMovie and hideMovie animate the inner panel in from and back to a screen
 * point.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;


public class Wow3SciencePopupPanel : BaseMonoBehaviour
{
	
	public GameObject closeBtn;
	public GameObject okBtn;
	public GameObject quickBtn;
	
	public UILabel levelTxt;
	
	public UILabel ironTxt;
	public UILabel stoneTxt;
	public UILabel woodTxt;
	
	public UILabel timeTxt;
	
	public UILabel titleTxt;
	
	public UILabel descTxt;
	public UILabel maxDescTxt;
	
	public UILabel effecTxt1;
	public UILabel effecTxt2;
	public UILabel effecTxt3;
	
	public UILabel conditionTxt;
	
	public UIGrid effectGrid; 
	
	public GameObject tabBtn1;
	public GameObject tabBtn2;
	public GameObject tabBtn3;
	public GameObject tabBtn4;
		
	/// <summary>
	/// Id of the technology now shown. show sets it, and the okBtn upgrade request sends it.
	/// </summary>
	public int _id;
	/// <summary>
	/// Server-side state for _id from Data.worldWar.scienceList, or null when that list has no
	/// entry for it.
	/// </summary>
	private WorldWarData.ScienceInfo backInfo;
	
	/// <summary>
	/// Config row for _id, plus the config level rows for the current level and the next level.
	/// nextInfo is null once the level has reached level_max.
	/// </summary>
	private wow_city_science cacheInfo;
	private wow_city_science_level nowInfo;
	private wow_city_science_level nextInfo;
	/// <summary>
	/// True when the technology has no server entry and at least one open_condition requirement is
	/// unmet.
	/// </summary>
	private bool isClose;
	
	//动画 
	private GameObject infoPanel;
	/// <summary>
	/// Start point of the open animation, kept so hideMovie can fly the panel back to it.
	/// </summary>
	private Vector3 vec3;
	
	private UILabel okTxt;
	private UILabel quickTxt;//立即完成
	private UILabel heroesTxt;
	private UILabel hpTxt;
	
	private UILabel introduceTxt;//育成介绍
	private UILabel activationTxt;//一级激活效果
	private UILabel needTxt;//升级消耗
		
	private UILabel tabTxt1;
	private UILabel tabTxt2;
	private UILabel tabTxt3;
	private UILabel tabTxt4;
		
	
	private UILabel iron;//铁矿
	private UILabel wood;//木材
	private UILabel stone;//石料
		
	private bool initAwake;
	
	/// <summary>
	/// Seconds left on backInfo's timer, refreshed by reduceTime. It also prices the speed-up
	/// dialog.
	/// </summary>
	private int countTime;
	
	/// <summary>
	/// Guarded by initAwake because showMovie and showPanel call it by hand. Unity runs Awake only
	/// once the object is first active, and these may be called earlier.
	/// </summary>
	private void Awake(){
		if(initAwake){
			return;
		}
			infoPanel=transform.FindChild("infoPanel").gameObject;
			
			okTxt=transform.FindChild("infoPanel/okBtn/okTxt").GetComponent<UILabel>();
			quickTxt=transform.FindChild("infoPanel/quickBtn/quickTxt").GetComponent<UILabel>();
			introduceTxt=transform.FindChild("infoPanel/introduceTxt").GetComponent<UILabel>();
			activationTxt=transform.FindChild("infoPanel/activationTxt").GetComponent<UILabel>();
			needTxt=transform.FindChild("infoPanel/needTxt").GetComponent<UILabel>();
			tabTxt1=transform.FindChild("infoPanel/btnGrid/tabBtn1/Animation/Label").GetComponent<UILabel>();
			tabTxt2=transform.FindChild("infoPanel/btnGrid/tabBtn2/Animation/Label").GetComponent<UILabel>();
			tabTxt3=transform.FindChild("infoPanel/btnGrid/tabBtn3/Animation/Label").GetComponent<UILabel>();
			tabTxt4=transform.FindChild("infoPanel/btnGrid/tabBtn4/Animation/Label").GetComponent<UILabel>();
			iron=transform.FindChild("infoPanel/iron").GetComponent<UILabel>();
			wood=transform.FindChild("infoPanel/wood").GetComponent<UILabel>();
			stone=transform.FindChild("infoPanel/stone").GetComponent<UILabel>();
			
			okTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.okTxt", string.Empty);
			quickTxt.text = Manager.Language.GetString("Wow3ScienceMissionPanel.accTxt", string.Empty);
			introduceTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.introduceTxt", string.Empty);
			activationTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.activationTxt", string.Empty);
			needTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.needTxt", string.Empty);
			tabTxt1.text = Manager.Language.GetString("Wow3SciencePopupPanel.troopsTxt1", string.Empty)+"1";
			tabTxt2.text = Manager.Language.GetString("Wow3SciencePopupPanel.troopsTxt1", string.Empty)+"2";
			tabTxt3.text = Manager.Language.GetString("Wow3SciencePopupPanel.troopsTxt1", string.Empty)+"3";
			tabTxt4.text = Manager.Language.GetString("Wow3SciencePopupPanel.troopsTxt1", string.Empty)+"4";
			iron.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt3", string.Empty);
			wood.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt2", string.Empty);
			stone.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt5", string.Empty);
			titleTxt.text = Manager.Language.GetString("Wow3SciencePanel.name4567Txt", string.Empty);
			
			UIEventListener.Get(closeBtn).onClick = onClick;
			UIEventListener.Get(okBtn).onClick = onClick;
			UIEventListener.Get(quickBtn).onClick = onClick;
			UIEventListener.Get(tabBtn1).onClick = onClick;
			UIEventListener.Get(tabBtn2).onClick = onClick;
			UIEventListener.Get(tabBtn3).onClick = onClick;
			UIEventListener.Get(tabBtn4).onClick = onClick;
			
			initAwake=true;
	}
	
	/// <summary>
	/// All seven buttons share this handler. The four tabs map to technology ids 4, 5, 6 and 7.
	/// </summary>
	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn){
			hideMovie();
		}else if(go == okBtn){
			JsonData jdata = new JsonData();
			jdata["id"] = _id;
			Socket.Send(CMD.WorldWar_upgradeTech,jdata);
		}else if(go == quickBtn){
			// Cost scales per started minute. For example, countTime 125 s with item.num 10 gives
			// ceil(2.08) = 3, times 10 = 30.
			setting_info setting = (setting_info)Cache.SettingInfo["wow_science_clearcd_cost"];
			ItemInfo item = ResInfo.str2item(setting.value);
			DiamondsDialog.show( Manager.Language.GetString("DialogDefaultTitle", string.Empty),string.Format( Manager.Language.GetString("Wow3ScienceMissionPanel.DiamondsDialog", string.Empty), Math.Ceiling(countTime/60f)*item.num ), Data.checkDiamondsTip(DiamondsTip.Wow3ScienceMission),delegate(bool boo, bool check) {
				if(boo){
					JsonData jdata = new JsonData();
					// Uses backInfo.id, not _id. The quick button is only visible when backInfo
					// exists with a running timer.
					jdata["id"] = backInfo.id;
					Socket.Send(CMD.WorldWar_speedTech,jdata);
					if(check){
						Data.addDiamondsTip(DiamondsTip.Wow3ScienceMission);
					}
				}
			});
		}else if(tabBtn1 == go){
			show(4);
		}else if(tabBtn2 == go){
			show(5);
		}else if(tabBtn3 == go){
			show(6);
		}else if(tabBtn4 == go){
			show(7);
		}
		
	}
	
	/// <summary>
	/// Moves infoPanel from vec to the popup's own position in 0.08 s. It also scales it 0 to 1.1
	/// to 1. Earlier tweens on the panel are killed first so a repeated open doesn't fight a
	/// running close.
	/// </summary>
	public void showMovie(Vector3 vec){
		if(!initAwake){
			Awake();
		}
        DOTween.Kill(infoPanel.transform);
		this.vec3=vec;
		gameObject.SetActive(true);
		infoPanel.transform.position=vec3;
		infoPanel.transform.localScale=Vector3.zero;
		infoPanel.transform.DOMove(transform.position,0.08f).SetEase(Ease.Linear);
		// Resets to the first tab each time the popup opens.
		showPanel();
		infoPanel.transform.DOScale(1.1f,0.15f).SetEase(Ease.Linear).OnComplete(delegate {
			infoPanel.transform.DOScale(1f,0.1f).SetEase(Ease.Linear);
		});
	}
	
	/// <summary>
	/// Reverses showMovie: a small scale-up, then it flies back to vec3 while shrinking to 0, and
	/// deactivates only after the shrink completes.
	/// </summary>
	public void hideMovie(){
        DOTween.Kill(infoPanel.transform);
		infoPanel.transform.position=transform.position;
		infoPanel.transform.localScale=Vector3.one;
		infoPanel.transform.DOScale(1.1f,0.1f).SetEase(Ease.Linear).OnComplete(delegate {
			infoPanel.transform.DOMove(vec3,0.08f).SetEase(Ease.Linear);
			infoPanel.transform.DOScale(0,0.15f).OnComplete(delegate {
				gameObject.SetActive(false);
			});
		});
	}
	
	public void showPanel() {
		if(!initAwake){
			Awake();
		}
		gameObject.SetActive(true);
		tabBtn1.GetComponent<UIToggle>().value=true;
		show(4);
	}
	
	public void show(int id) {
		// Stops the previous tab's countdown so switching tabs never leaves a timer writing
		// another technology's time.
		CancelInvoke("reduceTime");
		this._id = id;
		gameObject.SetActive(true);
		
		// Must come first: every later step reads backInfo, cacheInfo, nowInfo and nextInfo.
		HandleFormation(id);
		
		descTxt.text = cacheInfo.des;
		// Shows "level/max", with level 0 when there is no server entry.
		levelTxt.text = string.Format("{0}/{1}",backInfo!=null?backInfo.level:0, cacheInfo.level_max);
		if(!string.IsNullOrEmpty(cacheInfo.max_des)){
			activationTxt.gameObject.SetActive(true);
			maxDescTxt.text = cacheInfo.max_des;
		}else{
			activationTxt.gameObject.SetActive(false);
		}
		
		// All three effect slots are hidden first. showEffect reactivates only slots with a
		// non-zero type id, and Reposition then closes the gaps.
		effecTxt1.gameObject.SetActive(false);
		effecTxt2.gameObject.SetActive(false);
		effecTxt3.gameObject.SetActive(false);
		showEffect();
		effectGrid.Reposition();
		
		showCost();
		
		if(nextInfo!=null){
			// With no running timer the label shows the next level's cd as the upgrade duration. A
			// running timer overwrites it right below.
			timeTxt.text = StringUtil.timeFormat( nextInfo.cd,true);
		}else{
			timeTxt.text = "00:00:00";
		}
		if(backInfo!=null && backInfo.expire!=0){
			// Called once at once so the label is correct before the first repeat fires one second
			// later.
			reduceTime();
			InvokeRepeating("reduceTime",1,1);
		}
		
		
		checkOpen();
		
		conditionTxt.gameObject.SetActive(isClose);
		// Set before okBtn because okBtn reads quickBtn.activeSelf: upgrade is offered only when
		// unlocked, not maxed and not already timing.
		quickBtn.SetActive(backInfo!=null && backInfo.expire!=0);
		okBtn.SetActive(!isClose && nextInfo!=null && !quickBtn.activeSelf);
		// The button stays visible but disabled while two or more entries have a running timer.
		okBtn.GetComponent<UIButton>().isEnabled = checkFull();
		
		
		if(isClose){
			showCondition();
		}else if(nextInfo == null){
			conditionTxt.gameObject.SetActive(true);
			conditionTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.conditionTxt.1", string.Empty);
		}
	}
	
	/// <summary>
	/// Counts scienceList entries whose expire is non-zero. It returns true only when fewer than
	/// two exist.
	/// </summary>
	private bool checkFull(){
		List<WorldWarData.ScienceInfo> list=new List<WorldWarData.ScienceInfo>();
		foreach(DictionaryEntry temp in Data.worldWar.scienceList){
			int id = Convert.ToInt32(temp.Key.ToString());
			WorldWarData.ScienceInfo info = (WorldWarData.ScienceInfo)temp.Value;
			if(info.expire!=0){
				list.Add(info);
			}
		}
		return list.Count<2;
		
	}
	
	/// <summary>
	/// Level rows use the key 10000 + 100*id + level. For example, id 5 at level 3 reads 10503 now
	/// and 10504 next.
	/// </summary>
	private void HandleFormation(int id){
		if(Data.worldWar.scienceList.ContainsKey(id)){
			backInfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[id];
		}else{
			backInfo=null;
		}
		
		cacheInfo = (wow_city_science)Cache.WowCityScienceList[id];
		
		
		if(backInfo!=null){
			int _now=10000+100*id+backInfo.level;
			nowInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[_now];
		}else{
			nowInfo =null;
		}
		if(backInfo!=null){
			// At the cap there is no next row. For example, level_max 10 at level 10 leaves
			// nextInfo null.
			if(backInfo.level +1 <= cacheInfo.level_max){
				int _next=10000+100*id+(backInfo.level+1);
				nextInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[_next];
			}else{
				nextInfo = null;
			}
		}else{
			// Without a server entry there is no current row. The next row is start_level + 1.
			int _next=10000+100*id+cacheInfo.start_level+1;
			nextInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[_next];
		}
	}
	
	/// <summary>
	/// Three cases. No current row shows "0" to next, no next row shows current to "max", and
	/// otherwise each slot pairs current with next. In that last case a slot lacking a current type
	/// falls back to "0".
	/// </summary>
	private void showEffect(){
		if(nowInfo==null){
			if(nextInfo.type_id_1!=0){
				showEffectTxt(effecTxt1,0,"0",nextInfo.type_id_1,nextInfo.type_value_1);
			}
			if(nextInfo.type_id_2!=0){
				showEffectTxt(effecTxt2,0,"0",nextInfo.type_id_2,nextInfo.type_value_2);
			}
			if(nextInfo.type_id_3!=0){
				showEffectTxt(effecTxt3,0,"0",nextInfo.type_id_3,nextInfo.type_value_3);
			}
		}else if(nextInfo==null){
			if(nowInfo.type_id_1!=0){
				showEffectTxt(effecTxt1,nowInfo.type_id_1,nowInfo.type_value_1,0,"max");
			}
			if(nowInfo.type_id_2!=0){
				showEffectTxt(effecTxt2,nowInfo.type_id_2,nowInfo.type_value_2,0,"max");
			}
			if(nowInfo.type_id_3!=0){
				showEffectTxt(effecTxt3,nowInfo.type_id_3,nowInfo.type_value_3,0,"max");
			}
		}else{
			if(nextInfo.type_id_1!=0){
				if(nowInfo.type_id_1!=0){
					showEffectTxt(effecTxt1,nowInfo.type_id_1,nowInfo.type_value_1,nextInfo.type_id_1,nextInfo.type_value_1);
				}else{
					showEffectTxt(effecTxt1,0,"0",nextInfo.type_id_1,nextInfo.type_value_1);
				}
			}
			if(nextInfo.type_id_2!=0){
				if(nowInfo.type_id_2!=0){
					showEffectTxt(effecTxt2,nowInfo.type_id_2,nowInfo.type_value_2,nextInfo.type_id_2,nextInfo.type_value_2);
				}else{
					showEffectTxt(effecTxt2,0,"0",nextInfo.type_id_2,nextInfo.type_value_2);
				}
			}
			if(nextInfo.type_id_3!=0){
				if(nowInfo.type_id_3!=0){
					showEffectTxt(effecTxt3,nowInfo.type_id_3,nowInfo.type_value_3,nextInfo.type_id_3,nextInfo.type_value_3);
				}else{
					showEffectTxt(effecTxt3,0,"0",nextInfo.type_id_3,nextInfo.type_value_3);
				}
			}
		}
	}
	
	/// <summary>
	/// numTxt shows the left value and maxTxt the right one. The description comes from id1's type
	/// unless id1 is 0, in which case it comes from id2's.
	/// </summary>
	private void showEffectTxt(UILabel effectTxt,int id1,string value1,int id2,string value2){
		effectTxt.gameObject.SetActive(true);
		UILabel numTxt = effectTxt.transform.Find("numTxt").GetComponent<UILabel>();
		UILabel maxTxt = effectTxt.transform.Find("maxTxt").GetComponent<UILabel>();
		wow_science_type type = new wow_science_type();
		if(id1==0){
			type=(wow_science_type)Cache.WowScienceTypeList[id2];
		}else{
			type=(wow_science_type)Cache.WowScienceTypeList[id1];
		}
		effectTxt.text=type.des;
		numTxt.text=translateValue(id1,value1);
		maxTxt.text=translateValue(id2,value2);
		
		
	}
	
	/// <summary>
	/// Type ids not listed, including the 0 used for placeholders, return the value unchanged.
	/// </summary>
	private string translateValue(int type_id, string value)
	{
		if (type_id == 4 ||type_id ==14 || type_id==15 || type_id == 20) //加成效果
		{
			value += "%";
		}
		else if (type_id == 5)
		{
			// Type 5 drops the first two characters of the value.
			value = value.Substring(2);
		}
		else if (type_id == 9)
		{
			// Type 9 values are "key:number". For example, "3:12.5" becomes the localized
			// Equip.type.3 text followed by "12.5%".
			string[] v = value.Split(':');
			var d = Convert.ToDouble(v[1]);
			var per = d;
			value=Manager.Language.GetString("Equip.type."+v[0], string.Empty)+ per+"%";
		}
		else if(type_id==19){
			string[] v = value.Split(':');
			// Types 18 and 19 turn "key:amount" into the localized Resource.key name followed by
			// the amount.
			value=Manager.Language.GetString("Resource."+v[0], string.Empty)+ v[1];
			
		}else if(type_id==18){
			string[] v = value.Split(':');
			value=Manager.Language.GetString("Resource."+v[0], string.Empty)+v[1];
		}
		return value;
	}
	
	private void showCost(){
		// Defaults show a cost of 0 against the role's stock. Only resources found in the next
		// level's cost list are overwritten below.
		ironTxt.text = string.Format("[F4E034FF]0[-]/[00FF00]{0}",StringUtil.formatCount(Data.role.iron)); 
		stoneTxt.text = string.Format("[F4E034FF]0[-]/[00FF00]{0}", StringUtil.formatCount(Data.role.rock)); 
		woodTxt.text = string.Format("[F4E034FF]0[-]/[00FF00]{0}",StringUtil.formatCount(Data.role.wood));
		if(nextInfo!=null){
			List<ItemInfo> cost=ResInfo.str2itemList(nextInfo.cost);	
			for(int i=0;i<cost.Count;i++){
				ItemInfo temp=cost[i];
				switch(temp.sysid){
				case "iron"://铁矿
					// Stock is coloured green when it covers the cost and red otherwise, using
					// NGUI colour tags.
					ironTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(temp.num)),Data.role.iron >= Convert.ToInt32(temp.num) ? "[00FF00]" : "[FF0000]",StringUtil.formatCount(Data.role.iron));
					break;
				case "rock"://石料
					stoneTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(temp.num)),Data.role.rock >= Convert.ToInt32(temp.num) ? "[00FF00]" : "[FF0000]", StringUtil.formatCount(Data.role.rock)); 
					break;
				case "wood":
					woodTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(temp.num)),Data.role.wood >= Convert.ToInt32(temp.num) ? "[00FF00]" : "[FF0000]", StringUtil.formatCount(Data.role.wood));
					break;
				default:
					break;
				}
			}	
		}else{
			// At max level each cost reads "max".
			ironTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}",StringUtil.formatCount(Data.role.iron)); 
			stoneTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}", StringUtil.formatCount(Data.role.rock)); 
			woodTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}",StringUtil.formatCount(Data.role.wood));			
		}
	}
	
	private void reduceTime(){
		// Time left is expire minus the role's local time. Once it reaches 0 the label is zeroed
		// and the repeat is cancelled.
		countTime =backInfo.expire-Data.role.local_time;
		if(countTime>0){
			timeTxt.text = StringUtil.timeFormat(countTime,true);
		}else{
			timeTxt.text = "00:00:00";
			CancelInvoke("reduceTime");
		}
	}
	
	private void checkOpen(){
		isClose=false;
		// Requirements are checked only for a technology the server doesn't list yet.
		// open_condition is "id:level" pairs split by ';', for example "4:2;5:1".
		if(!string.IsNullOrEmpty(cacheInfo.open_condition) && backInfo==null){
			string[] nowOpen=cacheInfo.open_condition.Split(';');
			for(int i=0;i<nowOpen.Length;i++){
				string[] cd=nowOpen[i].Split(':');
				int id = Convert.ToInt32(cd[0]);
				int level = Convert.ToInt32(cd[1]);
				WorldWarData.ScienceInfo info=null;
				if(Data.worldWar.scienceList.ContainsKey(id)){
					info = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[id];
				}
				
				// Any required technology that is absent or below its level locks this one, and
				// the loop stops at the first failure.
				if(info == null || (info != null && info.level<level)){
					isClose=true;
					break;
				}
				
			}
		}
	}
	/// <summary>
	/// Builds the lock text from open_condition. The first pair fills the conditionTxt.2 template,
	/// and each further pair is appended as " nameLv.level".
	/// </summary>
	private void showCondition(){
		string tempStr=string.Empty;
		string[] nowOpen=cacheInfo.open_condition.Split(';');
		for(int i=0;i<nowOpen.Length;i++){
			string[] cd=nowOpen[i].Split(':');
			int id = Convert.ToInt32(cd[0]);
			int level = Convert.ToInt32(cd[1]);
			wow_city_science wow=(wow_city_science)Cache.WowCityScienceList[id];
			if(i==0){
				tempStr=string.Format(Manager.Language.GetString("Wow3ScienceAllpopupPanel.conditionTxt.2", string.Empty),wow.name,level);
			}else{
				tempStr+=string.Format(" {0}Lv.{1}",wow.name,level);
			}
		}
		conditionTxt.text = tempStr;
	}
}
