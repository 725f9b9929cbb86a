/*
 * Drives the arena screen. Awake wires every button to one click handler and fixes the five
 * opponent slots. OnEnable registers socket replies and requests the arena info. Most replies that
 * carry info (getinfo, refresh, fight, box) go through onInfoBack, which loads Data.arena and
 * redraws the panel in show(). Rank, contribution and shop replies fill Data.arena and then open
 * their sub-panels. OnDisable removes the same callbacks and bindings and stops the repeating
 * countdown that show() starts.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class Arena2Panel : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject boxBtn;
    public GameObject roundLight;
    public UIButton rankBtn;
    public UIButton refreshBtn;
    public UIButton listBtn;
    public UIButton scoreBtn;
    public GameObject contributeBtn;
    public GameObject shopBtn;
    public TipSign reportTip;
    public TipSign allTip;
    public UISprite titlebg;

    public Arena2PlayerItem selfPlayer;
    public Arena2PlayerItem player1;
    public Arena2PlayerItem player2;
    public Arena2PlayerItem player3;
    public Arena2PlayerItem player4;
    public Arena2PlayerItem player5;

    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public GameObject btn5;

    public ReplayListPanel replayPanel;
    public Award2Panel awardPanel;
    public ArenaBoxPanel boxPanel;
    public ArenaRankPanel rankPanel;
    public RankAwardShowPanel rankShowPanel;
    public Arena2ContributePanel contributePanel;
    public Arena2ShopPanel shopPanel;

    /// <summary>
    /// Opponent slots in display order: members_list[i] is drawn into playerList[i], so player1
    /// shows the first member.
    /// </summary>
    public ArrayList playerList;
    /// <summary>
    /// Loaded from Cache.SettingInfo on the first countdown tick that needs it, then reused.
    /// </summary>
    private setting_info arena_balance_time;

	public UILabel titleTxt;
	public UILabel luckTxt;
	public UILabel awardCdTxt;
	public UILabel countTxt;
	public UILabel prizeTxt;
	public UILabel tipTxt;
	public UILabel scoreTxt;
	public UILabel honerTxt;

	private UILabel title;
	private UILabel defaultTxt1;
	private UILabel scoreBtnTxt;
	private UILabel contributeBtnTxt;
	private UILabel shopBtnTxt;

	/// <summary>
	/// Fills the label fields by child path; it has to run before InitDefaultUIlabel, which writes
	/// into those fields.
	/// </summary>
	private void InitPanel() {
		title = transform.FindChild ("bg/top/titleTxt").GetComponent<UILabel> ();

		//默认文本
		defaultTxt1 = boxBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		scoreBtnTxt = scoreBtn.transform.FindChild ("buTxt").GetComponent<UILabel> ();
		contributeBtnTxt = contributeBtn.transform.FindChild ("buTxt").GetComponent<UILabel> ();
		shopBtnTxt = shopBtn.transform.FindChild ("buTxt").GetComponent<UILabel> ();

		InitDefaultUIlabel ();
	}

	private void InitDefaultUIlabel() {
		title.text = Manager.Language.GetString("Arena2Panel.title");
		
		//默认文本
		defaultTxt1.text = Manager.Language.GetString ("Arena2Panel.defaultTxt1");
		scoreBtnTxt.text = Manager.Language.GetString ("Arena2Panel.scoreBtnTxt");
		contributeBtnTxt.text = Manager.Language.GetString ("Arena2Panel.contributeBtnTxt");
		shopBtnTxt.text = Manager.Language.GetString ("Arena2Panel.shopBtnTxt");
	}

    /// <summary>
    /// Every button shares onClick, which tells them apart by comparing the clicked GameObject.
    /// </summary>
    public void Awake()
    {
		InitPanel ();

        UIEventListener.Get(backBtn).onClick = onClick;
        UIEventListener.Get(boxBtn).onClick = onClick;
        UIEventListener.Get(rankBtn.gameObject).onClick = onClick;
        UIEventListener.Get(refreshBtn.gameObject).onClick = onClick;
        UIEventListener.Get(listBtn.gameObject).onClick = onClick;
        UIEventListener.Get(scoreBtn.gameObject).onClick = onClick;
        UIEventListener.Get(contributeBtn).onClick = onClick;
        UIEventListener.Get(shopBtn).onClick = onClick;

        UIEventListener.Get(btn1).onClick = onClick;
        UIEventListener.Get(btn2).onClick = onClick;
        UIEventListener.Get(btn3).onClick = onClick;
        UIEventListener.Get(btn4).onClick = onClick;
        UIEventListener.Get(btn5).onClick = onClick;

        playerList = new ArrayList();
        playerList.Add(player1);
        playerList.Add(player2);
        playerList.Add(player3);
        playerList.Add(player4);
        playerList.Add(player5);
    }

    /// <summary>
    /// Callbacks are registered before Arena_getinfo is sent, so the reply has a handler. Each
    /// registration and binding here has a matching removal in OnDisable.
    /// </summary>
    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.Arena_getinfo, onInfoBack);
            Socket.addCallBack(CMD.Arena_fight, onFightBack);
            Socket.addCallBack(CMD.Arena_refresh, onRefreshBack);
            Socket.addCallBack(CMD.Arena_box, onBoxBack);
            Socket.addCallBack(CMD.Arena_reward, onRewardBack);
            Socket.addCallBack(CMD.Arena_getrank, onRankBack);
            Socket.addCallBack(CMD.Arena_new, onNewBack);
            Socket.addCallBack(CMD.Arena_achievement, onAchievement);
            Socket.addCallBack(CMD.Arena_shop, onArenaShop);

            Socket.Send(CMD.Arena_getinfo);

            Data.role.bind("arena_glory", showArenaGlory, true);
            Data.role.bind("arena_point", showScore, true);
            Data.arena.bind("like", showLikeTip, true);
        }
    }

    /// <summary>
    /// Stores the contribution list and glory, resets the arena tip counter and redraws its badge
    /// before opening the contribution panel.
    /// </summary>
    private void onAchievement(JsonData msg)
    {
        Data.arena.initContributeList(msg["data"]["list"]);
        Data.arena.glory = (int)msg["data"]["glory"];
        Data.role.arena_tips = 0;
        contributeBtn.transform.Find("tipNum").GetComponent<TipSign>().show(Data.role.arena_tips, true);
        contributePanel.show();
    }

    private void onArenaShop(JsonData msg)
    {
        Data.arena.initShopList(msg["data"]["list"]);
        shopPanel.show();
    }

    /// <summary>
    /// The badge shows 1 only while like is 0, and 0 otherwise.
    /// </summary>
    private void showLikeTip(object value)
    {
        allTip.show(Data.arena.like != 0 ? 0 : 1, true);
    }

    private void showScore(object value)
    {
        scoreTxt.text = string.Format(Manager.Language.GetString("Arena2Panel.scoreTxt"), StringUtil.formatCount(Data.role.arena_point));
    }

    private void showArenaGlory(object value)
    {
        honerTxt.text = string.Format(Manager.Language.GetString("Arena2Panel.honerTxt"), Data.role.arena_glory);
    }
    /// <summary>
    /// Mirrors OnEnable so no reply or data change reaches a hidden panel.
    /// </summary>
    public void OnDisable()
    {
        if (Socket != null)
        {

            Socket.removeCallBack(CMD.Arena_getinfo, onInfoBack);
            Socket.removeCallBack(CMD.Arena_fight, onFightBack);
            Socket.removeCallBack(CMD.Arena_refresh, onRefreshBack);
            Socket.removeCallBack(CMD.Arena_box, onBoxBack);
            Socket.removeCallBack(CMD.Arena_reward, onRewardBack);
            Socket.removeCallBack(CMD.Arena_getrank, onRankBack);
            Socket.removeCallBack(CMD.Arena_new, onNewBack);
            Socket.removeCallBack(CMD.Arena_achievement, onAchievement);
            Socket.removeCallBack(CMD.Arena_shop, onArenaShop);

            Data.role.unbind("arena_glory", showArenaGlory);
            Data.role.unbind("arena_point", showScore);
            Data.arena.unbind("like", showLikeTip);
        }
        // Stops the once-a-second showCdText calls started by show().
        CancelInvoke();
    }

    /// <summary>
    /// Marks the report badge and asks for a refresh, whose reply reaches onInfoBack through
    /// onRefreshBack.
    /// </summary>
    private void onNewBack(JsonData msg)
    {
        reportTip.show(1, true);
        Socket.Send(CMD.Arena_refresh);
    }
    private void onRankBack(JsonData msg)
    {
        Data.arena.initRank(msg["data"]["list"]);
        rankPanel.show();
    }
    /// <summary>
    /// Refresh, box and fight replies carry the same info payload, so each is handled as a full
    /// info reload.
    /// </summary>
    private void onRefreshBack(JsonData msg)
    {
        this.onInfoBack(msg);
    }
    /// <summary>
    /// Sets done in both the parsed reward info and the raw reward data. After the balance time
    /// this makes showCdText show the already-claimed text. The award button is also disabled.
    /// </summary>
    private void onRewardBack(JsonData msg)
    {
        Data.arena.rewardInfo.done = 1;
        Data.arena.reward["done"] = 1;
        awardPanel.okBtn.isEnabled = false;
    }
    private void onBoxBack(JsonData msg)
    {
        onInfoBack(msg);
    }
    private void onFightBack(JsonData msg)
    {
        onInfoBack(msg);
    }
    /// <summary>
    /// Order matters: initData loads the payload, init(false) prepares Data.arena, and only then
    /// does show() read it.
    /// </summary>
    private void onInfoBack(JsonData msg)
    {
        Data.arena.initData(msg["data"]);
        Data.arena.init(false);
        show();
    }
    /// <summary>
    /// Rank, contribute and shop only send a request, and their panels open in the reply callbacks.
    /// Box, score and list open at once.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (backBtn == go)
        {
            main.hideArena2Panel();
            main.showIndexPanel();
        }
        else if (boxBtn == go)
        {
            awardPanel.show();
            roundLight.SetActive(false);
        }
        else if (rankBtn.gameObject == go)
        {
            Socket.Send(CMD.Arena_getrank);
        }
        else if (listBtn.gameObject == go)
        {
            replayPanel.gameObject.SetActive(true);
        }
        else if (refreshBtn.gameObject == go)
        {
            Socket.Send(CMD.Arena_refresh);
        }
        else if (scoreBtn.gameObject == go)
        {
            boxPanel.show();
        }
        else if (contributeBtn == go)
        {
            Socket.Send(CMD.Arena_achievement);
        }

        else if (shopBtn == go)
        {
            Socket.Send(CMD.Arena_shop);
        }
        else if (btn1 == go)
        {
            rankShowPanel.show(1);
        }
        else if (btn2 == go)
        {
            rankShowPanel.show(2);
        }
        else if (btn3 == go)
        {
            rankShowPanel.show(3);
        }
        else if (btn4 == go)
        {
            rankShowPanel.show(4);
        }
        else if (btn5 == go)
        {
            rankShowPanel.show(5);
        }
    }
    /// <summary>
    /// On confirm, sends Ladder_clearcd. When the checkbox is ticked it also records the ArenaCD
    /// diamond prompt through Data.addDiamondsTip.
    /// </summary>
    private void DialogBack(bool yes, bool check)
    {
        if (yes)
        {
            Socket.Send(CMD.Ladder_clearcd);
            if (check)
            {
                Data.addDiamondsTip(DiamondsTip.ArenaCD);
            }
        }
    }
    /// <summary>
    /// Redraws the whole panel from Data.arena, Data.role and the cached tables.
    /// </summary>
    private void show()
    {
        // refresh works as a one-shot flag: it is cleared before the dialog, so the dialog appears
        // once per flagged reply.
        if (Data.arena.refresh == 1)
        {
            Data.arena.refresh = 0;
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("Arena2Panel.show.Dialog"));
        }
        setting_info arena_free_num_info = (setting_info)Cache.SettingInfo["arena_free_num"];
        // Free fights left. For example, a free count of 5 with 3 fights gives 2, and 7 fights
        // gives -2, which is shown as 0.
        int count = Convert.ToInt32(arena_free_num_info.value) - Data.arena.fight_num;
        int viewcount = count > 0 ? count : 0;
		countTxt.text = string.Format(Manager.Language.GetString("Arena2Panel.countTxt"), viewcount, arena_free_num_info.value);
		luckTxt.text = string.Format (Manager.Language.GetString("Arena2Panel.luckTxt"), Data.arena.luck);
        if (count > 0)
        {
			prizeTxt.text = Manager.Language.GetString("Arena2Panel.prizeTxt.state1");
        }
        else {
            // Picks the paid-fight cost entry. With count -2, Abs gives 2, then 3 is used as the
            // index. Once the overrun reaches the list size, the index stays at
            // ArenaNumPayList.Count.
            count = Mathf.Abs(count);
            count = count >= Cache.ArenaNumPayList.Count ? Cache.ArenaNumPayList.Count : count + 1;
            arena_num_pay pay_info = (arena_num_pay)Cache.ArenaNumPayList[count];
            ItemInfo item_info = ResInfo.str2item(pay_info.req);
            prizeTxt.text = string.Format(Manager.Language.GetString("Arena2Panel.prizeTxt.state2"), ItemConstants.getColorNameByQuality(item_info), item_info.num);
        }
        // The player's own card is built from role and hero data, not from the server's member
        // list.
        ArenaData.PlayerInfo self_player_info = new ArenaData.PlayerInfo();
        self_player_info.role_name = Data.role.role_name;
        self_player_info.mod = Data.role.mod;
        self_player_info.quality = Data.hero.master.quality;
        self_player_info.cpi = Data.role.cpi;
        self_player_info.rank = Data.arena.rank;
        self_player_info.icon_ex = Data.role.icon_ex;
        selfPlayer.show(self_player_info);

        ArrayList members_list = Data.arena.membersList;
        int showcount = members_list.Count;

        // Shake when the rank number is now larger than at the previous show, but not on the first
        // show, when last_rank is still 0.
        bool getshake = Data.arena.rank > Data.arena.last_rank && Data.arena.last_rank != 0;
        // Saved after the comparison, so the next show compares against this value.
        Data.arena.last_rank = Data.arena.rank;

        // Slots past the number of members get null, which hides them.
        for (int i = 0; i < playerList.Count; i++)
        {
            Arena2PlayerItem item = (Arena2PlayerItem)playerList[i];
            if (i < showcount)
            {
                ArenaData.PlayerInfo arena_player_info = (ArenaData.PlayerInfo)members_list[i];
                item.show(arena_player_info);
                if (getshake)
                {
                    item.showShake();
                }
            }
            else {
                item.show(null);
            }
        }
		arena_info ainfo = (arena_info)Cache.ArenaInfoList[Data.arena.id];
        titleTxt.text = ainfo.name;
		// The sprite name is one higher than the arena id. For example, id 0 uses "title1".
		titlebg.spriteName = "title" + (ainfo.id +1);
		// Looks at the next arena tier. When it exists, its cpi and count limits are shown as the
		// requirement; otherwise the fallback text is shown.
		ainfo = (arena_info)Cache.ArenaInfoList[Data.arena.id +1];
        if (ainfo!= null)
        {
			tipTxt.text = string.Format(Manager.Language.GetString("Arena2Panel.tipTxt.state1"), StringUtil.formatCount(ainfo.cpi_limit), ainfo.num_limit);
        }
        else {
			tipTxt.text = Manager.Language.GetString("Arena2Panel.tipTxt.state2");
        }
        contributeBtn.transform.Find("tipNum").GetComponent<TipSign>().show(Data.role.arena_tips, true);
        // Draws the countdown at once, then once a second until CancelInvoke in OnDisable.
        showCdText();
        InvokeRepeating("showCdText", 1, 1);

        // The round light is shown only while a reward can be claimed.
        roundLight.SetActive(Data.arena.getCanReward());
    }

    /// <summary>
    /// Shows the claim text while a reward is claimable. Otherwise it counts down to today's
    /// balance hour, and after that hour shows claim or claimed based on rewardInfo.done.
    /// </summary>
    private void showCdText() {
        if (Data.arena.getCanReward())
        {
            awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare2");
        }
        else
        {
            if (arena_balance_time == null)
            {
                arena_balance_time = (setting_info)Cache.SettingInfo["arena_balance_time"];
            }
            // The setting gives an hour of the day. For example, 21 gives today at 21:00, which is
            // compared with the role's converted local_time.
            DateTime balance_time = DateTime.Today.AddHours(Convert.ToInt32(arena_balance_time.value));
            DateTime local_time = StringUtil.ConvertIntDateTime(Data.role.local_time);
            if (balance_time > local_time)
            {
                awardCdTxt.text = StringUtil.DateDiff(balance_time, local_time) + "";
            }
            else
            {
                if (Data.arena.rewardInfo.done == 0)
                {
                    awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare2");
                }
                else
                {
                    awardCdTxt.text = Manager.Language.GetString("BtnGetWelfare3");
                }
            }
        }
    }
}
