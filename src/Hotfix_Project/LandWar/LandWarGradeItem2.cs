/*
 * Fills one row of the union ranking list from a KnightRankInfo, with formatted score, gem and
 * score-percent texts. Ranks 1 to 3 use the rank sprite in place of a number. The row whose id
 * equals the role's union_id gets the highlight.
 */
using UnityEngine;
using LitJson;

public class LandWarGradeItem2 : BaseMonoBehaviour {
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel gradeTxt;
	public UILabel shortNameTxt;
	public UILabel percentTxt1;
	public UILabel percentTxt2;
	private UILabel integralTxt;

	public UISprite guanSign;
	public GameObject yellowSign;


	public void Awake() {
		
 
integralTxt=transform.FindChild("scoreTxt/integralTxt").GetComponent<UILabel>();
integralTxt.text=Manager.Language.GetString("LandWarGradeItem2.integralTxt");
	}

	public void show(LandWarData.KnightRankInfo info) {
		gameObject.SetActive(true);
		if (info.rank <= 3) {
			guanSign.gameObject.SetActive(true);
			rankTxt.gameObject.SetActive(false);
			guanSign.spriteName = "rank"+info.rank;
		}
		else {
			guanSign.gameObject.SetActive(false);
			rankTxt.gameObject.SetActive(true);
			rankTxt.text = info.rank+"";
		}
		nameTxt.text = info.name;
		shortNameTxt.text = info.short_name;
		gradeTxt.text = StringUtil.formatCount(info.score);
		percentTxt1.text = string.Format(Manager.Language.GetString("LandWarGradeItem2.percentTxt1"), info.gem);
		percentTxt2.text = string.Format(Manager.Language.GetString("LandWarGradeItem2.percentTxt2"), info.score_percent);
		yellowSign.SetActive(Data.role.union_id == info.id);
	}
}
