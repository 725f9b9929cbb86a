/*
 * Builds the panel for founding a new union. On wake it binds the prefab's labels to localized
 * text, wires the save and cancel buttons and shows the creation cost taken from the
 * "union_create_req" setting. While the panel is enabled it listens for the Union_create reply.
 * Save sends the typed name, the short name and two options derived from the toggles. The reply
 * stores the new union id on the role and replaces the apply panel with the union panel, while
 * Update trims both inputs to their length limits once they lose focus.
 */
using UnityEngine;
using LitJson;

public class KnightCreatePanel : BaseMonoBehaviour {
	public UIInput nameTxt;
	public UIInput shortTxt;
	public UILabel prizeTxt;

	public UIToggle toggle1;
	public UIToggle toggle2;
	public UIToggle toggle3;
	public UIToggle toggle4;

	public GameObject saveBtn;
	public GameObject cancelBtn;

	#region hardcode on prefab
	/// <summary>
	/// These labels are found by fixed child paths in InitPanel, not assigned in the inspector. If
	/// a child is renamed or moved in the prefab, FindChild returns null and the GetComponent call
	/// throws.
	/// </summary>
	private UILabel establishTxt;
	private UILabel cancelTxt;
	private UILabel abbreviationTxt;
	private UILabel inputTxt;
	private UILabel onewordTxt;
	private UILabel fourwordTxt;
	private UILabel examineTxt;
	private UILabel Content1;
	private UILabel Content2;
	private UILabel Content3;
	private UILabel Content4;
	private UILabel InvitationTxt;
	private UILabel brickTxt;
	private UILabel nameTxt1;
	private UILabel shortTxt1;
	#endregion


	/// <summary>
	/// Every label must be found before InitDefaultUIlabel runs, because it writes to all of them;
	/// Awake calls this first.
	/// </summary>
	private void InitPanel() {
		establishTxt = transform.FindChild("bg/OrangeBtn/establishTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild("bg/SkyBtn/cancelTxt").GetComponent<UILabel>();
		abbreviationTxt = transform.FindChild("bg/abbreviationTxt").GetComponent<UILabel>();
		inputTxt = transform.FindChild("bg/inputTxt").GetComponent<UILabel>();
		onewordTxt = transform.FindChild("bg/onewordTxt").GetComponent<UILabel>();
		fourwordTxt = transform.FindChild("bg/fourwordTxt").GetComponent<UILabel>();
		examineTxt = transform.FindChild("bg/examineTxt").GetComponent<UILabel>();
		Content1 = transform.FindChild("bg/checkBox/Content1").GetComponent<UILabel>();
		Content2 = transform.FindChild("bg/checkBox/Content2").GetComponent<UILabel>();
		Content3 = transform.FindChild("bg/checkBox/Content3").GetComponent<UILabel>();
		Content4 = transform.FindChild("bg/checkBox/Content4").GetComponent<UILabel>();
		InvitationTxt = transform.FindChild("bg/InvitationTxt").GetComponent<UILabel>();
		brickTxt = transform.FindChild("bg/brickTxt").GetComponent<UILabel>();
		nameTxt1 = transform.FindChild("bg/nameTxt").GetComponent<UILabel>();
		shortTxt1 = transform.FindChild("bg/shortTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	/// <summary>
	/// Each label reads its text from Manager.Language under a key prefixed with
	/// "KnightCreatePanel.", passing string.Empty as the second argument.
	/// </summary>
	private void InitDefaultUIlabel() {
		establishTxt.text = Manager.Language.GetString("KnightCreatePanel.establishTxt", string.Empty);
		cancelTxt.text = Manager.Language.GetString("KnightCreatePanel.cancelTxt", string.Empty);
		abbreviationTxt.text = Manager.Language.GetString("KnightCreatePanel.abbreviationTxt", string.Empty);
		inputTxt.text = Manager.Language.GetString("KnightCreatePanel.inputTxt", string.Empty);
		onewordTxt.text = Manager.Language.GetString("KnightCreatePanel.onewordTxt", string.Empty);
		fourwordTxt.text = Manager.Language.GetString("KnightCreatePanel.fourwordTxt", string.Empty);
		examineTxt.text = Manager.Language.GetString("KnightCreatePanel.examineTxt", string.Empty);
		Content1.text = Manager.Language.GetString("KnightCreatePanel.Content1", string.Empty);
		Content2.text = Manager.Language.GetString("KnightCreatePanel.Content2", string.Empty);
		Content3.text = Manager.Language.GetString("KnightCreatePanel.Content3", string.Empty);
		Content4.text = Manager.Language.GetString("KnightCreatePanel.Content4", string.Empty);
		InvitationTxt.text = Manager.Language.GetString("KnightCreatePanel.InvitationTxt", string.Empty);
		brickTxt.text = Manager.Language.GetString("KnightCreatePanel.brickTxt", string.Empty);
		nameTxt1.text = Manager.Language.GetString("KnightCreatePanel.nameTxt1", string.Empty);
		shortTxt1.text = Manager.Language.GetString("KnightCreatePanel.nameTxt1", string.Empty);
	}

	// Use this for initialization
	void Awake () {
		InitPanel ();
		UIEventListener.Get (saveBtn).onClick = onClick;
		UIEventListener.Get (cancelBtn).onClick = onClick;

		// A missing "union_create_req" entry leaves s null, and the next line then throws. The
		// value is parsed with ResInfo.str2info and only its num is shown as the price.
		setting_info s = (setting_info)Cache.SettingInfo ["union_create_req"];
		prizeTxt.text = ResInfo.str2info (s.value).num + "";
	}

	/// <summary>
	/// Limits apply only while an input is not selected, so text is not cut mid-edit. For example,
	/// a 10-character name becomes its first 8 characters and a 3-character short name its first 2.
	/// </summary>
	public void Update(){
		if (!nameTxt.isSelected && nameTxt.value.Length > 8) {
			nameTxt.value = nameTxt.value.Substring (0, 8);
		}
		if (!shortTxt.isSelected && shortTxt.value.Length > 2) {
			shortTxt.value = shortTxt.value.Substring (0, 2);
		}
	}

	/// <summary>
	/// onInfo is registered only while the panel is enabled, and OnDisable removes the same
	/// callback, so a hidden panel does not handle Union_create replies.
	/// </summary>
	public void OnEnable() {
		if (Socket != null) {
			Socket.addCallBack(CMD.Union_create, onInfo);
		}
	}
	
	public void OnDisable() {
		if (Socket != null) {
			Socket.removeCallBack(CMD.Union_create, onInfo);
		}
	}
	
	/// <summary>
	/// Hides this panel and stores msg.data.id on the role as a string, then closes the apply panel
	/// and opens the union panel.
	/// </summary>
	private void onInfo(JsonData msg) {
		gameObject.SetActive(false);
		Data.role.union_id = msg["data"]["id"].ToString();
		main.hideKnightApplyPanel();
		main.showKnightPanel();
	}
	
	/// <summary>
	/// Every click plays the click sound. Any button other than save, here cancel, only hides the
	/// panel and sends nothing.
	/// </summary>
	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (saveBtn == go) {
			JsonData json = new JsonData();
			json ["name"] = nameTxt.value;
			json ["short_name"] = shortTxt.value;
			// The values for check and invite come from the two toggle helpers below.
			json["check"] = getCheckType ();
			json["invite"] = getNeedType ();
			Socket.Send(CMD.Union_create, json);
		} else {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns 2 when toggle2 is on and 1 otherwise; toggle1's own state is never read.
	/// </summary>
	public int getCheckType() {
		if (toggle2.value) {
			return 2;
		}
		return 1;
	}
	
	/// <summary>
	/// Returns 0 when toggle3 is on and 1 otherwise; toggle4 is never read.
	/// </summary>
	public int getNeedType() {
		if (toggle3.value) {
			return 0;
		}
		return 1;
	}
}
