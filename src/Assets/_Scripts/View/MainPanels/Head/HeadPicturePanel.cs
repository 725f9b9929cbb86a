/*
 * Lets the player pick a head picture from a scroll list and sends the choice to the server. On
 * enable it registers socket handlers and requests the current list. That reply fills role data
 * and rebuilds the items, marking the current pick and storing it in lastSelect. Pressing ok sends
 * lastSelect's id, with the default picture sent as 0, and the reply to that request hides the
 * panel.
 */
using UnityEngine;
using LitJson;

public class HeadPicturePanel : BaseMonoBehaviour {

	public HeadPictureScrollView scrollView;
	public GameObject checkBox;
	public GameObject closeBtn;
	public GameObject okBtn;
	public HeadPictureItem aliHeadPic;

	private UILabel title;
	private UILabel defaultTxt1;
	private UILabel defaultTxt2;
	private UILabel okBtnTxt;
	public GameObject lastSelect;

	public int default_id;

	public void Awake()
	{
		title = transform.FindChild("mbg/Sprite/Label").GetComponent<UILabel>();
		defaultTxt1 = transform.FindChild("mbg/Label1").GetComponent<UILabel>();
		defaultTxt2 = transform.FindChild("mbg/Label2").GetComponent<UILabel>();
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		title.text = Manager.Language.GetString("HeadPicturePanel.title", string.Empty);
		defaultTxt1.text = Manager.Language.GetString("HeadPicturePanel.defaultTxt1", string.Empty);
		defaultTxt2.text = Manager.Language.GetString("HeadPicturePanel.defaultTxt2", string.Empty);
		okBtnTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);
		// All three buttons share onClick, which tells them apart by comparing the clicked object.
		UIEventListener.Get (this.checkBox).onClick = new UIEventListener.VoidDelegate(onClick);
		UIEventListener.Get (this.closeBtn).onClick = new UIEventListener.VoidDelegate(onClick);
		UIEventListener.Get (this.okBtn).onClick = new UIEventListener.VoidDelegate(onClick);
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == closeBtn) {
			this.gameObject.SetActive(false);
		} else if (go == okBtn) {
			JsonData data = new JsonData();
			// Choosing the default picture sends heroid 0 rather than the picture's own id.
			if(lastSelect.GetComponent<HeadPictureItem>()._id == default_id){
				data["heroid"] = 0;
			}else{
				data["heroid"] = lastSelect.GetComponent<HeadPictureItem>()._id;
			}

			// An isex item replaces the id with _exid and adds type 1.
			if(lastSelect.GetComponent<HeadPictureItem>().isex){
				data["type"] = 1;
				data["heroid"] = lastSelect.GetComponent<HeadPictureItem>()._exid;
			}


			Socket.Send(CMD.Role_setmod, data);
		}
	}


	public void OnEnable()
	{
		if (Socket) {
			// Handlers are added before the request is sent so the reply has a receiver; OnDisable
			// removes them again.
			Socket.addCallBack (CMD.Role_getmod, new GameSocket.SocketCallback(onGetMod));
			Socket.addCallBack (CMD.Role_setmod, new GameSocket.SocketCallback(onSetMod));
			Socket.Send (CMD.Role_getmod);
		}
	}

	public void OnDisable()
	{
		if (Socket) {
			Socket.removeCallBack (CMD.Role_getmod, new GameSocket.SocketCallback(onGetMod));
			Socket.removeCallBack (CMD.Role_setmod, new GameSocket.SocketCallback(onSetMod));
		}
	}

	private void onGetMod(JsonData msg)
	{
		Data.role.initHeadPicture(msg["data"]);
		show ();
	}

	private void onSetMod(JsonData msg)
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds the list with the ex pictures first and the normal ones after. Any item whose _id
	/// equals Data.role.custom is scaled up and marked selected. When custom is 0, the first item
	/// of the leading non-empty list is selected.
	/// </summary>
	private void show()
	{
		scrollView.removeItems ();
		for (int i=0; i<Data.role.exheadPictureList.Count; i++) {
			GameObject go = scrollView.addItem (Data.role.exheadPictureList[i]);
			HeadPictureItem item = go.GetComponent<HeadPictureItem>();
			if(i == 0){
				default_id = item._id;
				if(Data.role.custom == 0){
					item.tweenScale(go, 1.05f);
					item.selectSign.SetActive(true);
					lastSelect = go;
				}
			}
			if(Data.role.custom != 0 && Data.role.custom == item._id){
				item.tweenScale (go, 1.05f);
				item.selectSign.SetActive(true);
				lastSelect = go;
			}
		}

		for (int i=0; i<Data.role.headPictureList.Count; i++) {
			GameObject go = scrollView.addItem (Data.role.headPictureList[i]);
			HeadPictureItem item = go.GetComponent<HeadPictureItem>();
			if(i == 0){
				item.defaultSign.SetActive(true);
				// default_id ends up as the first normal item's id, replacing the value set from
				// the ex list whenever both lists have items.
				default_id = item._id;
				if(Data.role.custom == 0 && Data.role.exheadPictureList.Count == 0){
					item.tweenScale(go, 1.05f);
					item.selectSign.SetActive(true);
					lastSelect = go;
				}
			}
			if(Data.role.custom == item._id){
				item.tweenScale (go, 1.05f);
				item.selectSign.SetActive(true);
				lastSelect = go;
			}
		}
		scrollView.Reposition ();
	}


}
