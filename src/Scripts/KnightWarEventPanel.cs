/*
 * Detail popup for one race event card. show looks up the card config by cid and picks malice or
 * goodwill art from debuff. It shows a fetch button for type 1 cards and either an avatar or a
 * banana object. It then offers replay or fight back, and enables those only when the first held
 * card has the same debuff. All five buttons feed one onClick, which sends delete or fetch
 * requests over Socket or opens the parent duel panel's card confirm view.
 */
using LitJson;
using Message;
using UnityEngine;

public class KnightWarEventPanel : BaseMonoBehaviour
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

    private KingWarData.RaceEventDetail _info;
    private kingwar_card cardInfo;

    private KnightWarDuelPanel duelPanel;
    public UILabel talkTxt;
    public UILabel msgTxt;
    public UILabel tipTxt;
    public UILabel nameTxt;

    public UILabel getTxt;
    private UILabel getBtnTxt;
    private UILabel delBtnTxt;
    private UILabel delayBtnTxt;

    /// <summary>
    /// The button labels are found by child path here and must exist before InitDefaultUIlabel
    /// writes their text.
    /// </summary>
    void InitPanel()
    {
        getBtnTxt = transform.FindChild("getBtn/txt").GetComponent<UILabel>();
        delBtnTxt = transform.FindChild("delBtn/Label").GetComponent<UILabel>();
        delayBtnTxt = transform.FindChild("delayBtn/Label").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    void InitDefaultUIlabel()
    {
        getTxt.text = Manager.Language.GetString("BtnGeted", string.Empty);
        getBtnTxt.text = Manager.Language.GetString("BtnGet", string.Empty);
        delBtnTxt.text = Manager.Language.GetString("ArenaEventPanel.delBtnTxt", string.Empty);
        delayBtnTxt.text = Manager.Language.GetString("ArenaEventPanel.delayBtnTxt", string.Empty);
    }

    public void Awake()
    {
        InitPanel();

        // All five buttons share one handler, which branches on the clicked object.
        UIEventListener.Get(delBtn.gameObject).onClick = onClick;
        UIEventListener.Get(delayBtn.gameObject).onClick = onClick;
        UIEventListener.Get(replayBtn.gameObject).onClick = onClick;
        UIEventListener.Get(fightBackBtn.gameObject).onClick = onClick;
        UIEventListener.Get(getBtn.gameObject).onClick = onClick;

        // replay and fight back start hidden until show chooses one of them by debuff.
        replayBtn.gameObject.SetActive(false);
        fightBackBtn.gameObject.SetActive(false);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (delBtn.gameObject == go)
        {
            // The event is deleted by its type and id, and the panel closes straight away without
            // waiting for a reply. delay just closes.
            JsonData jd = new JsonData();
            jd["type"] = _info.type;
            jd["id"] = _info.id;
            Socket.Send(CMD.KingWar_delEvent, jd);
            gameObject.SetActive(false);
        }
        else if (delayBtn.gameObject == go)
        {
            gameObject.SetActive(false);
        }
        else if (replayBtn.gameObject == go)
        {
            // Replay and fight back both hand the same event to the card confirm panel. duelPanel
            // is only set in OnEnable, which runs when show activates this object.
            duelPanel.cardOKPanel.show(_info);
            gameObject.SetActive(false);
        }
        else if (fightBackBtn.gameObject == go)
        {
            duelPanel.cardOKPanel.show(_info);
            gameObject.SetActive(false);
        }
        else if (getBtn.gameObject == go)
        {
            // Fetching keeps the panel open.
            JsonData jd = new JsonData();
            jd["type"] = _info.type;
            jd["id"] = _info.id;
            Socket.Send(CMD.KingWar_fetchEventRes, jd);
        }
    }

    public  void OnEnable()
    {
        if (Socket != null)
        {
            // The nearest KnightWarDuelPanel above this object is cached on every enable.
            duelPanel = GetComponentInParent<KnightWarDuelPanel>();
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            
        }
    }

    public void show(KingWarData.RaceEventDetail info)
    {
        // Activation happens before the null check, so a null info leaves the panel visible with
        // whatever it showed before.
        gameObject.SetActive(true);

        _info = info;

        if (_info == null) return;

        cardInfo = (kingwar_card)Cache.KingwarCardList[_info.cid];

        if (cardInfo.debuff == 1)
        {
            titleImg.spriteName = "maliceword";
            titleBg.spriteName = "micronesiaBG2";
        
        }
        else
        {
            titleImg.spriteName = "goodwillword";
            titleBg.spriteName = "micronesiaBG1";
        }

        // getBtn appears only for type 1 cards with done 0, and getTxt only for type 1 with done
        // 1. For other card types both stay hidden.
        getBtn.gameObject.SetActive(cardInfo.type == 1 && _info.done == 0);
        getTxt.gameObject.SetActive(cardInfo.type == 1 && _info.done == 1);

        talkTxt.text = cardInfo.event_des;
        nameTxt.text = HeroConstants.getHeroName(_info.role_name,  _info.quality);
        msgTxt.text = string.Format(cardInfo.desc, HeroConstants.getHeroName(_info.role_name, _info.quality));

        hero.show( _info.mod,_info.quality, true);
        avatar.show(_info.mod);
        // Card id 2 shows the banana object instead of the avatar.
        avatar.gameObject.SetActive(cardInfo.id != 2);
		avatar.changeState = BaseAvatar.Action.stand;
        avatar.changeDirect = BaseAvatar.Direct.Right;

        banana.SetActive(cardInfo.id == 2);

        tipTxt.gameObject.SetActive(false);
        // A debuff of 1 shows fight back and a debuff of 0 shows replay. Both are re-enabled here
        // before the checks below.
        fightBackBtn.gameObject.SetActive(cardInfo.debuff == 1);
        replayBtn.gameObject.SetActive(cardInfo.debuff == 0);
        replayBtn.isEnabled = true;
        fightBackBtn.isEnabled = true;

        // With no held cards, both buttons are disabled. Otherwise they are disabled when the
        // first held card's debuff differs from this event's. For example, an event with debuff 1
        // and a first card with debuff 0 disables both buttons and shows the state1 tip.
        if (Data.kingwar.race.cardList.Count == 0)
        {
            replayBtn.isEnabled = false;
            fightBackBtn.isEnabled = false;
        }
        else
        {
            var card = (kingwar_card)Cache.KingwarCardList[Data.kingwar.race.cardList[0]];
            if (card != null)
            {
                if (card.debuff != cardInfo.debuff)
                {
                    replayBtn.isEnabled = false;
                    fightBackBtn.isEnabled = false;
                    tipTxt.gameObject.SetActive(true);
                    tipTxt.text = cardInfo.debuff == 1 ? 
                        Manager.Language.GetString("ArenaEventPanel.tipTxt.state1", string.Empty) : Manager.Language.GetString("ArenaEventPanel.tipTxt.state2", string.Empty);
                }
            }
        }
    }
}
