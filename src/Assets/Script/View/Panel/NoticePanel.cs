/*
 * UI for notices, the server list and server selection on the way into the game. NoticePanel makes
 * one tab button per notice and shows the chosen one through NoticeScrollItem; ServerListPanel
 * fills two ServerList views from Data, and each ServerListItem hands its ServerInfo to
 * ServerSelectPanel. showServerInfo parses the entry's "host:port", stores it in GlobalTools and
 * schedules delayConnect, which enables the buttons and sends Notice_getinfo and Role_version once
 * the socket is up. Clicking goBtn on a usable server sends Role_getUid; getUidCallBack stores the
 * role, calls reportBraleza and then sends Role_logins.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using IniParser;
using ICSharpCode.SharpZipLib.Zip;

public class NoticePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid btnGrid;
    public GameObject btnItem;
    public NoticeScrollItem noticeItem;
    public NoticeScrollView list;

    private NoticeInfo _noticeInfo;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        // The button template stays hidden; show activates each clone it makes from it.
        btnItem.SetActive(false);
    }


    public void Start()
    {
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (closeBtn == go)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// An empty notice list destroys the panel right away; otherwise each notice gets a button
    /// named "btn" plus its index, and the first one is toggled on and its content shown.
    /// </summary>
    public void show(NoticeInfo noticeInfo)
    {
        if(noticeInfo.list.Count == 0)
        {
            Destroy(this.gameObject);
            return;
        }

        this.gameObject.SetActive(true);
        _noticeInfo = noticeInfo;
        for (int i = 0; i < noticeInfo.list.Count; ++i)
        {
            GameObject go = NGUITools.AddChild(btnGrid.gameObject, btnItem);
            go.SetActive(true);
            UILabel txt = go.transform.FindChild("Animation/txt").GetComponent<UILabel>();
            txt.text = noticeInfo.list[i].title;

            UISprite sp = go.transform.FindChild("descSp").GetComponent<UISprite>();
            // Sprite choice comes from the notice tag via getSpStr.
            sp.spriteName = getSpStr(noticeInfo.list[i].tag);

            if (i == 0)
            {
                UIToggle tog = go.GetComponent<UIToggle>();
                tog.value = true;
                noticeItem.show(noticeInfo.list[i]);
            }
            // The name carries the list index that onBtnClick reads back.
            go.name = "btn" + i;
            UIEventListener.Get(go).onClick = onBtnClick;
        }
        // Lays out the grid once, after all buttons have been added.
        btnGrid.Reposition();
    }

    /// <summary>
    /// Tag "1" and "2" get their own sprite names; any other value, null included, falls back to
    /// "tongzhi".
    /// </summary>
    private string getSpStr(string type)
    {
        if (type == "1")
        {
            return "gengxin";
        }
        else if(type == "2")
        {
            return "huod";
        }
        else
        {
            return "tongzhi";
        }
        
    }

    private void onBtnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Skips the 3-character "btn" prefix: a button named "btn2" shows _noticeInfo.list[2].
        int id = System.Convert.ToInt32(go.name.Substring(3));
        noticeItem.show(_noticeInfo.list[id]);
    }


}

public class NoticeScrollItem : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel showTxt;

    public void Awake()
    {

    }

    public void show(NoticeList info)
    {
        gameObject.SetActive(true);
        showTxt.text = info.content;
        // The localized template gets the version as {0} and the converted time as {1}, formatted
        // as year-month-day and 24-hour time.
        titleTxt.text = string.Format(Manager.Language.GetString("NoticeScrollItem.titleTxt"), info.version, StringUtil.ConvertIntDateTime(info.time).ToString("yyyy-MM-dd HH:mm:ss"));
    }
}

public class NoticeScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public UITable table;

    public void Start()
    {
        itemObject.SetActive(false);
    }

    public void OnEnable()
    {

    }

    /// <summary>
    /// Clones the item template under the table and returns the clone; the info argument is not
    /// read here.
    /// </summary>
    public GameObject addItem(NoticeInfo info)
    {
        GameObject go = itemObject;
        GameObject addGo = NGUITools.AddChild(table.gameObject, go);
        NoticeScrollItem item = addGo.GetComponent<NoticeScrollItem>();
        return addGo;
    }

    /// <summary>
    /// The table is laid out before the scroll view is reset, so the reset works on the final item
    /// positions.
    /// </summary>
    public void Reposition()
    {
        table.Reposition();
        scroll.ResetPosition();
    }

    public void removeItems()
    {
        TransformUtils.removeAllChilds(table.gameObject);
    }
}

public class ServerList : DynamicScrollView
{

    public UIDragScrollView serverItem;

    void Awake()
    {
        serverItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// The clone goes under the grid when one is set, otherwise directly under the scroll view; the
    /// template is hidden in Awake, so each clone is switched on explicitly.
    /// </summary>
    public GameObject addItem(ServerInfo info, ServerSelectPanel serverSelect)
    {
        GameObject go;
        GameObject tempGo = this.serverItem.gameObject;
        if (grid)
        {
            go = NGUITools.AddChild(grid.gameObject, tempGo);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, tempGo);
        }
        go.SetActive(true);
        ServerListItem item = go.GetComponent<ServerListItem>();
        item.show(info, serverSelect);
        return go;
    }


}

public class ServerListItem : BaseMonoBehaviour
{
    public UISprite stateSign;
    public UILabel shortTxt;
    public UILabel nameTxt;
    private ServerInfo _info;
    private ServerSelectPanel _serverSelect;

    public void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // Servers with open state "3" are blocked for non-VIP players, who get the server's tip
        // text instead of a selection.
        if (_info.open == "3" && !GlobalTools.VIP)
        {
            Tip.show(_info.tips, 20);
            return;
        }

        _serverSelect.showServerInfo(_info);
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    public void show(ServerInfo info, ServerSelectPanel serverSelect)
    {
        _serverSelect = serverSelect;
        _info = info;
        // The icon depends on both status and open state, through ServerInfo.getStatusIconStr.
        stateSign.spriteName = ServerInfo.getStatusIconStr(_info.status, _info.open);
        shortTxt.text = info.@short;
        // The prefix is an NGUI color tag, so the title renders tinted.
        nameTxt.text = "[FFE818]"+info.title;
    }
}

//监控选择服务器
public class ServerListPanel : BaseMonoBehaviour
{
    public GameObject smallCloseBtn;
    public GameObject reBtn;

    public ServerList selfList;
    public ServerList allList;
    public ServerSelectPanel serverSelect;

    //TranslationTXT
    private UILabel recentloginTxt;
    private UILabel allserverTxt;
    public BgServerListPanel bgserverlistpanel;

    /// <summary>
    /// The labels are found by hierarchy path, so these paths must match the prefab.
    /// </summary>
    private void InitPanel()
    {
        recentloginTxt = transform.FindChild("bg/Sprite/recentloginTxt").GetComponent<UILabel>();
        allserverTxt   = transform.FindChild("bg/Sprite/allserverTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel()
    {
        recentloginTxt.text = Manager.Language.GetString("ServerListPanel.recentloginTxt");
        allserverTxt.text = Manager.Language.GetString("ServerListPanel.allserverTxt"); 
    }

    void Awake()
    {
        InitPanel();
    }

    /// <summary>
    /// Three platform codes replace the all-servers heading with a fixed English text; any other
    /// value leaves the current heading as it is. Both lists are cleared and rebuilt from Data on
    /// every call, each entry getting serverSelect so a click can reach the selection panel.
    /// </summary>
    public void show(string pf)
    {
        gameObject.SetActive(true);
        switch (pf)
        {
            case "ANDROID1":
                allserverTxt.text = "Asia Pacific";
            break;
            case "ANDROID2":
                allserverTxt.text = "NA and SA";
            break;
            case "ANDROID3":
                allserverTxt.text = "Global Sever Time: UTC+1";
            break;
        }
        selfList.removeItems();
        for (int i = 0; i < Data.serverSelfList.Count; ++i)
        {
            ServerInfo info = (ServerInfo)Data.serverSelfList[i];
            selfList.addItem(info,serverSelect);
        }
        selfList.Reposition();

        allList.removeItems();
        for (int i = 0; i < Data.serverAllList.Count; ++i)
        {
            ServerInfo info = (ServerInfo)Data.serverAllList[i];
            allList.addItem(info, serverSelect);
        }
        allList.Reposition();
    }
}

public class ServerSelectPanel : BaseMonoBehaviour
{
    public GameObject logo;
    public GameObject selectBtn;
    public GameObject goBg;
    public GameObject lightObj;

    public GameObject testBtn;

    public UISprite stateSp;
    public UIButton reportBtn;
    public UIButton goBtn;
    public ServerListPanel serverList;
    private ServerInfo nowInfo;
    /// <summary>
    /// Set by showServerInfo only when the server string parses and the server is open to this
    /// player; goBtn's click branches on it.
    /// </summary>
    private bool selected = false;		//record whether select the server

    /// <summary>
    /// Objects that hideAll switches off before playMovie turns on the ones it needs.
    /// </summary>
    private ArrayList movieList;
    private UISpriteAnimation[] eyeList;
    private Vector3[] toList;
    private Vector3[] fromList;
    private static bool isPlay = false;

    public UILabel areaNumTxt;
    public UILabel areaNameTxt;

    //TranslationTXT
    private UILabel clickTxt;         //开始游戏
    private UILabel Intranet;           //亲测服
    private UILabel notice;               //公告栏

    private string pf;
    private string _userNameStr;
    private bool isFirst;
    private int severStr;


    #region MonoBehaviour
    private void Awake()
    {
        
        clickTxt =  transform.FindChild("selectBtn/clickTxt").GetComponent<UILabel>();
        Intranet = transform.FindChild("movie/testBtn/Label").GetComponent<UILabel>();
        notice = transform.FindChild("reportBtn/Label").GetComponent<UILabel>();

        clickTxt.text = Manager.Language.GetString("ServerSelectPanel.clickTxt");
        Intranet.text = Manager.Language.GetString("ServerSelectPanel.Intranet");
        notice.text = Manager.Language.GetString("ServerSelectPanel.notice");

        UIEventListener.Get(goBtn.gameObject).onClick = onClick;
        UIEventListener.Get(selectBtn).onClick = onClick;
        UIEventListener.Get(testBtn).onClick = onClick;
        // Gives the list panel a back-reference, so ServerListPanel.show can pass this panel to
        // every list item it creates.
        serverList.serverSelect = this;
        movieList = new ArrayList { logo, selectBtn, goBg};
        toList = new Vector3[5];
        fromList = new Vector3[5];
        eyeList = new UISpriteAnimation[5];

        for (int i = 0; i < 5; i++)
        {
        }
    }

    private void Start()
    {
        // playMovie hides every object in movieList and then shows only goBg and selectBtn.
        playMovie();
        isPlay = true;
    }

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.Role_getUid, getUidCallBack);
            Socket.addCallBack(CMD.Role_version, getVersion);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Role_getUid, getUidCallBack);
            Socket.removeCallBack(CMD.Role_version, getVersion);
        }
    }

    private void getVersion(JsonData msg)
    {
    }
    private void getUidCallBack(JsonData msg)
    {

        // Role data must be stored before reportBraleza, which reads it; Role_logins is sent only
        // after the report.
        string uid = msg["data"]["uid"].ToString();
        int level = (int)msg["data"]["level"];
        string role_name = msg["data"]["role_name"].ToString();
        Debuger.Log("getUidCallBack");
        Data.role.uid = uid;
        Data.role.level = level;
        Data.role.role_name = role_name;
        reportBraleza();
        Socket.Send(CMD.Role_logins, Manager.loginMsg);
    }

    /// <summary>
    /// Builds the key/value set passed to Manager.setExtData. An empty role name is replaced by a
    /// localized prefix plus the uid, and in that case the player is also flagged as new,
    /// "newactive" is sent and isFirst is set.
    /// </summary>
    private void reportBraleza()
    {
        //report
        System.Collections.Generic.Dictionary<string, string> _roleInfoDic = new System.Collections.Generic.Dictionary<string, string>();
        _roleInfoDic.Add("ACTION", "2");//上报playerID时传2
        _roleInfoDic.Add("ACTION_BI","YOUR_ACTION_BI");
        _roleInfoDic.Add("ROLE_ID", Data.role.uid);
        if (!string.IsNullOrEmpty(Data.role.role_name))
        {
            _roleInfoDic.Add("ROLE_NAME", Data.role.role_name);
        }
        else
        {
            //ROLE_NAME不能为空，若为空，上传昵称空值，则用Role_ID+"编号"代替。例如，编码为1000的角色，角色正常登陆，如果多个账号的昵称为空现象。此时昵称设置为编号1000，依次类推。
            _roleInfoDic.Add("ROLE_NAME", Manager.Language.GetString("ServerSelectPanel.stone ")+Data.role.uid);
            //全局标记新用户
            GlobalTools.isNewUser = true;
            Manager.SendClientState("newactive");
            isFirst = true;
        }
        _roleInfoDic.Add("ROLE_LEVEL", Data.role.level + "");
        _roleInfoDic.Add("ZONE_ID", Data.role.zone_id);
        _roleInfoDic.Add("SERVER_ID", GlobalTools.serverid);
        _roleInfoDic.Add("ZONE_NAME", Data.role.zone_name);
        _roleInfoDic.Add("VIP", "1");//如果没有VIP上报1
        Manager.setExtData(_roleInfoDic);
    }

    #endregion

    #region System Function
    private void playMovie()
    {
        hideAll();
        goBg.SetActive(true);
        selectBtn.SetActive(true);
    }

    private void movieImage(GameObject go, int count, Vector3 from)
    {
        go.SetActive(true);
        TweenPosition posFrom = MovieUtils.getComponent<TweenPosition>(go);
        posFrom.style = UITweener.Style.Once;
        posFrom.duration = 0.25f;
        posFrom.from = from;
        // Each step waits a further 0.25 s: count 2 starts at 0.125 + 0.5 = 0.625 s and ends at
        // 0.875 s.
        posFrom.delay = 0.125f + count * 0.25f;
        posFrom.to = fromList[count];
        posFrom.ResetToBeginning();
        posFrom.PlayForward();
        // The fifth item also scales up from zero alongside its move, and once its move finishes
        // the eye animations play and showRing runs; the finish handler is cleared first and added
        // as one-shot, so it never stacks.
        if (count == 4)
        {
            TweenScale add = MovieUtils.getComponent<TweenScale>(go);
            add.ignoreTimeScale = true;
            add.duration = 0.25f;
            add.from = new Vector3(0, 0);
            add.delay = posFrom.delay;
            add.to = new Vector2(1f, 1f);
            add.ResetToBeginning();
            add.PlayForward();

            posFrom.onFinished.Clear();
            EventDelegate.Add(posFrom.onFinished, () =>
            {
                for (int i = 0; i < eyeList.Length; i++)
                {
                    eyeList[i].Play();
                }
                showRing();
            }, true);
        }
    }

    private void showRing()
    {
    }


    private void hideAll()
    {
        // The count is read once into i before the loop.
        for (int i = movieList.Count, j = 0; j < i; j++)
        {
            GameObject go = (GameObject)movieList[j];
            go.SetActive(false);
        }
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if ((go == goBtn.gameObject))		//start game or select server
        {
            // The "user;pf" record is written on every goBtn click, even when the server cannot be
            // entered, so nowInfo must already be set by showServerInfo.
            onlogoPathChange();
            if (selected)
            {
                JsonData data = new JsonData();
                data["userName"] = Manager.loginMsg.userName;
                Socket.Send(CMD.Role_getUid, data);
                goBtn.isEnabled = false;
                reportBtn.isEnabled = false;
                // Cancels every pending Invoke on this panel, a queued delayConnect included,
                // before arming delayShow; after 5 s only goBtn comes back on, and reportBtn stays
                // off.
                CancelInvoke();
                Invoke("delayShow", 5);
                Manager.SendLogin();
                GlobalTools.ret = false;
            }
            else
            {
                // A blocked server shows its own tip when it has one, otherwise a localized
                // message chosen by open state "3" or "4"; any other state gets a general message.
                if (nowInfo.open == "3")
                    Tip.show(!string.IsNullOrEmpty(nowInfo.tips)?nowInfo.tips:Manager.Language.GetString("ServerSelectPanel.Tip.show1"),20);
                else if(nowInfo.open == "4")
                    Tip.show(!string.IsNullOrEmpty(nowInfo.tips) ? nowInfo.tips : Manager.Language.GetString("ServerSelectPanel.Tip.show2"), 20);
                else
                    Tip.show(Manager.Language.GetString("ServerSelectPanel.Tip.show3"), 20);
            }
        }
        else if (go == selectBtn)
        {
            // Opens the list for the current server's platform and hides this panel; choosing an
            // entry calls showServerInfo, which reverses both.
            serverList.show(nowInfo.pf);
            this.gameObject.SetActive(false);
        }
        else if (go == testBtn)
        {
            playMovie();
        }

    }

    public void bgshow(string _pf)
    {
        pf = _pf;
    }

    private void delayShow()
    {
        goBtn.isEnabled = true;
    }

    #endregion

    #region other

    public void showServerInfo(ServerInfo defaultInfo)
    {
        nowInfo = defaultInfo;
        Data.role.zone_id = defaultInfo.id;
        Data.role.zone_name = defaultInfo.title;
        GlobalTools.pf = defaultInfo.pf;

        this.gameObject.SetActive(true);
        serverList.gameObject.SetActive(false);

        // A server string with no ':' returns early with a tip showing the raw string; the area
        // labels and status icon are then left as they were.
        string[] str = StringUtil.Split(defaultInfo.server, ":");
        if (str.Length < 2)
        {
            selected = false;
            Tip.show(string.Format(Manager.Language.GetString("ServerSelectPanel.Tip.show4"), defaultInfo.server), 20);
            return;
        }
        selected = true;
        Data.role.server_name = defaultInfo.title;

        goBtn.isEnabled = false;
        reportBtn.isEnabled = false;
        // Open state "3" always blocks entry, and "4" blocks non-VIP players; goBtn is still
        // enabled so a click shows the matching tip.
        if (defaultInfo.open == "3" || (defaultInfo.open == "4" && !GlobalTools.VIP))
        {
            selected = false;
            goBtn.isEnabled = true;
        }
        else
        {
            // For "host:9000" GameIP becomes "host" and GamePort 9000, and the connection is tried
            // 0.5 s later; the buttons stay disabled until it succeeds.
            GlobalTools.GameIP = str[0];
            GlobalTools.GamePort = System.Convert.ToInt32(str[1]);
            Invoke("delayConnect", 0.5f);
        }

        // Takes the first character of the short name, so @short must not be empty.
        char c = defaultInfo.@short[0];
        string o = c.ToString();
        GlobalTools.newpf = o;
        areaNumTxt.text = defaultInfo.@short;
        areaNameTxt.text = "[FFE818]"+defaultInfo.title;

        stateSp.spriteName = ServerInfo.getStatusIconStr(defaultInfo.status, defaultInfo.open);
    }

    private void delayConnect()
    {
        // On success both buttons are enabled and the notice info and version are requested; on
        // failure only a tip is shown.
        ConnectSocket((boo) =>
        {
            if (boo)
            {
                goBtn.isEnabled = true;
                reportBtn.isEnabled = true;

                Socket.Send(CMD.Notice_getinfo);
                Socket.Send(CMD.Role_version);
                CancelInvoke("delayConnect");
            }
            else
            {
                Tip.show(Manager.Language.GetString("ServerSelectPanel.Tip.show5"), 20);
            }
        });
    }

    private void checkSend()
    {
    }

    public void Change(string userNameStr)
    {
        _userNameStr = userNameStr;
    }

    private void onlogoPathChange()
    {
        // Stores the user name and platform joined by ';', for example "player1;ANDROID1".
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=logoPath", _userNameStr + ";" + nowInfo.pf);
    }
    #endregion
}
