/*
 * Signature editor that fills the input with the role's current sign when shown, or with a random
 * default from the comma-separated personal_sign setting, and listens for the Role_sign reply.
 * Save sends the text to the server. Only the reply closes the panel and copies the text into
 * Data.role.sign.
 */
using UnityEngine;
using LitJson;

//签名
public class SettingSetSignPanel : BaseMonoBehaviour {

	public UIInput nameTxt;
	public GameObject saveBtn;
	public GameObject cancelBtn;

	private UILabel title;
	private UILabel defaultTxt;
	private UILabel saveBtnTxt;
	private UILabel cancelBtnTxt;
	private void Awake(){
        title = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
        defaultTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
        saveBtnTxt = saveBtn.transform.FindChild("Label").GetComponent<UILabel>();
        cancelBtnTxt = cancelBtn.transform.FindChild("Label").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("SettingSetSignPanel.title");
        defaultTxt.text = Manager.Language.GetString("SettingSetSignPanel.defaultTxt");
        saveBtnTxt.text = Manager.Language.GetString("SettingSetSignPanel.saveBtnTxt");
        cancelBtnTxt.text = Manager.Language.GetString("BtnCancel");
		UIEventListener.Get (saveBtn).onClick = onClick;
		UIEventListener.Get (cancelBtn).onClick = onClick;
		// The 30-character cut runs when the input is submitted; clicking save sends the value as
		// it stands.
		EventDelegate.Add (nameTxt.onSubmit, delegate() {
			if (nameTxt.value.Length > 30) {
				nameTxt.value = nameTxt.value.Substring(0, 30);
			}
		});
	}

	public void OnEnable(){
		if (Socket) {
			Socket.addCallBack (CMD.Role_sign, onInfo);
            setting_info info = (setting_info)Cache.SettingInfo["personal_sign"];
            string[] lists = info.value.Split(',');
            // Random.Range with int bounds excludes the upper bound, so every list entry can be
            // picked and the index stays in range.
            string  textString = lists[UnityEngine.Random.Range(0, lists.Length)];
			nameTxt.value = !string.IsNullOrEmpty(Data.role.sign)?Data.role.sign:textString;
			BoxCollider box = nameTxt.GetComponent<BoxCollider> ();
			box.center = new Vector3 (0, 2, 0);
			box.size = new Vector3 (550, 35f, 0);
		}
	}

	public void OnDisable(){
		if (Socket) {
			Socket.removeCallBack (CMD.Role_sign, onInfo);
		}
	}

	private void onInfo(JsonData msg){
		gameObject.SetActive (false);
		// The sign is read from the input when the reply arrives, not from the reply message.
		Data.role.sign = nameTxt.value;
        Tip.show(Manager.Language.GetString("SettingSetSignPanel.Tip"), 20);
	}

	public void show(){
        gameObject.SetActive(true);

	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (saveBtn == go) {
			JsonData obj = new JsonData ();
			obj ["text"] = nameTxt.value;
			Socket.Send (CMD.Role_sign, obj);
		} else {
			gameObject.SetActive (false);
		}
	}
}
