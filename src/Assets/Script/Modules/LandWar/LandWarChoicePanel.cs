/*
 * Lets the player pick a union for a relation slot. show opens the panel, stores the slot and
 * requests the candidate list for the given type. The reply is saved into the shared land war data
 * and rebuilt into the scroll view. Pressing OK sends the selected union id with the slot, and the
 * panel closes when the server answers that relation command. Type 1 uses one set of title and
 * description strings; any other type uses the second set.
 */
using LitJson;
using UnityEngine;

public class LandWarChoicePanel : BaseMonoBehaviour {
	public GameObject closeBtn;
	public GameObject okBtn;
	public LandWarChoiceScrollView scrollView;

	private int _type;
	private int _pos;
	
	public UILabel titleTxt;
	public UILabel descTxt;
	public UILabel descTxt1;

	private UILabel determineTxt;
	private UILabel callTxt;
	public void Awake() {
		determineTxt = transform.FindChild("okBtn/determineTxt").GetComponent<UILabel>();
		callTxt = transform.FindChild("bg/callTxt").GetComponent<UILabel>();
		determineTxt.text = Manager.Language.GetString("BtnEnsure");
		callTxt.text = Manager.Language.GetString("LandWarChoicePanel.callTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(closeBtn == go){
			gameObject.SetActive(false);
		}else if(okBtn == go){
			string unionId = scrollView.getUnionSelect();
			// An empty id means no item is toggled, so nothing is sent and the panel stays open.
			if(!string.IsNullOrEmpty(unionId)){
				JsonData sd = new JsonData();
				// The slot is sent one-based: _pos 0 goes out as 1.
				sd["pos"] = _pos + 1;
				sd["unionid"] = unionId;
				Socket.Send(CMD.UnionWar_relation, sd);
			}
		}
	}

	public void OnEnable() {
		Socket.addCallBack(CMD.UnionWar_select, onSelect);
		Socket.addCallBack(CMD.UnionWar_relation, onRelation);
	}
	
	public void OnDisable() {
		Socket.removeCallBack(CMD.UnionWar_select, onSelect);
		Socket.removeCallBack(CMD.UnionWar_relation, onRelation);
	}

	private void onRelation(JsonData msg) {
		gameObject.SetActive(false);
	}

	private void onSelect(JsonData msg) {
		Data.landWar.initUnionInfo(msg["data"]);
		showList();
	}

	public void show(int type, int pos){
		gameObject.SetActive(true);
		_pos = pos;
		JsonData sd = new JsonData();
		sd["type"] = type;
		// The request goes out after the panel is activated, which is when OnEnable registers the
		// select callback.
		Socket.Send(CMD.UnionWar_select, sd);
		_type = type;
		if(_type == 1){
			titleTxt.text = Manager.Language.GetString("LandWarChoicePanel.titleTxt");
			descTxt.text = Manager.Language.GetString("LandWarChoicePanel.descTxt");
			descTxt1.text = Manager.Language.GetString("LandWarChoicePanel.descTxt1");
		}else{
			titleTxt.text = Manager.Language.GetString("LandWarChoicePanel.titleTxt2");
			descTxt.text = Manager.Language.GetString("LandWarChoicePanel.descTxt2");
			descTxt1.text = Manager.Language.GetString("LandWarChoicePanel.descTxt12");
		}

	}

	private void showList(){
		// Old entries are removed before the new list is added.
		scrollView.removeItems();
		for (int i = 0; i < Data.landWar.unionInfo.unionList.Count; i++) {
			LandWarData.UnionList info = Data.landWar.unionInfo.unionList[i];
			scrollView.addItem(info);
		}
		scrollView.Reposition();
	}
}
