/*
 * Runs a gift-event panel. show fills six item slots from the event's award string, shows the
 * trader avatar, the formatted item count and a speaker line, and makes the first give button
 * visible. A give button sends the current cross count as a RoleExplore_event request and hides
 * the panel. The out button sends the same request but leaves the panel open. While the panel is
 * enabled it listens for Rich_event replies, and onInfoBack then switches to a result view whose
 * OK button closes the panel. show must run before a reply arrives, because onInfoBack reads
 * _info.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GivePanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public UILabel talkTxt;
    public UILabel moneyTxt;
    public UILabel itemDescTxt;
    public UILabel nameTxt;
    public HeroBox hero;
    public UIButton giveBtn1;
    public UIButton giveBtn2;
    public UIButton outBtn;
    public UIButton okBtn;

    /// <summary>
    /// Awake fills itemList and labelList in parallel, so index i holds the icon object and the
    /// name label of the same slot, and showItem expects both to hold six entries.
    /// </summary>
    private ArrayList itemList;
    ArrayList labelList;
    main_event _info;

    private UILabel defaultTxt;
    UILabel giveBtn1Txt;
    UILabel giveBtn2Txt;
    UILabel outBtnTxt;
    UILabel okBtnTxt;
    /// <summary>
    /// Child objects are found by path, so these paths must match the prefab hierarchy, or
    /// GetComponent is called on a missing object. All four buttons start hidden until show or
    /// onInfoBack picks which ones appear.
    /// </summary>
    public void Awake()
    {
        defaultTxt = transform.Find("bg1/descTxt").GetComponent<UILabel>();
        giveBtn1Txt = giveBtn1.transform.Find("Label").GetComponent<UILabel>();
        giveBtn2Txt = giveBtn2.transform.Find("Label").GetComponent<UILabel>();
        outBtnTxt = outBtn.transform.Find("Label").GetComponent<UILabel>();
        okBtnTxt = okBtn.transform.Find("Label").GetComponent<UILabel>();

        defaultTxt.text = Manager.Language.GetString("CommonDefaultNeed");
        giveBtn1Txt.text = Manager.Language.GetString("GivePanel.giveBtn1Txt");
        giveBtn2Txt.text = Manager.Language.GetString("GivePanel.giveBtn2Txt");
        outBtnTxt.text = Manager.Language.GetString("GivePanel.outBtnTxt");
        okBtnTxt.text = Manager.Language.GetString("BtnEnsure");


        UIEventListener.Get(giveBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(giveBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        giveBtn1.gameObject.SetActive(false);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);
        okBtn.gameObject.SetActive(false);

        itemList = new ArrayList();
        labelList = new ArrayList();
        // The loop counts from 1 to 6 because the children are named smallIcon1 to smallIcon6 and
        // itemTxt1 to itemTxt6.
        for (int i = 1; i <= 6; i++)
        {
            GameObject itemSp = this.gameObject.transform.Find("bg/smallIcon" + i).gameObject;
            itemList.Add(itemSp);
            itemSp.SetActive(false);

            UILabel desc = this.gameObject.transform.Find("bg/itemTxt" + i).gameObject.GetComponent<UILabel>();
            desc.text = string.Empty;
            labelList.Add(desc);
        }
    }

    /// <summary>
    /// The Rich_event callback is added here and removed in OnDisable, so replies only reach
    /// onInfoBack while the panel is active.
    /// </summary>
    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Rich_event, onInfoBack);
        }

    }
    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Rich_event, onInfoBack);
        }
        CancelInvoke();
    }

    /// <summary>
    /// The payload in msg is not read. A reply only moves the panel from the choice view to the
    /// result view.
    /// </summary>
    void onInfoBack(JsonData msg)
    {
        giveBtn1.gameObject.SetActive(false);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);
        itemDescTxt.text = Manager.Language.GetString("GivePanel.itemDescTxt.1");
        // If complete_des is empty, the talk falls back to the GivePanel.talkTxt format string,
        // with the event id as its first argument.
        if (!string.IsNullOrEmpty(_info.complete_des))
        {
            showTalk(_info.complete_des);
        }
        else
        {
            talkTxt.text = string.Format(Manager.Language.GetString("GivePanel.talkTxt"), _info.id);
        }
        okBtn.gameObject.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Hiding the panel right after sending also triggers OnDisable, which removes the
        // Rich_event callback.
        if (giveBtn1.gameObject == go || giveBtn2.gameObject == go)
        {
            JsonData data = new JsonData();
            data["index"] = Data.adventure.getCrossCount();
            Socket.Send(CMD.RoleExplore_event, data);
            gameObject.SetActive(false);
        }
        else if (okBtn.gameObject == go)
        {
            gameObject.SetActive(false);
        }
        else
        {
            //放弃了
            JsonData data = new JsonData();
            data["index"] = Data.adventure.getCrossCount();
            Socket.Send(CMD.RoleExplore_event, data);
        }
    }



    public void show(main_event info)
    {
        itemDescTxt.text = Manager.Language.GetString("GivePanel.itemDescTxt.2");
        // Activating the panel first runs OnEnable, so the reply callback is registered before any
        // request can be sent.
        gameObject.SetActive(true);
        _info = info;     
        giveBtn1.isEnabled = false;
        giveBtn2.isEnabled = false;
        outBtn.isEnabled = false;
        okBtn.gameObject.SetActive(false);
        giveBtn1.gameObject.SetActive(true);
        giveBtn2.gameObject.SetActive(false);
        outBtn.gameObject.SetActive(false);

        //开始显示东西信息
        //给的东西
        showItem(info.award);
        //行商的东西
        avatarPanel.show(true, info.model, "sheif",true);

        giveBtn1.isEnabled = true;
        outBtn.isEnabled = true;
        giveBtn2.isEnabled = true;

        // Only the num field of the parsed info.item resource is shown, formatted into moneyTxt.
        ResInfo res = ResInfo.str2info(info.item);
        moneyTxt.text = StringUtil.format(res.num);
        showItem(info.award);
        avatarPanel.show(true, info.model, "sheif",true);
        showTalk(info.event_des);
    }

    /// <summary>
    /// 显示文字
    /// </summary>
    /// <param name="showStr"></param>
    private void showTalk(string showStr)
    {
        // showStr is read as three '#'-separated fields: speaker, model and text. If the first
        // field is "role", the player's name and the master hero's model and quality are used and
        // talk[1] is ignored. Otherwise the fields are taken as they stand, with quality 2. For
        // example, "role#x#Hi" shows the player's name with the text Hi.
        okBtn.isEnabled = true;
        // An empty string keeps the previous name and text, but the OK button is still enabled
        // above.
        if (string.IsNullOrEmpty(showStr))
        {
            return;
        }
        string[] talk = StringUtil.Split(showStr, "#");
        bool isRole = talk[0] == "role";
        string name = isRole ? Data.role.role_name : talk[0];
        string mod = isRole ? Data.hero.master.mod + string.Empty : talk[1];
        string txt = talk[2];
        nameTxt.text = HeroConstants.getHeroName(name, isRole ? Data.hero.master.quality : 2);
        talkTxt.text = txt;
        hero.show(mod, isRole ? Data.hero.master.quality : 2, true);
        // The speaking side shows the dian emotion and the other side's emotion is hidden.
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

    private void showItem(string resStr)
    {
        List<ItemInfo> itemInfoList = ResInfo.str2itemList(resStr);
        // Slot i is shown only when i is less than the item count. With two items, slots 0 and 1
        // are filled, and slots 2 to 5 are hidden with their labels cleared. Items past the sixth
        // are not shown.
        for (int i = 0; i < 6; i++)
        {
            GameObject boxSp = (GameObject)itemList[i];
            UILabel label = (UILabel)labelList[i];
            if (i < itemInfoList.Count)
            {
                boxSp.SetActive(true);
                UISprite box = boxSp.GetComponent<UISprite>();
                UISprite icon = boxSp.transform.Find("icon").gameObject.GetComponent<UISprite>();
                Res.showItemIcon(icon, itemInfoList[i],false);

                // The frame sprite name comes from the appraise value, so appraise 3 gives
                // smallBox3.
                box.spriteName = "smallBox" + itemInfoList[i].baseInfo.appraise;
                label.text = ItemConstants.getColorNameByQuality(itemInfoList[i]);
            }
            else
            {
                boxSp.SetActive(false);
                label.text = string.Empty;
            }
        }
    }
}
