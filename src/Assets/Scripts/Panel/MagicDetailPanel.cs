/*
 * Detail popup for one item: name coloured by quality, description, icon, and a line with the
 * stage where it next drops, read from the treasure table under the same id. A click on either
 * button plays the click sound and asks main to hide it.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicDetailPanel : BaseMonoBehaviour {

	public GameObject smallCloseBtn;
	public UIButton okBtn;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UILabel getTxt;
	public UISprite ball;

	private UILabel okBtnTxt;

	void Awake () {
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		okBtnTxt.text = Manager.Language.GetString("BtnEnsure");
		UIEventListener.Get(smallCloseBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}
	public void OnEnable(){
		if (Socket != null){
			main.gameGuide.bind(okBtn.gameObject, new ArrayList(){90001}, Vector2.zero, GuideManager.Dir.UP);
		}
	}
	public void OnDisable(){
		CancelInvoke();
	}

	public void show(string id){
		item_info info = (item_info)Cache.ItemList[id];
		nameTxt.text = ItemConstants.getColorNameByQuality(info);
		descTxt.text = info.desc;
		Res.showItemIcon(ball, info.icon);
		
		treasure_info titm = (treasure_info)Cache.TreasureInfoList[info.id];
		getTxt.text = string.Format(Manager.Language.GetString("MagicDetailPanel.getTxt"), titm.next_drop_stage);
		
		gameObject.SetActive(true);
	}
	void onClick (GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		main.hideMagicDetail();
	}
	
	public void show(JsonData info){
		okBtn.isEnabled = true;
		gameObject.SetActive(true);
		// Each key of the message is an item base id; with several keys each one is shown in turn
		// and the last key's data stays on screen.
		foreach (DictionaryEntry item in (IDictionary)info) {
			string baseid = item.Key.ToString();
			this.show(baseid);
		}
	}

}
