/*
 * Confirmation dialog that sends a Union_position request setting a member's pos to 1. show()
 * stores the member uid and opens the dialog with OK disabled and the error mark hidden.
 * Submitting the input runs check(), which enables OK only when the text parses as the integer 8.
 * OK sends uid and pos, then closes; cancel only closes.
 */
using LitJson;
using liteGame;
using UnityEngine;

public class KnightLeaderTipPanel : BaseMonoBehaviour {
	private UILabel determineTxt ;
	private UILabel cancelTxt ;
	private UILabel describeTxt ;
	private UILabel titleTxt ;
	private UILabel errorSign1 ;

	private void InitPanel () {
		determineTxt = transform.FindChild ("OrangeBtn/determineTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild ("SkyBtn/cancelTxt").GetComponent<UILabel>();
		describeTxt = transform.FindChild ("describeTxt").GetComponent<UILabel>();
		titleTxt = transform.FindChild ("Sprite/titleTxt").GetComponent<UILabel>();
		errorSign1 = transform.FindChild ("errorSign").GetComponent<UILabel>();
		InitDefaultUIlabel ();
	}
	private void InitDefaultUIlabel() {
		determineTxt.text = Manager.Language.GetString("BtnEnsure");
		cancelTxt.text = Manager.Language.GetString("KnightTipPanel.cancelTxt");
		describeTxt.text = Manager.Language.GetString("KnightLeaderTipPanel.describeTxt");
		titleTxt.text = Manager.Language.GetString("KnightLeaderTipPanel.titleTxt");
		errorSign1.text = Manager.Language.GetString("KnightLeaderTipPanel.errorSign");
	}
	public void Awake () {
		InitPanel ();
		UIEventListener.Get (okBtn).onClick = onClick ;
		UIEventListener.Get (cancelBtn).onClick = onClick ;
		// check runs when the input is submitted, not on each keystroke, so the OK state changes
		// only on submit.
		EventDelegate.Add (answerTxt.onSubmit , check);
	}

	private void onClick (GameObject go) {
		if (go == okBtn) {
			JsonData jd = new JsonData ();
			jd["uid"] = _uid;
			jd["pos"] = 1;
			Socket.Send (CMD.Union_position , jd);
			gameObject.SetActive (false);
		} else if (go == cancelBtn) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Written by check() through TryParse.
	/// </summary>
	int answer ;
	string _uid;
	
	#region extends
	public UIInput answerTxt ;
	public UILabel questionTxt ;
	public GameObject errorSign ;
	public GameObject okBtn ;
	public GameObject cancelBtn ;
	#endregion
	public void show (string uid) {
		_uid = uid;
		gameObject.SetActive(true);
		// Each show() resets OK to disabled and hides the error mark, so an earlier correct answer
		// does not carry over; the input text itself is not cleared.
		okBtn.GetComponent<UIButton>().isEnabled = false ;
		errorSign.SetActive (false);
	}

	public void check () {
		// Text that does not parse and any number other than 8 both show the error mark and
		// disable OK. For example, "8" and "08" both parse to 8 and enable OK, while "abc" fails.
		if (int.TryParse (answerTxt.value , out answer)) {
			if (answer == 8) {
				errorSign.SetActive (false);
				okBtn.GetComponent<UIButton>().isEnabled = true ;
			} else {
				errorSign.SetActive (true);
				okBtn.GetComponent<UIButton>().isEnabled = false ;
			}
		} else {
			errorSign.SetActive(true);
			okBtn.GetComponent<UIButton>().isEnabled = false ;
		}
	}
}
