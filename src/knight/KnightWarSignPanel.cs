/*
 * Sign-up panel that lists one row per area tier and a countdown to the apply deadline. Closing
 * returns to the first panel. A successful apply reply, handled only while the panel is enabled,
 * sets check to 1 and moves on to the land panel.
 */
using System.Collections.Generic;

using UnityEngine;
using LitJson;
using DG.Tweening;

public class KnightWarSignPanel : BaseMonoBehaviour {


	public GameObject closeBtn;
	
	public Transform items;

	private List<KnightWarSignItem> itemList;
	public KnightWarPanel knightWarPanel;

	public UILabel timeTxt;
	private UILabel defaultTxt;
	private UILabel tipTxt;
	private void InitPanel(){

		defaultTxt = transform.Find("bg/Label1").GetComponent<UILabel>();
		tipTxt = transform.Find("tipTxt").GetComponent<UILabel>();
		defaultTxt.text = Manager.Language.GetString("KnightWarSignPanel.defaultTxt");
		tipTxt.text = Manager.Language.GetString("KnightWarSignPanel.tipTxt");

	}

	// Use this for initialization
	void Awake () {

		itemList = new List<KnightWarSignItem>();
		// Children must be named item1 to itemN, one for each child of items.
		for (int i=0; i < items.childCount; i++) {
			KnightWarSignItem item = items.Find(string.Format("item{0}",i+1)).GetComponent<KnightWarSignItem>();
			itemList.Add(item);
		}

		InitPanel();

		UIEventListener.Get (closeBtn).onClick = onClick;

	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (go == closeBtn) {

			gameObject.SetActive(false);
			knightWarPanel.showFirstPanel();

		}

	}

	void OnEnable () 
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.KingWar_apply,OnApply);

		}
	}
	
	void OnDisable () 
	{	
		if(Socket)
		{
			Socket.removeCallBack(CMD.KingWar_apply,OnApply);
		}
	}

	private void OnApply(JsonData msg){
		gameObject.SetActive(false);
		Data.kingwar.check = 1;
		knightWarPanel.showLandPanel();
	}


	public void show(){
		gameObject.SetActive(true);
		// areaInfoList must not be longer than the number of item rows, and rows beyond its length
		// keep their previous content.
		for (int i = 0; i < Data.kingwar.area.areaInfoList.Count; i++) {
			itemList[i].show(Data.kingwar.area.areaInfoList[i]);
		}

		// The old timer is cancelled first so repeated show() calls do not stack. reduceTime runs
		// once immediately so the label is filled before the first one-second tick.
		CancelInvoke("reduceTime");
		reduceTime();
		InvokeRepeating("reduceTime",1,1);
	}

	private void reduceTime(){
		// Remaining seconds are the deadline minus local time. At zero the time is still shown;
		// once it is negative, the label switches to a fixed text and the timer stops.
		int dTime = Data.kingwar.apply_end_time - Data.role.local_time;
		if(dTime >= 0){
			timeTxt.text = StringUtil.timeFormat(dTime,true,true);
		}
		else{
			timeTxt.text = Manager.Language.GetString("KnightWarSignPanel.timeTxt");
			CancelInvoke("reduceTime");
		}
	}
}
