/*
 * Shows the player's league summary and sends its buttons to sub-panels. Enabling the panel
 * registers the League_getinfo handler and calls show(0), which hides every sub-panel and requests
 * the info. onInfo then stores the reply in Data.league and fills the labels, the tip badges and
 * the edit button. The public show_godness, show_hunter and show_welfare flags let another caller
 * ask for a sub-panel to open once that reply arrives. show with a nonzero type opens the honor
 * panel at that type instead of refreshing.
 */
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class LeagueInfoPanel : BaseMonoBehaviour
{
	public UILabel nameTxt;

	public UILabel shortTxt;

	public UILabel kingTxt;

	public UILabel qqTxt;

	public UILabel descTxt;

	public UILabel leagueWarTimeTxt;

	public UISprite logo;

	public GameObject editBtn;

	public GameObject btn1;

	public GameObject btn2;

	public GameObject btn3;

	public GameObject btn4;

	public GameObject btn5;

	public GameObject btn6;

	public TipSign tip1;

	public TipSign tip2;

	public TipSign tip3;

	public TipSign tip4;

	public TipSign tip5;

	public LeagueEditPanel editPanel;

	public LeagueHonorPanel honorPanel;

	public LeagueWelfarePanel welfarePanel;

	public LeagueHunterPanel hunterPanel;

	public LeagueGodnessPanel godnessPanel;

	public GameObject bg;

	public bool show_godness;

	public bool show_hunter;

	public bool show_welfare;

	private UILabel defaultTxt;

	private UILabel editBtnTxt;

	/// <summary>
	/// Level needed for the league war, read from the LeagueWarPanel menu entry on each info reply
	/// and again on each btn5 click.
	/// </summary>
	private int leagueWarLevel;

	/// <summary>
	/// Count shown on tip5: the sum of three role counters, taken in Awake; btn5 sets it to 0 once
	/// the war view opens.
	/// </summary>
	private int leagueWarTip;

	private void Awake()
	{
		this.defaultTxt = base.transform.FindChild("txt").GetComponent<UILabel>();
		this.editBtnTxt = this.editBtn.transform.FindChild("txt").GetComponent<UILabel>();
		this.defaultTxt.text = Manager.Language.GetString("LeagueInfoPanel.defaultTxt", string.Empty);
		this.editBtnTxt.text = Manager.Language.GetString("BtnEdit", string.Empty);
		UIEventListener.Get(this.editBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn1).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn2).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn3).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn4).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn5).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.btn6).onClick = new UIEventListener.VoidDelegate(this.onClick);
		this.honorPanel.gameObject.SetActive(false);
		this.bg.SetActive(true);
		// Computed only here, so changes to these role counters after Awake are not reflected in
		// tip5.
		this.leagueWarTip = Data.role.glory_get + Data.role.city_get + Data.role.league_auto;
	}

	public void OnEnable()
	{
		if (Socket)
		{
			// Paired with the removal in OnDisable, so info replies are handled only while the
			// panel is enabled.
			Socket.addCallBack(CMD.League_getinfo, new GameSocket.SocketCallback(this.onInfo));
			this.show(0);
			BaseMonoBehaviour.main.gameGuide.bind(this.btn5, new ArrayList
			{
				119101
			}, new Vector2(0f, 0f), GuideManager.Dir.UP, false);
		}
	}

	public void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.League_getinfo, new GameSocket.SocketCallback(this.onInfo));
			BaseMonoBehaviour.main.gameGuide.unbind(this.btn5, 0);
		}
	}

	private void onInfo(JsonData msg)
	{
		Data.league.initData(msg["data"]);
		Data.league.init();
		// Server-side custom texts win; when the title is empty, the cached league_info for this
		// league id supplies name, short name and description.
		if (!string.IsNullOrEmpty(Data.league.title))
		{
			this.nameTxt.text = Data.league.title;
			this.shortTxt.text = Data.league.short_name;
			this.descTxt.text = Data.league.info;
		}
		else
		{
			league_info league_info = (league_info)Cache.LeagueInfoList[Data.league.id];
			this.nameTxt.text = league_info.name;
			this.shortTxt.text = league_info.short_name;
			this.descTxt.text = league_info.desc;
		}
		this.kingTxt.text = string.Format(Manager.Language.GetString("LeagueInfoPanel.kingTxt", string.Empty), Data.league.owner_name);
		// An empty contact type is replaced by the localized default label and written back into
		// Data.league, so it stays filled for later readers.
		if (string.IsNullOrEmpty(Data.league.type))
		{
			Data.league.type = Manager.Language.GetString("LeagueInfoPanel.qqTxt", string.Empty);
		}
		this.qqTxt.text = Data.league.type + "：" + Data.league.contact;
		// Logo sprite names follow the league id, e.g. id 3 uses "Country3".
		this.logo.spriteName = "Country" + Data.league.id;
		// Only the league owner sees the edit button.
		this.editBtn.SetActive(Data.league.owner == Data.role.uid);
		setting_info setting_info = (setting_info)Cache.SettingInfo["act_league_war_time"];
		this.leagueWarTimeTxt.text = string.Format(Manager.Language.GetString("LeagueInfoPanel.leagueWarTimeTxt", string.Empty), setting_info.value);
		this.leagueWarLevel = ((menus)Cache.MenusList["LeagueWarPanel"]).level;
		this.tip1.show(Data.role.league_gift, true);
		this.tip2.show(Data.role.league_pray, true);
		this.tip3.show(Data.role.league_boss, true);
		this.tip4.show(Data.role.league_donate, true);
		// tip5 gets the war count together with whether the role has reached the war level.
		this.tip5.show(this.leagueWarTip, this.leagueWarLevel <= Data.role.level);
		// Only the first set flag is handled per reply, in the order godness, hunter, welfare; the
		// others stay set until a later reply. The handled flag is cleared so its panel opens
		// once, and its tip is hidden.
		if (this.show_godness)
		{
			this.godnessPanel.show();
			this.tip4.hide();
			this.show_godness = false;
			return;
		}
		if (this.show_hunter)
		{
			this.hunterPanel.show();
			this.tip3.hide();
			this.show_hunter = false;
			return;
		}
		if (this.show_welfare)
		{
			this.welfarePanel.show();
			this.tip2.hide();
			this.show_welfare = false;
		}
	}

	/// <summary>
	/// Type 0 refreshes: it closes all four sub-panels and requests fresh info, which returns
	/// through onInfo. Any other type opens the honor panel at that type, hides the background and
	/// clears tip1, as btn1 does for type 0.
	/// </summary>
	public void show(int type = 0)
	{
		if (type == 0)
		{
			this.honorPanel.gameObject.SetActive(false);
			this.welfarePanel.gameObject.SetActive(false);
			this.hunterPanel.gameObject.SetActive(false);
			this.godnessPanel.gameObject.SetActive(false);
			Socket.Send(CMD.League_getinfo, null, null);
			return;
		}
		this.honorPanel.show(type);
		this.bg.SetActive(false);
		this.tip1.hide();
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Each branch opens one sub-panel and hides its tip; only btn1 also hides the background.
		if (this.editBtn == go)
		{
			this.editPanel.show();
			return;
		}
		if (this.btn1 == go)
		{
			this.honorPanel.show(0);
			this.bg.SetActive(false);
			this.tip1.hide();
			return;
		}
		if (this.btn2 == go)
		{
			this.welfarePanel.show();
			this.tip2.hide();
			return;
		}
		if (this.btn3 == go)
		{
			this.hunterPanel.show();
			this.tip3.hide();
			return;
		}
		if (this.btn4 == go)
		{
			this.godnessPanel.show();
			this.tip4.hide();
			return;
		}
		if (this.btn5 == go)
		{
			// Re-read at click time so the check works even before any info reply. A role below
			// this level gets a tip and tip5 stays as it is.
			this.leagueWarLevel = ((menus)Cache.MenusList["LeagueWarPanel"]).level;
			if (Data.role.level < this.leagueWarLevel)
			{
				Tip.show(string.Format(Manager.Language.GetString("LeagueInfoPanel.Tip", string.Empty), this.leagueWarLevel), 20);
				return;
			}
			// The counter and badge are cleared before the war view opens.
			this.leagueWarTip = 0;
			this.tip5.hide();
			BaseMonoBehaviour.main.showLeagueWar();
		}
	}
}
