/*
 * Edits the league's two manager slots. show fills each slot from Data.league.fei1 and fei2 and
 * disables the select button of a filled slot. A select button opens the friend panel with
 * selectIndex 0 or 1, and that panel holds a reference to this one. Save sends both slot names as
 * left and right in League_setManager, and the reply requests the position list again and closes
 * this panel.
 */
using LitJson;
using UnityEngine;

public class LeagueSetPositionPanel : BaseMonoBehaviour
{
	public UILabel nameTxt1;

	public UILabel nameTxt2;

	public UIButton selectBtn1;

	public UIButton selectBtn2;

	public GameObject saveBtn;

	public GameObject cancelBtn;

	public FirendPrincessPanel fiendPanel;

	private UILabel title;

	private UILabel defaultTxt1;

	private UILabel defaultTxt2;

	private UILabel defaultTxt3;

	private UILabel defaultTxt4;

	private UILabel saveBtnTxt;

	private UILabel cancelBtnTxt;

	private void Awake()
	{
		this.title = base.transform.FindChild("Sprite/Label").GetComponent<UILabel>();
		this.defaultTxt1 = base.transform.FindChild("bg/txt1").GetComponent<UILabel>();
		this.defaultTxt2 = base.transform.FindChild("bg/txt2").GetComponent<UILabel>();
		this.defaultTxt3 = base.transform.FindChild("bg/Sprite1/txt").GetComponent<UILabel>();
		this.defaultTxt4 = base.transform.FindChild("bg/Sprite2/txt").GetComponent<UILabel>();
		this.saveBtnTxt = this.saveBtn.transform.FindChild("Label").GetComponent<UILabel>();
		this.cancelBtnTxt = this.cancelBtn.transform.FindChild("Label").GetComponent<UILabel>();
		this.title.text = Manager.Language.GetString("LeagueSetPositionPanel.title", string.Empty);
		this.defaultTxt1.text = Manager.Language.GetString("LeagueSetPositionPanel.defaultTxt1", string.Empty);
		this.defaultTxt2.text = Manager.Language.GetString("LeagueSetPositionPanel.defaultTxt2", string.Empty);
		this.defaultTxt3.text = Manager.Language.GetString("LeagueSetPositionPanel.defaultTxt4", string.Empty);
		this.defaultTxt4.text = Manager.Language.GetString("LeagueSetPositionPanel.defaultTxt5", string.Empty);
		this.saveBtnTxt.text = Manager.Language.GetString("LeagueSetPositionPanel.saveBtnTxt", string.Empty);
		this.cancelBtnTxt.text = Manager.Language.GetString("BtnCancel", string.Empty);
		UIEventListener.Get(this.saveBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.cancelBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.selectBtn1.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.selectBtn2.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		// Gives the friend panel a back-reference to this panel.
		this.fiendPanel.panel = this;
	}

	public void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.League_setManager, new GameSocket.SocketCallback(this.onInfo));
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.League_setManager, new GameSocket.SocketCallback(this.onInfo));
		}
	}

	private void onInfo(JsonData msg)
	{
		// Requests the position list again so it reflects the new managers, then closes.
		Socket.Send(CMD.League_getPosList, null, null);
		base.gameObject.SetActive(false);
	}

	public void show()
	{
		base.gameObject.SetActive(true);
		// Reset before filling, so an empty slot shows an empty name and an enabled select button.
		this.nameTxt1.text = string.Empty;
		this.nameTxt2.text = string.Empty;
		this.selectBtn1.isEnabled = true;
		this.selectBtn2.isEnabled = true;
		if (Data.league.fei1 != null)
		{
			this.nameTxt1.text = Data.league.fei1.role_name;
			this.selectBtn1.isEnabled = false;
		}
		if (Data.league.fei2 != null)
		{
			this.nameTxt2.text = Data.league.fei2.role_name;
			this.selectBtn2.isEnabled = false;
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (this.saveBtn == go)
		{
			JsonData jsonData = new JsonData();
			// An empty slot is sent as an empty string.
			jsonData["left"] = this.nameTxt1.text;
			jsonData["right"] = this.nameTxt2.text;
			Socket.Send(CMD.League_setManager, jsonData, null);
			return;
		}
		if (this.selectBtn1.gameObject == go)
		{
			this.fiendPanel.gameObject.SetActive(true);
			// selectIndex tells the friend panel which slot the pick is for: 0 for left, 1 for
			// right.
			this.fiendPanel.selectIndex = 0;
			return;
		}
		if (this.selectBtn2.gameObject == go)
		{
			this.fiendPanel.gameObject.SetActive(true);
			this.fiendPanel.selectIndex = 1;
			return;
		}
		// The only other registered button is cancelBtn, which closes the panel without sending
		// anything.
		base.gameObject.SetActive(false);
	}
}
