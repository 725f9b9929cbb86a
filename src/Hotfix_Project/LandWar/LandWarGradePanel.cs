/*
 * Shows the personal ranking. On enable it registers for the roleranks reply and requests it. Each
 * reply stores the role's own rank, rebuilds Data.landWar.personRankList and redraws the scroll
 * view. The close button only hides the panel, which runs OnDisable to unregister the callback.
 */
using LitJson;
using UnityEngine;

public class LandWarGradePanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public LandWarGradeScrollView scrollView;
	private int rank;
	public UILabel rankTxt;
	private UILabel tipTxt;


	public void Awake() {
		
 
tipTxt=transform.FindChild("bg/tipTxt").GetComponent<UILabel>();
tipTxt.text=Manager.Language.GetString("LandWarGradePanel.tipTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
	}

	public void onClick(GameObject go) {
		this.gameObject.SetActive(false);
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.UnionWar_roleranks, onInfo);
			Socket.Send(CMD.UnionWar_roleranks);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.UnionWar_roleranks, onInfo);
		}
	}

	public void onInfo(JsonData msg) {
		this.rank = (int)msg["data"]["rank"];
		Data.landWar.initPersonRankList(msg["data"]["list"]);
		show();
	}

	private void show() {
		// Old rows are removed first so repeated replies do not stack rows.
		scrollView.removeItems();
		for (int i = 0; i < Data.landWar.personRankList.Count; i++) {
			scrollView.addItem(Data.landWar.personRankList[i]);
		}
		scrollView.Reposition();
		rankTxt.text = string.Format(Manager.Language.GetString("LandWarGradePanel.rankTxt"), rank);
	}

}
