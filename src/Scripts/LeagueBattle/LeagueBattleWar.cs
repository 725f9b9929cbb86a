/*
 * Runs the league city battle screen as one component. Awake wires all buttons to onClick and
 * caches setting entries; OnEnable binds data and socket callbacks that OnDisable removes, so the
 * server handlers are live only while the panel is active. show() reads Data.leagueWar.cityInfo to
 * decide which of player1 and player2 is the local player and which stone it hits, then fills the
 * info labels, ranking avatars and hero figures. Attack and skill clicks play an animation first
 * and only then send the combat request; onCombatInfo reloads the war data from the reply and
 * refreshes the same labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LeagueBattleWar : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public UISprite gradeSign;
	public GameObject skillSign;
	public UIButton changeBtn;
	public UIButton chatBtn;
	public UIButton skillBtn;
	public UIButton atkBtn;
	public UIButton aliveBtn;
	public GameObject talkbg;
	public GameObject ball1;
	public GameObject ball2;
	public LeagueWarStone stone1;
	public LeagueWarStone stone2;
	public WarPlayerItem player1;
	public WarPlayerItem player2;
	/// <summary>
	/// Set by show(): the local side's figure, the opposing figure and the stone the local player
	/// hits. The attack and skill handlers dereference them, so those buttons rely on show() having
	/// run.
	/// </summary>
	private WarPlayerItem selfPlayer;
	private WarPlayerItem otherPlayer;
	private LeagueWarStone hitStone;
	public WarInfoItem warItem;
	public UISprite expLine;
	public UISprite fill;
	public UISprite skillRing;
	public UISpriteAnimation skillEffect;
	public UITexture battleBg;
	public GameObject downBg;
	public GameObject buyFlagBtn;
	public WarPlayerItem[] leftShow;
	public WarPlayerItem[] rightShow;
	public LeagueWarWinPanel winPanel;
	public LeagueWarScorePanel scorePanel;
	public LeagueWarCityListPanel warListPanel;
	public GameObject scoreBtn;
	public BaseAvatar rankAvatar1;
	public BaseAvatar rankAvatar2;
	public BaseAvatar rankAvatar3;
	public BaseAvatar rankAvatar4;
	public BaseAvatar rankAvatar5;
	public UIToggle onceBtn;
	private List<BaseAvatar> avatarList;
	private setting_info league_war_add_morale_item_id;
	private setting_info league_war_add_morale_pay;
	/// <summary>
	/// Clones spawned by flyBall. Each one removes itself when its tween finishes, and OnDisable
	/// destroys whatever is still in flight.
	/// </summary>
	private ArrayList ballList;
	/// <summary>
	/// Copy of Data.leagueWar.num taken in checkRecover. While it is non-zero, the attack button
	/// allows an attack even with no life items in the bag.
	/// </summary>
	private int showCount;
	/// <summary>
	/// True while an attack or skill animation runs, so repeated taps are ignored. A delayed call
	/// clears it after one second; onCombatInfo and OnEnable also clear it.
	/// </summary>
	private bool isAttack;
	/// <summary>
	/// Maps a hero uid to its shown GameObject, so creatHeros hands back the existing figure
	/// instead of taking another slot.
	/// </summary>
	private Hashtable addedMonsters;
	/// <summary>
	/// Figures per side that playMovie picks a random attacker from; both lists are rebuilt on each
	/// showMovie.
	/// </summary>
	private ArrayList leftMonstars;
	private ArrayList rightMonstars;
	private setting_info league_war_life_item;
	private setting_info league_war_plunder_time;
	public UILabel needTxt;
	public UILabel restTxt;
	public UILabel skillTxt;
	public UILabel hasTxt;
	public UILabel gradeTxt;
	public UILabel showTxt;
	public UILabel moraleTxt;
	public UILabel flagNumTxt;
	public UILabel scoreOpenTxt;
	public UILabel cdTxt;
	private UILabel tabTxt1;
	private UILabel utabTxt1;
	private UILabel tabTxt2;
	private UILabel utabTxt2;
	private const float upMax = 180f;
	private const float downMax = -130f;

	private void Awake()
	{
		// The tab labels are found by path under this transform; if a child is renamed, FindChild
		// returns null and the GetComponent call throws.
		this.tabTxt1 = base.transform.FindChild("down/btnGrid/tabBtn1/Animation/gray/munTxt").GetComponent<UILabel>();
		this.utabTxt1 = base.transform.FindChild("down/btnGrid/tabBtn1/Animation/highLight/munTxt").GetComponent<UILabel>();
		this.tabTxt2 = base.transform.FindChild("down/btnGrid/tabBtn2/Animation/gray/munTxt").GetComponent<UILabel>();
		this.utabTxt2 = base.transform.FindChild("down/btnGrid/tabBtn2/Animation/highLight/munTxt").GetComponent<UILabel>();
		this.tabTxt1.text = Manager.Language.GetString("LeagueBattleWar.tabTxt1", string.Empty);
		this.utabTxt1.text = Manager.Language.GetString("LeagueBattleWar.tabTxt1", string.Empty);
		this.tabTxt2.text = Manager.Language.GetString("LeagueBattleWar.tabTxt2", string.Empty);
		this.utabTxt2.text = Manager.Language.GetString("LeagueBattleWar.tabTxt2", string.Empty);
		// Looked up as a sibling under the parent, which replaces any value set in the inspector.
		this.warListPanel = base.transform.parent.Find("WarListPanel").GetComponent<LeagueWarCityListPanel>();
		// Every button shares onClick, which tells them apart by comparing the clicked GameObject.
		UIEventListener.Get(this.returnBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.changeBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.chatBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.skillBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.atkBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.aliveBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.scoreBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
		UIEventListener.Get(this.buyFlagBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
		// Both entries are cast straight from Cache.SettingInfo; showHasTxt and the alive button
		// later read their value fields.
		this.league_war_add_morale_item_id = (setting_info)Cache.SettingInfo["league_war_add_morale_item_id"];
		this.league_war_add_morale_pay = (setting_info)Cache.SettingInfo["league_war_add_morale_pay"];
		this.player2.Avatar.changeDirect = BaseAvatar.Direct.Right;
		this.ballList = new ArrayList();
		this.avatarList = new List<BaseAvatar>();
		this.avatarList.Add(this.rankAvatar1);
		this.avatarList.Add(this.rankAvatar2);
		this.avatarList.Add(this.rankAvatar3);
		this.avatarList.Add(this.rankAvatar4);
		this.avatarList.Add(this.rankAvatar5);
		// Starts with the chat bubble hidden until showTalkMsg pops it up.
		this.hideTalk();
	}

	public void OnEnable()
	{
		if (Socket)
		{
			// Binding glory lets the rank bar refresh whenever the role's glory changes.
			Data.role.bind("glory", new BaseData.UpdateCallback(this.showExpLine), true);
			// Normal and super attacks both reply through onCombatInfo.
			Socket.addCallBack(CMD.League_combatWar, new GameSocket.SocketCallback(this.onCombatInfo));
			Socket.addCallBack(CMD.League_superWar, new GameSocket.SocketCallback(this.onCombatInfo));
			Socket.addCallBack(CMD.League_inspire, new GameSocket.SocketCallback(this.onInspireInfo));
			Socket.addCallBack(CMD.League_kill, new GameSocket.SocketCallback(this.onKillInfo));
			Socket.addCallBack(CMD.League_joinwar, new GameSocket.SocketCallback(this.onJoinInfo));
			Socket.addCallBack(CMD.League_leavewar, new GameSocket.SocketCallback(this.onLeaveInfo));
			Socket.addCallBack(CMD.Chat_msg, new GameSocket.SocketCallback(this.onMsg));
			Socket.addCallBack(CMD.League_updateTop, new GameSocket.SocketCallback(this.onTopInfo));
			Socket.addCallBack(CMD.League_buylife, new GameSocket.SocketCallback(this.onBuyLifeBack));
			Data.leagueWar.bind("morale", new BaseData.UpdateCallback(this.onMorale), true);
		}
		BaseMonoBehaviour.main.nowPanel = base.gameObject;
		this.downBg.SetActive(false);
		// Resets the attack lock so a panel closed mid-animation does not reopen with attacks
		// blocked.
		this.atkBtn.isEnabled = true;
		this.isAttack = false;
		// Moves the shared chat button panel for this screen; OnDisable puts it back at its other
		// height.
		BaseMonoBehaviour.main.chatBtnPanel.transform.localPosition = new Vector3(0f, -210f);
	}

	public void OnDisable()
	{
		if (Socket)
		{
			// Each unbind and removeCallBack mirrors a registration made in OnEnable, keeping the
			// handler pairs matched.
			Data.role.unbind("glory", new BaseData.UpdateCallback(this.showExpLine));
			Socket.removeCallBack(CMD.League_combatWar, new GameSocket.SocketCallback(this.onCombatInfo));
			Socket.removeCallBack(CMD.League_superWar, new GameSocket.SocketCallback(this.onCombatInfo));
			Socket.removeCallBack(CMD.League_inspire, new GameSocket.SocketCallback(this.onInspireInfo));
			Socket.removeCallBack(CMD.League_kill, new GameSocket.SocketCallback(this.onKillInfo));
			Socket.removeCallBack(CMD.League_joinwar, new GameSocket.SocketCallback(this.onJoinInfo));
			Socket.removeCallBack(CMD.League_leavewar, new GameSocket.SocketCallback(this.onLeaveInfo));
			Socket.removeCallBack(CMD.Chat_msg, new GameSocket.SocketCallback(this.onMsg));
			Socket.removeCallBack(CMD.League_updateTop, new GameSocket.SocketCallback(this.onTopInfo));
			Socket.removeCallBack(CMD.League_buylife, new GameSocket.SocketCallback(this.onBuyLifeBack));
			// Requests war info from the server whenever this panel is disabled.
			Socket.Send(CMD.League_getWarInfo, null, null);
			Data.leagueWar.unbind("morale", new BaseData.UpdateCallback(this.onMorale));
		}
		BaseMonoBehaviour.main.chatBtnPanel.transform.localPosition = new Vector3(0f, -42f);
		// Hands the current-panel slot back to the league war screen.
		BaseMonoBehaviour.main.nowPanel = BaseMonoBehaviour.main.leagueWar;
		this.downBg.SetActive(true);
		// Destroys ball clones still in flight before their tweens finish.
		for (int i = 0; i < this.ballList.Count; i++)
		{
			GameObject gameObject = (GameObject)this.ballList[i];
			if (gameObject != null)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		this.ballList.Clear();
		// Stops the repeating showCD timer and any pending hideTalk.
		base.CancelInvoke();
	}

	private void onTopInfo(JsonData msg)
	{
		// Stores the new ranking, then redraws the rank avatars from it.
		Data.leagueWar.initTopData(msg["data"]);
		this.showAvatar();
	}

	private void onKillInfo(JsonData msg)
	{
		// Kill counts are saved before the animation, and warItem is redrawn only in the callback.
		// When playMovie plays nothing, because a battle is running or that side has no figure,
		// the callback never runs and warItem keeps its old text until the next showInfo.
		Data.leagueWar.cityInfo.defend_kill = (int)msg["data"]["defend_kill"];
		Data.leagueWar.cityInfo.attack_kill = (int)msg["data"]["attack_kill"];
		int attack_id = (int)msg["data"]["league_id"];
		// playMovie treats a super value of 1 as a skill attack.
		int superKill = (int)msg["data"]["super"];
		this.playMovie(superKill, attack_id, delegate
		{
			this.warItem.show(Data.leagueWar.cityInfo);
		});
	}

	private void onJoinInfo(JsonData msg)
	{
		LeagueWarData.Enemy enemy = Data.leagueWar.joinEnemy(msg["data"]);
		// A joiner from the attacking league goes on the left; any other league goes on the right.
		this.addSingleHero(enemy, enemy.league_id == Data.leagueWar.cityInfo.attack);
	}

	private void onLeaveInfo(JsonData msg)
	{
		string uid = (string)msg["data"]["uid"];
		// Only an empty uid closes the panel; leave messages carrying a uid are ignored here.
		if (string.IsNullOrEmpty(uid))
		{
			base.gameObject.SetActive(false);
		}
	}

	private void onInspireInfo(JsonData msg)
	{
		// hurt is stored before the morale update, which onMorale is bound to, so the text built
		// there can use the new hurt value.
		Data.leagueWar.hurt = (int)msg["data"]["hurt"];
		Data.leagueWar.update("morale", (int)msg["data"]["morale"]);
		this.showHasTxt();
	}

	private void onMorale(object value)
	{
		// The plus sign is used only when hurt is positive; zero or a negative value gets no sign.
		string text = (Data.leagueWar.hurt <= 0) ? string.Empty : "+";
		this.moraleTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.moraleTxt", string.Empty), Data.leagueWar.morale, text, Data.leagueWar.hurt);
	}

	private void onMsg(JsonData msg)
	{
		string msg2 = msg["data"]["msg"].ToString();
		this.showTalkMsg(msg2);
	}

	private void onCombatInfo(JsonData msg)
	{
		// The point value is shown as a tip before the war data is reloaded from the same payload.
		int num = (int)msg["data"]["point"];
		Tip.show(string.Format(Manager.Language.GetString("LeagueBattleWar.onCombatInfo.tip", string.Empty), num.ToString()), 20);
		this.isAttack = false;
		// initData and then initBattle reload the war state. showInfo, winPanel and checkRecover
		// read the reloaded values afterwards, so this order matters.
		Data.leagueWar.initData(msg["data"]);
		Data.leagueWar.initBattle();
		this.atkBtn.isEnabled = true;
		Data.leagueWar.startTime = Data.role.local_time;
		this.showInfo();
		this.winPanel.show(Data.leagueWar.res, true);
		this.checkRecover();
	}

	private void onBuyLifeBack(JsonData msg)
	{
		// life_num comes from the reply, and the flag count label is recounted from the bag.
		Data.leagueWar.life_num = (int)msg["data"]["life_num"];
		this.league_war_life_item = (setting_info)Cache.SettingInfo["league_war_life_item"];
		this.flagNumTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.flagNumTxt", string.Empty), Data.bag.getItemCount(this.league_war_life_item.value));
	}

	private void showExpLine(object value)
	{
		// Looks up the current and the next glory tier. The bar fills by total glory over the next
		// tier's glory_num; for example, 300 glory against 1000 gives 0.3, and the label shows 700
		// still needed.
		league_war_glory league_war_glory = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level];
		league_war_glory league_war_glory2 = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level + 1];
		// When the next-tier lookup gives null, the player is at the top tier: the bar is full,
		// the max text is shown, and the current tier's name and icon are used.
		if (league_war_glory2 != null)
		{
			this.expLine.fillAmount = (float)Data.role.glory / (float)league_war_glory2.glory_num;
			this.needTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.needTxt.1", string.Empty), league_war_glory2.glory_num - Data.role.glory);
			this.gradeTxt.text = league_war_glory.name;
			this.gradeSign.spriteName = league_war_glory.icon;
			this.gradeSign.MakePixelPerfect();
		}
		else
		{
			this.expLine.fillAmount = 1f;
			this.needTxt.text = Manager.Language.GetString("LeagueBattleWar.needTxt.2", string.Empty);
			league_war_glory2 = (league_war_glory)Cache.LeagueWarGloryList[Data.role.glory_level];
			this.gradeTxt.text = league_war_glory2.name;
			this.gradeSign.spriteName = league_war_glory2.icon;
			this.gradeSign.MakePixelPerfect();
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Only asks the server to leave; onLeaveInfo hides the panel when the reply has an empty
		// uid.
		if (go == this.returnBtn)
		{
			JsonData jsonData = new JsonData();
			jsonData["id"] = Data.leagueWar.cityInfo.id;
			Socket.Send(CMD.League_leavewar, jsonData, null);
		}
		else if (this.changeBtn.gameObject == go)
		{
			this.warListPanel.gameObject.SetActive(true);
		}
		else if (this.chatBtn.gameObject == go)
		{
			BaseMonoBehaviour.main.showChatPanel();
		}
		else if (this.scoreBtn == go)
		{
			// Rerun first so the open or closed check uses the current time.
			this.showScoreBtn();
			if (this.scoreOpenTxt.gameObject.activeSelf)
			{
				Tip.show(Manager.Language.GetString("LeagueBattleWar.scoreBtn.tip", string.Empty), 20);
			}
			else
			{
				// The score panel is loaded from a prefab on first use and reused afterwards.
				if (this.scorePanel == null)
				{
					this.scorePanel = ToolKit.loadPrefab<LeagueWarScorePanel>("panles/LeagueWarScorePanel", base.transform.parent, "LeagueWarScorePanel");
				}
				this.scorePanel.show();
			}
		}
		else if (this.skillBtn.gameObject == go)
		{
			if (this.isAttack)
			{
				return;
			}
			// The skill needs a full charge. fill is super over super_kill_max, set in showInfo.
			if (this.fill.fillAmount < 1f)
			{
				Tip.show(Manager.Language.GetString("LeagueBattleWar.skillBtn.tip", string.Empty), 20);
				return;
			}
			// The lock clears after one second whether or not the server has replied.
			MovieUtils.delayCall(base.gameObject, 1f, delegate
			{
				this.isAttack = false;
			});
			this.isAttack = true;
			// The request is sent only after the skill light and the attack animation both finish.
			// With a city id of 0, the animation plays but nothing is sent.
			this.selfPlayer.showSkillLight(delegate
			{
				this.selfPlayer.showAttack(true, this.hitStone, delegate
				{
					this.flyBall(this.hitStone.gameObject);
					JsonData jsonData2 = new JsonData();
					if (Data.leagueWar.cityInfo.id != 0)
					{
						jsonData2["id"] = Data.leagueWar.cityInfo.id;
						Socket.Send(CMD.League_superWar, jsonData2, null);
					}
				});
			});
		}
		else if (this.atkBtn.gameObject == go)
		{
			if (this.isAttack)
			{
				return;
			}
			this.league_war_life_item = (setting_info)Cache.SettingInfo["league_war_life_item"];
			// An attack is refused only when both the life count and the life-item count are zero
			// and showCount is zero; any one of them being non-zero lets it through.
			if (Data.bag.getItemCount("life") + Data.bag.getItemCount(this.league_war_life_item.value) == 0L && this.showCount == 0)
			{
				Tip.show(Manager.Language.GetString("LeagueBattleWar.atkBtn.tip", string.Empty), 20);
			}
			else
			{
				MovieUtils.delayCall(base.gameObject, 1f, delegate
				{
					this.isAttack = false;
				});
				this.isAttack = true;
				this.selfPlayer.showAttack(false, this.hitStone, delegate
				{
					this.flyBall(this.hitStone.gameObject);
					JsonData jsonData2 = new JsonData();
					if (Data.leagueWar.cityInfo.id != 0)
					{
						// batch is 1 when onceBtn is off and 0 when it is on.
						jsonData2["batch"] = (!this.onceBtn.value) ? 1 : 0;
						jsonData2["id"] = Data.leagueWar.cityInfo.id;
						Socket.Send(CMD.League_combatWar, jsonData2, null);
					}
				});
			}
		}
		else if (this.aliveBtn.gameObject == go)
		{
			// With a morale item in the bag, the inspire request goes out at once. Without one, a
			// diamond dialog showing the parsed price asks first, and ticking its check box
			// records the tip choice.
			long itemCount = Data.bag.getItemCount(this.league_war_add_morale_item_id.value);
			if (itemCount <= 0L)
			{
				ResInfo resInfo = ResInfo.str2info(this.league_war_add_morale_pay.value);
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("LeagueBattleWar.aliveBtn.DiamondsDialog", string.Empty), resInfo.num), Data.checkDiamondsTip(DiamondsTip.LeagueWarMorale), delegate(bool boo, bool check)
				{
					if (boo)
					{
						Socket.Send(CMD.League_inspire, null, null);
						if (check)
						{
							Data.addDiamondsTip(DiamondsTip.LeagueWarMorale);
						}
					}
				}, null);
			}
			else
			{
				Socket.Send(CMD.League_inspire, null, null);
			}
		}
		else if (this.buyFlagBtn == go)
		{
			vip vip = (vip)Cache.VipList[Data.role.vip];
			// Purchases are capped by the VIP row's league_war_life; for example, with a cap of 5
			// and life_num 5, only a tip is shown.
			if (Data.leagueWar.life_num >= vip.league_war_life)
			{
				Tip.show(Manager.Language.GetString("LeagueBattleWar.buyFlagBtn.tip", string.Empty), 20);
			}
			else
			{
				// The price row is for the next purchase, life_num + 1. Two numbers are read from
				// fixed offsets in its buy_num and req strings; the third is the purchases left,
				// e.g. a cap of 5 minus 2 bought gives 3.
				league_war_life league_war_life = (league_war_life)Cache.LeagueWarLifeList[Data.leagueWar.life_num + 1];
				int num = Convert.ToInt32(league_war_life.buy_num.Substring(18));
				int num2 = Convert.ToInt32(league_war_life.req.Substring(7));
				int num3 = vip.league_war_life - Data.leagueWar.life_num;
				DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("LeagueBattleWar.buyFlagBtn.DiamondsDialog", string.Empty), num, num2, num3), Data.checkDiamondsTip(DiamondsTip.LeagueWarLife), delegate(bool boo, bool check)
				{
					if (boo)
					{
						Socket.Send(CMD.League_buylife, null, null);
						if (check)
						{
							Data.addDiamondsTip(DiamondsTip.LeagueWarLife);
						}
					}
				}, null);
			}
		}
	}

	public void showTalkMsg(string msg)
	{
		// Null or empty messages are dropped without touching the bubble.
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		// A message over 30 characters is cut to its first 30 plus "...", so a 40-character
		// message shows 33 characters. Messages under 5 characters get trailing spaces.
		if (msg.Length > 30)
		{
			msg = msg.Substring(0, 30) + "...";
		}
		else if (msg.Length < 5)
		{
			msg += "       ";
		}
		this.showTxt.text = msg;
		this.talkbg.SetActive(true);
		// Each new message pops the bubble from 75% to full scale over 0.15 seconds.
		TweenScale component = MovieUtils.getComponent<TweenScale>(this.talkbg);
		component.ignoreTimeScale = false;
		component.duration = 0.15f;
		component.from = new Vector3(0.75f, 0.75f);
		component.delay = 0f;
		component.to = new Vector2(1f, 1f);
		component.ResetToBeginning();
		component.PlayForward();
		// Cancelling first restarts the 3.5-second hide timer, so a new message stays up for its
		// full time.
		base.CancelInvoke("hideTalk");
		base.Invoke("hideTalk", 3.5f);
	}

	private void hideTalk()
	{
		this.talkbg.SetActive(false);
	}

	public void show()
	{
		base.gameObject.SetActive(true);
		// The sides follow whether the player's league is the attacker. Attackers use player1 and
		// hit stone2; defenders use player2 and hit stone1.
		if (Data.leagueWar.cityInfo.attack == Data.leagueWar.league)
		{
			this.selfPlayer = this.player1;
			this.otherPlayer = this.player2;
			this.hitStone = this.stone2;
		}
		else
		{
			this.otherPlayer = this.player1;
			this.selfPlayer = this.player2;
			this.hitStone = this.stone1;
		}
		this.stone1.stone.spriteName = "powerstone" + Data.leagueWar.cityInfo.attack;
		this.stone2.stone.spriteName = "powerstone" + Data.leagueWar.cityInfo.defend;
		this.otherPlayer.hide(false);
		this.selfPlayer.hide(true);
		this.selfPlayer.heroNameTxt.text = HeroConstants.getHeroName(Data.role.role_name, Data.role.quality);
		this.selfPlayer.Avatar.show(Data.role.mod);
		this.selfPlayer.selSign.gameObject.SetActive(true);
		this.battleBg.mainTexture = Res.getLeagueBg("map" + Data.leagueWar.cityInfo.city.battle_bg);
		// showInfo restarts the per-second cooldown timer on every show().
		this.showInfo();
		this.showAvatar();
		this.showMovie();
		this.showScoreBtn();
		this.checkRecover();
	}

	private void showScoreBtn()
	{
		this.league_war_plunder_time = (setting_info)Cache.SettingInfo["league_war_plunder_time"];
		// Each comma-separated entry holds two-digit hour and minute fields at offsets 0, 3, 6 and
		// 9, for a window start and end. Each field is turned into seconds and added to
		// today_time; for example, a start of 20:00 gives today_time + 72000.
		string[] array = this.league_war_plunder_time.value.Split(new char[]
		{
			','
		});
		// These arrays hold exactly two windows.
		int[] array2 = new int[2];
		int[] array3 = new int[2];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i] = Convert.ToInt32(array[i].Substring(0, 2)) * 3600 + Convert.ToInt32(array[i].Substring(3, 2)) * 60 + Data.leagueWar.today_time;
			array3[i] = Convert.ToInt32(array[i].Substring(6, 2)) * 3600 + Convert.ToInt32(array[i].Substring(9, 2)) * 60 + Data.leagueWar.today_time;
		}
		// Before the first window, the text names the first start. Between the windows, it names
		// the second start. After the second window, it names the first start with the other text.
		// Inside a window, the text is hidden.
		if (array2[0] > Data.role.local_time)
		{
			this.scoreOpenTxt.gameObject.SetActive(true);
			this.scoreOpenTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreOpenTxt.1", string.Empty), array[0].Substring(0, 5));
		}
		else if (array3[0] < Data.role.local_time && Data.role.local_time < array2[1])
		{
			this.scoreOpenTxt.gameObject.SetActive(true);
			this.scoreOpenTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreOpenTxt.1", string.Empty), array[1].Substring(0, 5));
		}
		else if (array3[1] < Data.role.local_time)
		{
			this.scoreOpenTxt.gameObject.SetActive(true);
			this.scoreOpenTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreOpenTxt.2", string.Empty), array[0].Substring(0, 5));
		}
		else
		{
			this.scoreOpenTxt.gameObject.SetActive(false);
		}
		// The score button shows only while the closed-time text is hidden.
		this.scoreBtn.SetActive(!this.scoreOpenTxt.gameObject.activeSelf);
	}

	private void showAvatar()
	{
		// Each avatar shows the ranking entry at its own index. Avatars beyond topList's length
		// are hidden.
		for (int i = 0; i < this.avatarList.Count; i++)
		{
			BaseAvatar avatar = this.avatarList[i];
			UILabel component = avatar.transform.FindChild("nameTxt").GetComponent<UILabel>();
			UILabel component2 = avatar.transform.FindChild("scoreTxt").GetComponent<UILabel>();
			UILabel component3 = avatar.transform.FindChild("leagueTxt").GetComponent<UILabel>();
			if (Data.leagueWar.topList.Count > i)
			{
				LeagueWarData.RankPlayerInfo mInfo = Data.leagueWar.topList[i];
				avatar.show(mInfo.mod);
				avatar.gameObject.SetActive(true);
				component.text = HeroConstants.getHeroName(mInfo.role_name, mInfo.quality);
				component2.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt", string.Empty), mInfo.score);
				avatar.transform.FindChild("posSign").GetComponent<UISprite>().spriteName = mInfo.pos + "icon";
				component3.text = Data.leagueWar.getLeagueColorStr(mInfo.league_id, mInfo.league_short);
				// mInfo is declared inside the loop, so each avatar's click handler captures its
				// own entry and opens that player's info.
				IndexPanel.RegistUIButton(avatar.gameObject, delegate(GameObject go)
				{
					BaseMonoBehaviour.main.showPlayerInfoPanel(mInfo.uid);
				});
			}
			else
			{
				avatar.gameObject.SetActive(false);
			}
		}
	}

	private void showInfo()
	{
		// Cancelling first keeps repeated showInfo calls from stacking several per-second showCD
		// timers.
		base.CancelInvoke("showCD");
		base.InvokeRepeating("showCD", 1f, 1f);
		// Called once directly so the label is right before the first timed tick one second later.
		this.showCD();
		this.warItem.show(Data.leagueWar.cityInfo);
		setting_info setting_info = (setting_info)Cache.SettingInfo["super_kill_max"];
		this.skillTxt.text = Data.leagueWar.super + "/" + setting_info.value;
		// For example, super 3 with super_kill_max 5 gives 0.6. The effect and the sign appear
		// only at 1 or more.
		this.fill.fillAmount = (float)Data.leagueWar.super / (float)Convert.ToInt32(setting_info.value);
		this.skillRing.fillAmount = this.fill.fillAmount;
		this.skillEffect.gameObject.SetActive(this.skillRing.fillAmount >= 1f);
		this.skillSign.gameObject.SetActive(this.fill.fillAmount >= 1f);
		this.showHasTxt();
	}

	private void showCD()
	{
		// Seconds left on the cooldown. For example, cd 100 at local_time 40 shows 60 seconds; at
		// zero or below, the label hides.
		int num = Data.leagueWar.cd - Data.role.local_time;
		this.cdTxt.gameObject.SetActive(num > 0);
		if (num > 0)
		{
			this.cdTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.cdTxt", string.Empty), StringUtil.timeFormat(num, false, false));
		}
	}

	private void showHasTxt()
	{
		// Shows the morale item count when any is held; otherwise it shows the diamond price
		// parsed from league_war_add_morale_pay, the same choice the alive button makes.
		long itemCount = Data.bag.getItemCount(this.league_war_add_morale_item_id.value);
		if (itemCount <= 0L)
		{
			ResInfo resInfo = ResInfo.str2info(this.league_war_add_morale_pay.value);
			this.hasTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.hasTxt.1", string.Empty), resInfo.num);
		}
		else
		{
			this.hasTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.hasTxt.2", string.Empty), itemCount);
		}
	}

	private void showMovie()
	{
		// All slots are hidden first, since getRandomPlayer treats inactive slots as free.
		for (int i = 0; i < this.leftShow.Length; i++)
		{
			this.leftShow[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.rightShow.Length; j++)
		{
			this.rightShow[j].gameObject.SetActive(false);
		}
		this.leftMonstars = new ArrayList();
		this.rightMonstars = new ArrayList();
		// The side lists and the uid map are rebuilt, so figures from an earlier showing are not
		// reused.
		if (this.addedMonsters != null)
		{
			this.addedMonsters.Clear();
		}
		this.addedMonsters = new Hashtable();
		// The attack list goes left and the defend list right, the same split that join messages
		// use.
		this.showHeros(Data.leagueWar.attackList, true);
		this.showHeros(Data.leagueWar.defendList, false);
	}

	private WarPlayerItem getRandomHero(ArrayList list)
	{
		WarPlayerItem result = null;
		if (list != null && list.Count > 0)
		{
			// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
			// can come out. A null or empty list gives null.
			result = (WarPlayerItem)list[UnityEngine.Random.Range(0, list.Count)];
		}
		return result;
	}

	private void playMovie(int super, int league_id, Action callback)
	{
		// No figure animation plays while the main battle is running, and the callback is skipped
		// too.
		if (BaseMonoBehaviour.main.inBattle)
		{
			return;
		}
		WarPlayerItem randomHero = this.getRandomHero(this.leftMonstars);
		WarPlayerItem randomHero2 = this.getRandomHero(this.rightMonstars);
		// A kill by the attack league animates a left figure hitting stone2; any other league uses
		// a right figure hitting stone1. With no figure on that side, nothing plays and the
		// callback is not called.
		if (league_id == Data.leagueWar.cityInfo.attack)
		{
			if (randomHero)
			{
				randomHero.showAttack(super == 1, this.stone2, callback);
			}
		}
		else if (randomHero2)
		{
			randomHero2.showAttack(super == 1, this.stone1, callback);
		}
	}

	private void addSingleHero(LeagueWarData.Enemy entry, bool isLeft)
	{
		LeagueWarData.Enemy enemy = entry;
		WarPlayerItem warPlayerItem = this.creatHeros(enemy, isLeft);
		// Only a returned figure is added to its side's list and given the enemy info.
		if (warPlayerItem)
		{
			if (isLeft)
			{
				this.leftMonstars.Add(warPlayerItem);
			}
			else
			{
				this.rightMonstars.Add(warPlayerItem);
			}
			warPlayerItem.info = enemy;
		}
		if (!warPlayerItem)
		{
			Debuger.Log(warPlayerItem);
		}
	}

	private void showHeros(ArrayList heroArr, bool isLeft)
	{
		IEnumerator enumerator = heroArr.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				// Each entry is cast to Enemy, so the list must hold only Enemy objects.
				LeagueWarData.Enemy entry = (LeagueWarData.Enemy)enumerator.Current;
				this.addSingleHero(entry, isLeft);
			}
		}
		finally
		{
			IDisposable disposable;
			if ((disposable = (enumerator as IDisposable)) != null)
			{
				disposable.Dispose();
			}
		}
	}

	private WarPlayerItem creatHeros(LeagueWarData.Enemy hinfo, bool isLeft)
	{
		GameObject gameObject;
		// A uid that is already shown returns its existing figure, so no new slot is taken.
		if (this.addedMonsters.ContainsKey(hinfo.uid))
		{
			gameObject = (GameObject)this.addedMonsters[hinfo.uid];
			WarPlayerItem component = gameObject.GetComponent<WarPlayerItem>();
			return component;
		}
		// The left side draws from leftShow and the right side from rightShow. When every slot is
		// active, no figure is created and null is returned.
		WarPlayerItem[] array = (!isLeft) ? this.rightShow : this.leftShow;
		gameObject = this.getRandomPlayer(array);
		if (gameObject != null)
		{
			gameObject.SetActive(true);
			WarPlayerItem component2 = gameObject.GetComponent<WarPlayerItem>();
			TweenPosition tweenPosition = MovieUtils.getComponent<TweenPosition>(base.gameObject);
			// Right-side figures face left and left-side figures face right.
			component2.Avatar.changeDirect = ((!isLeft) ? BaseAvatar.Direct.Left : BaseAvatar.Direct.Right);
			tweenPosition.enabled = false;
			component2.skillEffect.gameObject.SetActive(false);
		}
		if (gameObject != null)
		{
			WarPlayerItem component3 = gameObject.GetComponent<WarPlayerItem>();
			if (component3)
			{
				component3.name = "WarPlayer" + hinfo.uid;
				component3.show(hinfo);
				// The uid is recorded so later calls reuse this slot. The ContainsKey check above
				// keeps Hashtable.Add from meeting a duplicate key.
				this.addedMonsters.Add(hinfo.uid, gameObject);
				return component3;
			}
		}
		return null;
	}

	private GameObject getRandomPlayer(WarPlayerItem[] list)
	{
		// Collects the inactive slots and picks one at random; returns null when all slots are in
		// use.
		List<WarPlayerItem> list2 = new List<WarPlayerItem>();
		for (int i = 0; i < list.Length; i++)
		{
			if (!list[i].gameObject.activeSelf)
			{
				list2.Add(list[i]);
			}
		}
		if (list2.Count == 0)
		{
			return null;
		}
		return list2[UnityEngine.Random.Range(0, list2.Count)].gameObject;
	}

	public void checkRecover()
	{
		// Refreshes the remaining count and the flag item count from the war data and the bag.
		this.showCount = Data.leagueWar.num;
		this.restTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.restTxt", string.Empty), this.showCount);
		this.league_war_life_item = (setting_info)Cache.SettingInfo["league_war_life_item"];
		this.flagNumTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.flagNumTxt", string.Empty), Data.bag.getItemCount(this.league_war_life_item.value));
	}

	private void flyBall(GameObject stone)
	{
		GameObject original;
		Vector2 vector;
		// The template and destination depend on the stone's GameObject name. "stone1" uses ball1
		// flying to (252, 782); any other name uses ball2 flying to the mirrored (-252, 782).
		if (stone.name == "stone1")
		{
			original = this.ball1;
			vector = new Vector2(252f, 782f);
		}
		else
		{
			original = this.ball2;
			vector = new Vector2(-252f, 782f);
		}
		// Spawns ten clones beside the template. Each has a random delay of up to 0.8 seconds and
		// a duration of 0.5 to 1.7 seconds, so the balls arrive staggered.
		for (int i = 0; i < 10; i++)
		{
			GameObject getBall = NGUITools.AddChild(original.transform.parent.gameObject, original.gameObject);
			getBall.SetActive(true);
			TweenPosition component = MovieUtils.getComponent<TweenPosition>(getBall);
			component.delay = UnityEngine.Random.Range(0f, 0.8f);
			component.duration = 0.5f + UnityEngine.Random.Range(0f, 1.2f);
			component.from = original.transform.localPosition;
			component.to = vector;
			component.ResetToBeginning();
			component.PlayForward();
			this.ballList.Add(getBall);
			// The finish handler is added as one-shot; it destroys the clone and removes it from
			// ballList.
			EventDelegate.Add(component.onFinished, delegate
			{
				UnityEngine.Object.Destroy(getBall);
				this.ballList.Remove(getBall);
			}, true);
		}
	}
}
