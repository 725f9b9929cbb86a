/*
 * Confirmation popup for playing the current ladder card on a member, optionally tied to an event.
 * show fills in the hero name, the card description (red for debuff cards, green otherwise) and
 * the member's good and bad counts, and stores the target id and event id. Confirming sends them
 * as a Ladder_card request, and every button, including OK, then hides the panel.
 */
using UnityEngine;
using LitJson;

public class CardOKPanel : BaseMonoBehaviour
{
	public UnityEngine.GameObject smallCloseBtn;
	public UIButton cancelBtn;
	public UIButton okBtn;
	
	public string sendId;
	public int eventId;
	
	public UILabel disTxt;
	public UILabel heroNameTxt;
	public UILabel heartTxt;
	public UILabel deadTxt;
	
	UILabel title;
	UILabel stateTxt;
	
	UILabel okBtnTxt;
	UILabel cancelBtnTxt;

	void InitPanel()
	{
		title = base.transform.FindChild("bg/title").GetComponent<UILabel>();
		stateTxt = base.transform.FindChild("bg/txt").GetComponent<UILabel>();
		
		okBtnTxt = base.transform.FindChild("bg/okBtn/Label").GetComponent<UILabel>();
		cancelBtnTxt = base.transform.FindChild("bg/cancelBtn/Label").GetComponent<UILabel>();
		
		InitDefaultUIlabel();
	}
	
	void InitDefaultUIlabel()
	{
		title.text = Manager.Language.GetString("CardOKPanel.title");
		stateTxt.text = Manager.Language.GetString("CardOKPanel.stateTxt");
		
		okBtnTxt.text = Manager.Language.GetString("BtnEnsure");
		cancelBtnTxt.text = Manager.Language.GetString("BtnCancel");
	}
	
	void Awake()
	{
		InitPanel();
		UIEventListener.Get(smallCloseBtn).onClick = onClick;
		UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}
	
	void onClick(UnityEngine.GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Close and cancel do nothing here, so they only reach the hide below.
		if(go == smallCloseBtn || cancelBtn.gameObject == go) {
		} else if(okBtn.gameObject == go) {
			JsonData sendInfo = new JsonData();
			sendInfo ["id"] = sendId;
			sendInfo ["evid"] = eventId;
			Socket.Send(CMD.Ladder_card, sendInfo);
		}
		gameObject.SetActive(false);
	}
	
	public void show(LadderData.Member info, LadderData.Event eInfo = null) {
		// A missing event is sent as evid 0.
		int thisE = (eInfo == null) ? 0 : eInfo.id;
		show(info.id, thisE, info.name, info.quality, info.good, info.bad);
	}

	public void show(string id, int eid, string nameStr, int quality, int good, int bad) {
		// With no cards left, a tip is shown and the panel is not opened, so sendId and eventId
		// keep their earlier values.
		if (Data.ladder.cardRest == 0) {
			Tip.show (Manager.Language.GetString ("CardOKPanel.tip"), 20);
			return;
		}
		sendId = id;
		eventId = eid;
		gameObject.SetActive (true);
		heroNameTxt.text = HeroConstants.getHeroName (nameStr, quality);
		// The card description comes from the cached entry for Data.ladder.nowCardId, not from the
		// arguments.
		ladder_card info = (ladder_card)Cache.ladderCardList [Data.ladder.nowCardId];
		string textColor = info.debuff == 1 ? "ff0000" : "00ff00"; 
		disTxt.text = string.Format (Manager.Language.GetString ("CardOKPanel.disTxt"), textColor, info.name);
		heartTxt.text = good + "";
		deadTxt.text = bad + "";
	}
}
