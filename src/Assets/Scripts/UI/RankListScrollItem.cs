/*
 * Fills one rank list row from a ranked member and highlights the row when it is the player.
 */
using UnityEngine;
using LitJson;

public class RankListScrollItem : BaseMonoBehaviour
{
	public UISprite rankImg;
	public UILabel rankTxt;
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel winTxt;
	public UILabel hurtTxt;
	public UISprite icon;
	public GameObject yellowBox;
	
	public void Awake() {
		
	}
	
	public void show(LadderData.RankMember info, int rank) {
		gameObject.SetActive(true);
		// rank is zero-based. Indices 0–2 show the sprites rank1–rank3 and hide the number, while
		// index 3 and above show text such as "4".
		rankImg.gameObject.SetActive(rank < 3);
		rankImg.MakePixelPerfect();
		int rank_t = rank + 1;
		rankTxt.gameObject.SetActive(rank >= 3);
		rankImg.spriteName = "rank" + rank_t;
		rankTxt.text = rank_t + "";
	
		nameTxt.text = HeroConstants.getHeroName(info.name, info.quality);
		levelTxt.text = info.level + "";
		winTxt.text = info.win + "";
		hurtTxt.text = string.Format(Manager.Language.GetString("RankListScrollItem.hurtTxt"), info.hurt);
		Res.showHeadIcon(icon, info.mod, true);
		
		// The highlight compares the member id with the player's uid.
		yellowBox.gameObject.SetActive(Data.role.uid == info.id);
	}
}
