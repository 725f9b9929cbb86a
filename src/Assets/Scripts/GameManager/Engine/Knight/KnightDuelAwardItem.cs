/*
 * Shows one duel reward row. Awake collects the ItemBox children of Grid and hides them. show
 * fills those boxes from the reward's cached resource list, writes a title coloured by quality and
 * sets the claim controls by state. Clicking the enabled button sends UnionRace_reward with the
 * reward id.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class KnightDuelAwardItem : BaseMonoBehaviour {
	public UIButton getBtn;
	public Transform Grid;
	
	public GameObject completeSign;
	public GameObject getTxt;
	
	public KnightDuelData.AwardInfo _info;
	
	private List<ItemBox> boxList;

	public UILabel nametxt;
	private UILabel receive;

	public void Awake() {
		receive = transform.FindChild ("getBtn/receive").GetComponent<UILabel>();
		receive.text = Manager.Language.GetString ("BtnGet", string.Empty);
		getTxt.GetComponent<UILabel> ().text = Manager.Language.GetString ("BtnGeted", string.Empty);
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
		boxList = new List<ItemBox>();
		// Children must be named ItemBox1 to ItemBoxN, where N is the child count, so boxList[i]
		// is ItemBox(i+1).
		for (int i=1; i<=Grid.childCount; i++) {
			ItemBox box = Grid.Find("ItemBox" + i).GetComponent<ItemBox>();
			boxList.Add(box);
			box.gameObject.SetActive(false);
		}
	}

	private void onClick(GameObject go) {
		if (getBtn.gameObject == go) {
			JsonData json = new JsonData ();
			json ["id"] = _info.id;
			Socket.Send(CMD.UnionRace_reward, json);
		}
	}
	
	public void show(KnightDuelData.AwardInfo info) {
		gameObject.SetActive(true);
		_info = info;
		union_tournament_reward award = (union_tournament_reward)Cache.UnionTournamentRewardList[info.id];
		List<ItemInfo> itemList = ResInfo.str2itemList(award.res);
		for (int i=0; i<itemList.Count; i++) {
			boxList[i].show(itemList[i], true);
			boxList[i].gameObject.SetActive(true);
		}

		// When info.eshort and info.ename are both non-empty, they follow a localized text, joined
		// by a star and closed by ')'.
		if (!string.IsNullOrEmpty (info.eshort) && !string.IsNullOrEmpty (info.ename)) {
			// The colour is chosen with id+1, so id 0 uses quality 1's colour.
			nametxt.text = "[" + ItemConstants.getQualityColor(info.id+1) + "]" + award.name + Manager.Language.GetString("KnightDuelAwardItem.nametxt", string.Empty) + info.eshort + "☆" + info.ename + ")";
		} else {
			nametxt.text = "[" + ItemConstants.getQualityColor(info.id+1) + "]" + award.name;
		}
			
		// State 0 shows the button disabled; 1 adds the complete sign and enables the button; 2
		// shows the complete sign and claimed text and hides the button. Any other value leaves
		// the earlier visuals.
		if (info.state == 0) {
			completeSign.SetActive(false);
			getTxt.SetActive(false);
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = false;
		} else if (info.state == 1) {
			completeSign.SetActive(true);
			getTxt.SetActive(false);
			getBtn.gameObject.SetActive(true);
			getBtn.isEnabled = true;
		} else if (info.state == 2) {
			completeSign.SetActive(true);
			getTxt.SetActive(true);
			getBtn.gameObject.SetActive(false);
			getBtn.isEnabled = false;
		}
	}
}
