/*
 * One day of a login-reward list, with a free claim (type 1) and a month claim (type 2). In show,
 * a buyed of "1" or "3" marks the free claim as taken and "2" or "3" the month claim. show turns
 * that code and the unlocked and month-eligible flags into button states. CheckCanGet then derives
 * canGet and rewrites _buyed from those buttons, and the panel's ArrangeShow reads them. A click
 * hides its button at once and sends the reward request for that day and type.
 */
using UnityEngine;
using LitJson;

public class ColorDiamondWelfareItem : BaseMonoBehaviour {
	public ItemBox coinBox, goldBox;
	public UIButton freeSignBtn, monthSignBtn;

	public so_many_gold _info;
	public string _buyed;
	public bool _canShow, canGet;

	public UILabel titleTxt, get1Txt, get2Txt;

	UILabel freesignTxt, signedTxt, monthTxt, monthsignedTxt;

	void InitPanel () {
		freesignTxt = transform.FindChild ("left/signBtn/freesignTxt").GetComponent<UILabel> ();
		signedTxt = transform.FindChild ("left/signedTxt").GetComponent<UILabel> ();
		monthTxt = transform.FindChild ("right/signBtn/monthTxt").GetComponent<UILabel> ();
		monthsignedTxt = transform.FindChild ("right/monthsignedTxt").GetComponent<UILabel> ();
		InitDefaultUIlabel ();
	}
	
	void InitDefaultUIlabel () {
		freesignTxt.text = Manager.Language.GetString ("ColorDiamondWelfareItem.freesignTxt", string.Empty);
		signedTxt.text = Manager.Language.GetString ("ColorDiamondWelfareItem.signedTxt", string.Empty);
		monthTxt.text = Manager.Language.GetString ("ColorDiamondWelfareItem.monthTxt", string.Empty);
		monthsignedTxt.text = Manager.Language.GetString ("ColorDiamondWelfareItem.signedTxt", string.Empty);
	} 

	public void Awake () {
		InitPanel ();
		UIEventListener.Get (freeSignBtn.gameObject).onClick = onClick;
		UIEventListener.Get (monthSignBtn.gameObject).onClick = onClick;
	}

	public void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// The button is hidden before the server answers. CheckCanGet refreshes canGet and _buyed
		// so that the ArrangeShow run by the reward reply sees the claim.
		if (go == freeSignBtn.gameObject) {
			freeSignBtn.gameObject.SetActive (false);
			freeSignBtn.isEnabled = false;
			get1Txt.gameObject.SetActive (true);
			CheckCanGet ();
			JsonData data1 = new JsonData ();
			data1 ["day"] = _info.day;
			data1 ["type"] = 1;
			Socket.Send (CMD.ActManyGold_reward, data1);
		} else if (go == monthSignBtn.gameObject) {
			monthSignBtn.gameObject.SetActive (false);
			monthSignBtn.isEnabled = false;
			get2Txt.gameObject.SetActive (true);
			CheckCanGet ();
			JsonData data2 = new JsonData ();
			data2 ["day"] = _info.day;
			data2 ["type"] = 2;
			Socket.Send (CMD.ActManyGold_reward, data2);
		}
	}

	public void show (so_many_gold info, string buyed, bool canShow, bool canGetMonth) {
		// The default name is 1000 plus the day (day 5 gives "1005"), and ArrangeShow may rename
		// it.
		gameObject.name = (1000 + info.day).ToString ();
		_info = info;
		_buyed = buyed;
		_canShow = canShow;

		titleTxt.text = string.Format (Manager.Language.GetString ("ColorDiamondWelfareItem.titleTxt", string.Empty), info.day);

		ItemInfo item1 = ResInfo.str2item (info.normal_reward);
		ItemInfo item2 = ResInfo.str2item (info.super_reward);

		coinBox.show (item1, true);
		coinBox.icon.transform.localScale = new Vector3 (.8f, .8f);
		goldBox.show (item2, true);
		goldBox.icon.transform.localScale = new Vector3 (.8f, .8f);

		if (canShow) {
			if (canGetMonth) {
				if (buyed == "0") {
					freeSignBtn.gameObject.SetActive (true);
					freeSignBtn.isEnabled = true;
					get1Txt.gameObject.SetActive (false);
					monthSignBtn.gameObject.SetActive (true);
					monthSignBtn.isEnabled = true;
					get2Txt.gameObject.SetActive (false);
				} else {
					// For example, buyed "1" hides the free button and shows get1Txt, while the
					// month button stays visible and enabled.
					freeSignBtn.gameObject.SetActive (!(buyed == "1" || buyed == "3"));
					freeSignBtn.isEnabled = !(buyed == "1" || buyed == "3");
					get1Txt.gameObject.SetActive (buyed == "1" || buyed == "3");
					monthSignBtn.gameObject.SetActive (!(buyed == "2" || buyed == "3"));
					monthSignBtn.isEnabled = !(buyed == "2" || buyed == "3");
					get2Txt.gameObject.SetActive (buyed == "2" || buyed == "3");
				}
			} else {
				if (buyed == "0") {
					freeSignBtn.gameObject.SetActive (true);
					freeSignBtn.isEnabled = true;
					get1Txt.gameObject.SetActive (false);
					monthSignBtn.gameObject.SetActive (true);
					monthSignBtn.isEnabled = true;
					get2Txt.gameObject.SetActive (false);
				} else {
					freeSignBtn.gameObject.SetActive (!(buyed == "1" || buyed == "3"));
					freeSignBtn.isEnabled = !(buyed == "1" || buyed == "3");
					get1Txt.gameObject.SetActive (buyed == "1" || buyed == "3");
					monthSignBtn.gameObject.SetActive (!(buyed == "2" || buyed == "3"));
					monthSignBtn.isEnabled = !(buyed == "2" || buyed == "3");
					get2Txt.gameObject.SetActive (buyed == "2" || buyed == "3");
				}
				// Without month eligibility the month button stays visible but cannot be clicked.
				monthSignBtn.isEnabled = false;
			}
		} else {
			// A day that is not yet reached shows both buttons, both disabled.
			freeSignBtn.gameObject.SetActive (true);
			freeSignBtn.isEnabled = false;
			get1Txt.gameObject.SetActive (false);
			monthSignBtn.gameObject.SetActive (true);
			monthSignBtn.isEnabled = false;
			get2Txt.gameObject.SetActive (false);
		}
		CheckCanGet ();
	}

	/// <summary>
	/// When either button is visible, canGet is true if either button is enabled. _buyed becomes
	/// "1" if the free button is hidden, "2" if the month button is hidden, and "0" if both are
	/// visible; with both hidden it is "3" and canGet is false. After a free click on a fresh day,
	/// canGet stays true and _buyed becomes "1".
	/// </summary>
	void CheckCanGet () {
		if (freeSignBtn.gameObject.activeSelf || monthSignBtn.gameObject.activeSelf) {
			if (freeSignBtn.isEnabled || monthSignBtn.isEnabled) {
				canGet = true;
			} else {
				canGet = false;
			}
			if (!freeSignBtn.gameObject.activeSelf) {
				_buyed = "1";
			} else if (!monthSignBtn.gameObject.activeSelf) {
				_buyed = "2";
			} else {
				_buyed = "0";
			}
		} else {
			canGet = false;
			_buyed = "3";
		}
	}
}
