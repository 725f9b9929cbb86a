/*
 * Runs a card-collection activity screen. On enable it registers its socket callbacks and then
 * requests the activity info. The reply builds the list of main items, selects the first one and
 * hands the current card info to the detail view. That view (CardCollectTexItem) also sets this
 * panel's avatar buttons, sign and tip. Picking another item resets the countdown and requests
 * that card, and the card, gift and daily-gift replies all redraw the detail view through
 * onCardInfo. countTime is shared by the hero-box click, the selection handler and the
 * once-per-second showExhibit countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class CardCollectPanel : BaseMonoBehaviour {
	public UILabel titleTxt, endTimeTxt, descTxt, effectTxt, charaDescTxt;

	public UIScrollView visableView;
	public CardCollectScrollView mainScrollView;
	public CardCollectDayScrollView cardScrollView;
	public Transform cardGrid;

	public CardCollectItem mainSelect;
	public CardCollectTexItem cardSelect;
	public HeroBox heroBox;
	public GameObject unGetSign, setAvatarBtn, cancelAvatarBtn;
	public UILabel tipTxt;

	public UISpriteAnimation effect;
	/// <summary>
	/// Number of showExhibit ticks so far; it is zero when no countdown is running, and a hero-box
	/// click starts one only while it is zero.
	/// </summary>
	int countTime;

	public GameObject returnBtn, tipBtn, right, left;
	public UITexture texture;

	List<CardCollectItem> mainList;
	UILabel setAvatarBtnTxt, cancelAvatarBtnTxt, moduletitleTxt, promptTxt;

	public void Awake () {
		// Children are found by path, so these paths must match the prefab; a missing child makes
		// FindChild return null and GetComponent throw.
		setAvatarBtnTxt = setAvatarBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		cancelAvatarBtnTxt = cancelAvatarBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		moduletitleTxt = transform.FindChild ("BG/Label").GetComponent<UILabel> ();
		promptTxt = transform.FindChild ("BG/tipTxt").GetComponent<UILabel> ();
		setAvatarBtnTxt.text = Manager.Language.GetString ("CardCollectPanel.avatarTxt", string.Empty);
		cancelAvatarBtnTxt.text = Manager.Language.GetString ("CardCollectPanel.cancelTxt", string.Empty);
		moduletitleTxt.text = Manager.Language.GetString ("CardCollectPanel.moduletitleTxt", string.Empty);
		promptTxt.text = Manager.Language.GetString ("CardCollectPanel.promptTxt", string.Empty);
		descTxt.text = Manager.Language.GetString ("CardCollectPanel.descTxt", string.Empty);
		effectTxt.text = Manager.Language.GetString ("CardCollectPanel.effectTxt", string.Empty);
		charaDescTxt.text = Manager.Language.GetString ("CardCollectPanel.charaDescTxt", string.Empty);
		unGetSign.GetComponent<UILabel>().text = Manager.Language.GetString ("CardCollectPanel.unGetSignTxt", string.Empty);

		heroBox.avatar.changeDirect = BaseAvatar.Direct.Right;

		UIEventListener.Get (setAvatarBtn).onClick = onClick;
		UIEventListener.Get (cancelAvatarBtn).onClick = onClick;
		UIEventListener.Get (heroBox.gameObject).onClick = onClick;
		UIEventListener.Get (returnBtn).onClick = onClick;
		// The tip button uses onPress rather than onClick, so the tooltip stays up while the
		// button is held and hides on release.
		UIEventListener.Get (tipBtn).onPress = onPress;
	}

	void onPress (GameObject go, bool state) {
		if (state) {
			UITooltip.Show (Manager.Language.GetString ("CardCollectPanel.Show", string.Empty));
		} else {
			UITooltip.Hide ();
		}
	}
	
	public void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == setAvatarBtn) {
			JsonData data1 = new JsonData ();
			// Sends the id from the selected main item's server info, and onAvatarBack then swaps
			// the buttons.
			data1 ["cardid"] = mainSelect.cc_benkEndInfo.id;
			Socket.Send (CMD.ActCollectCard_avatar, data1);
		}
		else if (go == cancelAvatarBtn) {
			JsonData data2 = new JsonData ();
			// An empty card id asks the server to clear the avatar.
			data2 ["cardid"] = string.Empty;
			Socket.Send (CMD.ActCollectCard_avatar, data2);
		}
		else if (go == heroBox.gameObject) {
			// Ignored while a countdown is running, so a second click cannot start another
			// InvokeRepeating.
			if (countTime == 0) {
				showAvatar ();
			}
		}
		else if (go == returnBtn) {
			main.hideCardCollectPanel ();
			main.showIndexPanel ();
		} 
	}

	public void OnEnable () {
		// The callbacks are registered before the getinfo request is sent, so that the reply
		// reaches onGetInfo.
		if (Socket) {
			Socket.addCallBack (CMD.ActCollectCard_getinfo, onGetInfo);
			Socket.addCallBack (CMD.ActCollectCard_card, onCardInfo);
			Socket.addCallBack (CMD.ActCollectCard_gift, onCardInfo);
			Socket.addCallBack (CMD.ActCollectCard_avatar, onAvatarBack);
			Socket.addCallBack (CMD.ActCollectCard_dailyGift, onCardInfo);
			Socket.Send (CMD.ActCollectCard_getinfo, null);
		}
	}
	
	public void OnDisable () {
		if (Socket) {
			Socket.removeCallBack (CMD.ActCollectCard_getinfo, onGetInfo);
			Socket.removeCallBack (CMD.ActCollectCard_card, onCardInfo);
			Socket.removeCallBack (CMD.ActCollectCard_gift, onCardInfo);
			Socket.removeCallBack (CMD.ActCollectCard_avatar, onAvatarBack);
			Socket.removeCallBack (CMD.ActCollectCard_dailyGift, onCardInfo);
		}
		// Stops any running showExhibit repeat so it does not keep ticking after the panel is
		// hidden.
		CancelInvoke ();
	}

	void onGetInfo (JsonData msg) {
		print (Manager.loginMsg.channel);
		Data.activity.initCardCollect (msg ["data"]);
		// Looks for a channel-specific override, keyed by the list key followed by the role's
		// channel (key 51001 with channel 3 gives "510013"). The break means only the first
		// matching entry gets its icon, model, image and desc_2 replaced.
		foreach (DictionaryEntry item in Cache.CardCollectListList) {
			if (Cache.CardCollectChannelList.ContainsKey (item.Key.ToString () + Data.role.channel)) {
				card_collect_channel cl = (card_collect_channel)Cache.CardCollectChannelList [item.Key.ToString () + Data.role.channel];
				card_collect_list cll = (card_collect_list)item.Value;
				cll.icon = cl.icon;
				cll.model = cl.model;
				cll.image = cl.image;
				cll.desc_2 = cl.desc_2;
				break;
			}
		}
		show ();
	}

	/// <summary>
	/// Shared handler for the card, gift and daily-gift replies: it re-reads the card data and
	/// redraws the detail view.
	/// </summary>
	void onCardInfo (JsonData msg) {
		Data.activity.initCardCollectCard (msg ["data"]);
		cardSelect.show (Data.activity.cardCollect.cardInfo);
	}

	void onGiftBack (JsonData msg) {
	}

	void onAvatarBack (JsonData msg) {
		// The card counts as the current avatar when the role's model equals the selected item's
		// model, and then only the cancel button is shown.
		if (Data.role.mod == mainSelect.cc_cacheInfo.model) {
			setAvatarBtn.SetActive (false);
			cancelAvatarBtn.SetActive (true);
		} else {
			setAvatarBtn.SetActive (true);
			cancelAvatarBtn.SetActive (false);
		}
	}

	void onDailyGiftBack (JsonData msg) {
	}
	
	public void show () {
		// Rebuilds the list from scratch. It expects at least one entry, because with an empty
		// list mainList[0] throws ArgumentOutOfRangeException.
		mainList = new List <CardCollectItem> ();
		mainScrollView.removeItems ();
		for (int i = 0; i < Data.activity.cardCollect.mainList.Count; i ++) {
			
			GameObject go = mainScrollView.addItem (Data.activity.cardCollect.mainList [i]);
			CardCollectItem mainItem = go.GetComponent <CardCollectItem> ();
			mainList.Add (mainItem);
		}
		mainScrollView.Reposition ();
		mainList [0].showSelect ();
		mainSelect = mainList [0];
		for (int i = 0; i < mainList.Count; i ++) {
			// Each item's click handler does nothing if that item is already selected. Otherwise
			// it moves the highlight, resets the countdown, tip and sign, cancels showExhibit and
			// requests that card's details.
			UIEventListener.Get (mainList [i].gameObject).onClick = delegate (GameObject go) {
				if (mainSelect.gameObject != go) {
					mainSelect.hideSelect ();
					CardCollectItem newSelect = go.GetComponent <CardCollectItem> ();
					newSelect.showSelect ();
					mainSelect = newSelect;

					countTime = 0;
					tipTxt.text = Manager.Language.GetString ("CardCollectPanel.tipTxt1", string.Empty);
					unGetSign.SetActive (true);
					CancelInvoke ("showExhibit");

					JsonData data1 = new JsonData ();
					data1 ["id"] = newSelect.cc_benkEndInfo.id;
					Socket.Send (CMD.ActCollectCard_card, data1);
				}
			};
		}

		// Draws the card info from the getinfo reply right away, before the player picks anything.
		cardSelect.show (Data.activity.cardCollect.cardInfo);
	}

	void showAvatar () {
		unGetSign.SetActive (false);
		effect.gameObject.SetActive (true);
		effect.ResetToBeginning ();
		effect.Play ();
		// Cards not yet done run a countdown that starts now and repeats every second. Done cards
		// just hide the tip.
		if (cardSelect.cc_benkEndInfo.done != 1) {
			InvokeRepeating ("showExhibit", 0, 1);
		} else {
			tipTxt.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Counts down on the tip: countTime 0 shows 5, then 4, 3, 2 and 1. On the sixth call countTime
	/// is 5, so it resets to zero, restores the first tip and the unGetSign, and stops repeating.
	/// </summary>
	void showExhibit () {
		if (countTime >= 5) {
			countTime = 0;
			tipTxt.text = Manager.Language.GetString ("CardCollectPanel.tipTxt1", string.Empty);
			unGetSign.SetActive (true);
			CancelInvoke ("showExhibit");
		} else {
			tipTxt.text = string.Format (Manager.Language.GetString ("CardCollectPanel.tipTxt2", string.Empty), 5 - countTime);
			countTime ++;
		}
	}
}
