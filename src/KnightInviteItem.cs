/*
 * Drives one invitation row. show() stores an InviteInfo and prints its short name, name, level
 * and member count. The two buttons send Union_accept or Union_reject with the stored id;
 * KnightInvitePanel listens for both replies.
 */
using LitJson;
using liteGame;
using UnityEngine;

public class KnightInviteItem : BaseMonoBehaviour {
	private UILabel applyTxt;
	private UILabel refuseTxt;
	public void Awake(){
		applyTxt = transform.FindChild ("okBtn/Label").GetComponent<UILabel>();
		refuseTxt = transform.FindChild ("rejectBtn/Label").GetComponent<UILabel>();
		applyTxt.text = Manager.Language.GetString("KnightInviteItem.applyTxt");
		refuseTxt.text = Manager.Language.GetString("KnightInviteItem.refuseTxt");
		UIEventListener.Get (okBtn).onClick = onClick ;
		UIEventListener.Get (rejectBtn).onClick = onClick ;
	}

	private void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		if (go == okBtn) {
			JsonData jd = new JsonData () ;
			jd ["id"] = _info.id ;
			Socket.Send (CMD.Union_accept , jd) ;
		} else if (go == rejectBtn) {
			JsonData jd = new JsonData () ;
			jd ["id"] = _info.id ;
			Socket.Send (CMD.Union_reject , jd) ;
		}
	}

	/// <summary>
	/// Holds the invitation whose id both buttons send, so show() must run before either button is
	/// clicked.
	/// </summary>
	KnightData.InviteInfo _info ;
	#region extends
	public UISprite guanSign ;
	public GameObject okBtn ;
	public GameObject rejectBtn ;
	public UILabel rankTxt ;
	public UILabel shortName ;
	public UILabel leagueName ;
	public UILabel nameTxt ;
	public UILabel levelTxt ;
	public UILabel numTxt ;
	#endregion
	public void show(KnightData.InviteInfo info) {
		_info = info ;
		shortName.text = info.short_name;
		nameTxt.text = info.name;
		levelTxt.text = info.level.ToString();
		// Member count is shown as num/max, e.g. num 8 and max 20 give "8/20".
		numTxt.text = info.num + "/" + info.max;
	}
}
