using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using DG.Tweening;
using generalpackage;
using LitJson;
using MMT;
using UnityEngine;
using System.Security;
using UnityEngine.Rendering;
using Vectrosity;

public class LoginMain : BaseMonoBehaviour
{
    public Transform parent;
    public UIInput username;
    public UIInput password;
    public UIFont font;
    public UIButton testBtn;
    public UIButton outBtn;
    public UIButton debugBtn;
    public UIButton reportBtn;
    public UIButton loginBtn;
    public MobileMovie movie;
    public GameObject plane;
    private CreatePanel create;
    private NoticePanel notice;
    private WaitingPanel waiting;




    public GameObject black;
    public GameObject bg;
    public GameObject debugObj;
    public UITexture logo;
    public UITexture logo2;
    public UITexture loading;
    public BanquanPanel banquanPanel;
    public ServerSelectPanel serverSelect;

    // 动态
    string channelName;
    string userNameStr;
    string _channel;

    // 请求接口
    WWW w;
    bool checkLogin = false;
    private static string chineseTxt = null;
    public UILabel showInfo;

    public UILabel versionTxt;
    public UILabel userTxt;
    public UILabel showTxt;
    public UILabel qqTxt;

    public UILabel testText;
    public UILabel loadingTipTxt;
    public UILabel tipTxt;


    UILabel userTxt1;
    UILabel channelTxt;
    UILabel skip;

    public bool blmotice = false;
    private ServerInfo bginfo;
    public BgServerListPanel bgServerListPanel;


    private void InitPanel()
    {

        userTxt1 = this.bg.transform.FindChild("debugObj/username/Label").GetComponent<UILabel>();
        channelTxt = this.bg.transform.FindChild("debugObj/passwordTxt/password/Label").GetComponent<UILabel>();
       

        InitDefaultUIlabel();
        Manager.productInfoBack("{\"data\":[{\"priceLocal\":\"USD\",\"price\":\"199\",\"itemId\":\"smash_weekly_ish\"},{\"priceLocal\":\"USD\",\"price\":\"599\",\"itemId\":\"smash_monthly_ish\"},{\"priceLocal\":\"USD\",\"price\":\"1999\",\"itemId\":\"smash_yearly_ish\"},{\"priceLocal\":\"USD\",\"price\":\"399\",\"itemId\":\"smash_220_en\"},{\"priceLocal\":\"USD\",\"price\":\"999\",\"itemId\":\"smash_570_en\"},{\"priceLocal\":\"USD\",\"price\":\"1999\",\"itemId\":\"smash_1175_en\"},{\"priceLocal\":\"USD\",\"price\":\"4999\",\"itemId\":\"smash_3030_en\"},{\"priceLocal\":\"USD\",\"price\":\"6999\",\"itemId\":\"smash_4375_en\"},{\"priceLocal\":\"USD\",\"price\":\"9999\",\"itemId\":\"smash_6750_en\"},{\"priceLocal\":\"USD\",\"price\":\"199\",\"itemId\":\"smash_smallpack_ish\"},{\"priceLocal\":\"USD\",\"price\":\"1499\",\"itemId\":\"smash_bigpack_ish\"},{\"priceLocal\":\"USD\",\"price\":\"199\",\"itemId\":\"smash_eventone_ish\"},{\"priceLocal\":\"USD\",\"price\":\"299\",\"itemId\":\"smash_eventtwo_ish\"},{\"priceLocal\":\"USD\",\"price\":\"499\",\"itemId\":\"smash_eventthree_ish\"}],\"resultCode\":10}");
    }

    private void InitDefaultUIlabel()
    {
        userTxt1.text = Manager.Language.GetString("LoginMain.userTxt1");
        channelTxt.text = Manager.Language.GetString("LoginMain.channelTxt");        
    }


    public void Start()
    {
        DOTween.Init();

        debugBtn.gameObject.SetActive(!GlobalTools.isBanshu);
        password.gameObject.SetActive(!GlobalTools.isBanshu);    
        banquanPanel.show(showEnterGame);
        password.value = "hoolaien2";
    }


    public void Awake()
    {
		if (!GlobalTools.GotoInitDate ())
		{
			return;
		}

        InitPanel();
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(debugBtn.gameObject).onClick = onClick;
        UIEventListener.Get(reportBtn.gameObject).onClick = onClick;
        UIEventListener.Get(loginBtn.gameObject).onClick = onClick;
        black.SetActive(false);
        debugObj.SetActive(false);
        serverSelect.gameObject.SetActive(false);
        

        Cache = null;
        Tip.removeAllTips();
        Data.clearAllData();
    }

    public void FixBrokenWord()
    {
        if (string.IsNullOrEmpty(chineseTxt))
        {
            UnityEngine.Object text = Resources.Load("cn_characters");
            TextAsset ext = text as TextAsset;
            chineseTxt = ext.ToString();

        }
        GameObject goo = NGUITools.AddChild(this.gameObject, testText.gameObject);
        UILabel t = goo.GetComponent<UILabel>();
        t.text = chineseTxt;
        font.dynamicFont.RequestCharactersInTexture(chineseTxt);
        Texture tt = font.material.mainTexture;
        Debuger.Log(string.Format("texture:{0}   {1}", tt.width, tt.height));
        DestroyImmediate(goo.gameObject);
    }

    public void showCheckLogin()
    {
        if (checkLogin && !BralezaSDK.isLogin)
            loginBtn.gameObject.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == outBtn.gameObject)
        { LoginGame(); }
        else if (go == debugBtn.gameObject)
            debugEnter();
        else if (go == reportBtn.gameObject)
        {
            Socket.Send(CMD.Notice_getinfo);  //获得公告
        }
        else if (loginBtn.gameObject == go)
            LoginGame();
    }

 
    void getServerState(string channel, string userName)
    {
        //正在登陆
        CancelInvoke("showGetInfoTxt");
        showTxt.gameObject.SetActive(false);
        userTxt.text = string.Format(Manager.Language.GetString("LoginMain.userTxt"), userName);
        checkLogin = false;
        loginBtn.gameObject.SetActive(false);
        channelName = channel;
        userNameStr = userName;
        Manager.loginMsg.channelEx = channel;
        getServerListDelay();
    }

    void checkServerState()
    {
        if (w.isDone)
        {
            CancelInvoke("checkServerState");
            if (w.error != null)
            {
                showInfo.text = string.Format(Manager.Language.GetString("LoginMain.showInfo2"), w.error);
                Invoke("getServerStateDelay", 2);
            }
            else
            {
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.showInfo3"), w.text));
                showInfo.text = Manager.Language.GetString("LoginMain.showInfo4");              
                ServerState state = JsonUtility.FromJson<ServerState>(w.text);
                if (state == null)
                {
                    getServerListDelay();
                    return;
                }
                if (state.ok == 1)
                {
                    if (waiting != null)
                    {
                        Destroy(waiting.gameObject);
                        waiting = null;
                    }
                    getServerListDelay();
                }
                else
                {
                    if (state.val < 0)
                    {
                        Invoke("getServerStateDelay", 2);
                        showInfo.text = Manager.Language.GetString("LoginMain.showInfo5");
                    }
                    else if (state.val == 0)
                    {
                        getServerListDelay();
                    }
                    else
                    {
                        Invoke("getServerStateDelay", 2);
                        if (waiting == null)
                            waiting = ToolKit.loadPrefab<WaitingPanel>("panles/WaitingPanel", parent, "WaitingPanel");
                        waiting.show(state.val);
                    }
                }
            }
        }
    }

    private void getServerStateDelay()
    {
        
        this.getServerState(channelName, userNameStr);
    }

    public void geturl(string url)
    {
        GlobalTools.GameUrl = url;
    }

    public void getServerList(string channel, string userName)
    {
        userName = userNameStr;
     
        WWWForm form = new WWWForm();
        form.AddField("getServerList", "hehe");
        var pUrl= "http://" + GlobalTools.GameUrl + "/Tool_Version/getServers/pf/" + channel + "/name/" + userName + "/g/1";
        Debuger.Log("severList->" + pUrl);
        _channel = channel;
        w = new WWW(pUrl, form);

        Debuger.Log(Manager.Language.GetString("LoginMain.showInfo6"));
        showInfo.text = Manager.Language.GetString("LoginMain.showInfo6");        
        InvokeRepeating("checkServerList", 0.1f, 0.1f);

    }

    private void getServerListDelay() {
        print(channelName);
        print(userNameStr);

        GlobalTools.GameUrl = "login.example";
        GlobalTools.serverid = "3";

        this.getServerList("hoolaien3", userNameStr);
    }

    void checkServerList()
    {
        Data.serverAllList1.Clear();
        Data.serverAllList2.Clear();
        Data.serverAllList3.Clear();
        Data.serverAllList.Clear();
        Data.serverSelfList.Clear();

        if (w.isDone)
        {
            CancelInvoke("checkServerList");
            if (w.error != null)
            {
                showInfo.text = string.Format(Manager.Language.GetString("LoginMain.showInfo7"), w.error);
                Invoke("getServerListDelay", 3);
            }
            else
            {
                showInfo.text = Manager.Language.GetString("LoginMain.showInfo8");
                byte[] bytes = GameSocket.decompression(w.bytes);
                string t = Encoding.UTF8.GetString(bytes);
                JsonData serverListObj = JsonMapper.ToObject(t);
                w.Dispose();
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.showInfo3"), t));

                
                IDictionary dic = serverListObj;
                if (dic.Contains("qq"))
                    qqTxt.text = serverListObj["qq"].ToString();
                if (dic.Contains("vip"))
                {
                    GlobalTools.VIP = dic["vip"].ToString() == "1";
                    qqTxt.text = Manager.Language.GetString("LoginMain.qqTxt");
                }

                IDictionary serverList = serverListObj["list"];

                //自己的账号记录
                IDictionary dic1 = serverListObj;
                bool selfServerList = dic1.Contains("self");
                IDictionary serverSelfObj = null;
                if (selfServerList)
                {
                    serverSelfObj = serverListObj["self"];
                    selfServerList = (serverSelfObj != null) ? true : false;
                }
                foreach (DictionaryEntry serverInfo in serverList)
                {

                    ServerInfo info = Data.role.json2info<ServerInfo>((JsonData)serverInfo.Value);

                    if (info.@short.Substring(0, 1) == "A")
                        Data.serverAllList1.Add(info);

                    if (info.@short.Substring(0, 1) == "N")
                        Data.serverAllList2.Add(info);

                    if (info.@short.Substring(0, 1) == "E")
                        Data.serverAllList3.Add(info);
                }
                if (selfServerList)
                {
                    foreach (DictionaryEntry serverSelfInfo in serverSelfObj)
                    {
                        ServerInfo info = Data.role.json2info<ServerInfo>((JsonData)serverSelfInfo.Value);
                        Data.serverSelfList.Add(info);
                    }

                }
                debugObj.SetActive(false);

                for (int i = 0; i < Data.serverAllList3.Count; i++)
                {
                    Data.serverAllList.Add(Data.serverAllList3[i]);
                }

                for (int i = 0; i < Data.serverAllList2.Count; i++)
                {
                    Data.serverAllList.Add(Data.serverAllList2[i]);
                }

                for (int i = 0; i < Data.serverAllList1.Count; i++)
                {
                    Data.serverAllList.Add(Data.serverAllList1[i]);
                }

                if (Data.serverAllList == null || Data.serverAllList.Count == 0)
                {
                    showInfo.text = Manager.Language.GetString("LoginMain.showInfo9");
                    return;
                }

                ServerInfo last = null;
                if (selfServerList)
                {
                    for (int i = 0; i < Data.serverSelfList.Count; i++)
                    {
                        ServerInfo A = (ServerInfo)Data.serverSelfList[i];
                        if (last == null || A.time > last.time)
                            last = A;
                    }

                }
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.Log"),
                    Data.serverAllList.Count,Data.serverSelfList.Count));
                last = last ?? (ServerInfo)Data.serverAllList[Data.serverAllList.Count - 1];
                serverSelect.showServerInfo(last);
                serverSelect.Change(userNameStr);

                Manager.SendClientState("serverlist");

                //记住住登陆的区服务器
                bginfo=last;
            }
        }
    }


    void LoginGame()
    {
        LoginAndGetServer();
    }

    public void OnEnable()
    {
        showInfo.text = string.Empty;
        if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=username"))
        {
            username.value = PlayerPrefsUtility.GetString("UserInfo.txt?tag=username");
            password.value = PlayerPrefsUtility.GetString("UserInfo.txt?tag=userpsw");
        }


        if(Socket != null)
        {
            Socket.InitHandler();
            Socket.addCallBack(CMD.Role_logins, loginCallBack);
            Socket.addCallBack(CMD.Notice_getinfo, getNoticeBack);  //公告消息
            Socket.addCallBack(CMD.Role_version, getVersion);
        }
        showVersion(0, 0);
    }

    private void showVersion(int cache, int version)
    {

        versionTxt.text = "version：" + Application.version + "." + cache + "." + version;
        long clientVersions = Convert.ToInt64(StringUtil.Split(Application.version, ".")[1]);
        GlobalTools.ClientTime = clientVersions;
    }

    private void testNetWork()
    {

    }


    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Role_logins, loginCallBack);
            Socket.removeCallBack(CMD.Notice_getinfo, getNoticeBack);  //公告消息
            Socket.removeCallBack(CMD.Role_version, getVersion);
        }
        CancelInvoke();
    }
    void getVersion(JsonData msg)
    {
        int version = (int)msg["data"]["version"];
        int cache = (int)msg["data"]["cache"];
        showVersion(cache, version);
    }

    void getNoticeBack(JsonData msg)
    {
        NoticeInfo data = Data.role.json2info<NoticeInfo>(msg["data"]);
        if (blmotice)
            showNotice(data);
        else
            blmotice = true;
    }

    private void showNotice(NoticeInfo noticeInfo)
    {
        notice = ToolKit.loadPrefab<NoticePanel>("panles/NoticePanel", parent, "NoticePanel");
        notice.show(noticeInfo);
    }

    JsonData dic;

    public void loginCallBack(JsonData msg)
    {
        dic = msg["data"];
        int cache, client;
        cache = (int)msg["data"]["version"];
        client = (int)msg["data"]["client"];
        string cacheUrl = msg["data"]["cache_url"].ToString();
        string serverId = msg["data"]["server_id"].ToString();     
        Data.role.record_server_time = StringUtil.GetTimeStamp();

        bool VerChange = GlobalTools.CacheVer > 0 && GlobalTools.CacheVer != cache;
        string channel = _channel;
        string url = "http://" + GlobalTools.GameUrl + "/Tool_Version/loginServer/pf/" + channel + "/name/" + Data.Manager.loginMsg.userName + "/serverid/" + serverId + "/sign/" + TakenTools.getSign2(channel + Data.Manager.loginMsg.userName + serverId);
   
        Debuger.Log("loginServer->" + url);
        WWW www = new WWW(url);

        GlobalTools.ClientVer = client;
        GlobalTools.CacheVer = cache;
        GlobalTools.CacheUrl = string.Empty + cacheUrl + (string.Empty);
        Debuger.Log("CacheUrl->" + GlobalTools.CacheUrl);
        long clientTime = GlobalTools.ClientTime;
        if (GlobalTools.ClientVer > clientTime)      //强制更新客户端
        {

            string clienturl = msg["data"]["client_url"].ToString();

            string goUrl = "https://itunes.apple.com/cn/app/id0000000000";
            string[] clientAndUrl = StringUtil.Split(clienturl, ";");
            for (int i = 0; i < clientAndUrl.Length; i++)
            {
                if(clientAndUrl[i].IndexOf(Application.bundleIdentifier, StringComparison.Ordinal)!=-1)
                {
                    goUrl = StringUtil.Split(clientAndUrl[i], "|")[1];
                    break;
                }
            }
            string txt1 = string.IsNullOrEmpty(goUrl) ? Manager.Language.GetString("LoginMain.titleStr1") : Manager.Language.GetString("LoginMain.titleStr2");
            var title2 = txt1;

            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), title2, (yes =>
            {
                if (!string.IsNullOrEmpty(goUrl))
                {
                    Application.OpenURL(goUrl);
                    showInfo.text = Manager.Language.GetString("LoginMain.titleStr1");
                }
                else
                {
                    Manager.exit();
                }
            }), 1);
            showInfo.text = Manager.Language.GetString("LoginMain.titleStr2");
            return;
        }


        loadingTipTxt.text = Manager.Language.GetString("LoadingTip." + UnityEngine.Random.Range(0, 5));

        loading.gameObject.SetActive(true);
        if (!Res.hasCache||VerChange)
        {
            UnitySingleton<ResourceManager>.Instance.syncCache(tipTxt, SetLoadingPercentage);
        }
        else
        {
            SetLoadingPercentage(100);
        }
    }

    private void SetLoadingPercentage(int progress)
    {
        if(progress >= 100)
        {
            Manager.Language.errorList = CacheData.Instance.ErrorCodeList;
            IDictionary dic = this.dic;
            if (dic.Contains("create"))
            {
                //打开创建新角色的UI
                loading.gameObject.SetActive(false);
                showMovie(() =>
                {
                    create = ToolKit.loadPrefab<CreatePanel>("panles/CreatePanel", parent, "CreatePanel");
                    create.show(username.value);
                });
            }
            else
            {
                Data.role.initData(this.dic);
                Data.role.init();
                Data.role.local_time = Data.role.server_time;

                Manager.SendClientState("logined");
                Manager.Game_Login (Data.role.uid ,GameManager.Gender.reyun_o,"-1",Data.role.server_id+string.Empty,Data.role.level ,Data.role.role_name);

                if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=IsSuper"))
                {
                    Data.role.isSuper = PlayerPrefsUtility.GetString("UserInfo.txt?tag=IsSuper") == "1";
                    Data.role.isGm = Data.role.isSuper;
                }
                else if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=IsGM"))
                {
                    Data.role.isGm = PlayerPrefsUtility.GetString("UserInfo.txt?tag=IsGM") == "1";
                }
                Invoke("loadingScene", 0.1f);
            }
        }
    }

    void loadingScene()
    {
        GlobalTools.GotoStage("Index");
    }

    public void showMovie(Action callback)
    {
        bg.SetActive(false);
        plane.gameObject.SetActive(false);
        movie.gameObject.SetActive(true);
        movie.show(() =>
        {
            if (callback != null)
                callback();
            bg.SetActive(false);
            movie.gameObject.SetActive(false);
            plane.gameObject.SetActive(false);
        });
    }

    public void LoginAndGetServer()
    {
        CancelInvoke("showGetInfoTxt");
        InvokeRepeating("showGetInfoTxt", 1, 1);
        showTxt.gameObject.SetActive(true);
        checkLogin = true;
        Manager.login(username.value, getServerState);
    }

    private int getCount = 0;
    void showGetInfoTxt()
    {
        getCount++;
        if (getCount % 4 == 0)
        {
            getCount = 1;
        }
        string str = Manager.Language.GetString("LoginMain.str");
        for (int i = 0; i < getCount; i++)
        {
            str += ".";
        }
        showTxt.text = str;
    }

    void debugEnter()
    {
        if (username.value == string.Empty || password.value == string.Empty)
        {
            showInfo.text = Manager.Language.GetString("LoginMain.showInfo");
            return;
        }
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=username", username.value);
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=userpsw", password.value);
        LoginMsg msg = new LoginMsg() { userName = username.value };
        Manager.loginMsg = msg;
        getServerState(password.value, username.value);
    }

    public void EnterDebug()
    {
        GlobalTools.GotoStage("Debug");
    }

    private bool checkNetWork()
    {
        return (Application.internetReachability != NetworkReachability.NotReachable);
    }

    private void showEnterGame()
    {
#if UNITY_EDITOR || UNITY_ANDROID 
        yuyin.StartVoice("loginChange");
#endif

        if (GlobalTools.GameDebug)
        {
           
                
                debugObj.SetActive(true);
                loginBtn.gameObject.SetActive(false);
            return;
        }

        string channel = BralezaSDK.instance.getChannel();

        if (channel == "huawei")
        {
            GlobalTools.HasShare = false;
        }

		GlobalTools.HasShare = false;

        debugObj.SetActive(false);
        loginBtn.gameObject.SetActive(false);

        Invoke("showCheckLogin", 3);
        LoginGame();
    }

    void showLoginMovie()
    {
    }
}

public class LoginMsg
{
    string accessToken;
    public string userName= string.Empty;
    public string channel = string.Empty;
    public string channelEx = string.Empty;
    public string channelUid = string.Empty;
    public string productId= string.Empty;
    

    public string token
    {
        get
        {
            if (!string.IsNullOrEmpty(accessToken))
            {
                return accessToken;
            }
            else
            {
                string month = DateTime.Now.Month >= 10 ? DateTime.Now.Month.ToString() : "0" + DateTime.Now.Month;
                string str = userName + DateTime.Now.Year + month + DateTime.Now.Day + "SIGN_SALT_PLACEHOLDER";
                str = GetMD5(str);
                return str;
            }
        }
        set
        {
            accessToken = value;
        }
    }

    public static string GetMD5(string str)
    {
        var md5 = new MD5CryptoServiceProvider();
        var sourceBytes = Encoding.UTF8.GetBytes(str);
        var resultBytes = md5.ComputeHash(sourceBytes);
        md5.Clear();
        var results = resultBytes.Aggregate(string.Empty, (current, t) => current + t.ToString("X").PadLeft(2, '0'));
        return results.ToLower();
    }

    public long client
    {
        get
        {
            return GlobalTools.ClientTime;
        }
    }
    public string package
    {
        get
        {
            return Application.bundleIdentifier;
        }
    }
}

public class TakenTools
{
    public static string getSign(string value)
    {
        value = value.ToLower();
        string md5 = value + "SIGN_SALT_PLACEHOLDER";
        md5 = LoginMsg.GetMD5(md5);
        return md5.Substring(0, 4);
    }

    public static string getSign2(string value)
    {
        string md5 = value + "SIGN_SALT_PLACEHOLDER";
        md5 = LoginMsg.GetMD5(md5);
        md5 = md5.ToLower();
        return md5.Substring(0, 4);
    }
}

public class RegisterMsg
{
    public string userName= string.Empty;
    public string roleName= string.Empty;
    public int mode = 1;
}

public class ServerInfo
{
    public string id { set; get; }
    public string pf { set; get; }
    public string open { set; get; }
    public string status { set; get; }
    public string pay_status { set; get; }      
    public string title { set; get; }
    public string  @short{set;get;}

    public string date { set; get; }
    
    public string server { set; get; }

    public string pay { set; get; }

    public string tips { set; get; }
    public int time { set; get; }


    public static string getStatusIconStr(string status, string open)
    {
        string str = string.Empty;
        if (open == "1")
        {
            str = string.Empty;
        }
        else if (open == "2")
        {
            switch (status)
            {
                case "1":
                    str = string.Empty;
                    break;
                case "2":
                    str = "newmark";        //新服图标
                    break;
                case "3":
                    str = "hotmark";         //火爆
                    break;
            }
        }
        else if (open == "3")
        {
            str = "maintainmark";    //维护
        }

        return str;
    }

    public static string getStatusStr(string status, string open ,string date)
    {
        string str = string.Empty;
        if (open == "1")
        {
            str = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str1");
        }
        else if (open == "2")
        {
            string ses = DateTime.Now.ToString("yyyy-MM-dd");
            if (date == ses)
            {
                str = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str2");
            }
            else
            {
                switch (status)
                {
                    case "1":
                        str = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str3");
                        break;
                    case "2":
                        str = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str4");
                        break;
                    case "3":
                        str = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str5");
                        break;
                }
            }
        }
        else if (open == "3")
        {
            str = string.Empty;
        }
        else if (open == "4")
        {
            return "[FFFF00] ❤[-]";    
        }

        return str;
    }
}

public class NoticeList
{
    public string title { set; get; }
    public string tag { set; get; }
    public string content { set; get; }
    public string version { set; get; }
    public int time { set; get; }

}

public class NoticeInfo
{
    public List<NoticeList> list { set; get; }
}

[Serializable]
public class ServerState
{
    /// <summary>
    /// 访问状态 1 为允许访问  0 为不允许访问
    /// </summary>
    public int ok;
    /// <summary>
    /// 排队人数
    /// </summary>
    public int val;
}
