/*
 * Draws one battle log row: a win or loss mark, the rank change, the opponent's name, level, time
 * and head icon. The replay button sends Arena_combatlog with the row's combatid.
 */
using UnityEngine;
using LitJson;
public class ReplayListScrollItem : BaseMonoBehaviour {
	
	public UISprite winImg;
	public UISprite upSign;
	public UILabel rankTxt;//名次
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel timeTxt;
	
	public UISprite icon;
	
	public GameObject yellowBox;
	
	public GameObject replayBtn;
	
	public ArenaData.ReplayList _info;
	public void Awake() {
		UIEventListener.Get(replayBtn).onClick = onClick;
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		JsonData d = new JsonData();
		d["id"] = _info.combatid;
		Socket.Send(CMD.Arena_combatlog, d);
	}
	
	public void show(ArenaData.ReplayList info) {
		_info = info;
		
		gameObject.SetActive(true);
		winImg.spriteName = info.win == 1 ? "winmark" : "losemark";
		
		// A lower rank number is better. With oldrank 10 and newrank 7 the difference is -3, which
		// shows "upmark" and the text "3". A positive difference shows "downmark", and 0 hides the
		// sign.
		upSign.gameObject.SetActive(info.newrank - info.oldrank != 0);
		upSign.spriteName = info.newrank - info.oldrank > 0 ? "downmark" : "upmark";
		rankTxt.text = Mathf.Abs(info.newrank - info.oldrank) + "";
		
		if (!string.IsNullOrEmpty(info.short_name)) {
			nameTxt.text = "(" + info.short_name + ")" + HeroConstants.getHeroName(info.role_name, info.quality);
		}else {
			nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
		}
		levelTxt.text = info.level + "";
		timeTxt.text = info.time + "";
		Res.showHeadIcon(icon, info.mod, true);
	}
}
