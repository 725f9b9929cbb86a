/*
 * Runs a dialog for an NPC dungeon event. show() takes a dungeon_event, picks which choice buttons
 * to show from its choose flag, shows the item amount and the opening line, and resets chooseYes.
 * A give button sends Rich_event with params 1 and sets chooseYes; the out button sends params 0.
 * While the panel is enabled, the server's Rich_event reply hides the choices, shows the done or
 * undone line from the same event and then the ok button, which closes the panel. Talk lines are
 * '#'-separated speaker, model and text, where speaker "role" means the player's own character.
 */
using System;
using System.Text;
using LitJson;

public class NpcGivePanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public HeroBox hero;
    public UIButton giveBtn1;
    public UIButton giveBtn2;
    public UIButton outBtn;
    public UIButton okBtn;
    private dungeon_event _info;
    private bool chooseYes;

    public UILabel talkTxt;
    public UILabel moneyTxt;
    public UILabel nameTxt;

    private UILabel defaultTxt;
    private UILabel giveBtn1Txt;
    private UILabel giveBtn2Txt;
    private UILabel outBtnTxt;
    private UILabel okBtnTxt;

    public void Awake()
    {
        // Each button and the money label keep their text in a child named "Label"; these are
        // cached and given localized text once.
        defaultTxt = moneyTxt.transform.FindChild("Label").GetComponent<UILabel>();
        giveBtn1Txt = giveBtn1.transform.FindChild("Label").GetComponent<UILabel>();
        giveBtn2Txt = giveBtn2.transform.FindChild("Label").GetComponent<UILabel>();
        outBtnTxt = outBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();

        defaultTxt.text = Manager.Language.GetString("CommonDefaultNeed");
        giveBtn1Txt.text = Manager.Language.GetString("CaravanPanel.giveBtn1Txt");
        giveBtn2Txt.text = Manager.Language.GetString("CaravanPanel.giveBtn1Txt");
        outBtnTxt.text = Manager.Language.GetString("NpcGivePanel.outBtnTxt");
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure");

        // All four buttons share onClick, which tells them apart by the clicked GameObject.
        UIEventListener.Get(giveBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(giveBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        // All start hidden; show() decides which ones apply to the event.
        giveBtn1.gameObject.SetActive(false);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            // The reply handler is only attached while the panel is enabled, and OnDisable removes
            // it again.
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
        }
        this.CancelInvoke();
    }

    private void onInfoBack(JsonData msg)
    {
        this.giveBtn1.gameObject.SetActive(false);
        this.giveBtn2.gameObject.SetActive(false);
        this.outBtn.gameObject.SetActive(false);
        // A reply after a give (chooseYes), or for an event with choose 0, shows done_des. For
        // example, with choose 1 and out clicked, chooseYes stays false, so undone_des is shown
        // with the money hidden. If undone_des is empty, a localized line formatted with the event
        // id is shown instead.
        if (_info.choose == 0 || chooseYes)
        {
            showTalk(_info.done_des);
        }
        else if (!string.IsNullOrEmpty(_info.undone_des))
        {
            this.moneyTxt.gameObject.SetActive(false);
            showTalk(_info.undone_des);
        }
        else
        {
            this.talkTxt.text = string.Format(Manager.Language.GetString("NpcGivePanel.talkTxt"), _info.id);
        }
        this.okBtn.gameObject.SetActive(true);

    }

    private void onClick(UnityEngine.GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (giveBtn1.gameObject == go || giveBtn2.gameObject == go)
        {
            JsonData obj = new JsonData();
            // params 1 answers the event with give; the else branch below sends 0 for out.
            obj["params"] = 1;
            Socket.Send(CMD.Rich_event, obj);
            // onInfoBack reads this flag to choose between the done and undone lines.
            chooseYes = true;
        }
        else if (okBtn.gameObject == go)
        {
            gameObject.SetActive(false);
        }
        else
        {
            JsonData obj = new JsonData();
            obj["params"] = 0;
            Socket.Send(CMD.Rich_event, obj);
        }
    }

    public void show(dungeon_event info)
    {
        this.chooseYes = false;
        this.gameObject.SetActive(true);
        this._info = info;
        // The buttons end enabled for every new event, whatever state an earlier event left them
        // in.
        this.giveBtn1.isEnabled = this.outBtn.isEnabled = this.giveBtn2.isEnabled = false;
        this.moneyTxt.gameObject.SetActive(true);
        this.okBtn.gameObject.SetActive(false);
        // With choose 1 the player gets giveBtn2 and outBtn, to accept or decline; any other value
        // shows only giveBtn1.
        this.giveBtn1.gameObject.SetActive(info.choose != 1);
        this.giveBtn2.gameObject.SetActive(info.choose == 1);
        this.outBtn.gameObject.SetActive(info.choose == 1);
        this.giveBtn1.isEnabled = this.outBtn.isEnabled = this.giveBtn2.isEnabled = true;

        // Only the amount of the event's item string is shown, formatted by
        // StringUtil.formatCount.
        ResInfo resInfo = ResInfo.str2info(info.item);
        this.moneyTxt.text = StringUtil.formatCount(resInfo.num);

        this.avatarPanel.show(true, info.model, "sheif");
        showTalk(info.event_des);

    }

    private void showTalk(string showStr)
    {
        this.okBtn.isEnabled = true;
        // An empty line leaves the previous name and text on screen, but okBtn is still enabled
        // above.
        if (string.IsNullOrEmpty(showStr)) return;
        // Expects "speaker#model#text" once '|' is removed. For example, "role#x#Hello" shows the
        // player's role_name and master hero model with text "Hello". A non-role speaker uses the
        // given name and model at quality 2.
        showStr = showStr.Replace("|", string.Empty);
        string[] talkStr = StringUtil.Split(showStr, "#");
        bool hasRole = talkStr[0] == "role";
        string nameStr = hasRole ? Data.role.role_name : talkStr[0];
        string modelStr = hasRole ? Data.hero.master.mod + string.Empty : talkStr[1];
        string content = talkStr[2];
        this.nameTxt.text = HeroConstants.getHeroName(nameStr, hasRole ? Data.hero.master.quality : 2);
        this.talkTxt.text = content;
        this.hero.show(modelStr, hasRole ? Data.hero.master.quality : 2);
        // The "dian" emotion is shown on the side of the speaker and hidden on the other side.
        if (hasRole)
        {
            this.avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            this.avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            this.avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            this.avatarPanel.avatar1.hideEmotion();
        }

    }

}
