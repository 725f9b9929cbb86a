/*
 * Lets the player move their role to one of the two leagues it is not in, either free or for a
 * diamond cost. show() picks the two other league ids out of 1 to 3, shows the price from the
 * change_league_req setting, and asks the server for league info, which OnInfo writes into the two
 * labels. A button click sends League_change, behind a DiamondsDialog confirmation when a change
 * has been used before. The server reply in OnChangeLeague stores the new league and then sends
 * the player back through login. Socket handlers exist only while the panel is enabled.
 */
using UnityEngine;
using System.Collections;

public class SettingLeaguePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public GameObject orangeBtn1;
    public GameObject orangeBtn2;
    public UISprite leagueSp1;
    public UISprite leagueSp2;

    /// <summary>
    /// The two league ids offered by the buttons, filled by show; orangeBtn1 sends leagueId1 and
    /// orangeBtn2 sends leagueId2.
    /// </summary>
    int leagueId1;
    int leagueId2;

    setting_info change_league_req;
    /// <summary>
    /// Price item parsed in show; onClick reads _info.num for the dialog text, so show must run
    /// before a button is used.
    /// </summary>
    ItemInfo _info;

    public UILabel leagueTxt1;
    public UILabel leagueTxt2;
    public UILabel reqTxt;
    public UILabel freeTxt;


    UILabel title;
    UILabel defaultTxt1;
    UILabel defaultTxt2;
    public void Awake()
    {
        title = transform.FindChild("Label").GetComponent<UILabel>();
        defaultTxt1 = transform.FindChild("bg/txt").GetComponent<UILabel>();
        defaultTxt2 = transform.FindChild("bg/tipTxt").GetComponent<UILabel>();

        title.text = Manager.Language.GetString("SettingLeaguePanel.title");
        defaultTxt1.text = Manager.Language.GetString("SettingLeaguePanel.defaultTxt1");
        defaultTxt2.text = Manager.Language.GetString("SettingLeaguePanel.defaultTxt2");
        freeTxt.text = Manager.Language.GetString("SettingLeaguePanel.freeTxt");

        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(orangeBtn1).onClick = onClick;
        UIEventListener.Get(orangeBtn2).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == orangeBtn1)
        {
            // A league_change above 0 means the free change is used up, so the player confirms the
            // diamond cost first. When the tip check box is ticked, Data.addDiamondsTip records
            // that choice for this kind of cost.
            if (Data.role.league_change > 0)
            {
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("SettingLeaguePanel.orangeBtn.DiamondsDialog"), _info.num), Data.checkDiamondsTip(DiamondsTip.RoleChangeLeague), (boo, check) =>
                {
                    if (boo)
                    {
                        LitJson.JsonData data = new LitJson.JsonData();
                        data["id"] = leagueId1;

                        Socket.Send(CMD.League_change, data);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.RoleChangeLeague);
                        }
                    }
                });
            }
            else
            {
                LitJson.JsonData data = new LitJson.JsonData();
                data["id"] = leagueId1;
                Socket.Send(CMD.League_change, data);
            }
        }
        else if (go == orangeBtn2)
        {
            if (Data.role.league_change > 0)
            {
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("SettingLeaguePanel.orangeBtn.DiamondsDialog"), _info.num), Data.checkDiamondsTip(DiamondsTip.RoleChangeLeague), (boo, check) =>
                {
                    if (boo)
                    {
                        LitJson.JsonData data = new LitJson.JsonData();
                        data["id"] = leagueId2;

                        Socket.Send(CMD.League_change, data);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.RoleChangeLeague);
                        }
                    }
                });
            }
            else
            {
                LitJson.JsonData data = new LitJson.JsonData();
                data["id"] = leagueId2;
                Socket.Send(CMD.League_change, data);
            }
        }
    }

    /// <summary>
    /// Handlers are added on enable and removed on disable, so server replies are handled only
    /// while the panel is shown, and nothing is registered when Socket is not available.
    /// </summary>
    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.League_change, OnChangeLeague);
            Socket.addCallBack(CMD.League_changeinfo, OnInfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.League_change, OnChangeLeague);
            Socket.removeCallBack(CMD.League_changeinfo, OnInfo);
        }
    }

    /// <summary>
    /// Keys of list are league ids. The one equal to leagueId1 fills the first label, and any other
    /// key goes to the second label.
    /// </summary>
    public void OnInfo(LitJson.JsonData msg)
    {
        LitJson.JsonData list = msg["data"]["list"];
        foreach (System.Collections.DictionaryEntry T in list)
        {
            if (T.Key.ToString() == leagueId1.ToString())
            {
                leagueTxt1.text = string.Format(Manager.Language.GetString("SettingLeaguePanel.leagueTxt"), T.Value.ToString());
            }
            else
            {
                leagueTxt2.text = string.Format(Manager.Language.GetString("SettingLeaguePanel.leagueTxt"), T.Value.ToString());
            }
        }
    }

    public void OnChangeLeague(LitJson.JsonData msg)
    {
        // Stores the league from the server reply rather than the id that was sent.
        Data.role.league_id = (int)msg["data"]["id"];
        Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("SettingLeaguePanel.OnChangeLeague.Dialog"), (bool yes) =>
        {
            if (yes)
            {
                // Confirming returns the player to the Login scene directly when HoolaiSDK reports
                // no login; otherwise it goes through Manager.logout.
                if (!HoolaiSDK.isLogin)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
                }
                else
                {
                    Manager.logout();
                }
            }
        }, 1);
    }

    public void show()
    {
        gameObject.SetActive(true);
        change_league_req = (setting_info)Cache.SettingInfo["change_league_req"];
        
        bool isFirst = true;
        // Picks the two ids from 1 to 3 that differ from the current league, in ascending order.
        // E.g. league_id 2 gives leagueId1 = 1 and leagueId2 = 3, with sprites icon1 and icon3.
        for (int i = 1; i <= 3; i++)
        {
            if (Data.role.league_id != i)
            {
                if (isFirst)
                {
                    leagueId1 = i;
                    leagueSp1.spriteName = "icon" + i;
                    isFirst = false;
                }
                else
                {
                    leagueId2 = i;
                    leagueSp2.spriteName = "icon" + i;
                }
            }
        }

        // Exactly one of freeTxt and reqTxt is visible: free while league_change is 0, priced
        // otherwise.
        freeTxt.gameObject.SetActive(Data.role.league_change == 0);
        reqTxt.gameObject.SetActive(Data.role.league_change != 0);
        _info = ResInfo.str2item(change_league_req.value);
        reqTxt.text = _info.num.ToString();


        Socket.Send(CMD.League_changeinfo);
    }
}
