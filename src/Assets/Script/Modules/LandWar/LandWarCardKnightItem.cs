/*
 * Renders one target entry in the card panel's list and sends a use-card request with the entry's
 * id when its button is tapped. show fills the names and a state line built from the buff and
 * debuff values plus each card held. It then refreshes the cooldown line once a second. The
 * cooldown and button visibility read the shared land war info, so all items switch together once
 * card_used becomes nonzero.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class LandWarCardKnightItem : BaseMonoBehaviour {
	public GameObject useBtn;
	private LandWarData.CardTarget info;
	public UILabel shortNameTxt;
	public UILabel heroNameTxt;
	public UILabel stateTxt;
	public UILabel flashTxt;

	private UILabel useTxt;
	public void Awake() {
		useTxt = transform.FindChild("useBtn/useTxt").GetComponent<UILabel>();
		useTxt.text = Manager.Language.GetString("LandWarCardKnightItem.useTxt");
	}

	public void show(LandWarData.CardTarget value){
		info = value;
		gameObject.SetActive(true);
		shortNameTxt.text = info.short_name;
		heroNameTxt.text = "[" + info.league + "]" + info.name;

		string descTxt = string.Empty;
		if(value.cards != null){
			// cards is walked as a non-generic dictionary of card id to count, both converted from
			// their string form; key "3" with value "2" appends card 3's name then "x2".
			foreach (DictionaryEntry item in value.cards){
				int id = Convert.ToInt32(item.Key.ToString());
				int d = Convert.ToInt32(item.Value.ToString());
				union_war_card cardIndo = (union_war_card)Cache.UnionWarCardList[id];
				// Category 1 counts are colored yellow, others white; "[-]" closes the color span.
				string color = cardIndo.category == 1 ? "ffff00" : "ffffff";
				descTxt += cardIndo.name + "[" + color + "]x" + d + "[-] ";
			}
		}
		string descTxt1 = string.Format(Manager.Language.GetString("LandWarCardKnightItem.stateStr"), info.buff, info.debuff, descTxt);
		stateTxt.text = descTxt1;
		showCDtime();
		UIEventListener.Get(useBtn).onClick = onUseClick;

		InvokeRepeating("showCDtime", 1, 1);
	}

	private void onUseClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		JsonData sd = new JsonData();
		sd["id"] = info.id;
		Socket.Send(CMD.UnionWar_usecard, sd);
	}

	private void showCDtime(){
		// Seconds left is card_expire minus the role's local time.
		int s = Data.landWar.landInfo.card_expire - Data.role.local_time;
		flashTxt.text = string.Format(Manager.Language.GetString("LandWarCardKnightItem.flashTxt"), StringUtil.timeFormat(s, false, false));
		// Exactly one of these is visible: the use button while no card has been used, the
		// countdown afterwards.
		flashTxt.gameObject.SetActive(Data.landWar.landInfo.card_used != 0);
		useBtn.gameObject.SetActive(Data.landWar.landInfo.card_used == 0);
	}
}
