/*
 * Sets up the fortress world map of nine area buttons and shows the player's unlocked areas. Awake
 * finds each area under bg1, wires its click, writes a default 1–30 level range and hides it,
 * keeping it in maps under its number 1–9. Each time the panel is enabled, every area from the
 * opened area's area_id down to 1 is shown, and only the current adventure area gets the fight
 * marker. Clicking an area opens selectPanel for that area number.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

/**
 * 世界地图格局 
 * **/
public class WorldPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public WorldSelectPanel selectPanel;

	/// <summary>
	/// Area number (1–9) to its map GameObject; filled once in Awake and read by showMapState.
	/// </summary>
	public Hashtable maps;

    public void Awake()
    {
        UIEventListener.Get(backBtn).onClick = onClick;
		maps = new Hashtable ();

		string lvStr = "Lv.";
		if(GlobalTools.isBanshu){
			lvStr = Manager.Language.GetString("PlayerItem.lvStr"); 
		}

		for (int i = 1; i < 10; i++) {
			// Path is always under bg1; children are named m1..m9, and onMapClick relies on that
			// name.
			GameObject map = gameObject.transform.FindChild ("bg" + 1 + "/m" + i).gameObject;
			UIEventListener.Get (map).onClick = onMapClick;

			UILabel lvTxt = map.transform.FindChild ("levelTxt").gameObject.GetComponent<UILabel> ();
			lvTxt.text = "(" + lvStr + 1 + " ~ " + lvStr + 30 + ")";

			map.SetActive (false);
			maps.Add (i, map);
		}
    }

	public void OnEnable(){

		if (Data.adventure.Init) {

			main nowMain = (main)Cache.mainList[Data.adventure.openid];
			// Areas above the opened area_id are never shown here, so they stay hidden from Awake.
			for(int i=nowMain.area_id;i>=1;i--){
				if(Data.adventure.nowMain.area_id==i){
					showMapState(i,1);
				}else{
					showMapState(i,2);
				}
			}
		}

		if(Socket){
			Socket.addCallBack(CMD.RoleExplore_start,onStartBack);
		}
	}

	public void OnDisable(){
		if(Socket){
			Socket.removeCallBack(CMD.RoleExplore_start,onStartBack);
		}
	}

	void onStartBack(JsonData msg){
		
	}

	void onMapClick(GameObject go){
		// Drops the leading "m" from the object name, e.g. "m3" gives area 3.
		int areaID = Convert.ToInt32 (go.name.Substring (1));
		selectPanel.show (areaID);
	}

    void onClick(GameObject go)
    {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		main.showIndexPanel();
    }

	void showMapState(int areaId,int state){
		main  tempMain =  Data.adventure.getAreaInfo(areaId);
		// A Hashtable lookup on a missing key yields null, so area numbers outside 1–9 return
		// below with no change.
		GameObject map = (GameObject)maps [areaId];

		if(map == null){
			return;
		}

		GameObject fightSp = map.transform.FindChild ("fight").gameObject;

		UILabel lvTxt = map.transform.FindChild ("levelTxt").gameObject.GetComponent<UILabel> ();
		string lvStr = "Lv.";
		if(GlobalTools.isBanshu){
			lvStr = Manager.Language.GetString("PlayerItem.lvStr"); 
		}

		// State 0 hides the area, 1 shows it with the fight marker, any other value shows it
		// without; level_fit is read as "min,max", e.g. "10,20" gives "(Lv.10 ~ Lv.20)".
		if(state==0)
		{
			map.SetActive(false);
		}else if(state == 1)
		{
			map.SetActive(true);
			fightSp.SetActive(true);
			string[] levelFit = StringUtil.Split(tempMain.level_fit,",");
			lvTxt.text = "("+lvStr+levelFit[0]+" ~ "+lvStr+levelFit[1]+")";
		}else
		{
			string[] levelFit = StringUtil.Split(tempMain.level_fit,",");
			lvTxt.text = "("+lvStr+levelFit[0]+" ~ "+lvStr+levelFit[1]+")";
			map.SetActive(true);
			fightSp.SetActive(false);
		}
	}

}
