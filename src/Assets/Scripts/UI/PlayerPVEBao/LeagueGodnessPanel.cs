/*
 * Shows the league goddesses and lets the player donate to raise the selected one's level. show
 * opens the panel and requests League_getGoddess. onInfo stores the reply with initGodness, fills
 * the six goddess buttons and the four donate buttons from cached tables, and redraws the goddess
 * in _godId. Clicking a goddess button redraws the large view for that goddess. Each donate button
 * sends League_donate with the selected id and a type from 1 to 4; the two diamond buttons first
 * ask for confirmation. onDonate writes the returned level and experience back into Data.league
 * and refreshes the labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueGodnessPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;

    public UIButton coinBtn1;

    public UIButton coinBtn2;

    public UIButton goldBtn1;

    public UIButton goldBtn2;

    public UIToggle girlBtn1;

    public UIToggle girlBtn2;

    public UIToggle girlBtn3;

    public UIToggle girlBtn4;

    public UIToggle girlBtn5;

    public UIToggle girlBtn6;

    public UITexture godness;

    public UISprite godnessName;

    public UISprite line;

    public GameObject bg;

    public GameObject maxSign;

    private UILabel title;

    /// <summary>
    /// Maps goddess numbers 1 to 6 to their button objects; the loops index it up to
    /// LeagueGodnessInfoList.Count, so that table must hold no more than six goddesses.
    /// </summary>
    private Hashtable girlList;

    /// <summary>
    /// The goddess shown in the large view, keyed from 1. Every donation targets this id, and it
    /// persists across reopenings.
    /// </summary>
    private int _godId;

    public UILabel resTxt1;

    public UILabel resTxt2;

    public UILabel levelTxt;

    public UILabel descTxt;

    public UILabel btnTxt1;

    public UILabel btnTxt2;

    public UILabel btnTxt3;

    public UILabel btnTxt4;

    public UILabel restTxt;

    void Awake() 
    {
        title = transform.FindChild("title").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("LeagueGodnessPanel.title");

        maxSign.GetComponent<UILabel>().text = Manager.Language.GetString("LeagueGodnessPanel.maxSign");

        UIEventListener.Get(returnBtn).onClick = onClick;
        UIEventListener.Get(coinBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(coinBtn2.gameObject).onClick = onClick;
        UIEventListener.Get(goldBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(goldBtn2.gameObject).onClick = onClick;

        UIEventListener.Get(girlBtn1.gameObject).onClick = onGrilClick;
        UIEventListener.Get(girlBtn2.gameObject).onClick = onGrilClick;
        UIEventListener.Get(girlBtn3.gameObject).onClick = onGrilClick;
        UIEventListener.Get(girlBtn4.gameObject).onClick = onGrilClick;
        UIEventListener.Get(girlBtn5.gameObject).onClick = onGrilClick;
        UIEventListener.Get(girlBtn6.gameObject).onClick = onGrilClick;
      
        _godId = 1;

        girlList = new Hashtable()
        {
            {1, girlBtn1.gameObject},
            {2, girlBtn2.gameObject},
            {3, girlBtn3.gameObject},
            {4, girlBtn4.gameObject},
            {5, girlBtn5.gameObject},
            {6, girlBtn6.gameObject}
        };
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.League_getGoddess, onInfo);
            Socket.addCallBack(CMD.League_donate, onDonate);

            // While the panel is enabled, the point and medal labels follow changes to these role
            // fields; OnDisable removes the bindings.
            Data.role.bind("league_point", showPoint, true);
            Data.role.bind("league_medal", showMedal, true);
        }

        //显示下层的隐藏 多一个背景 设置false就好了
        bg.SetActive(false);
    }

    public void OnDisable()
    {
        if (Socket)
        {
             Socket.removeCallBack(CMD.League_getGoddess, onInfo);
             Socket.removeCallBack(CMD.League_donate, onDonate);

            Data.role.unbind("league_point", showPoint);
            Data.role.unbind("league_medal", showMedal);
        }

        //显示下层的隐藏
        bg.SetActive(true);
    }

    /// <summary>
    /// The shape of the data in a donate reply, mapped by json2info.
    /// </summary>
    public class Donate
    {
        public int id { get; set; }

        public int level { get; set; }

        public int exp { get; set; }

        public int coin { get; set; }

        public LitJson.JsonData effect { get; set; }

        public int donate_max { get; set; }

        public int donate_role_max { get; set; }
    }
    private void onDonate(LitJson.JsonData msg)
    {
        Data.role.league_donate = 0;

        LitJson.JsonData data = msg["data"];
        Donate info = Data.league.json2info<Donate>(data);

        // godnessList is keyed by goddess id; the stored entry is updated in place, so later
        // redraws see the new level and experience.
        LeagueData.Godness god = (LeagueData.Godness)Data.league.godnessList[info.id];
        god.exp = info.exp;
        god.level = info.level;
        god.effect = info.effect;

        showGodness(info.id);

        //贡献金币的话需要更新次数
        if (info.coin > 0)
        {
            Data.league.donate_role_max = info.donate_role_max;
            Data.league.donate_max = info.donate_max;

            restTxt.text = string.Format(Manager.Language.GetString("LeagueGodnessPanel.restTxt"), StringUtil.formatCount(Data.league.donate_role_max), StringUtil.formatCount(Data.league.donate_max));
        }

        //更新对应女神等级
        for (int i = 1, cnt = Cache.LeagueGodnessInfoList.Count; i <= cnt; i++)
        {
            LeagueData.Godness midx = (LeagueData.Godness)Data.league.godnessList[i];

            if (info.id == midx.id)
            {
                GameObject godBtn = (GameObject)girlList[i];
                GameObject lv = godBtn.transform.FindChild("highLight/levelTxt").gameObject;
                UILabel lvTxt = lv.GetComponent<UILabel>();
                // For example, level 3 gives "Lv.3".
                lvTxt.text = "Lv." + info.level;
                break;
            }
        }
    }

    private void showPoint(object value)
    {
        resTxt1.text = string.Format(Manager.Language.GetString("LeagueGodnessPanel.resTxt1"), StringUtil.formatCount(Data.role.league_point));
    }

    private void showMedal(object value)
    {
        resTxt2.text = string.Format(Manager.Language.GetString("LeagueGodnessPanel.resTxt2"), StringUtil.formatCount(Data.role.league_medal));
    }

    protected void onInfo(LitJson.JsonData msg)
    {
        // This must run first, because the loop below and showGodness read godnessList.
        Data.league.initGodness(msg["data"]);

        restTxt.text = string.Format(Manager.Language.GetString("LeagueGodnessPanel.restTxt"), StringUtil.formatCount(Data.league.donate_role_max), StringUtil.formatCount(Data.league.donate_max));

        for (int i = 1, cnt = Cache.LeagueGodnessInfoList.Count; i <= cnt; i++)
        {
            league_godness_info item = (league_godness_info)Cache.LeagueGodnessInfoList[i];
            LeagueData.Godness mItem = (LeagueData.Godness)Data.league.godnessList[i];

            GameObject godBtn = (GameObject)girlList[i];
            GameObject icon = godBtn.transform.FindChild("highLight").gameObject;
            UISprite iconSp = icon.GetComponent<UISprite>();
            // The icon sprite name comes from the index, for example 2 gives "2goddessicon".
            iconSp.spriteName = i + "goddessicon";

            GameObject name = godBtn.transform.FindChild("highLight/Label").gameObject;
            UILabel nameTxt = name.GetComponent<UILabel>();
            nameTxt.text = item.name;

            GameObject lv = godBtn.transform.FindChild("highLight/levelTxt").gameObject;
            UILabel lvTxt = lv.GetComponent<UILabel>();
            lvTxt.text = "Lv." + mItem.level;
        }

        // Redraws the goddess selected before, so reopening keeps the player's choice.
        showGodness(_godId);

        //捐献
        league_donate info1 = (league_donate)Cache.LeagueDonateList[1];
        // Donate rows 1 to 4 belong to coinBtn1, coinBtn2, goldBtn1 and goldBtn2, in that order,
        // matching the donate types 1 to 4 that onClick sends.
        league_donate info2 = (league_donate)Cache.LeagueDonateList[2];
        league_donate info3 = (league_donate)Cache.LeagueDonateList[3];
        league_donate info4 = (league_donate)Cache.LeagueDonateList[4];

        btnTxt1.text = getDonateStr(info1);
        btnTxt2.text = getDonateStr(info2);
        btnTxt3.text = getDonateStr(info3);
        btnTxt4.text = getDonateStr(info4);

        showBtnStr(coinBtn1.transform, info1);
        showBtnStr(coinBtn2.transform, info2);
        showBtnStr(goldBtn1.transform, info3);
        showBtnStr(goldBtn2.transform, info4);
    }

    public void show()
    {
        // The panel is activated before the request is sent, so OnEnable has registered onInfo
        // before the reply can arrive.
        gameObject.SetActive(true);

        Socket.Send(CMD.League_getGoddess, null);

        descTxt.text = string.Empty;
    }

    private void showGodness(int godId)
    {
        _godId = godId;

        league_godness_info info = (league_godness_info)Cache.LeagueGodnessInfoList[godId];
        LeagueData.Godness item = (LeagueData.Godness)Data.league.godnessList[godId];

        // This reads the row for the next level; a null row means the goddess is at max level, so
        // maxSign is shown and the bar is full.
        league_godness_level levelInfo = (league_godness_level)Cache.LeagueGodnessLevelList[item.level + 1];

        //女神大图
        Texture2D godTex = Res.getLeagueBg(godId + "goddess");
        godness.mainTexture = godTex;
        godnessName.spriteName = godId + "goddessword";
        levelTxt.text = "Lv." + item.level;

        if (levelInfo != null)
        {
            maxSign.SetActive(false);
            // The float cast avoids integer division; for example, 150 exp out of a next-level
            // requirement of 300 gives a fill of 0.5.
            line.fillAmount = (float)item.exp / levelInfo.exp;
        }
        else
        {
            maxSign.SetActive(true);
            line.fillAmount = 1f;
        }

        descTxt.text = getEffectStr(info, item);
    }

    private string getEffectStr(league_godness_info info, LeagueData.Godness mInfo)
    {
        string desc = info.skillDesc(mInfo.level);

        return desc;
    }

    private string getDonateStr(league_donate donate)
    {
        string content = string.Empty;

        List<ItemInfo> resList = ResInfo.str2itemList(donate.res);
        for (int i = 0; i < resList.Count;i++ )
        {
            // Each reward reads as its colored name, then "+" and the count, then a space. Counts
            // above 999 are shown in thousands using integer division, so 2500 gives "2K" and 999
            // stays "999".
            content += ItemConstants.getColorNameByQuality(resList[i]) + "+" + (resList[i].num > 999 ? string.Format("{0}{1}",resList[i].num / 1000, "K") : resList[i].num.ToString( )) + " ";
        }

        return content;
    }

    private void showBtnStr(Transform tr, league_donate donate)
    {
        UILabel label = tr.FindChild("rushTxt").gameObject.GetComponent<UILabel>();

        ItemInfo req = ResInfo.str2item(donate.req);

        // Fills the button's rushTxt label with the cost item's name and formatted count, parsed
        // from the row's req string.
        label.text = string.Format(Manager.Language.GetString("LeagueGodnessPanel.goldTxt"), req.baseInfo.name, StringUtil.formatCount(req.num));
    }

    private void onGrilClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // The goddess number is read from the button's name starting at its ninth character; a
        // shorter name, or one with no number there, makes this throw.
        int id = System.Convert.ToInt32(go.name.Substring(8));
        showGodness(id);
    }
    
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // The return button is checked first, so it always closes the panel.
        if (returnBtn == go)
        {
            gameObject.SetActive(false);
        }
        else if (maxSign.activeSelf)
        {
            Tip.show(Manager.Language.GetString("LeagueGodnessPanel.maxSign.tip"));
        }
        else if (coinBtn1.gameObject == go)
        {
            LitJson.JsonData param = new LitJson.JsonData();
            param["id"] = _godId;
            param["type"] = 1;

            Socket.Send(CMD.League_donate, param);
        }
        else if (coinBtn2.gameObject == go)
        {
            LitJson.JsonData param = new LitJson.JsonData();
            param["id"] = _godId;
            param["type"] = 2;

            Socket.Send(CMD.League_donate, param);
        }
        else if (goldBtn1.gameObject == go)
        {
            // Diamond donations need confirmation; if the dialog's checkbox was ticked,
            // addDiamondsTip records it under this donate's own key.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("LeagueGodnessPanel.goldBtn1.DiamondsDialog"), Data.checkDiamondsTip(DiamondsTip.LeagueDonate), (boo, check) =>
            {
                if (boo)
                {
                    LitJson.JsonData param = new LitJson.JsonData();
                    param["id"] = _godId;
                    param["type"] = 3;

                    Socket.Send(CMD.League_donate, param);

                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.LeagueDonate);
                    }
                }
            });
        }
        else if (goldBtn2.gameObject == go)
        {
            // This button uses a separate tip key from goldBtn1, so each diamond donation keeps
            // its own checkbox choice.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("LeagueGodnessPanel.goldBtn2.DiamondsDialog"), Data.checkDiamondsTip(DiamondsTip.LeagurDonate10), (boo, check) =>
            {
                if (boo)
                {
                    LitJson.JsonData param = new LitJson.JsonData();
                    param["id"] = _godId;
                    param["type"] = 4;

                    Socket.Send(CMD.League_donate, param);

                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.LeagurDonate10);
                    }
                }
            });
        }
    }

}
