/*
 * Shows one card log entry as a reply prompt. show fills texts, sprites and button states from the
 * log and starts a one-second countdown refresh; onClick hides the panel and, for the reply or
 * back button, sends the log id with the use-card command. Type 1 entries get green, repay styling
 * and the reply button, other types red, revenge styling and the back button.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class LandWarReplyPanel : BaseMonoBehaviour
{
	
	public UISprite sign;
	public UISprite replySp;
	public UIButton replayBtn;
	public UIButton backBtn;
	public GameObject closeBtn;
	private LandWarData.CardLog info = null;
	public UILabel shortNameTxt;
	public UILabel talkTxt;
	public UILabel msgTxt;
	public UILabel flashTxt;
	public UILabel tipTxt;

	private UILabel closeTxt;
	// Use this for initialization
	public void Awake()
	{
		closeTxt  = transform.FindChild ("closeBtn/closeTxt").GetComponent<UILabel> ();
		closeTxt.text = Manager.Language.GetString ("LandWarReplyPanel.closeTxt");
		UIEventListener.Get(closeBtn).onClick= onClick;
		UIEventListener.Get(replayBtn.gameObject).onClick= onClick;
		UIEventListener.Get(backBtn.gameObject).onClick= onClick;
    }
	
	public void onClick(GameObject go) 
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The panel is hidden before the button check, so every click, close included, dismisses
		// it.
		gameObject.SetActive(false);
		if (replayBtn.gameObject == go  || backBtn.gameObject == go )
		{
			JsonData jd = new JsonData();
			jd["id"] = info.id;
			Socket.Send(CMD.UnionWar_usecard, jd);
		}
	}
	
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}
	
	public void show(LandWarData.CardLog value)
	{
		info = value;
		gameObject.SetActive(true);
		string color = info.type==1?"[00ff00]":"[ff0000]";
		if (info.type == 1) {
			msgTxt.text = string.Format(Manager.Language.GetString ("LandWarReplyPanel.msgTxt1"), value.name, color + value.num);
		} else {
			msgTxt.text = string.Format(Manager.Language.GetString ("LandWarReplyPanel.msgTxt2"), value.name,color + value.num);
		}
		talkTxt.text= Manager.Language.GetString(value.type==1?"UnionWar.CardDescGood":"UnionWar.CardDescBad");
		//正反面
		sign.spriteName = value.type==1?"repayword":"revengeword";
		//按钮
		replySp.spriteName = value.type==1?"returnword":"fightbackword";
		replySp.MakePixelPerfect();
		
		backBtn.gameObject.SetActive(!(value.type == 1));
		replayBtn.gameObject.SetActive(value.type == 1);
		//如果已经使用了 则灰掉按钮
		if (Data.landWar.landInfo.card.category == value.type && Data.landWar.landInfo.card_used == 0) {
			replayBtn.isEnabled = true;
			backBtn.isEnabled = true;
		} else {
			replayBtn.isEnabled = false;
			backBtn.isEnabled = false;
		}
		if (!replayBtn.isEnabled) {
			tipTxt.text = value.type==1?Manager.Language.GetString("LandWarReplyPanel.tipTxt1"):Manager.Language.GetString("LandWarReplyPanel.tipTxt2");
			tipTxt.gameObject.SetActive(true);
		} else {
			tipTxt.gameObject.SetActive(false);
		}

		shortNameTxt.text = info.name;
		showCDtime ();
		InvokeRepeating ("showCDtime",1f,1f);
	}
	
	void showCDtime()
	{
		int dt = Data.landWar.landInfo.card_expire - Data.role.local_time;
		flashTxt.text = string.Format(Manager.Language.GetString("LandWarReplyPanel.flashTxt"), StringUtil.timeFormat(dt, false, false));
		// The countdown to the next card is shown only after the current card was used.
		flashTxt.gameObject.SetActive(Data.landWar.landInfo.card_used == 1);
	}
}
