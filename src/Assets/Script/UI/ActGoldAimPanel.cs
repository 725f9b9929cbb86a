/*
 * Lists gold sign rows and applies claim replies. The clicked ActGoldAimItem stores itself in
 * item, then OnGift or OnRecharge sets that row's state to 2, redraws it and repositions the list.
 * show(1) lists goal entries and show(2) recharge entries.
 */
using UnityEngine;
using LitJson;
public class ActGoldAimPanel : BaseMonoBehaviour {

	public ActGoldAimScrollView scrollView;
	public ActGoldAimItem item;

	void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.ActGoldSign_gift,OnGift);
			Socket.addCallBack(CMD.ActGoldSign_recharge,OnRecharge);
		}
	}
	void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.ActGoldSign_gift,OnGift);
			Socket.removeCallBack(CMD.ActGoldSign_recharge,OnRecharge);
		}
	}
	private void OnGift(JsonData msg) {
		item.activeInfo.state = 2;
		item.show(item.activeInfo);
		scrollView.Reposition();
	}
	private void OnRecharge(JsonData msg) {
		item.rechargeInfo.state = 2;
		item.show(item.rechargeInfo);
		scrollView.Reposition();
	}
	/// <summary>
	/// Any other type only activates the panel.
	/// </summary>
	public void show(int type) {
		gameObject.SetActive(true);
		if (type == 1) {
			scrollView.removeItems();
			for (int i = 0;i < Data.activity.goldSign.activeList.Count;i ++) {
				scrollView.addItem(Data.activity.goldSign.activeList[i]);
			}
			scrollView.Reposition();
		}
		else if (type == 2) {
			scrollView.removeItems();
			for (int i = 0;i < Data.activity.goldSign.rechargeList.Count;i ++) {
				scrollView.addItem(Data.activity.goldSign.rechargeList[i]);
			}
			scrollView.Reposition();
		}
	}
}
