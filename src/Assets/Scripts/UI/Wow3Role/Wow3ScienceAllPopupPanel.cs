/*
 * Shows a popup for one science entry and lets the player upgrade it or pay to speed it up.
 * showMovie animates the panel out from a given point and calls show. show calls HandleFormation
 * first, which sets the server record (backInfo) and the config rows (cacheInfo, nowInfo,
 * nextInfo). showEffect, showCost, reduceTime, checkOpen and showCondition all read those fields,
 * so HandleFormation must run before them. Button clicks send upgrade or speed-up requests over
 * Socket, and hideMovie shrinks the panel back to the stored point before deactivating it.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using LitJson;

public class Wow3ScienceAllpopupPanel: BaseMonoBehaviour {

	#region 需要挂节点
	
	public GameObject closeBtn;
	public GameObject okBtn;
	public GameObject quickBtn;
	
	public UISprite icon;
	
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
	
	#endregion
	
	/// <summary>
	/// Id of the entry on display, set by show and sent with the upgrade request; the speed-up
	/// request sends backInfo.id instead.
	/// </summary>
	public int _id;
	/// <summary>
	/// Null when the entry has no record in Data.worldWar.scienceList; nowInfo is then null as
	/// well, and nextInfo is null once the level reaches level_max.
	/// </summary>
	WorldWarData.ScienceInfo backInfo;
	wow_city_science cacheInfo;
	wow_city_science_level nowInfo;
	wow_city_science_level nextInfo;
	/// <summary>
	/// Set by checkOpen; true hides the upgrade button and shows the unmet prerequisites.
	/// </summary>
	bool isClose = false;
	
	GameObject infoPanel;
	
	/// <summary>
	/// World position the panel grows from in showMovie and returns to in hideMovie.
	/// </summary>
	Vector3 vec3;
	
	UILabel okTxt;
	UILabel quickTxt;
	UILabel introduceTxt;
	UILabel activationTxt;
	UILabel needTxt;
	
	UILabel iron;
	UILabel wood;
	UILabel stone;
	
	/// <summary>
	/// Seconds left on the running timer, as last computed by reduceTime; used to price the
	/// speed-up.
	/// </summary>
	int countTime;
	/// <summary>
	/// Lets showMovie run Awake itself when Unity has not yet done so, and stops the lookups and
	/// click bindings from running twice.
	/// </summary>
	bool initAwake = false;
	
	void Awake() {
		if (initAwake) {
			return;
		}
		infoPanel = transform.FindChild("infoPanel").gameObject;
		
		okTxt = transform.FindChild("infoPanel/okBtn/okTxt").GetComponent<UILabel>();
		quickTxt = transform.FindChild("infoPanel/quickBtn/quickTxt").GetComponent<UILabel>();
		introduceTxt = transform.FindChild("infoPanel/introduceTxt").GetComponent<UILabel>();
		activationTxt = transform.FindChild("infoPanel/activationTxt").GetComponent<UILabel>();
		needTxt = transform.FindChild("infoPanel/needTxt").GetComponent<UILabel>();

		iron = transform.FindChild("infoPanel/iron").GetComponent<UILabel>();
		wood = transform.FindChild("infoPanel/wood").GetComponent<UILabel>();
		stone = transform.FindChild("infoPanel/stone").GetComponent<UILabel>();
		
		okTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.okTxt");
		quickTxt.text = Manager.Language.GetString("Wow3ScienceMissionPanel.accTxt");
		introduceTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.introduceTxt");
		activationTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.activationTxt");
		needTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.needTxt");
		
		iron.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt3");
		wood.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt2");
		stone.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt5");
		
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
		UIEventListener.Get(quickBtn).onClick = onClick;
		
		initAwake = true;
	}
	
	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			hideMovie();
		} else if (go == okBtn) {
			JsonData data = new JsonData();
			data["id"] = _id;
			Socket.Send(CMD.WorldWar_upgradeTech, data);
		} else if (go == quickBtn) {
			// Cost is minutes left, rounded up, times the configured item count: with countTime
			// 125, 125/60 = 2.08 rounds to 3, so an item num of 5 gives 15.
			setting_info format = (setting_info)Cache.SettingInfo["wow_science_clearcd_cost"];
			ItemInfo item = ResInfo.str2item(format.value);
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Wow3ScienceMissionPanel.DiamondsDialog"), Math.Ceiling((double)(countTime/60f)) * item.num), Data.checkDiamondsTip(DiamondsTip.Wow3ScienceMission),
			(boo, check) => {
				// boo is the player's confirmation; check, when set, records the tip choice
				// through Data.addDiamondsTip.
				if (boo) {
					JsonData data = new JsonData();
					data["id"] = backInfo.id;
					Socket.Send(CMD.WorldWar_speedTech, data);
					
					if (check) {
						Data.addDiamondsTip(DiamondsTip.Wow3ScienceMission);
					}
				}
			});
		}
	}
	
	public void showMovie(int id, Vector3 vec) {
		if (!initAwake) {
			Awake();
		}
		// Killing without completing stops an unfinished hideMovie from firing its
		// SetActive(false) callback after the panel has reopened.
		DOTween.Kill(infoPanel.transform, false);
		vec3 = vec;
		gameObject.SetActive(true);
		infoPanel.transform.position = vec3;
		infoPanel.transform.localScale = Vector3.zero;
		// The move takes 0.08s, while the scale grows from 0 to 1.1 over 0.15s and then settles to
		// 1 over 0.1s.
		infoPanel.transform.DOMove(transform.position, 0.08f).SetEase(Ease.Linear);
		
		show(id);
		
		infoPanel.transform.DOScale(1.1f, 0.15f).SetEase(Ease.Linear).OnComplete(delegate(){
			infoPanel.transform.DOScale(1, 0.1f).SetEase(Ease.Linear);
		});
	}
	
	public void hideMovie() {
		DOTween.Kill(infoPanel.transform, false);
		infoPanel.transform.position = transform.position;
		infoPanel.transform.localScale = Vector3.one;
		infoPanel.transform.DOScale(1.1f, 0.1f).SetEase(Ease.Linear).OnComplete(delegate(){
			infoPanel.transform.DOMove(vec3, 0.08f).SetEase(Ease.Linear);
			infoPanel.transform.DOScale(0, 0.15f).OnComplete(delegate() {
				gameObject.SetActive(false);
			});
		});
	}
	
	public void show(int id) {
		
		// Stops the previous entry's countdown so it cannot keep writing to timeTxt.
		CancelInvoke("reduceTime");
		
		_id = id;
		gameObject.SetActive(true);
		HandleFormation(id);
		titleTxt.text = cacheInfo.name;
		// Shows "0/max" when the entry has no server record.
		levelTxt.text = string.Format("{0}/{1}", backInfo == null ? 0 : backInfo.level, cacheInfo.level_max);
		icon.spriteName = id.ToString();
		descTxt.text = cacheInfo.des;
		if (!string.IsNullOrEmpty(cacheInfo.max_des)) {
			activationTxt.gameObject.SetActive(true);
			maxDescTxt.text = cacheInfo.max_des;
		} else {
			activationTxt.gameObject.SetActive(false);
		}
		// Hides all three effect rows; showEffect turns back on only the rows whose type id is
		// nonzero, and the grid is then repositioned to close the gaps.
		effecTxt1.gameObject.SetActive(false);
		effecTxt2.gameObject.SetActive(false);
		effecTxt3.gameObject.SetActive(false);
		showEffect();
		effectGrid.Reposition();
		showCost();
		if (nextInfo != null) {
			timeTxt.text = StringUtil.timeFormat(nextInfo.cd);
		} else {
			timeTxt.text = "00:00:00";
		}
		// A nonzero expire means a timer is running; reduceTime runs once right away so the label
		// is correct before the first one-second repeat.
		if (backInfo != null && backInfo.expire != 0) {
			reduceTime();
			InvokeRepeating("reduceTime", 1, 1);
		}
		checkOpen();
		conditionTxt.gameObject.SetActive(isClose);
		// The speed-up button shows only while a timer runs. The upgrade button shows only when
		// the entry is unlocked, below max and not timing, and it is enabled only while checkFull
		// finds fewer than two timers.
		quickBtn.SetActive(backInfo != null && backInfo.expire != 0);
		okBtn.SetActive(!isClose && nextInfo != null && !quickBtn.activeSelf);
		okBtn.GetComponent<UIButton>().isEnabled = checkFull();
		// When unlocked but at max level, the first condition text is shown instead.
		if (isClose) {
			showCondition();
		} else if (nextInfo == null) {
			conditionTxt.gameObject.SetActive(true);
			conditionTxt.text = Manager.Language.GetString("Wow3ScienceAllpopupPanel.conditionTxt.1");
		}
	}
	
	/// <summary>
	/// Counts the entries in scienceList whose expire is nonzero and returns true below two: one
	/// running timer gives true, two give false.
	/// </summary>
	bool checkFull() {
		List<WorldWarData.ScienceInfo> list = new List<WorldWarData.ScienceInfo>();
		foreach(System.Collections.DictionaryEntry pair in Data.worldWar.scienceList) {
			int id = Convert.ToInt32(pair.Key.ToString());
			WorldWarData.ScienceInfo info = (WorldWarData.ScienceInfo)pair.Value;
			if (info.expire != 0) {
				list.Add(info);
			}
		}
		return list.Count < 2;
	}
	
	/// <summary>
	/// Level rows are keyed 10000 + 100*id + level: id 3 at level 2 reads row 10302 now and 10303
	/// next. With no record, the next row is start_level + 1.
	/// </summary>
	void HandleFormation(int id) {
		if (Data.worldWar.scienceList.ContainsKey(id)) {
			backInfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[id];
		} else {
			backInfo = null;
		}
		cacheInfo = (wow_city_science)Cache.WowCityScienceList[id];
		if (backInfo != null) {
			int nowLv = 10000 + 100 * id + backInfo.level;
			nowInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[nowLv];
		} else {
			nowInfo = null;
		}
		if (backInfo != null) {
			if (backInfo.level + 1 <= cacheInfo.level_max) {
				int nextLv = 10000 + 100 * id + (backInfo.level + 1);
				nextInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[nextLv];
			} else {
				nextInfo = null;
			}
		} else {
			int nextLv = 10000 + 100 * id + (cacheInfo.start_level + 1);
			nextInfo = (wow_city_science_level)Cache.WowCityScienceLevelList[nextLv];
		}
	}
	
	/// <summary>
	/// Three cases. With no record, each row goes from "0" to the next value. At max level, each
	/// row goes from the current value to "max". Otherwise each slot is driven by the next level's
	/// type id, and "0" is shown where the current level has no type in that slot.
	/// </summary>
	void showEffect() {
		if (nowInfo == null) {
			if (nextInfo.type_id_1 != 0) {
				showEffectTxt(effecTxt1, 0, "0", nextInfo.type_id_1, nextInfo.type_value_1);
			}
			if ( nextInfo.type_id_2 != 0) {
				showEffectTxt(effecTxt2, 0, "0", nextInfo.type_id_2, nextInfo.type_value_2);
			}
			if (nextInfo.type_id_3 != 0) {
				showEffectTxt(effecTxt3, 0, "0", nextInfo.type_id_3, nextInfo.type_value_3);
			}
		} else if (nextInfo == null) {
			if (nowInfo.type_id_1 != 0) {
				showEffectTxt(effecTxt1, nowInfo.type_id_1, nowInfo.type_value_1, 0, "max");
			}
			if ( nowInfo.type_id_2 != 0) {
				showEffectTxt(effecTxt2, nowInfo.type_id_2, nowInfo.type_value_2, 0, "max");
			}
			if (nowInfo.type_id_3 != 0) {
				showEffectTxt(effecTxt3, nowInfo.type_id_3, nowInfo.type_value_3, 0, "max");
			}
		} else {
			if (nextInfo.type_id_1 != 0) {
				if (nowInfo.type_id_1 != 0) {
					showEffectTxt(effecTxt1, nowInfo.type_id_1, nowInfo.type_value_1, nextInfo.type_id_1, nextInfo.type_value_1);
				} else {
					showEffectTxt(effecTxt1, 0, "0", nextInfo.type_id_1, nextInfo.type_value_1);
				}
			}
			if ( nextInfo.type_id_2 != 0) {
				if (nowInfo.type_id_2 != 0) {
					showEffectTxt(effecTxt2, nowInfo.type_id_2, nowInfo.type_value_2, nextInfo.type_id_2, nextInfo.type_value_2);
				} else {
					showEffectTxt(effecTxt2, 0, "0", nextInfo.type_id_2, nextInfo.type_value_2);
				}
			}
			if (nextInfo.type_id_3 != 0) {
				if (nowInfo.type_id_3 != 0) {
					showEffectTxt(effecTxt3, nowInfo.type_id_3, nowInfo.type_value_3, nextInfo.type_id_3, nextInfo.type_value_3);
				} else {
					showEffectTxt(effecTxt3, 0, "0", nextInfo.type_id_3, nextInfo.type_value_3);
				}
			}
		}
	}
	
	/// <summary>
	/// The description comes from id1's type, or from id2's when id1 is 0. translateValue passes
	/// values with type id 0 through unchanged, so "0" and "max" display as given.
	/// </summary>
	void showEffectTxt(UILabel effectTxt, int id1, string value1, int id2, string value2) {
		effectTxt.gameObject.SetActive(true);
		UILabel numTxt = effectTxt.transform.Find("numTxt").GetComponent<UILabel>();
		UILabel maxTxt = effectTxt.transform.Find("maxTxt").GetComponent<UILabel>();
		wow_science_type type = new wow_science_type();
		if (id1 == 0) {
			type = (wow_science_type)Cache.WowScienceTypeList[id2];
		} else {
			type = (wow_science_type)Cache.WowScienceTypeList[id1];
		}
		effectTxt.text = type.des;
		numTxt.text = translateValue(id1, value1);
		maxTxt.text = translateValue(id2, value2);
	}
	
	/// <summary>
	/// Formats a value by effect type. Type 1 with "5" gives "+5", type 20 gives "+5%", and type 4
	/// gives "-5%". Type 5 drops the first two characters. Types 9, 18 and 19 take "key:number"
	/// pairs and localize the key; type 9 also parses the number as a double. Any other type
	/// returns the value as it is.
	/// </summary>
	string translateValue(int type_id, string value) {
		if (type_id == 1 ||type_id == 3 ||type_id == 6 ||type_id == 7 ||type_id == 8 ||type_id == 10 ||type_id == 11 ||type_id == 12 ||type_id == 13 ||type_id == 17) {
			value = "+" + value;
		} else if (type_id == 20) {
			value = "+" + value + "%";
		} else if (type_id == 4 ||type_id == 14 ||type_id == 15) {
			value = "-" + value + "%";
		} else if (type_id == 5) {
			value = value.Substring(2);
		} else if (type_id == 9) {
			string[] strs = value.Split(':');
			double num = Convert.ToDouble(strs[1]);
			value = Manager.Language.GetString("Equip.type." + strs[0]) + "+" + num + "%";
		} else if (type_id == 19) {
			string[] strs = value.Split(':');
			value = Manager.Language.GetString("Resource." + strs[0]) + "+" + strs[1];
		} else if (type_id == 18) {
			string[] strs = value.Split(':');
			value = Manager.Language.GetString("Resource." + strs[0]) + "+" + strs[1];
		}
		return value;
	}
	
	/// <summary>
	/// Each resource label first shows a zero cost against the amount owned. The next level's cost
	/// items then overwrite it, and the owned amount is coloured by whether it covers the cost.
	/// Cost items other than iron, rock and wood are ignored.
	/// </summary>
	void showCost() {
		ironTxt.text = string.Format("[F4E034FF]0/[00FF00]{0}", StringUtil.formatCount(Data.role.iron));
		stoneTxt.text = string.Format("[F4E034FF]0/[00FF00]{0}", StringUtil.formatCount(Data.role.rock));
		woodTxt.text = string.Format("[F4E034FF]0/[00FF00]{0}", StringUtil.formatCount(Data.role.wood));
		if (nextInfo != null) {
			List<ItemInfo> _list = ResInfo.str2itemList(nextInfo.cost);
			for (int i = 0; i < _list.Count; i++) {
				ItemInfo item = _list[i];
				switch (item.sysid) {
				case "iron":
					ironTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(item.num)), (Data.role.iron >= Convert.ToInt32(item.num)) ? "[00FF00]" : "[FF0000]", StringUtil.formatCount(Data.role.iron));
					break;
				case "rock":
					stoneTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(item.num)), (Data.role.rock >= Convert.ToInt32(item.num)) ? "[00FF00]" : "[FF0000]", StringUtil.formatCount(Data.role.rock));
					break;
				case "wood":
					woodTxt.text = string.Format("[F4E034FF]{0}[-]/{1}{2}",StringUtil.formatCount(Convert.ToInt32(item.num)), (Data.role.wood >= Convert.ToInt32(item.num)) ? "[00FF00]" : "[FF0000]", StringUtil.formatCount(Data.role.wood));
					break;
				}
			}
		} else {
			// At max level there is no next cost, so "max" replaces the cost figure.
			ironTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}", StringUtil.formatCount(Data.role.iron));
			stoneTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}", StringUtil.formatCount(Data.role.rock));
			woodTxt.text = string.Format("[F4E034FF]max[-]/[00FF00]{0}", StringUtil.formatCount(Data.role.wood));
		}
	}
	
	/// <summary>
	/// Remaining time is expire minus local_time: with expire 1000 and local_time 940, the label
	/// shows 60 seconds. At zero or below, the label reads zero and the repeat stops. This relies
	/// on backInfo being non-null, which show ensures before starting the repeat.
	/// </summary>
	void reduceTime() {
		countTime = backInfo.expire - Data.role.local_time;
		if (countTime > 0) {
			timeTxt.text = StringUtil.timeFormat(countTime);
		} else {
			timeTxt.text = "00:00:00";
			CancelInvoke("reduceTime");
		}
	}
	
	/// <summary>
	/// Only an entry with no record and a non-empty open_condition can be locked. The condition is
	/// "id:level" pairs separated by ';'. With "2:3;5:1", the entry stays locked if entry 2 is
	/// missing or below level 3, or if entry 5 is missing or below level 1.
	/// </summary>
	void checkOpen() {
		isClose = false;
		if (!string.IsNullOrEmpty(cacheInfo.open_condition) && backInfo == null) {
			string[] _open_condition = cacheInfo.open_condition.Split(';');
			for (int i = 0; i < _open_condition.Length; i++) {
				string[] _conditon = _open_condition[i].Split(':');
				int reqId = Convert.ToInt32(_conditon[0]);
				int reqLv = Convert.ToInt32(_conditon[1]);
				
				WorldWarData.ScienceInfo reqInfo = null;
				if (Data.worldWar.scienceList.ContainsKey(reqId)) {
					reqInfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[reqId];;
				}
				
				if (reqInfo == null || (reqInfo != null && reqInfo.level < reqLv)) {
					isClose = true;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// The first pair fills the localized template with its name and level; each later pair is
	/// appended as " nameLv.n". Every pair is listed, including those already met.
	/// </summary>
	void showCondition() {
		string txt = string.Empty;
		string[] _open_condition = cacheInfo.open_condition.Split(';');
		for (int i = 0; i < _open_condition.Length; i++) {
			string[] _conditon = _open_condition[i].Split(':');
			int reqId = Convert.ToInt32(_conditon[0]);
			int reqLv = Convert.ToInt32(_conditon[1]);
			
			wow_city_science reqInfo = (wow_city_science)Cache.WowCityScienceList[reqId];
			
			if (i == 0) {
				txt = string.Format(Manager.Language.GetString("Wow3ScienceAllpopupPanel.conditionTxt.2"), reqInfo.name, reqLv);
			} else {
				txt += string.Format(" {0}Lv.{1}", reqInfo.name, reqLv);
			}
		}
		conditionTxt.text = txt;
	}
}
