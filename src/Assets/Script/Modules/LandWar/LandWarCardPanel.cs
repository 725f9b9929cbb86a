/*
 * Shows the current war card's details, per-card effect totals and the list of targets the card
 * can be used on. Opening the panel registers the card info callback and sends the request. onInfo
 * stores the reply in the shared land war data and calls show, which redraws everything and starts
 * a once-per-second countdown that OnDisable cancels. The order of the effect rows comes from the
 * union_war_buff_order setting, a comma-separated list of card ids read in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class LandWarCardPanel : BaseMonoBehaviour {
	public GameObject closeBtn;

	public UISprite cardSign;
	public UISprite signSp;
	public UISprite propertySign;
	public LandWarCardKnightScrollView list;

	private List<UILabel> effectList;
	public UILabel flashTxt;
	public UILabel descTxt;
	public UILabel nameTxt;
	public UILabel effectTxt1;
	public UILabel effectTxt2;
	public UILabel effectTxt3;
	public UILabel effectTxt4;
	public UILabel effectTxt5;
	
	private List<int> descArr;

	private UILabel detailsTxt;
	private UILabel katipTxt;
	public void Awake() {
		detailsTxt = transform.FindChild("bg/Sprite/detailsTxt").GetComponent<UILabel>();
		detailsTxt.text = Manager.Language.GetString("LandWarCardPanel.detailsTxt");
		katipTxt = transform.FindChild("bg/Label").GetComponent<UILabel>();
		katipTxt.text = Manager.Language.GetString("LandWarCardPanel.katipTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
		// effectList holds only the first three effect labels; effectTxt4 and effectTxt5 are
		// filled separately in show.
		effectList = new List<UILabel>();
		effectList.Add(effectTxt1);
		effectList.Add(effectTxt2);
		effectList.Add(effectTxt3);

		descArr = new List<int>();
		setting_info ss = (setting_info)Cache.SettingInfo["union_war_buff_order"];
		string[] aa = StringUtil.Split(ss.value, ",");
		for (int i = 0; i < aa.Length; i++) {
			descArr.Add(Convert.ToInt32(aa[i]));
		}
	}

	public void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	public void OnEnable() {
		Socket.addCallBack(CMD.UnionWar_cardinfo, onInfo);
		Socket.Send(CMD.UnionWar_cardinfo);
	}

	public void OnDisable() {
		Socket.removeCallBack(CMD.UnionWar_cardinfo, onInfo);
		CancelInvoke();
	}

	private void onInfo(JsonData msg) {
		Data.landWar.initCardInfo(msg["data"]);
		show();
	}

	public void show(){
		nameTxt.text = Data.landWar.landInfo.card.name;
		descTxt.text = Data.landWar.landInfo.card.desc_1;

		cardSign.spriteName = Data.landWar.landInfo.card.category == 1 ? "badgecard1" : "badgecard2";

		propertySign.spriteName = Data.landWar.landInfo.card.category == 1 ? "goodmark" : "badmark";
		signSp.spriteName = "card" + Data.landWar.landInfo.card.id;
		for (int i = 0; i < descArr.Count; i++) {
			LandWarData.CardMsg info;
			// A card id with no entry in cardList leaves info null; that row gets a placeholder
			// built from the cached card and the new object's default count.
			Data.landWar.cardInfo.cardList.TryGetValue(descArr[i],out info);
			if(info == null){
				info = new LandWarData.CardMsg();
				info.card = (union_war_card)Cache.UnionWarCardList[descArr[i]];
				effectList[i].text = string.Format(Manager.Language.GetString("LandWarCardPanel.effectList1"), info.card.name, info.count);
			}
			else{
				string color = info.card.category == 1 ? "[00ff00]" : "[ff0000]";
				string symbol = info.card.category == 1 ? "+" : string.Empty;
				// The total is (count + relation) × effect_value: count 2, relation 1 and
				// effect_value 5 give 15. Category 1 rows are green with a plus sign, others red
				// with no sign added.
				int value = info.count * info.card.effect_value + Data.landWar.cardInfo.relation * info.card.effect_value;
				effectList[i].text = string.Format(Manager.Language.GetString("LandWarCardPanel.effectList2"), info.card.name, info.count + color, symbol + value);
			}
		}
		effectTxt4.text = string.Format(Manager.Language.GetString("LandWarCardPanel.effectTxt4"), Data.landWar.cardInfo.relation);
		effectTxt5.text = string.Format(Manager.Language.GetString("LandWarCardPanel.effectTxt5"), Data.landWar.cardInfo.add);

		// The target list is rebuilt from scratch on each reply.
		list.removeItems();
		for (int i = 0; i < Data.landWar.cardInfo.targetList.Count; i++) {
			LandWarData.CardTarget info = Data.landWar.cardInfo.targetList[i];
			list.addItem(info);
		}
		list.Reposition();

		showCDtime();
		InvokeRepeating("showCDtime", 1, 1);
	}

	private void showCDtime(){
		// Seconds left is card_expire minus the role's local time, formatted by
		// StringUtil.timeFormat.
		int s = Data.landWar.landInfo.card_expire - Data.role.local_time;
		flashTxt.text = string.Format(Manager.Language.GetString("LandWarCardPanel.flashTxt"), StringUtil.timeFormat(s, false, false));
	}
}
