/*
 * Shows one card's detail: its head icon, an optional channel background, its stars, an eight-slot
 * daily strip and the hero model. It also sets the owning CardCollectPanel's avatar buttons, sign,
 * tip and hero-box collider from the card's done flag and from whether the card is already the
 * role's model. The star objects are gathered once in Awake and recoloured on every show.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardCollectTexItem : BaseMonoBehaviour {
	public UITexture CardTexture, mbgTexture;
	public GameObject unGetSign;
	public Transform stars;
	public CardCollectDayScrollView scrollView;
	public UISprite icon;
	List<GameObject> starList;

	List<int> stateList;

	public ActivityData.CardCollectCardInfo cc_benkEndInfo;

	public CardCollectPanel cardCollectPanel;

	public void Awake () {
		starList = new List<GameObject> ();	
		for (int i = 0; i < stars.childCount; i ++) {
			// Star children must be named star1 up to starN, where N is childCount; if one is
			// missing, Find returns null and .gameObject throws.
			GameObject star = stars.Find (string.Format ("star{0}", i + 1)).gameObject;
			starList.Add (star);
			star.GetComponent <UISprite> ().color = new Color (0.5f, 0.5f, 0.5f);
		}
	}

	public void show (ActivityData.CardCollectCardInfo cardInfo) {
		gameObject.SetActive (true);
		cc_benkEndInfo = cardInfo;
		card_collect_list cl = (card_collect_list)Cache.CardCollectListList [cardInfo.id];

		Res.showHeadIcon (icon, cl.model);
		icon.height = 157;
		icon.width = 157;

		// Only card 51001 gets a channel background. The texture is first loaded from Resources to
		// check that it exists, and the background is hidden when it does not.
		if (cl.id == 51001) {
			Texture texture = Resources.Load <Texture> ("UIbg/" + "cardCollectmbg" + Data.role.channel);
			if (texture != null) {
				mbgTexture.gameObject.SetActive (true);
				Res.showUIbgTexture (mbgTexture, "cardCollectmbg" + Data.role.channel);
			} else {
				mbgTexture.gameObject.SetActive (false);
			}
		} else {
			mbgTexture.gameObject.SetActive (false);
		}

		//star state
		for (int i = 0; i < starList.Count; i ++) {
			starList [i].GetComponent <UISprite> ().color = new Color (0.5f, 0.5f, 0.5f);
		}
		// Lights the first cl.star stars white; a star count above the number of star children
		// would index past starList.
		for (int i = 0; i < cl.star; i ++) {
			starList [i].GetComponent <UISprite> ().color = Color.white;
		}
		//star state end

		stateList = new List <int> ();
		// Builds eight states. Slot 0 is 3 when daily is 1 and otherwise 2, slots 1 to day-1 are
		// 1, slot day is 2, and the rest are 0. For example, day 3 with daily 0 gives
		// [2,1,1,2,0,0,0,0].
		if (cardInfo.daily == 1) {
			stateList.Add (3);
		} else {
			stateList.Add (2);
		}
		for (int i = 1; i < cardInfo.day; i ++) {
			stateList.Add (1);
		}
		stateList.Add (2);
		for (int i = cardInfo.day + 1; i <= 7; i ++) {
			stateList.Add (0);
		}
		if (cardInfo.dayList != null) {
			for (int i = 0; i < cardInfo.dayList.Count; i++) {
				// dayList values are used directly as slot indices, so they must lie from 0 to 7.
				stateList [cardInfo.dayList [i]] = 3;
			}
		}

		scrollView.removeItems ();
		for (int i = 1; i <= 8; i ++) {
			// Slot ids continue across card types; type 2, slot 1 gives id 9.
			GameObject go = scrollView.addItem (i + 8 * (cl.type - 1), stateList [i - 1], cardInfo.id);
			if (stateList [i - 1] == 3) {
				// Slots in state 3 are named "201" to "208" and the others "101" to "108", so any
				// order by name puts state-3 slots after the rest.
				go.name = string.Format ("20{0}", i);
			} else {
				go.name = string.Format ("10{0}", i);
			}
			go.SetActive (true);
		}
		scrollView.Reposition ();

		cardCollectPanel.heroBox.show (cl.model, 5);

		// Done cards show a full-colour icon and a hero box that cannot be clicked, and set or
		// cancel is shown depending on the current model. Undone cards are greyed out, and their
		// set button is shown but disabled.
		if (cardInfo.done == 1) {
			icon.color = Color.white;
			cardCollectPanel.heroBox.GetComponent<BoxCollider> ().enabled = false;
			if (Data.role.mod == cl.model) {
				cardCollectPanel.unGetSign.SetActive (false);
				unGetSign.SetActive (false);
				cardCollectPanel.tipTxt.gameObject.SetActive (false);
				cardCollectPanel.setAvatarBtn.SetActive (false);
				cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = true;
				cardCollectPanel.cancelAvatarBtn.SetActive (true);
			} else {
				cardCollectPanel.unGetSign.SetActive (false);
				unGetSign.SetActive (false);
				cardCollectPanel.tipTxt.gameObject.SetActive (false);
				cardCollectPanel.setAvatarBtn.SetActive (true);
				cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = true;
				cardCollectPanel.cancelAvatarBtn.SetActive (false);
			}
		} else {
			cardCollectPanel.heroBox.GetComponent<BoxCollider> ().enabled = true;
			icon.color = new Color (0.5f, 0.5f, 0.5f);
			cardCollectPanel.unGetSign.SetActive (true);
			unGetSign.SetActive (true);
			cardCollectPanel.tipTxt.gameObject.SetActive (true);
			cardCollectPanel.setAvatarBtn.SetActive (true);
			cardCollectPanel.setAvatarBtn.GetComponent<UIButton> ().isEnabled = false;
			cardCollectPanel.cancelAvatarBtn.SetActive (false);
		}
	}
}
