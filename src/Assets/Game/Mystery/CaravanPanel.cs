/*
 * Runs a caravan trade event. show displays the offer, its cost, the caravan type and the opening
 * dialogue, and the buttons send the player's accept or refuse choice to the server as Rich_event.
 * Events with choose equal to 1 offer giveBtn2 and outBtn; all other events offer only giveBtn1.
 * The server reply reaches onInfoBack while the panel is enabled; it picks the done or undone
 * dialogue using chooseYes and then shows okBtn. During the guide, OnEnable and OnDisable also
 * bind the guide to outBtn and advance Data.mystery.nowGuide.
 */
using System;
using UnityEngine;
using LitJson;

public class CaravanPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;//谈话内容
    public UILabel moneyTxt;//计算交易的钱数
    public UILabel typeTxt;//商队类型
    public UILabel nameTxt;
    public HeroBox hero;

    public UIButton giveBtn1;
    public UIButton giveBtn2;
    public UIButton outBtn;
    public UIButton okBtn;
    private dungeon_event _info;
    /// <summary>
    /// Each show resets this to false, and only a give button sets it; onInfoBack reads it to
    /// choose the reply text.
    /// </summary>
    bool chooseYes;//判断是否选择yes

    //设置默认字
    private UILabel giveBtn1Txt;
    private UILabel giveBtn2Txt1;
    private UILabel giveBtn2Txt2;
    private UILabel outBtnTxt;
    private UILabel okBtnTxt;
    
    public void Awake()
    {
        giveBtn1Txt = giveBtn1.transform.FindChild("Label").GetComponent<UILabel>();
        giveBtn2Txt1 = giveBtn2.transform.FindChild("Label1").GetComponent<UILabel>();
        giveBtn2Txt2 = giveBtn2.transform.FindChild("Label2").GetComponent<UILabel>();
        outBtnTxt = outBtn.transform.FindChild("Label").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
        giveBtn1Txt.text = Manager.Language.GetString("CaravanPanel.giveBtn1Txt");
        giveBtn2Txt1.text = Manager.Language.GetString("CaravanPanel.giveBtn2Txt1");
        giveBtn2Txt2.text = Manager.Language.GetString("CommonDefaultNeed");
        outBtnTxt.text = Manager.Language.GetString("CaravanPanel.outBtnTxt");
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure");

        UIEventListener.Get(giveBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(giveBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        giveBtn1.gameObject.SetActive(false);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(false);
    }
    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.bind(outBtn.gameObject, new System.Collections.ArrayList() { 17009 }, Vector2.zero, GuideManager.Dir.UP, false);//教学
            if (Data.mystery.isGuide)
            {
                // Because of the pre-increment, each enable and each disable during the guide
                // moves one step: nowGuide 3 shows step 4 on enable and step 5 on the next
                // disable.
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }
    }

    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
            main.gameGuide.unbind(outBtn.gameObject);//教学unbind

            if (Data.mystery.isGuide)
            {
                main.gameGuide.showGuide(++Data.mystery.nowGuide);
            }
        }
        CancelInvoke();
    }
    /// <summary>
    /// 商队返回交易内容
    /// </summary>
    /// <param name="msg"></param>
    void onInfoBack(JsonData msg)
    {
        giveBtn1.gameObject.SetActive(false);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);
        gameObject.SetActive(false);
        // The done text shows when the event has no choice (choose 0) or the player accepted.
        // Otherwise the undone text shows, or a formatted fallback with the event id when
        // undone_des is empty.
        if (_info.choose == 0 || chooseYes)
        {
            //显示对话内容
            showTalk(_info.done_des);
        }
        else if (!string.IsNullOrEmpty(_info.undone_des))
        {
            showTalk(_info.undone_des);
        }
        else
        {
            talkTxt.text = string.Format(Manager.Language.GetString("CaravanPanel.talkTxt"), _info.id);
        }
        okBtn.gameObject.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Either give button counts as acceptance and sends params 1.
        if (go == giveBtn1.gameObject || go == giveBtn2.gameObject)
        {
            JsonData msg = new JsonData();
            msg["params"] = 1;
            Socket.Send(CMD.Rich_event, msg);
            chooseYes = true;

        }
        else if (go == okBtn.gameObject)
        {
            gameObject.SetActive(false);
        }
        else
        {
            JsonData msg = new JsonData();
            msg["params"] = 0;
            Socket.Send(CMD.Rich_event, msg);

            ToolKit.delayCall(0.5f,()=>
            {
                gameObject.SetActive(false);
            });
            
        }
    }

    public void show(dungeon_event info)
    {
        chooseYes = false;
        gameObject.SetActive(true);
        _info = info;//出现
        giveBtn1.isEnabled = outBtn.isEnabled = giveBtn2.isEnabled = false;
        //按钮
        okBtn.gameObject.SetActive(false);
        // giveBtn1 appears for events without a choice; choose 1 swaps it for giveBtn2 plus
        // outBtn.
        giveBtn1.gameObject.SetActive(info.choose!=1);
        giveBtn2.gameObject.SetActive(info.choose == 1);
        outBtn.gameObject.SetActive(info.choose == 1);

        // level plus one gives both the type key and the quality: level 2 gives key Caravan.type.3
        // and quality 3.
        int index = Convert.ToInt32(info.level) + 1;
        typeTxt.text = ItemConstants.getColorNameByQuality(Manager.Language.GetString("Caravan.type." + index), index);//商队的类型
        giveBtn1.isEnabled = outBtn.isEnabled = giveBtn2.isEnabled = true;
        ResInfo ri = ResInfo.str2info(info.item);
        // The cost is the item resource count times trigger: num 100 and trigger 3 show 300 before
        // formatting.
        moneyTxt.text = StringUtil.formatCount(ri.num * info.trigger);

        // true makes the right avatar visible with its default model, and info.model becomes the
        // only left avatar.
        avatarPanel.show(true, info.model);
        //文字出现
        showTalk(info.event_des);
    }
    /// <summary>
    /// 显示对话的方法
    /// </summary>
    /// <param name="showStr"></param>
    void showTalk(string showStr)
    {
        // okBtn is enabled even when there is nothing to show.
        okBtn.isEnabled = true;
        if (string.IsNullOrEmpty(showStr))
        {
            return;
        }
        showStr = showStr.Replace("|", string.Empty);
        string[] infos = StringUtil.Split(showStr, "#");
        bool isRole = infos[0] == "role";
        string nameStr = isRole ? Data.role.role_name : infos[0];
        string model = isRole ? Data.hero.master.mod + string.Empty : infos[1];
        string talkStr = infos[2];
        // Speakers other than the player are shown with quality 2 for both the name and the
        // portrait.
        nameTxt.text = HeroConstants.getHeroName(nameStr, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = talkStr;
        hero.show(model, isRole ? Data.hero.master.quality : 2, true);
        // The emotion goes on the speaker's side: avatar1 for the player and the right avatar
        // otherwise; the other side's emotion is hidden.
        if (isRole)
        {
            avatarPanel.avatar1.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatarRight.hideEmotion();
        }
        else
        {
            avatarPanel.avatarRight.showEmotion(BaseAvatar.Face.dian);
            avatarPanel.avatar1.hideEmotion();
        }
    }
}
