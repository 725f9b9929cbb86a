/*
 * Shows the end-of-war report: a tip built from the union_war_time setting and up to nine name
 * rows, each with an icon chosen by the report entry's id. Awake finds the labels nameTxt1 to
 * nameTxt9 and hides them, and show reveals one per report entry, in order. Both buttons close the
 * panel through main.hideLandWarEndPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandWarEndPanel : BaseMonoBehaviour {
	public GameObject okBtn;
	public GameObject closeBtn;

	public UILabel tipTxt;
	private LandWarData.LandReportInfo info;

	private List<UILabel> txtList;

	private UILabel descTxt1;
	private UILabel determineTxt;
	private UILabel modulartitleTxt;
	public void Awake() {
		descTxt1 = transform.FindChild("descTxt1").GetComponent<UILabel>();
		determineTxt = transform.FindChild("getBtn/determineTxt").GetComponent<UILabel>();
		modulartitleTxt = transform.FindChild("title/modulartitleTxt").GetComponent<UILabel>();
		descTxt1.text = Manager.Language.GetString("LandWarEndPanel.descTxt1");
		determineTxt.text = Manager.Language.GetString("BtnEnsure");
		modulartitleTxt.text = Manager.Language.GetString("LandWarEndPanel.modulartitleTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(okBtn).onClick = onClick;

		txtList = new List<UILabel>();
		// Rows are found by name from 1 to 9, so txtList index i holds nameTxt(i+1).
		for (int i = 1; i <= 9; i++) {
			txtList.Add(transform.FindChild("Grid/nameTxt" + i).GetComponent<UILabel>());
		}
		for (int i = 0; i < txtList.Count; i++) {
			txtList[i].gameObject.SetActive(false);
		}
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		main.hideLandWarEndPanel();
	}

	public void OnEnable() {
	}

	public void OnDisable() {
	}

	public void show(LandWarData.LandReportInfo value){
		info = value;
		gameObject.SetActive(true);
		setting_info ss = (setting_info)Cache.SettingInfo["union_war_time"];
		tipTxt.text = string.Format(Manager.Language.GetString("LandWarEndPanel.tipTxt"), ss.value);
		// Each report entry fills the row at the same index; the icon sprite is "mine" plus the
		// entry id, e.g. id 4 gives "mine4".
		for (int i = 0; i < value.reportList.Count; i++) {
			txtList[i].gameObject.SetActive(true);
			UISprite icon = txtList[i].transform.FindChild("icon").GetComponent<UISprite>();
			icon.spriteName = "mine" + value.reportList[i].id;
			txtList[i].text = "☆" + value.reportList[i].short_name + "☆" + value.reportList[i].name;
		}
		
	}
}
