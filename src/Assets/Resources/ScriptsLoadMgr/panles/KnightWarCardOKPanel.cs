/*
 * Confirms playing a card on a race member or event in the king war. The public show overloads
 * call the full show, which refuses with a tip when the card list is empty. Otherwise it stores
 * the type, uid and event id, and fills the hero name, the good and bad counts and the first
 * card's name, colored by its debuff flag. Confirming sends KingWar_card with the stored values,
 * and every button hides the panel.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 武王战每场指定牌
/// </summary>
public class KnightWarCardOKPanel : BaseMonoBehaviour
{
    public GameObject smallCloseBtn;
    public UIButton cancelBtn;
    public UIButton okBtn;
    /// <summary>
    /// Set by show and read when OK is clicked to build the KingWar_card payload.
    /// </summary>
    public string sendId;
    public int eventId;
    public int _type;
    public UILabel disTxt;
    public UILabel heroNameTxt;
    public UILabel heartTxt;
    public UILabel deadTxt;
	
	
	
	
	private UILabel title ;
	
	private UILabel stateTxt ;
	
	private UILabel okBtnTxt ;
	
	private UILabel cancelBtnTxt ;
	
	private void InitPanel()
	{
		title = transform.FindChild("bg/title").GetComponent<UILabel>();
		stateTxt = transform.FindChild("bg/txt").GetComponent<UILabel>();
		okBtnTxt = transform.FindChild("bg/okBtn/Label").GetComponent<UILabel>();
		cancelBtnTxt = transform.FindChild("bg/cancelBtn/Label").GetComponent<UILabel>();
		
		InitDefaultUIlabel();
	}
	
	private void InitDefaultUIlabel()
	{
		title.text = Manager.Language.GetString("CardOKPanel.title", string.Empty);
		stateTxt.text = Manager.Language.GetString("CardOKPanel.stateTxt", string.Empty);
					okBtnTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);
					cancelBtnTxt.text = Manager.Language.GetString("BtnCancel", string.Empty);
		
	}

    void Awake()
    {
		InitPanel();
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The close and cancel branches do nothing. All three buttons then fall through to hiding
        // the panel, and only OK sends a request.
        if (go == smallCloseBtn)
        {
        }
        else if (cancelBtn.gameObject == go)
        {

        }
        else if (okBtn.gameObject == go)
        {
            JsonData jd = new JsonData();
            jd["type"] = _type;
            jd["uid"] = sendId;
            jd["evid"] = eventId;
            Socket.Send(CMD.KingWar_card, jd);
        }
        gameObject.SetActive(false);
    }

    public void show(KingWarData.RaceEventDetail info)
    {
        // Event details supply their own event id.
        show(info.type, info.uid, info.id, info.role_name, info.quality, info.good, info.bad);

    }

    public void show(KingWarData.RaceMemberInfo info, int type)
    {
        // The member path has no event, so 0 is sent as the event id.
        show(type, info.uid, 0, info.role_name, info.quality, info.good, info.bad);
    }

    public void show(int type, string uid, int eid, string nameStr, int quality, int good, int bad)
    {
        // With no cards, a tip is shown and nothing is stored or activated, so the earlier fields
        // stay unchanged.
        if (Data.kingwar.race.cardList.Count == 0)
        {
            Tip.show(Manager.Language.GetString("CardOKPanel.tip", string.Empty), 20);
            return;
        }
        sendId = uid;
        eventId = eid;
        _type = type;
        gameObject.SetActive(true);
        heroNameTxt.text = HeroConstants.getHeroName(nameStr, quality);
        // Only the first card in the race card list is described. Its id is looked up in
        // Cache.KingwarCardList and cast to kingwar_card.
        kingwar_card kc = (kingwar_card)Cache.KingwarCardList[Data.kingwar.race.cardList[0]];
        // A debuff value of 1 selects a red color and any other value selects green. The color is
        // passed as the first format argument, before the card name.
        string debuff = kc.debuff == 1 ? "ff0000" : "00ff00";
        disTxt.text = string.Format(Manager.Language.GetString("CardOKPanel.disTxt", string.Empty)
                                    ,debuff
                                    ,kc.name);

        heartTxt.text = good.ToString();
        deadTxt.text = bad.ToString();
    }
}
