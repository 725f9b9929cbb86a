/*
 * Shows the details of one ladder event and the actions on it. show looks up the card definition
 * for the event's cardid and sets the title art, texts, avatar and buttons from it. It disables
 * replay and fight back when the player's current card differs in debuff. onClick checks which
 * button was hit: delete and get send a request with the event id, while replay and fight back
 * open the parent ArenaPanel's cardOKPanel. The parent is found in OnEnable, and show must set
 * _info before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class ArenaEventPanel : BaseMonoBehaviour
{


	public BaseAvatar avatar;
	public UISprite titleImg;
	public UISprite titleBg;
	public HeroBox hero;
	public GameObject banana;
	public UIButton delBtn;
	public UIButton delayBtn;
	public UIButton replayBtn;
	public UIButton fightBackBtn;
	public UIButton getBtn;

	
	private LadderData.Event _info;
	private ladder_card cardInfo;
	private ArenaPanel arenaPanel;

	public UILabel talkTxt;
	public UILabel msgTxt;
	public UILabel tipTxt;
	public UILabel nameTxt;
	public UILabel getTxt;

	UILabel getBtnTxt;
	UILabel delBtnTxt;
	UILabel delayBtnTxt;

	void InitPanel()
	{
		// These child paths must exist; InitPanel runs in Awake before the buttons get their
		// listeners.
		getBtnTxt = transform.FindChild ("getBtn/txt").GetComponent<UILabel> ();
		delBtnTxt = transform.FindChild ("delBtn/Label").GetComponent<UILabel> ();
		delayBtnTxt = transform.FindChild ("delayBtn/Label").GetComponent<UILabel> ();
		
		InitDefaultUIlabel ();
		
		
	}
	void InitDefaultUIlabel()
	{
		getTxt.text = Manager.Language.GetString("BtnGeted",string.Empty);
		getBtnTxt.text = Manager.Language.GetString("BtnGet",string.Empty);
		delBtnTxt.text = Manager.Language.GetString ("ArenaEventPanel.delBtnTxt",string.Empty);
		delayBtnTxt.text = Manager.Language.GetString ("ArenaEventPanel.delayBtnTxt",string.Empty);
		
		
	}
	public void Awake()
	{
		InitPanel ();
		
		// All five buttons share one handler, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get(delBtn.gameObject).onClick = onClick;
		UIEventListener.Get(delayBtn.gameObject).onClick = onClick;
		UIEventListener.Get(replayBtn.gameObject).onClick = onClick;
		UIEventListener.Get(fightBackBtn.gameObject).onClick = onClick;
		UIEventListener.Get(getBtn.gameObject).onClick = onClick;
		

		// Both stay hidden until show picks the one that fits the card.
		replayBtn.gameObject.SetActive(false);
		fightBackBtn.gameObject.SetActive (false);
	}
	
	public void OnEnable()
	{
		if (Socket!=null)
		{
			// Found only when a Socket exists; delete, replay and fight back all use it.
			arenaPanel = (ArenaPanel)GetComponentInParent<ArenaPanel>();


			
		}
	}
	
	public void OnDisable()
	{
		if (Socket!=null)
		{
			
		}
	}
	private void onInfoBack(JsonData msg)
	{

	}
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (delBtn.gameObject==go)
		{
			JsonData _send = new JsonData();
			_send["id"] = _info.id;
			// The request is not awaited; the panel hides and the row is removed from the parent
			// list at once.
			Socket.Send(CMD.Ladder_delEvent,_send,null);
			
			gameObject.SetActive(false);
			arenaPanel.list.removeItemByID(_info.id);

		}
		else if(delayBtn.gameObject==go)
		{
			gameObject.SetActive(false);
		}
		else if(replayBtn.gameObject==go)
		{
			// Replay and fight back run the same steps: they look up the sender by _info.from and
			// pass it to the confirm panel.
			LadderData.Member m = Data.ladder.getMember(_info.from);
			arenaPanel.cardOKPanel.show(m,_info);
			gameObject.SetActive(false);
		}
		else if(fightBackBtn.gameObject==go)
		{
			LadderData.Member m = Data.ladder.getMember(_info.from);
			arenaPanel.cardOKPanel.show(m,_info);
			gameObject.SetActive(false);

			
		}
		else if(getBtn.gameObject==go)
		{
			JsonData _send = new JsonData();
			_send["id"] = _info.id;
			Socket.Send(CMD.Ladder_getEventRes,_send,null);
			// done is set locally rather than from a reply, so the two toggles below swap: the get
			// button hides and the taken label shows.
			_info.done = 1;
			
			getBtn.gameObject.SetActive( cardInfo.type==1&&_info.done==0);
			getTxt.gameObject.SetActive(cardInfo.type==1&&_info.done==1);
		}
	}
	public void show(LadderData.Event info)
	{
		gameObject.SetActive(true);
		_info = info;
		// When info is null, the panel is shown but keeps the content from its previous show.
		if(_info==null)return;

		cardInfo = (ladder_card)Cache.ladderCardList [_info.cardid];
		if (cardInfo.debuff == 1)
		{
			titleImg.spriteName = "maliceword";
			titleBg.spriteName = "micronesiaBG2";		
		}
		else
		{
			titleImg.spriteName = "goodwillword";
			titleBg.spriteName="micronesiaBG1";
		}

		
		
		
		// For a type 1 card with done 0, only the get button shows; with done 1, only the taken
		// label shows; other types show neither.
		getBtn.gameObject.SetActive( cardInfo.type==1&&_info.done==0);
		getTxt.gameObject.SetActive(cardInfo.type==1&&_info.done==1);
		
		talkTxt.text = cardInfo.event_des;
		nameTxt.text = HeroConstants.getHeroName(_info.fromName,_info.quality);
		// desc is a format string whose {0} receives the sender's hero name.
		msgTxt.text = string.Format(cardInfo.desc, HeroConstants.getHeroName(_info.fromName,_info.quality));

		hero.show (_info.mod, _info.quality, true);
		avatar.show (_info.mod);
		// Card id 2 shows the banana object in place of the avatar.
		avatar.gameObject.SetActive (cardInfo.id!=2);
		avatar.changeState = BaseAvatar.Action.stand;
		avatar.changeDirect = BaseAvatar.Direct.Right;
		banana.SetActive (cardInfo.id==2);
		tipTxt.gameObject.SetActive (false);
		
		// debuff 1 shows fight back, 0 shows replay, and any other value hides both.
		fightBackBtn.gameObject.SetActive(cardInfo.debuff==1);
		replayBtn.gameObject.SetActive(cardInfo.debuff==0);
		
		// The panel is reused, so this undoes any disabling from an earlier show.
		replayBtn.isEnabled = true;
		fightBackBtn.isEnabled = true;

		ladder_card card_now = (ladder_card)Cache.ladderCardList [Data.ladder.nowCardId];
		if (card_now != null)
		{
			// Example: the current card has debuff 0 and this event has debuff 1, so both buttons
			// are disabled and the state1 tip is shown.
			if(card_now.debuff!=cardInfo.debuff)
			{
				replayBtn.isEnabled = false;
				fightBackBtn.isEnabled = false;
				tipTxt.gameObject.SetActive (true);
				tipTxt.text =cardInfo.debuff==1?Manager.Language.GetString("ArenaEventPanel.tipTxt.state1",string.Empty):Manager.Language.GetString("ArenaEventPanel.tipTxt.state2",string.Empty);
			}
		}
		
		
		
	}

}
