/*
 * Displays one science entry, whose id comes from this object's name. show combines server
 * progress from Data.worldWar.scienceList with static data from Cache.WowCityScienceList, and runs
 * a one-second cooldown countdown. checkOpen uses the cacheInfo set by show, so it must be called
 * after show.
 */
using UnityEngine;
using System;

public class Wow3ScienceDetailItem: BaseMonoBehaviour {
	UILabel levelTxt;
	UILabel cdTxt;
	UILabel nameTxt;
	public int id;
	public WorldWarData.ScienceInfo backInfo;
	public wow_city_science cacheInfo;
	bool initAwake = false;
	
	/// <summary>
	/// The initAwake flag lets show call Awake directly without repeating the lookups.
	/// </summary>
	void Awake() {
		if (initAwake) {
			return;
		}
		levelTxt = transform.Find("levelTxt").GetComponent<UILabel>();
		cdTxt = transform.Find("cdTxt").GetComponent<UILabel>();
		nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
		
		// Everything after the first four characters of the name must parse as an integer; for
		// example, "item12" gives 12. Any other suffix throws.
		id = System.Convert.ToInt32(name.Substring(4));
		
		initAwake = true;
	}
	
	public void show() {
		if (!initAwake) {
			Awake();
		}
		if (Data.worldWar.scienceList.ContainsKey(id)) {
			backInfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[id];
		} else {
			backInfo = null;
		}
		cacheInfo = (wow_city_science)Cache.WowCityScienceList[id];
		
		nameTxt.text = cacheInfo.name;
		
		if (backInfo != null) {
			levelTxt.text = string.Format("{0}/{1}", backInfo.level, cacheInfo.level_max);
			if (backInfo.expire != 0) {
				cdTxt.gameObject.SetActive(true);
				// Calling reduceTime at once fills the label immediately instead of leaving it
				// blank for the first second.
				reduceTime();
				InvokeRepeating("reduceTime", 1f, 1);
			} else {
				cdTxt.gameObject.SetActive(false);
			}
		} else {
			levelTxt.text = string.Format("0/{0}", cacheInfo.level_max);
		}
	}
	
	void reduceTime() {
		// For example, expire 1000 and local_time 940 give 60 for timeFormat. Once time goes
		// negative, the label shows zeros and the repeat stops.
		int time = backInfo.expire - Data.role.local_time;
		if (time >= 0) {
			cdTxt.text = StringUtil.timeFormat(time);
		} else {
			cdTxt.text = "00:00:00";
			CancelInvoke("reduceTime");
		}
	}

	/// <summary>
	/// open_condition lists "id:level" pairs separated by ';'. For example, "3:2;5:1" needs science
	/// 3 at level 2 or above and science 5 at level 1 or above. This method returns itself only for
	/// an entry without server progress whose every prerequisite is met; otherwise it returns null.
	/// </summary>
	public Wow3ScienceDetailItem checkOpen() {
		if (!string.IsNullOrEmpty(cacheInfo.open_condition) && backInfo == null) {
			string[] _open_condition = cacheInfo.open_condition.Split(';');
			int openCount = 0;
			for (int i = 0; i < _open_condition.Length; i++) {
				string[] _conditon = _open_condition[i].Split(':');
				int reqId = System.Convert.ToInt32(_conditon[0]);
				int reqLv = System.Convert.ToInt32(_conditon[1]);
				
				WorldWarData.ScienceInfo reqInfo = null;
				if (Data.worldWar.scienceList.ContainsKey(reqId)) {
					reqInfo = (WorldWarData.ScienceInfo)Data.worldWar.scienceList[reqId];;
				}
				
				if (reqInfo != null && reqInfo.level >= reqLv) {
					openCount += 1;
				}
			}
			if (openCount == _open_condition.Length) {
				return this;
			}
		}
		return null;
	}
}
