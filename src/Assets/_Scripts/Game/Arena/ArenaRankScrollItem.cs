/*
 * Draws one leaderboard row: rank badges, the trend mark, the name with an optional short-name
 * prefix, the level, the cpi, the head icon and an own-row highlight. The look button opens the
 * player's info. The like button, present only on the top three rows, sends Arena_like.
 */
using UnityEngine;
using LitJson;
public class ArenaRankScrollItem : BaseMonoBehaviour {
	
	public UISprite txtSign;
	public UISprite iconSign;
	public UISprite guanSign;
	public UISprite upSign;
	public UILabel rankTxt;//名次
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel cpiTxt;
	
	public UISprite icon;
	
	public GameObject yellowBox;
	
	public UIButton goodBtn;
	
	public GameObject lookBtn;
	
	public ArenaData.RankList _info;
	public void Awake () {
		UIEventListener.Get(goodBtn.gameObject).onClick = onClick;
		UIEventListener.Get(lookBtn.gameObject).onClick = onClick;
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The like button is the only other registered sender, so the else branch handles likes.
		if (go == lookBtn) {
			main.showPlayerInfoPanel(_info.uid);
		}else {
			JsonData d = new JsonData();
			d["id"] = _info.uid;
			Socket.Send(CMD.Arena_like, d);
			// like is set to 1 locally. When the Arena_like reply arrives, the panel calls
			// showLike on every row, which disables all like buttons because like is no longer 0.
			Data.arena.update("like", 1);
		}
	}
	
	public void showLike () {
		goodBtn.isEnabled = Data.arena.like == 0;
	}
	
	public void show(ArenaData.RankList info) {
		_info = info;
		
		gameObject.SetActive(true);
		int quality = info.id;
		// An id of 0 is drawn as 1, so sprite names run from "arena2word1" upward.
		quality = quality == 0 ? 1 : quality;
		txtSign.spriteName = "arena2word" + quality;
		iconSign.spriteName = "arena2icon" + quality;
		guanSign.gameObject.SetActive(info.rank <= 3);
		goodBtn.gameObject.SetActive(info.rank <= 3);
		
		upSign.gameObject.SetActive(info.up != 0);
		// A positive up shows "upmark", a negative one shows "downmark", and 0 hides the sign.
		upSign.spriteName = info.up > 0 ? "upmark" : "downmark";
		
		showLike();
		
		// For ranks 1 to 3 a crown sprite such as "rank2" replaces the number. rankTxt is only
		// hidden here, never re-shown, so lower rows keep the prefab's visible label.
		if (info.rank <= 3) {
			guanSign.spriteName = "rank" + info.rank;
			guanSign.MakePixelPerfect();
			rankTxt.gameObject.SetActive(false);
		}
		rankTxt.text = Mathf.Abs(info.rank) + "";
		
		if (!string.IsNullOrEmpty(info.short_name)) {
			nameTxt.text = "(" + info.short_name + ")" + HeroConstants.getHeroName(info.role_name, info.quality);
		}else {
			nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		}
		levelTxt.text = info.level + "";
		cpiTxt.text = string.Format(Manager.Language.GetString("ArenaRankScrollItem.cpiTxt"), info.cpi);
		Res.showHeadIcon(icon, info.mod, true);
		
		yellowBox.gameObject.SetActive(Data.role.uid == info.uid);
	}
	
}
