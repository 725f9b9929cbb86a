/*
 * Top-ranked player entry with name coloured by quality, kill count and hero icon; Start raises
 * the icon layers' depths.
 */
using UnityEngine;

public class WarTopHead : MonoBehaviour {

	public UISprite guanSign;
	public UILabel nameTxt;
	public UILabel killTxt;
	public UILabel rankTxt;
	public HeroBox hero;
	public LeagueWarData.RankPlayerInfo minfo;

	// Use this for initialization
	void Start () {
		hero.box.depth = 121;
		hero.heroBg.depth = 118;
		hero.icon.depth = 120;
	}
	
	public void show(LeagueWarData.RankPlayerInfo info){
		minfo = info;
		guanSign.spriteName = "rank" + info.rank;
		
		nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		killTxt.text = string.Format(UnitySingleton<GameManager>.Instance.Language.GetString("WarTopHead.killTxt"), info.kill);
		rankTxt.text = info.rank + "";
		// Ranks 1 to 3 show a medal sprite such as "rank2" instead of the number label.
		rankTxt.gameObject.SetActive(info.rank>3);
		guanSign.gameObject.SetActive(info.rank<=3);
		
		hero.show(info.mod, info.quality, false);
	}
}
