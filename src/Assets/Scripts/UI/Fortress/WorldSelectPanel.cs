/*
 * Shows the stages of one world area in a ten-slot grid and lets the player page between areas or
 * enter a stage. show(count) sends a stage-list request for the area, then fills the slots from
 * local adventure data and records each stage id against its WorldItem in maps. The list reply
 * looks up those ids to draw stars, and a start reply switches the current adventure and returns
 * to the index panel. Paging is bounded by 1 and by the area_id of the opened main entry.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class WorldSelectPanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public UILabel title;
    public UILabel levelTxt;
    public UIGrid grid;
    public UIButton leftBtn;
    public UIButton rightBtn;

	/// <summary>
	/// Stage id to the WorldItem showing it; rebuilt by every show call.
	/// </summary>
	Hashtable maps;

	/// <summary>
	/// Area number currently shown; set by show and used for paging.
	/// </summary>
	int nowCount;

    public void Awake()
    {

        // The grid has ten slots named worldItem0..worldItem9, matching the loop in show.
        for (int i = 0; i < 10; i++)
        {
			GameObject worldItem = grid.transform.FindChild ("worldItem" + i).gameObject;
			UIEventListener.Get (worldItem).onClick = onItemClick;
        }

		UIEventListener.Get (leftBtn.gameObject).onClick = onClick;
		UIEventListener.Get (rightBtn.gameObject).onClick = onClick;
		UIEventListener.Get (backBtn).onClick = onClick;
		maps = new Hashtable ();
    }

	public void OnEnable(){
		if(Socket!=null){
			Socket.addCallBack(CMD.RoleExplore_start,callback);
			Socket.addCallBack(CMD.RoleExplore_getlist,listCallback);
		}
	}

	public void OnDisable(){
		if(Socket!=null){
			Socket.removeCallBack(CMD.RoleExplore_start,callback);
			Socket.removeCallBack(CMD.RoleExplore_getlist,listCallback);
		}
	}
        
	void listCallback(JsonData msg){
		// Each key is a stage id as text and each value is its star string; a null value clears
		// the stars.
		IDictionary list = msg ["data"] ["list"];
		foreach (DictionaryEntry item in list) {
			WorldItem obj = (WorldItem)maps[System.Convert.ToInt32(item.Key.ToString())];

			if(item.Value != null){
				string star = item.Value.ToString ();
				obj.showStar (star);
			}else{
				obj.showStar (string.Empty);
			}
		}
	}

	//进入关卡请求返回
	void callback(JsonData msg){
		Data.adventure.changeCurrent (msg["data"]);
		main.showIndexPanel ();
		BaseMonoBehaviour.main.adventrue.show ();
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		// The arrows are swapped: leftBtn moves to the next area and rightBtn to the previous one.
		if(go==leftBtn.gameObject){//右边  //UI方向反转了
			main tempMain = CacheData.Instance.mainList[Data.adventure.openid] as main;
			// Stops at the opened area, e.g. with area_id 3 and nowCount 3 a tip is shown instead
			// of area 4.
			if(nowCount>=tempMain.area_id){
				Tip.show(Manager.Language.GetString("WorldSelectPanel.Tip1"),20);
				return;
			}
			show(nowCount+1);
		}else if(go==rightBtn.gameObject){//左边
			if(nowCount<=1){
				Tip.show(Manager.Language.GetString("WorldSelectPanel.Tip2"),20);
				return;
			}
			show(nowCount - 1);
		}else{
			gameObject.SetActive(false);
		}
	}
        
	void onItemClick(GameObject go){

		SoundUtils.PlaySFX (SoundUtils.effect.click);
		WorldItem item = go.GetComponent<WorldItem> ();

		// The stage already entered just closes the selector; any other stage goes through
		// checkEnterMap with its id.
		if(item.id == BaseMonoBehaviour.Data.adventure.id){//如果是已进入关卡
			gameObject.SetActive(false);
			main.showIndexPanel();
		}else{
			JsonData sendData = new JsonData();
			sendData["id"] = item.id;
			BaseMonoBehaviour.main.adventrue.checkEnterMap(sendData);
		}
    }

	public void show(int count){
		nowCount = count;

		JsonData sendData = new JsonData ();
		sendData ["areaid"] = count;
		Socket.Send (CMD.RoleExplore_getlist, sendData, null);

		ArrayList list = Data.adventure.getMapList(count);
		int listLen = list.Count;
		// An area with no local stages leaves the panel as it was and shows a tip formatted with
		// the area number.
		if(list.Count>0){
			gameObject.SetActive(true);
			maps.Clear();
			// Slots past the list length are hidden, so an area with 4 stages shows
			// worldItem0..worldItem3.
			for (int i = 0; i < 10; i++) {
				GameObject worldItem = grid.transform.FindChild ("worldItem" + i).gameObject;//物体
				WorldItem world = worldItem.GetComponent<WorldItem> ();//脚本组件

				if (i >= listLen){
					worldItem.SetActive(false);//根据列表大小开关物体
				}else{
					worldItem.SetActive(true);
					main tempMain = (main)list[i]; 
					world.show(tempMain);
					maps.Add(tempMain.id,world);
				}
			}
			
			grid.Reposition();//重新排列

		}else{
			Tip.show((string.Format(Manager.Language.GetString("WorldSelectPanel.Tip3"),count)),20);
		}
    }

}
