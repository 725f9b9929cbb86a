/*
 * Shows the union ranking for the current land. On enable it sends Data.landWar.landInfo.id with
 * the unionranks request. The reply supplies the id and rank shown in the header and the list
 * rebuilt into knightRankList. Closing hides the panel, and OnDisable drops the callback.
 */
using LitJson;
using UnityEngine;

public class LandWarGradePanel2 : BaseMonoBehaviour {
	public GameObject closeBtn;
	public LandWarGradeScrollView2 scrollView;
	private int rank;
	private int id;
	public UILabel rankTxt;
	private UILabel tipTxt;


	public void Awake() {
		
 
tipTxt=transform.FindChild("tipTxt").GetComponent<UILabel>();
tipTxt.text=Manager.Language.GetString("LandWarGradePanel2.tipTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
	}

	public void onClick(GameObject go) {
		this.gameObject.SetActive(false);
	}

	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.UnionWar_unionranks, onInfo);
			JsonData data = new JsonData();
			data["id"] = Data.landWar.landInfo.id;
			Socket.Send(CMD.UnionWar_unionranks, data);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.UnionWar_unionranks, onInfo);
		}
	}

	public void onInfo(JsonData msg) {
		// The id in the header comes from the reply rather than the one sent.
		this.id = (int)msg["data"]["id"];
		this.rank = (int)msg["data"]["rank"];
		Data.landWar.initKnightRankList(msg["data"]["list"]);
		show();
	}

	private void show() {
		scrollView.removeItems();
		for (int i = 0; i < Data.landWar.knightRankList.Count; i++) {
			scrollView.addItem(Data.landWar.knightRankList[i]);
		}
		scrollView.Reposition();
		rankTxt.text = string.Format(Manager.Language.GetString("LandWarGradePanel2.rankTxt"), rank, id);
	}

}
