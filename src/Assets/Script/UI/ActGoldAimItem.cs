/*
 * Shows one gold sign row, either a goal entry or a recharge entry, with its progress, up to five
 * reward boxes and a claim button. A click records this row in ActGoldAimPanel.item and sends the
 * claim request. The panel's reply handler then marks the stored info claimed and calls show on
 * this row again.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class ActGoldAimItem : BaseMonoBehaviour {

	public UILabel nameTxt;
	public UILabel numTxt;
	public UIButton getBtn;
	public GameObject getedTxt;
	public Transform Grid;
	public ActivityData.GoldSignActive activeInfo;
	public ActivityData.GoldSignRecharge rechargeInfo;
	public ActGoldAimPanel aimPanel;

	private UILabel getedTxt1;
	private UILabel getTxt;
	private List<ItemBox> boxList;
	/// <summary>
	/// Guards the one-time setup in Awake, because show calls Awake itself when the row has not
	/// woken yet.
	/// </summary>
	private bool initAwake = false;

	void Awake() {
		getedTxt1 = transform.FindChild("getedTxt").GetComponent<UILabel>();
		getTxt = transform.FindChild("getBtn/Label").GetComponent<UILabel>();

		getedTxt1.text = Manager.Language.GetString("BtnGeted");
		getTxt.text = Manager.Language.GetString("BtnGet");

		if (initAwake) {
			return;
		}

		boxList = new List<ItemBox>();
		// Boxes are looked up by the names ItemBox1 to ItemBoxN, N being the Grid's child count,
		// so every child must be named that way.
		for (int i = 1;i <= Grid.childCount;i ++) {
			ItemBox box = Grid.transform.FindChild(string.Format("ItemBox{0}",i)).GetComponent<ItemBox>();
			boxList.Add(box);
		}
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;

		initAwake = true;
	}
	private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == getBtn.gameObject) {
			if (activeInfo != null) {
				aimPanel.item = this;
				JsonData msg = new JsonData();
				// The entry id is sent under the key int; when both infos are set, only the goal
				// entry is claimed.
				msg["int"] = (JsonData)activeInfo.id;
				Socket.Send(CMD.ActGoldSign_gift,msg);
			}
			else if (rechargeInfo != null) {
				aimPanel.item = this;
				JsonData msg = new JsonData();
				msg["int"] = (JsonData)rechargeInfo.id;
				Socket.Send(CMD.ActGoldSign_recharge,msg);	}
		}
	}
	public void show(ActivityData.GoldSignActive info) {
		if (!initAwake) {
			Awake();
		}
		gameObject.SetActive(true);
		activeInfo = info;
		nameTxt.text = info.desc;
		// At or above max the label shows max/max in green, so num 12 of max 10 reads 10/10; below
		// max it shows num/max in red.
		numTxt.text = info.num >= info.max ? string.Format ("[00FF00]{0}/{1}",info.max,info.max) : string.Format ("[FF0000]{0}/{1}",info.num,info.max);
		getBtn.gameObject.SetActive(false);
		getedTxt.SetActive(false);
		numTxt.gameObject.SetActive(true);
		int tempItemSize=0;
		switch (info.state) {
		case 0://不能领取
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = false;
			tempItemSize = 2000+info.id;
			break;
		case 1://能领取
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = true;
			tempItemSize = 1000+info.id;
			break;
		case 2://已经领取
			getedTxt.SetActive(true);
			tempItemSize = 3000+info.id;
			break;
		default:
			break;
		}
		// The row name encodes state then id: claimable rows get 1000 + id, locked 2000 + id,
		// claimed 3000 + id. So id 7 when claimable is named 1007, and an unknown state leaves 0.
		gameObject.name = tempItemSize.ToString();
		for (int i = 0;i < boxList.Count;i ++) {
			boxList[i].gameObject.SetActive(false);
		}
		// All boxes are hidden first, then at most the first five rewards are shown and later
		// entries are dropped.
		List<ItemInfo> temp = ResInfo.str2itemList(info.res);
		for (int i = 0;i < temp.Count;i ++) {
			if (i < 5) {
				boxList[i].show(temp[i],true);
				boxList[i].gameObject.SetActive(true);
			}
		}
	}
	public void show(ActivityData.GoldSignRecharge info) {
		if (!initAwake) {
			Awake();
		}
		gameObject.SetActive(true);
		rechargeInfo = info;
		pay_info payInfo = (pay_info)Cache.PayInfo[info.pay_id];
		// Recharge rows show the amount in the name instead of progress, so numTxt stays hidden.
		nameTxt.text = string.Format(Manager.Language.GetString("ActGoldAimItem.nameTxt"),info.amount);
		getBtn.gameObject.SetActive(false);
		getedTxt.SetActive(false);
		numTxt.gameObject.SetActive(false);
        int tempItemSize1 = 0;
		switch (info.state) {
		case 0://不能领取
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = false;
			tempItemSize1 = 2000+info.id;
			break;
		case 1://能领取
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = true;
			tempItemSize1 = 1000+info.id;
			break;
		case 2://已经领取
			getedTxt.SetActive(true);
			tempItemSize1 = 3000+info.id;
			break;
		default:
			break;
		}
		gameObject.name = tempItemSize1.ToString();
		for (int i = 0;i < boxList.Count;i ++) {
			boxList[i].gameObject.SetActive(false);
		}
		List<ItemInfo> temp = ResInfo.str2itemList(info.res);
		for (int i = 0;i < temp.Count;i ++) {
			if (i < 5) {
				boxList[i].show(temp[i],true);
				boxList[i].gameObject.SetActive(true);
			}
		}
	}
}
