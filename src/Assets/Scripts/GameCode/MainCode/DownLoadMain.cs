/*
 * Drives the startup stage. On Start it sets the frame rate and sleep mode, restores the mute
 * flags from stored prefs, and loads the setting and language ini files into Manager and
 * GlobalTools. It then starts remote logging and asks ResourceManager to sync resources. Progress
 * comes back through SetLoadingPercentage, which moves the bar and goes to Login at 100.
 * LoadGameSetting runs before RemoteLog starts because it fills the log address.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityObject = UnityEngine.Object;
public class DownLoadMain : BaseMonoBehaviour {
    IniFile gameSetting;
    public GameObject DialogPanel;
    public GameObject DiamondsDialogPanel;

    private bool checkCache;

    public UILabel showInfoTxt;
    public UILabel perTxt;

    public GameObject lightBall;
    public UISprite line;

    AsyncOperation op;

    /// <summary>
    /// The bar runs from startX to endX, 572 units, and the ball moves by progress/100 of that
    /// width.
    /// </summary>
    private const int startX = -286;
    private const int endX = 286;

    void Awake() {

    }

    void Start() {
        initSetting();
    }

    private void initSetting() {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Shader.WarmupAllShaders();//加载所有的shaders
        // A missing key defaults to 1, meaning not muted; any other stored value mutes.
        int nMusic = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=music") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=music") : 1;
        int nSfx = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=sfx") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=sfx") : 1;
        SoundManager.MuteMusic(nMusic == 1 ? false : true);
        SoundManager.MuteSFX(nSfx == 1 ? false : true);

        CleanNotification();//清理通知
        Time.timeScale = 1;

        GlobalTools.isUpToDate = false;
        SoundManager.PlayConnection("DownLoad", false, 0);
        LoadGameSetting();
        RemoteLog.Instance.Start(GlobalTools.LogIP, GlobalTools.LogPort);
	    if(DialogPanel != null)
	    {
	        DialogPanel.SetActive(true);
	    }
        if (DiamondsDialogPanel != null)
        {
            DiamondsDialogPanel.SetActive(true);
        }
        CheckQuit.Instance.init();
        SetLoadingPercentage(0);
        ResourceManager.Instance.syncResource(showInfoTxt, SetLoadingPercentage);
    }

    void SetLoadingPercentage(int progress)
    {
        // Example: progress 50 gives x = 0.5 * 572 = 286, so the ball sits at -286 + 286 = 0, the
        // middle of the bar.
        float x = (progress / 100f) * (endX * 2);
        lightBall.transform.localPosition = new Vector3(startX + x, lightBall.transform.localPosition.y);
        line.fillAmount = (progress / 100f);

        perTxt.text = string.Empty + progress + " %";
        // PreLoad runs each time a value of 100 or more is reported.
        if (progress >= 100)
            PreLoad();
    }

    // Update is called once per frame
    void Update() {
        // Active only after PreLoad sets checkCache; the flag is cleared on the first frame
        // Res.hasCache is true, so this GotoStage runs once.
        if (checkCache) {
            if (Res.hasCache) {
                showInfoTxt.text = Manager.Language.GetString("DownLoadMain.showInfoTxt");
                checkCache = false;
                GlobalTools.GotoStage("Login");
            }
        }
    }

    private void PreLoad() {
        checkCache = true;
        GlobalTools.isUpToDate = true;
        GlobalTools.GotoStage("Login");
    }

    public void loginCallBack(LitJson.JsonData msg) {
        Data.role.initData(msg["data"]);
        GlobalTools.GotoStage("Index");
        // Unregisters itself after the first login reply, so later replies do not run it again.
        Socket.removeCallBack(CMD.Role_logins, loginCallBack);
    }

    //将从本地读取配置信息
    private bool IsLogin() {
        if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=username")) {
            Debuger.Log("UserName->" + PlayerPrefsUtility.GetString("UserInfo.txt?tag=username"));
            if (!string.IsNullOrEmpty(PlayerPrefsUtility.GetString("UserInfo.txt?tag=username"))) {
                // A stored non-empty username counts as logged in only when debug mode is off.
                return !GlobalTools.GameDebug;
            }
        }
        return false; ;
    }

    void LoadGameSetting() {
        gameSetting = new IniFile("GameSetting", false);
        Manager.GameSetting = gameSetting;
        Manager.Language = new IniFile("Lan_zh_cn", false);
        Manager.Language.goTo("Language");
        gameSetting.goTo("Setting");
        // Any non-zero ini value turns a flag on.
        GlobalTools.GameDebug = !(gameSetting.GetInt("debug") == 0);
        GlobalTools.LoadLocal = !(gameSetting.GetInt("LoadLocal") == 0);
        GlobalTools.GameIP = gameSetting.GetString("ip");
        GlobalTools.GamePort = gameSetting.GetInt("port");
        GlobalTools.LogIP = gameSetting.GetString("LogIP");
        // The ini value is cast to short for the log port.
        GlobalTools.LogPort = (short)gameSetting.GetInt("LogPort");
        Debuger.EnableLog = !(gameSetting.GetInt("showLog") == 0);
    }

    void OnApplicationPause(bool paused) {
        if (!paused) {//进入游戏
        } else {//退出游戏

        }
    }

}
