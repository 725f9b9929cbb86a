/*
 * Lists the duel rewards. On enable it registers its handlers and requests the reward list. The
 * reply fills Data.knightDuel.awardList, and show passes each entry to the prebuilt rows named
 * awardItem1 to awardItemN, which Awake collects and hides. A UnionRace_reward reply sets the
 * matching row to state 2 and redraws it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class KnightDuelAwardPanel : BaseMonoBehaviour {
	public GameObject closeBtn;

	public Transform awardItemGrid;

	private List<KnightDuelAwardItem> awardItemList;

	#region hardcode on prefab
	private UILabel titleTxt;
	private UILabel ruleTxt;
	private UILabel descTxt;
	#endregion

	private void InitPanel() {
		titleTxt = transform.FindChild("bg/titleTxt").GetComponent<UILabel>();
		ruleTxt = transform.FindChild("bg/ruleTxt").GetComponent<UILabel>();
		descTxt = transform.FindChild("Scroll View/descTxt").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	private void InitDefaultUIlabel() {
		titleTxt.text = Manager.Language.GetString("KnightDuelAwardPanel.titleTxt", string.Empty);
		ruleTxt.text = Manager.Language.GetString("KnightDuelAwardPanel.ruleTxt", string.Empty);
		descTxt.text = Manager.Language.GetString("KnightDuelAwardPanel.descTxt", string.Empty);
	}

	public void Awake() {
		InitPanel ();
		UIEventListener.Get(closeBtn).onClick = onClick;
		awardItemList = new List<KnightDuelAwardItem>();
		for (int i=1; i<=awardItemGrid.childCount; i++) {
			KnightDuelAwardItem item = awardItemGrid.Find("awardItem" + i).GetComponent<KnightDuelAwardItem>();
			awardItemList.Add(item);
			item.gameObject.SetActive(false);
		}
	}
	
	private void onClick(GameObject go) {
		if (go == closeBtn) {
			gameObject.SetActive(false);
		}
	}
	
	public void OnEnable() {
		// Handlers are added before the request is sent, so the reply arrives with its handler in
		// place.
		if (Socket) {
			Socket.addCallBack(CMD.UnionRace_getrewardlist, onGetAwardList);
			Socket.addCallBack(CMD.UnionRace_reward, onReward);
			Socket.Send(CMD.UnionRace_getrewardlist);
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.UnionRace_getrewardlist, onGetAwardList);
			Socket.removeCallBack(CMD.UnionRace_reward, onReward);
		}
		
	}
	
	private void onGetAwardList(JsonData msg) {
		Data.knightDuel.initAwardList(msg["data"]["list"]);
		show();
	}
	
	private void onReward(JsonData msg) {
		foreach (KnightDuelAwardItem item in awardItemList) {
			// Only rows whose id equals the reply's data.id are marked claimed and redrawn.
			if (item._info.id == (int)msg["data"]["id"]) {
				item._info.state = 2;
				item.show(item._info);
			}
		}
	}
	
	/// <summary>
	/// Entry i goes to row i, so the award list must not be longer than the number of award rows.
	/// </summary>
	public void show() {
		for (int i=0; i<Data.knightDuel.awardList.Count; i++) {
			awardItemList[i].show(Data.knightDuel.awardList[i]);
		}
	}
}
