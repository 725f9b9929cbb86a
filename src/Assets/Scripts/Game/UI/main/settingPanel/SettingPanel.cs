/*
 * Settings window that restores the saved music, sound-effect and pop-up toggles from player prefs
 * each time it is shown. When a toggle is clicked it writes the setting back as 1 or 0, muting
 * SoundManager at the same moment. Every button routes to one onClick handler, which dispatches by
 * the clicked GameObject to close, log out, flip a setting or open the sign, head picture, name or
 * league sub-panel. The league button is gated by server age against the change_league_day
 * setting.
 */
using UnityEngine;
using LitJson;
using System;
using UnityEngine.SceneManagement;

public class SettingPanel : BaseMonoBehaviour {

	public GameObject smallCloseBtn;
    public UIToggle musicBtn;
    public UIToggle voiceBtn;
    public UIToggle screenBtn;
    public UIButton memberBtn;
	public GameObject quitBtn;
	public GameObject signBtn;
	public GameObject headBtn;
	public GameObject nameBtn;
	public GameObject leagueBtn;

	public SettingSetSignPanel signPanel;
	public HeadPicturePanel headPanel;
	public SettingNamePanel namePanel;
	public SettingLeaguePanel leaguePanel;

	public UILabel leagueTipTxt;//联盟信息提示
	/// <summary>
	/// Static, so the last music choice (1 on, 0 off) outlives this panel; only the toggle handler
	/// writes it, OnEnable does not.
	/// </summary>
	public static int music2;//临时音乐开关
	public static int sfx2;//临时音效开关

	private UILabel title;
	public void Awake(){
        title = transform.FindChild("bg/title").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("SettingPanel.title");
		UIEventListener.Get(smallCloseBtn).onClick = onClick;
		UIEventListener.Get(memberBtn.gameObject).onClick = onClick;
		UIEventListener.Get(quitBtn).onClick = onClick;
        UIEventListener.Get(musicBtn.gameObject).onClick = onClick;
        UIEventListener.Get(voiceBtn.gameObject).onClick = onClick;
        UIEventListener.Get(screenBtn.gameObject).onClick = onClick;
		UIEventListener.Get (signBtn.gameObject).onClick = onClick;
		UIEventListener.Get (headBtn.gameObject).onClick = onClick;
		UIEventListener.Get (nameBtn.gameObject).onClick = onClick;
		UIEventListener.Get (leagueBtn.gameObject).onClick = onClick;
		// The member button is hidden from the start, although its click still has a handler that
		// shows a tip.
		memberBtn.gameObject.SetActive (false);
	}

    /// <summary>
    /// 音乐开关
    /// </summary>
    void onMuiscChange()
    {
        int music = musicBtn.value ? 1 : 0;
        music2 = music;
        SoundManager.MuteMusic(!(music == 1));

        // Stored as 1 or 0 under the same key that OnEnable reads back.
        PlayerPrefsUtility.SetInt("UserInfo.txt?tag=music", music);
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    void onVoiceChange()
    {
        int sfx = voiceBtn.value ? 1 : 0;
        sfx2 = sfx;
        SoundManager.MuteSFX(!(sfx == 1));
        PlayerPrefsUtility.SetInt("UserInfo.txt?tag=sfx", sfx);
    }
    /// <summary>
    /// 弹屏开关
    /// </summary>
    void onSceenChange()
    {
        int screen = screenBtn.value ? 1 : 0;
        if (screen == 1)
        {
            main.adventrue.closeScreen();
        }
        else
        {
            main.adventrue.openScreen();
        }

        // Saved whichever branch ran, so OnEnable restores the toggle exactly as last clicked.
        PlayerPrefsUtility.SetInt("UserInfo.txt?tag=screenmsg", screen);
    }

    /// <summary>
    /// 激活
    /// </summary>
    public void OnEnable()
    {
        // A missing key defaults to 1, so music, effects and pop-ups all start switched on for a
        // new player.
        int music = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=music") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=music") : 1;

        int sfx = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=sfx") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=sfx") : 1;

        int screen = PlayerPrefsUtility.HasKey("UserInfo.txt?tag=screenmsg") ? PlayerPrefsUtility.GetInt("UserInfo.txt?tag=screenmsg") : 1;

        musicBtn.value = music == 1;
        voiceBtn.value = sfx == 1;
        screenBtn.value = screen == 1;
        setting_info info = (setting_info)Cache.SettingInfo["change_league_day"];
        leagueTipTxt.text = string.Format (Manager.Language.GetString ("SettingPanel.leagueTipTxt"), info.value);
		// Example: with change_league_day "7" and server_day 5, the league button is disabled and
		// the tip shows; from day 7 on the button works and the tip hides. The value must parse as
		// an integer or Convert.ToInt32 throws.
		leagueBtn.GetComponent<UIButton> ().isEnabled = Data.role.server_day >= Convert.ToInt32 (info.value);
		leagueTipTxt.gameObject.SetActive(Data.role.server_day < Convert.ToInt32 (info.value));
    }

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (go == memberBtn.gameObject) {
			Tip.show (Manager.Language.GetString ("SettingPanel.memberBtn.tip"), 20);
		} else if (smallCloseBtn == go) {
			main.hideSettingPanel ();
		} else if (quitBtn == go) {
			// Without an SDK login there is no session to end, so it loads the Login scene
			// directly and skips Manager.logout.
			if (!HoolaiSDK.isLogin) {
				SceneManager.LoadScene ("Login");
				return;
			}
			Manager.logout();
		} else if (musicBtn.gameObject == go) {
			onMuiscChange ();
		} else if (voiceBtn.gameObject == go) {
			onVoiceChange ();
		} else if (screenBtn.gameObject == go) {
			onSceenChange ();
		} else if (signBtn.gameObject == go) {
			signPanel.gameObject.SetActive (true);
		} else if (headBtn == go) {
			headPanel.gameObject.SetActive (true);
		} else if (nameBtn == go) {
            namePanel.show();
		} else if (leagueBtn == go) {
			leaguePanel.show ();
		}
	}
}
