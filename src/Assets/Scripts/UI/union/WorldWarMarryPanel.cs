/*
 * Confirmation panel for applying to marry. It shows how many ring_forever items the player holds,
 * lets the player buy one after a price prompt, and sends a match request on OK. While enabled it
 * listens for the buy reply and refreshes the count.
 */
using UnityEngine;

public class WorldWarMarryPanel : BaseMonoBehaviour
{
	GameObject closeBtn;
	GameObject addBtn;
	GameObject okBtn;
	GameObject cancelBtn;
	UILabel consumeTxt;
	UILabel descTxt;
	UILabel whetherTxt;
	UILabel hintTxt;
	UILabel confirmTxt1;
	UILabel cancelTxt;
	void Awake ()
	{
		InitPanel ();
	}
	
	void InitPanel()
	{
		closeBtn = transform.FindChild("closeBtn").gameObject;
		addBtn = transform.FindChild("addBtn").gameObject;
		okBtn = transform.FindChild("okBtn").gameObject;
		cancelBtn = transform.FindChild("cancelBtn").gameObject;
		consumeTxt = transform.FindChild ("consumeTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild ("descTxt").GetComponent<UILabel> ();
		whetherTxt = transform.FindChild ("whetherTxt").GetComponent<UILabel> ();
		hintTxt = transform.FindChild ("Sprite/hintTxt").GetComponent<UILabel> ();
		confirmTxt1 = transform.FindChild ("okBtn/confirmTxt1").GetComponent<UILabel> ();
		cancelTxt = transform.FindChild ("cancelBtn/cancelTxt").GetComponent<UILabel> ();
		whetherTxt.text = Manager.Language.GetString ("WorldWarMarryPanel.whetherTxt");
		descTxt.text = Manager.Language.GetString ("WorldWarMarryPanel.descTxt");
		hintTxt.text = Manager.Language.GetString ("DialogDefaultTitle");
		confirmTxt1.text = Manager.Language.GetString ("BtnEnsure");
		cancelTxt.text = Manager.Language.GetString ("BtnCancel");
		// whetherTxt receives its localized text but starts hidden.
		whetherTxt.gameObject.SetActive (false);
		UIEventListener.Get(closeBtn).onClick=onMouseClick;
		UIEventListener.Get(addBtn).onClick=onMouseClick;
		UIEventListener.Get(okBtn).onClick=onMouseClick;
		UIEventListener.Get(cancelBtn).onClick=onMouseClick;
	}
	
	void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			gameObject.SetActive(false);
		}
		else if(go == addBtn)
		{
			// The ring price comes from the wow_ring_price setting and is inserted into the
			// prompt. The buy request is sent only when the player confirms.
			setting_info wow_ring_price = (setting_info)Cache.SettingInfo["wow_ring_price"];
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("WorldWarMarryPanel.addBtn.Dialog"),wow_ring_price.value),(boo)=>
			{
				if(boo)
				{
					Socket.Send(CMD.Union_buyring);
				}
			});
		}
		else if(go == okBtn)
		{
			// The match request carries no arguments. The panel closes at once, and no reply is
			// handled here.
			Socket.Send(CMD.Union_match);
			this.gameObject.SetActive(false);
		}
		else if(go == cancelBtn)
		{
			this.gameObject.SetActive(false);
		}
	}

	public void OnEnable()
	{
		// The count text is rebuilt on every enable because the bag may change while the panel is
		// hidden.
		consumeTxt.text = Manager.Language.GetString ("WorldWarMarryPanel.consumeTxt") + Data.bag.getItemCount ("ring_forever").ToString();;
		Socket.addCallBack (CMD.Union_buyring,onBuy);
	}

	/// <summary>
	/// The reply is ignored, and the count is read again from Data.bag.
	/// </summary>
	void onBuy(LitJson.JsonData msg)
	{
		consumeTxt.text = Manager.Language.GetString ("WorldWarMarryPanel.consumeTxt") + Data.bag.getItemCount ("ring_forever").ToString();
	}

	public void OnDisable()
	{
		// This removal pairs with the registration in OnEnable, so a hidden panel stops reacting
		// to buy replies.
		Socket.removeCallBack (CMD.Union_buyring,onBuy);
	}
	
	public void show()
	{
		
	}
}
