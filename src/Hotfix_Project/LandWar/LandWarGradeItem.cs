/*
 * Fills one row of the personal ranking list from a PersonRankInfo with head icon, name, score and
 * union name. Ranks 1 to 3 show the sprite rank1 to rank3 in place of the number text. The
 * highlight shows only on the row whose uid matches the current role.
 */
using UnityEngine;
using LitJson;

public class LandWarGradeItem : BaseMonoBehaviour {
	public UISprite guanSign;
	public UISprite icon;
	public GameObject yellowSign;
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel gradeTxt;
	public UILabel shortNameTxt;
	private UILabel integralTxt;


	public void Awake() {
		
 
integralTxt=transform.FindChild("gradeTxt/integralTxt").GetComponent<UILabel>();
integralTxt.text=Manager.Language.GetString("LandWarGradeItem.integralTxt");
	}

	public void show(LandWarData.PersonRankInfo info) {
		gameObject.SetActive(true);
		Res.showHeadIcon(icon, info.mod,true);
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
		nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		gradeTxt.text = StringUtil.formatCount(info.score);
		shortNameTxt.text = info.union_name;
		yellowSign.SetActive(Data.role.uid == info.uid);
	}
}
