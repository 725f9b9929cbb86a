/*
 * Lists the gold sign-in days in a scroll view and, while enabled, listens for sign replies. A
 * reply marks the row stored in signItem as signed (state 4), redraws it and repositions the list.
 */
using UnityEngine;
using static Debuger;

public class ActGoldSignPanel : BaseMonoBehaviour {
	public ActGoldSignScrollView scrollView;

	public ActGoldSignItem signItem;

	private void OnEnable(){
		if (Socket) {
			Socket.addCallBack (CMD.ActGoldSign_sign, OnSign);
		}
	}

	private void OnDisable(){
		if (Socket) {
			Socket.removeCallBack (CMD.ActGoldSign_sign, OnSign);
		}
	}

	private void OnSign(LitJson.JsonData msg) {
		signItem._info.state = 4;
		signItem.show (signItem._info);
		scrollView.Reposition ();
	}

	public void show() {
		this.gameObject.SetActive (true);
		scrollView.removeItems ();
		for (int i = 0; i < Data.activity.goldSign.signList.Count; i++) {
			scrollView.addItem (Data.activity.goldSign.signList [i]);
		}
		scrollView.Reposition ();
	}

}
