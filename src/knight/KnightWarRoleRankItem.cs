/*
 * Fills one row of the player rank list from a rank entry and opens that player's info panel when
 * its check button is clicked.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class KnightwarRoleRankItem : BaseMonoBehaviour {

	public UILabel rankTxt;
	public UILabel shortName;
	public UILabel normalName;
	public UILabel cpiTxt;
	public UILabel roleName;
	public UILabel starLevel;
	public UISprite emeperorImg;
	public UISprite areaImg;
	public UISprite rankImg;
	public UISprite roleMod;
	public GameObject aliLogo;

	public UIButton btnCheck;

	private KingWarData.RoleRankListInfo currentInfo;

	private UILabel combatTxt;
	public void Awake(){
		combatTxt = transform.FindChild ("combatTxt").GetComponent<UILabel>();
		combatTxt.text = Manager.Language.GetString ("KnightwarRoleRankItem.combatTxt");
	}

	public void show(KingWarData.RoleRankListInfo info){
		currentInfo = info;
		// Ranks 1 to 3 use the sprites rank1 to rank3; higher ranks are shown as plain text.
		rankImg.gameObject.SetActive (info.rank <= 3);
		rankTxt.gameObject.SetActive (info.rank > 3);
		if (info.rank <= 3) {
			rankImg.spriteName = "rank" + info.rank;
			rankImg.MakePixelPerfect();
		} else {
			rankTxt.text = info.rank.ToString();
		}

		// An emperor row hides both the area icon and the star label. Otherwise each shows only
		// when its value is non-zero, though the star text is written only when areaid is
		// non-zero.
		var flag = info.emperor == 1;
		emeperorImg.gameObject.SetActive (flag);
		areaImg.gameObject.SetActive (!flag && info.areaid != 0);
		starLevel.gameObject.SetActive (!flag && info.star != 0);
		if (!flag && info.areaid != 0) {
			starLevel.text = string.Format(Manager.Language.GetString ("KnightwarRoleRankItem.starLevel"),Data.kingwar.getColorByStar(info.star),info.star);
			areaImg.spriteName = "Division" + info.areaid;
		} 

		shortName.text = info.union_short;
		normalName.text = string.Format("{0}.{1}",info.server,info.union_name);
		roleName.text = info.role_name;
		cpiTxt.text = info.cpi.ToString();
	
		Res.showHeadIcon(roleMod,info.mod,true);
		// The handler is reassigned on every show and CheckRole reads currentInfo, so a reused row
		// opens the most recently shown player.
		UIEventListener.Get(btnCheck.gameObject).onClick = CheckRole;
		aliLogo.SetActive( info.icon_ex == 1 );
	}

	private void CheckRole(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		main.showPlayerInfoPanel(currentInfo.uid);
	}
}
