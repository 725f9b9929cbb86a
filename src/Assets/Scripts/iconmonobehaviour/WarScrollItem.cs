/*
 * One row of the league war list for a contested city, showing the attacking and defending
 * leagues, their shares and a countdown to the end time. Each side's button sends an enter-war
 * request with that side's league id, unless auto mode is on, which only shows a tip.
 */
using LitJson;
using UnityEngine;
using DG.Tweening;

public class WarScrollItem : BaseMonoBehaviour {

	public UILabel titleTxt;
	public UILabel cdTxt;
	public UILabel nameTxt1;
	public UILabel nameTxt2;
	public UILabel perTxt1;
	public UILabel perTxt2;
	public UILabel shortTxt1;
	public UILabel shortTxt2;
	public UISprite city;
	public UISprite hpLine;
	public GameObject perSign;
	public UIButton atkBtn1;
	public UIButton atkBtn2;
	public UISprite typeSign1;
	public UISprite typeSign2;
	public UISprite leagueIcon1;
	public UISprite leagueIcon2;
	private LeagueWarData.Map _info;

	public void Awake() {
		UIEventListener.Get(atkBtn1.gameObject).onClick = onClick;
		UIEventListener.Get(atkBtn2.gameObject).onClick = onClick;
	}

	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (atkBtn1.gameObject == go){
			if (Data.leagueWar.auto == 1) Tip.show(Manager.Language.GetString("LeagueGradeAwardPanel.atkBtn.tip"));
			else{
				JsonData j = new JsonData();
				j["id"] = _info.id;
				j["league"] = _info.attack;
				Socket.Send(CMD.League_enterWar, j );
			}

		} else if (atkBtn2.gameObject == go){
			if (Data.leagueWar.auto == 1) Tip.show(Manager.Language.GetString("LeagueGradeAwardPanel.atkBtn.tip"));
			else{
				JsonData j = new JsonData();
				j["id"] = _info.id;
				j["league"] = _info.defend;
				Socket.Send(CMD.League_enterWar, j );
			}			

		}
	}
	
	public void show(LeagueWarData.Map info){
		_info = info;
		titleTxt.text = info.city.name;
		nameTxt1.text = string.Format(Manager.Language.GetString("LeagueGradeAwardPanel.nameTxt"), Data.leagueWar.getLeagueName(info.attack, true));
		nameTxt2.text = string.Format(Manager.Language.GetString("LeagueGradeAwardPanel.nameTxt"), Data.leagueWar.getLeagueName(info.defend, true));
		shortTxt1.text = Data.leagueWar.getLeagueName(info.attack, true);
		shortTxt2.text = Data.leagueWar.getLeagueName(info.defend, true);
		perTxt1.text = info.attack_per + "%";
		perTxt2.text = info.defend_per + "%";
		// Capital-area cities (area 4) use the capital sprite, others the city mark, both suffixed
		// with the defending league id.
		string xia = info.city.area==4 ? "capital" : "citymark";
		xia += info.defend;
		city.spriteName = xia;
		city.MakePixelPerfect();
		atkBtn1.normalSprite = "countrybutton" + info.attack;
		atkBtn1.pressedSprite = "countrybutton" + info.attack+"click";
		atkBtn2.normalSprite = "countrybutton" + info.defend;
		atkBtn2.pressedSprite = "countrybutton" + info.defend+"click";
		
		leagueIcon1.spriteName = info.attack + "sicon";
		leagueIcon2.spriteName = info.defend + "sicon";

		// A player whose league is attacking can only join the attack, one defending only the
		// defence; otherwise both sides are labelled as assist and the second button is enabled
		// again.
		if (info.attack == Data.role.league_id){
			typeSign1.spriteName = "attackword";
			typeSign2.spriteName = "attackword";
			atkBtn2.isEnabled = false;
		} else if (info.defend == Data.role.league_id){
			typeSign1.spriteName = "attackword";
			typeSign2.spriteName = "attackword";
			atkBtn1.isEnabled = false;
		} else {
			typeSign1.spriteName = "assistsword";
			typeSign2.spriteName = "assistsword";
			atkBtn2.isEnabled = true;
		}

		hpLine.fillAmount = (float)(info.attack_per)/100f;
		// The marker follows the fill across a 556-wide bar centred on zero: 75% gives fill 0.75
		// and x = 0.25 × 556 = 139.
		perSign.transform.localPosition = new Vector3((hpLine.fillAmount-0.5f)*556, 0);
		// Cancelling first keeps a repeat started in OnEnable from running twice; the label is
		// updated at once and then each second.
		CancelInvoke();
		showCDtime();
		InvokeRepeating("showCDtime", 1, 1);
	}
	void showCDtime(){
		// Seconds left until the city's end time, from the role's local clock.
		int sec = _info.end_time - Data.role.local_time;
	
		cdTxt.text = string.Format(Manager.Language.GetString("LeagueGradeAwardPanel.cdTxt"), StringUtil.timeFormat(sec));
	}
	public void OnEnable(){
		InvokeRepeating("showCDtime", 1, 1);
	}
	public void OnDisable(){
		CancelInvoke();
	}
}
