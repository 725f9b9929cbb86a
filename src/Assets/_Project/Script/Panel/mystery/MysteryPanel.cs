/*
 * Runs a dice-board dungeon screen. Server replies for info, enter, back, play, autoplay, event
 * and reset arrive through Socket callbacks that OnEnable registers and OnDisable removes, and
 * each reply is stored in Data.mystery before the screen is redrawn. A roll flows from
 * onPlayCallBack to showDiceMovie, then on tween finish to hideDice and showMoveEvent, whose move
 * callback leads to showEventPanel and checkDone. checkDone opens the panel for the event on the
 * current cell or answers it at once. checkRecover runs every second to show the remaining rolls
 * and the refill countdown. The GM-only button drives a timed chain of roll and event requests
 * through Invoke.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using Grube.Actor;
using DG.Tweening;

public class MysteryPanel : BaseMonoBehaviour
{
	public UIButton returnBtn;
	public UIButton onceBtn;
	public GameObject freshBtn;
	public GameObject autoBtn;
	public GameObject quickAutoBtn;
	public GameObject leftBtn;
	public GameObject RightBtn;
	/// <summary>
	/// Dark overlay shown behind the dice animation and hidden again in hideDice.
	/// </summary>
	public GameObject black;
	public GameObject ruleCloseBtn;
	public GameObject ruleOkBtn;

	public UIButton diceBtn;
	public UIButton goldBtn;
		
	public LoopMap map;
	public MiniMap events;

	public DicePanel dicePanel;
	public UISpriteAnimation diceMovie;
	public UISprite diceImage1;
	public UISprite diceImage2;
		
	public UISprite state;
		
	public UISprite per;

	public UIGrid avatarGrid;

	public NpcGivePanel givePanel;
	public MonsterPanel monsterPanel;
	public BuffPanel buffPanel;
	public ClickGamePanel clickGamePanel;
	public DigPanel digPanel;
	public FloorSelectPanel selectPanel;
	public CaravanPanel caravanPanel;
	public AutoPanel autoPanel;
	public AutoReportPanel autoReportPanel;
	public GameObject autoRulePanel;
	public QuickAutoPanel quickAutoPanel;

	public GameObject shading;
	public GameObject leftImage;

	/// <summary>
	/// Counts showStartMovie calls, because the very first call plays no transition.
	/// </summary>
	private int startCount;

	/// <summary>
	/// Holds the five BaseAvatar children Avatar0 to Avatar4 collected in Awake. show and
	/// showMoveEvent index it, so it must keep exactly five entries.
	/// </summary>
	private ArrayList avatarList;

	/// <summary>
	/// These settings are loaded in show only while recover_time is still null. checkRecover and
	/// onPlayCallBack read them, so show must run before either of those.
	/// </summary>
	private setting_info recover_time;
	private setting_info default_num;	
	private setting_info dungeon_dice_item;
	private setting_info dungeon_auto_level;
	private setting_info dungeon_fast_level;

	/// <summary>
	/// When set, the next info or enter reply starts autoplay once, or closes the auto panels if no
	/// rolls are left, and then clears the flag.
	/// </summary>
	public bool needAutoPlay = false;

	public UILabel nameTxt;
	public UILabel percentTxt;
	public UILabel coinTxt;
	public UILabel moneyTxt1;
	public UILabel moneyTxt2;
	public UILabel diceNum;
	public UILabel CDTxt;
	public UILabel goldTxt;
	public UILabel diceTxt;
	public UILabel descTxt1;
	public UILabel descTxt2;
	public UILabel descTxt3;
	public UILabel floorTxt;

	UILabel title;
	UILabel autoBtnTxt;
	UILabel goldBtnTxt;
	UILabel autoRuleTitle;
	UILabel autoRuleBtnTxt;
	UILabel quickAutoBtnTxt;

	/// <summary>
	/// Looks up label children by fixed paths, so renaming a child in the prefab breaks the lookup.
	/// It must run before InitDefaultUIlabel, which writes into these fields.
	/// </summary>
	void InitPanel() {
		title = transform.FindChild("bg/title").GetComponent<UILabel>();
		autoBtnTxt = autoBtn.transform.FindChild("Label").GetComponent<UILabel>();
		goldBtnTxt = goldBtn.transform.FindChild("Label").GetComponent<UILabel>();
		quickAutoBtnTxt = quickAutoBtn.transform.FindChild("Label").GetComponent<UILabel>();

		// Fills the rule labels Label1 to Label6 from the keys MysteryPanel.autoRulePanel.1 to 6.
		for (int i = 1; i <= 6; ++i) {
			UILabel autoRuleTxt  = autoRulePanel.transform.FindChild (string.Format ("Label{0}", i)).GetComponent<UILabel>();
			autoRuleTxt.text = Manager.Language.GetString(string.Format("MysteryPanel.autoRulePanel.{0}", i),string.Empty);
		}
		autoRuleTitle = autoRulePanel.transform.FindChild("yellowLight/titleTxt").GetComponent<UILabel>();
		autoRuleBtnTxt = ruleOkBtn.transform.FindChild("Label").GetComponent<UILabel>();
		InitDefaultUIlabel ();
	}

	void InitDefaultUIlabel(){
		title.text = Manager.Language.GetString ("MysteryPanel.title",string.Empty);
		autoBtnTxt.text = Manager.Language.GetString ("MysteryPanel.autoBtnTxt",string.Empty);
		goldBtnTxt.text = Manager.Language.GetString ("MysteryPanel.goldBtnTxt",string.Empty);
		autoRuleTitle.text = Manager.Language.GetString ("MysteryPanel.autoRuleTitle",string.Empty);
		autoRuleBtnTxt.text = Manager.Language.GetString ("MysteryPanel.autoRuleBtnTxt",string.Empty);
		quickAutoBtnTxt.text = Manager.Language.GetString ("MysteryPanel.quickAutoBtnTxt",string.Empty);
	}

	public void Awake () {
		InitPanel();
		// Every button shares one onClick handler, which branches on which GameObject was clicked.
		UIEventListener.Get (returnBtn.gameObject).onClick = onClick;
		UIEventListener.Get (freshBtn).onClick = onClick;
		UIEventListener.Get (autoBtn).onClick = onClick;
		UIEventListener.Get (quickAutoBtn).onClick = onClick;
		UIEventListener.Get (leftBtn).onClick = onClick;
		UIEventListener.Get (RightBtn).onClick = onClick;
		UIEventListener.Get (goldBtn.gameObject).onClick = onClick;
		UIEventListener.Get (diceBtn.gameObject).onClick = onClick;

		UIEventListener.Get (onceBtn.gameObject).onClick = onClick;
		UIEventListener.Get (ruleCloseBtn).onClick = onClick;
		UIEventListener.Get (ruleOkBtn).onClick = onClick;

		onceBtn.gameObject.SetActive (Data.role.isGm);

		state.gameObject.SetActive (false);
		dicePanel.gameObject.SetActive (false);
		diceMovie.gameObject.SetActive (false);

		// map.move doubles as a busy flag: the refresh button and showMoveEvent do nothing while
		// it is true.
		map.move = false;
		map.speed = 8;

		avatarList = new ArrayList ();
		// Expects the children Avatar0 to Avatar4 under the grid. All of them start hidden until
		// show fills them from the fight list.
		for (int i = 0; i < 5; i++) {
			BaseAvatar avatar = avatarGrid.transform.FindChild ("Avatar" + i).gameObject.GetComponent<BaseAvatar> ();
			avatarList.Add (avatar);
			avatar.gameObject.SetActive (false);
		}
	}

	public void OnEnable () {
		if (Socket != null) {
			// Rich_getinfo and Rich_reset share onInfoCallBack. Rich_enter and Rich_back share
			// onEnterCallBack, which also plays the floor transition.
			Socket.addCallBack (CMD.Rich_getinfo, onInfoCallBack);
			Socket.addCallBack (CMD.Rich_enter, onEnterCallBack);
			Socket.addCallBack (CMD.Rich_back, onEnterCallBack);
			Socket.addCallBack (CMD.Rich_play, onPlayCallBack);
			Socket.addCallBack (CMD.Rich_autoplay, onAutoCallBack);
			Socket.addCallBack (CMD.Rich_event, onEventCallBack);
			Socket.addCallBack (CMD.Rich_reset, onInfoCallBack);

			Data.role.bind ("coin", updateCoin, true);
			Data.role.bind ("gold", updateGold, true);
			Data.role.bind ("ticket", updateTicket, true);

			main.gameGuide.bindFinish(17002,()=>{
				Data.mystery.isGuide = true;
				Data.mystery.nowGuide = 17002;
			});
			main.gameGuide.bind (diceBtn.gameObject, new ArrayList(){17002, 17004, 17006, 17008, 17010, 17012}, Vector2.zero, GuideManager.Dir.UP, false);

			SoundManager.PlayConnection("secret",false,0);

			main.gameGuide.bind(returnBtn.gameObject, new ArrayList(){120001, 121001, 17014}, Vector2.zero, GuideManager.Dir.DOWN, false);
		}
	}

	/// <summary>
	/// Mirrors OnEnable. It also cancels the repeating showDownDice and checkRecover timers and
	/// clears map.move, and it hides the event subpanels so a reopened panel starts idle.
	/// </summary>
	public void OnDisable () {
		if (Socket != null) {
			Socket.removeCallBack (CMD.Rich_getinfo, onInfoCallBack);
			Socket.removeCallBack (CMD.Rich_enter, onEnterCallBack);
			Socket.removeCallBack (CMD.Rich_back, onEnterCallBack);
			Socket.removeCallBack (CMD.Rich_play, onPlayCallBack);
			Socket.removeCallBack (CMD.Rich_autoplay, onAutoCallBack);
			Socket.removeCallBack (CMD.Rich_event, onEventCallBack);
			Socket.removeCallBack (CMD.Rich_reset, onInfoCallBack);

			Data.role.unbind ("coin", updateCoin);
			Data.role.unbind ("gold", updateGold);
			Data.role.unbind ("ticket", updateTicket);

			CancelInvoke ("showDownDice");
			CancelInvoke ("checkRecover");

			main.gameGuide.unbind (diceBtn.gameObject, 0);

			map.move = false;
			clickGamePanel.gameObject.SetActive (false);
			digPanel.gameObject.SetActive (false);
			monsterPanel.gameObject.SetActive (false);
			buffPanel.gameObject.SetActive (false);

			main.gameGuide.unbind(returnBtn.gameObject, 0);
			
		}
	}

	private void onClick (GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);		
		if (go == returnBtn.gameObject) {
			Data.mystery.isGuide = false;
			main.showIndexPanel();
			//播放主界面音乐
			main.playIndexMusic();
			main.hideMystery ();

		} else if (go == freshBtn) {
			// Floor selection is ignored while the party is walking.
			if (map.move) {
				return;
			}

			selectPanel.show(Data.mystery.id);
		} else if (go == autoBtn) {
			// Takes the level of the first VIP entry in Cache.VipList whose dungeon_auto is 1. If
			// no entry has it, level stays 0 and every player passes. For example, if the first
			// flagged entry has level 3, a VIP 2 player gets the warning for level 3.
			int level = 0;
			foreach (DictionaryEntry info in Cache.VipList) {
				vip vInfo = (vip)info.Value;
				if (vInfo.dungeon_auto == 1) {
					level = vInfo.level;
					break;
				}
			}
			if (Data.role.vip >= level) {
				// The first use (auto is 0) shows the rule panel instead. Closing it or pressing
				// OK sets auto to 1 and sends the autoplay request.
				if (Data.mystery.auto == 0) {
					autoRulePanel.SetActive(true);
				} else {
					Socket.Send(CMD.Rich_autoplay, null, null);
				}
			} else {
				main.showVipWarningPanel(level);
			}
		} else if (go == quickAutoBtn) {
			// Same gate as the auto button, but it uses the dungeon_fast flag.
			int level = 0;
			foreach (DictionaryEntry info in Cache.VipList) {
				vip vInfo = (vip)info.Value;
				if (vInfo.dungeon_fast == 1) {
					level = vInfo.level;
					break;
				}
			}
			if (Data.role.vip >= level) {
				quickAutoPanel.show();
			} else {
				main.showVipWarningPanel(level);
			}
		} else if (go == ruleCloseBtn || go == ruleOkBtn) {
			Data.mystery.auto = 1;
			autoRulePanel.SetActive(false);
			Socket.Send(CMD.Rich_autoplay, null, null);
		} else if (go == leftBtn) {
			// Asks the server for the previous floor. The reply goes through onEnterCallBack.
			Socket.Send(CMD.Rich_back, null, null);
		} else if (go == RightBtn) {
			JsonData info = new JsonData ();
			// Requests the floor whose id is one above the current one.
			info ["id"] = Data.mystery.now.id + 1;
			Socket.Send (CMD.Rich_enter, info, null);
		} else if (go == goldBtn.gameObject) {
			dicePanel.gameObject.SetActive (true);
		} else if (go == diceBtn.gameObject) {
			JsonData info = new JsonData();
			info["id"] = 0;
			Socket.Send(CMD.Rich_play, info, null);
		}else if(onceBtn.gameObject == go){
			main.showIndexPanel();
			main.playIndexMusic();
			main.hideMystery ();
			onceCheck ();
		}
	}

	/// <summary>
	/// Resets the round counter and starts the chain checkOnce, then sendDice, then sendPlay, then
	/// checkOnce again, with each step 0.2 s after the last.
	/// </summary>
	void onceCheck(){
		testCount = 0;
		Invoke ("checkOnce", 0.2f);
	}

	/// <summary>
	/// Hides the event subpanels each round. While a battle is running it returns without
	/// rescheduling, which ends the chain.
	/// </summary>
	void checkOnce(){
		map.move = false;
		clickGamePanel.gameObject.SetActive (false);
		digPanel.gameObject.SetActive (false);
		monsterPanel.gameObject.SetActive (false);
		buffPanel.gameObject.SetActive (false);
		if (main.inBattle) {
			return;
		}
		testCount ++;
		// On the last cell with its event done, it offers to re-enter the same floor and stops
		// looping.
		if (Data.mystery.position + 1 == Data.mystery.total && Data.mystery.done == 1) {
			Dialog.show(Manager.Language.GetString("MysteryPanel.checkOnce.Dialog.title",string.Empty), 
			            string.Format(Manager.Language.GetString("MysteryPanel.checkOnce.Dialog",string.Empty), Data.mystery.now.name), 
			            (flag) => {
				JsonData info = new JsonData();			
				info["id"] = Data.mystery.now.id;
				Socket.Send(CMD.Rich_enter, info, null);
			}, 1);
			return;
		}
		// testCount is incremented before this check, so counts 1 to 11 trigger a roll and the
		// chain stops on the twelfth check.
		if (testCount < maxCount) {
			Invoke ("sendDice", 0.2f);
		}
	}

	private void sendDice(){
		JsonData info = new JsonData ();
		info["id"] = 0;
		Socket.Send(CMD.Rich_play, info, null);
		Invoke ("sendPlay", 0.2f);
	}

	private void sendPlay(){
		JsonData info = new JsonData ();
		info["params"] = 322;
		Socket.Send(CMD.Rich_event, info, null);
		Invoke ("checkOnce", 0.2f);
	}

	const int maxCount = 12;
	/// <summary>
	/// show also reads this: 0 means its end-of-floor dialog moves to the next floor id, and any
	/// other value means it re-enters the same floor.
	/// </summary>
	int testCount;

	private void onEventCallBack(JsonData msg)
	{
		Data.mystery.initData(msg["data"]);
		// Cost of the next paid roll comes from the DungeonPlayList entry keyed payUsed + 1. For
		// example, with payUsed 2 it uses entry 3. With no entry, fallback text is shown.
		dungeon_play dPlay = (dungeon_play) Cache.DungeonPlayList[Data.mystery.payUsed + 1];
		if (dPlay != null) {
			ResInfo resInfo = ResInfo.str2info(dPlay.cost);
			goldTxt.text = resInfo.num + string.Empty;
		} else {
			goldTxt.text = Manager.Language.GetString("MysteryPanel.goldTxt",string.Empty);
		}
		checkState ();
	}

	private void onPlayCallBack(JsonData msg)
	{
		Data.mystery.initData(msg["data"]);
		// point is the rolled value, and it becomes the final face of the dice animation.
		showDiceMovie(Data.mystery.point);

		checkRecover();
		diceTxt.text = string.Format(Manager.Language.GetString("MysteryPanel.diceTxt",string.Empty), Data.bag.getItemCount(dungeon_dice_item.value));
	}

	private void onAutoCallBack(JsonData msg){
		// Saved before initData overwrites the position, so autoPanel can replay the movement from
		// where the party stood.
		int oldposition = Data.mystery.position;
		Data.mystery.initData (msg ["data"]);
		Data.mystery.initAutoInfo ();
		autoPanel.show (oldposition);	
	}

	private void onInfoCallBack(JsonData msg) {
		Data.mystery.initData(msg["data"]);
		// The map background and the full redraw both depend on Data.mystery.now, which this init
		// refreshes.
		Data.mystery.init();

		map.initMap(Data.mystery.now.background);

		show();
		if (needAutoPlay) {
			// Autoplay continues only if free rolls plus dice items in the bag are above zero.
			if (Data.mystery.num + Data.bag.getItemCount(dungeon_dice_item.value) > 0) {
				autoReportPanel.gameObject.SetActive(false);
				Socket.Send(CMD.Rich_autoplay, null, null);
			} else {
				autoPanel.gameObject.SetActive(false);
				autoReportPanel.gameObject.SetActive(false);
				Tip.show(Manager.Language.GetString("MysteryPanel.onInfoCallBack.tip",string.Empty), 20);
			}
			needAutoPlay = false;
		}
	}

	private void onEnterCallBack(JsonData msg) {
		onInfoCallBack(msg);

		showStartMovie();
	}

	private void updateCoin (object value)
	{
		// coin is cast to long while gold and ticket are cast to int. The bound values must arrive
		// boxed as those exact types, or the cast throws InvalidCastException.
		coinTxt.text = string.Empty + StringUtil.formatCount((long)value);
	}

	private void updateGold (object value)
	{
		moneyTxt1.text = string.Empty + StringUtil.formatCount((int)value);
	}

	private void updateTicket (object value)
	{
		moneyTxt2.text = string.Empty + StringUtil.formatCount((int)value);
	}

	public void show() {
		// When the last cell is reached and its event is done, a dialog replaces the redraw and
		// the method returns early.
		if (Data.mystery.position + 1 == Data.mystery.total && Data.mystery.done == 1) {
			Dialog.show(Manager.Language.GetString("MysteryPanel.Dialog.title",string.Empty), 
			            string.Format(Manager.Language.GetString("MysteryPanel.show.Dialog",string.Empty), Data.mystery.now.name), 
			            (flag) => {
				JsonData info = new JsonData();
				if (testCount == 0) {
					info["id"] = Data.mystery.now.id + 1;
				} else {
					info["id"] = Data.mystery.now.id;
				}
				Socket.Send(CMD.Rich_enter, info, null);
			}, 1);
			return;
		}
		checkState();

		// All five avatars are hidden first, then up to five heroes from fightList are shown in
		// its enumeration order.
		for (int i = 0; i < 5; i++) {
			((BaseAvatar)avatarList[i]).gameObject.SetActive(false);
		}

		if (Data.hero.fightList != null) {
			int num = 0;
			foreach (DictionaryEntry de in Data.hero.fightList) {
				BaseAvatar avatar = (BaseAvatar)avatarList[num];
				avatar.gameObject.SetActive(true);
				HeroInfo heroInfo = (HeroInfo)de.Value;
				avatar.show(heroInfo.mod);
				avatar.changeState = BaseAvatar.Action.stand;
				num ++;
				if (num >= 5) {
					break;
				}
			}

			avatarGrid.Reposition ();
		}

		dungeon dungeonInfo = Data.mystery.now;
		nameTxt.text = dungeonInfo.name;

		// Each reward string is parsed into an item. Its prams are split on "-", and the first two
		// parts fill the description, so every prams value needs at least two parts.
		ItemInfo item1 = ResInfo.str2item(dungeonInfo.stone_res_1);
		ItemInfo item2 = ResInfo.str2item(dungeonInfo.stone_res_2);
		ItemInfo item3 = ResInfo.str2item(dungeonInfo.stone_res_3);
		string[] _params1 = StringUtil.Split(item1.prams, "-");
		string[] _params2 = StringUtil.Split(item2.prams, "-");
		string[] _params3 = StringUtil.Split(item3.prams, "-");
		descTxt1.text = string.Format(Manager.Language.GetString("MysteryPanel.descTxt",string.Empty), ItemConstants.getColorNameByQuality(item1), _params1[0], _params1[1]);
		descTxt2.text = string.Format(Manager.Language.GetString("MysteryPanel.descTxt",string.Empty), ItemConstants.getColorNameByQuality(item2), _params2[0], _params2[1]);
		descTxt3.text = string.Format(Manager.Language.GetString("MysteryPanel.descTxt",string.Empty), ItemConstants.getColorNameByQuality(item3), _params3[0], _params3[1]);

		showPercent();
		// Progress bar fill is position / (total - 1). For example, position 3 of total 7 gives
		// 0.5, and the last cell gives 1.
		per.fillAmount = Data.mystery.position / (Data.mystery.total - 1.0f);

		dungeon_play dPlay = (dungeon_play) Cache.DungeonPlayList[Data.mystery.payUsed + 1];
		if (dPlay != null) {
			ResInfo resInfo = ResInfo.str2info(dPlay.cost);
			goldTxt.text = resInfo.num + string.Empty;
		} else {
			goldTxt.text = Manager.Language.GetString("MysteryPanel.goldTxt",string.Empty);
		}

		if (recover_time == null) {
			recover_time = (setting_info)Cache.SettingInfo["rich_num_recover_time"];
			default_num = (setting_info)Cache.SettingInfo["rich_default_num"];
			dungeon_dice_item = (setting_info)Cache.SettingInfo["dungeon_dice_item"];
		}

		diceTxt.text = string.Format(Manager.Language.GetString("MysteryPanel.diceTxt",string.Empty), Data.bag.getItemCount(dungeon_dice_item.value));
		// Cancelling before InvokeRepeating keeps repeated show calls from stacking one-second
		// timers.
		CancelInvoke("checkRecover");
		InvokeRepeating ("checkRecover", 1, 1);
		checkRecover ();
		events.show();

		// Starts the current cell's event if it is not yet done, which covers re-entering in the
		// middle of an event.
		checkDone();

		// The floor guide is shown once per first visit, and then the flag is cleared locally.
		if (Data.mystery.first == 1) {
			main.gameGuide.checkShow("secret:" + dungeonInfo.id);
			Data.mystery.first = 0;
		}

		dungeon_auto_level = (setting_info)Cache.SettingInfo["dungeon_auto_level"];
		// The auto and quick-auto buttons appear only from the role levels set in the
		// dungeon_auto_level and dungeon_fast_level settings.
		autoBtn.SetActive(Data.role.level >= Convert.ToInt32(dungeon_auto_level.value));

		dungeon_fast_level = (setting_info)Cache.SettingInfo["dungeon_fast_level"];
		quickAutoBtn.SetActive(Data.role.level >= Convert.ToInt32(dungeon_fast_level.value));
	}

	/// <summary>
	/// Shows the buff icon for a positive hp_per effect and the debuff icon for a negative one, and
	/// hides it for zero or no effects.
	/// </summary>
	private void checkState() {
		if (state.gameObject == null) {
			return;
		}
		state.gameObject.SetActive(Data.mystery.effect != null && Data.mystery.effect.Count != 0);
		if (Data.mystery.effect != null && Data.mystery.effect.Count != 0) {
			int value = (int)Data.mystery.effect["hp_per"];
			if (value > 0) {
				state.spriteName = "gainicon";
			} else if (value < 0) {
				state.spriteName = "weakicon";
			} else {
				state.gameObject.SetActive(false);
			}
		}
	}

	private void showMoveEvent() {
		if (!map.move) {
			// Steps to walk are the new position minus the old one. For example, moving from 2 to
			// 5 gives 3.
			int n = Data.mystery.position - Data.mystery.oldposition;
			events.moveEvent(n, () =>	{
				for (int i = 0; i < avatarList.Count; i++) {
					BaseAvatar avatar = (BaseAvatar)avatarList[i];
					avatar.changeState = BaseAvatar.Action.stand;
					avatar.showEmotion(BaseAvatar.Face.Exclamationmark);
				}
				// Movement ends here. Avatars stand, the percent label updates, and the event
				// panel opens 0.5 s later.
				map.move = false;
				showPercent();
				Invoke("showEventPanel", 0.5f);
			});

			// Set after moveEvent has started, and cleared only in its completion callback.
			map.move = true;
			for (int i = 0; i < avatarList.Count; i++) {
				BaseAvatar avatar = (BaseAvatar)avatarList[i];
				avatar.changeState = BaseAvatar.Action.walk;
			}
		}
	}

	private void showEventPanel() {
		events.mapEvent.gameObject.SetActive(false);
		// Re-enables the controls that showDiceMovie disabled, then runs the event on the new
		// cell.
		goldBtn.isEnabled = diceBtn.isEnabled = true;
		dungeon_play dPlay = (dungeon_play) Cache.DungeonPlayList[Data.mystery.payUsed + 1];
		leftBtn.SetActive(true);
		RightBtn.SetActive (true);
		returnBtn.isEnabled = true;
		checkDone();
	}

	private void showDiceMovie(int count) {
		leftBtn.SetActive(false);
		RightBtn.SetActive (false);
		// Controls stay disabled from the start of the roll until showEventPanel, which keeps a
		// second roll or a floor change out of the animation.
		goldBtn.isEnabled = diceBtn.isEnabled = false;
		returnBtn.isEnabled = false;
		black.gameObject.SetActive(true);
		diceMovie.gameObject.SetActive(true);
		diceMovie.enabled = true;
		diceMovie.ResetToBeginning();
		diceMovie.Play();
		// Flickers random faces every 0.1 s until the pop tween finishes.
		InvokeRepeating("showDownDice", 0.1f, 0.1f);
		TweenPosition pop = diceMovie.GetComponent<TweenPosition>();
		pop.ResetToBeginning();
		pop.PlayForward();
		// The true argument makes this handler one-shot, so handlers do not pile up across rolls.
		// On finish it freezes the faces on the rolled value and hides the dice after 0.3 s.
		EventDelegate.Add(pop.onFinished, delegate() {
			if (diceMovie.isPlaying) {
				diceMovie.Pause();
			}
			CancelInvoke("showDownDice");
			UISprite sp = diceMovie.GetComponent<UISprite>();
			sp.spriteName = "DiceStop" + count;
			diceImage1.spriteName = "Dice" + count;
			diceImage2.spriteName = "Dice" + count;
			sp.MakePixelPerfect();
			Invoke("hideDice", 0.3f);
		}, true);
	}

	private void showDownDice() {
		// Range with int arguments excludes the upper bound, so this gives 1 to 6.
		diceImage1.spriteName = "Dice" + UnityEngine.Random.Range(1, 7);
		diceImage2.spriteName = diceImage1.spriteName;
	}

	private void hideDice() {
		diceMovie.gameObject.SetActive(false);
		black.gameObject.SetActive(false);
		showMoveEvent();
	}

	/// <summary>
	/// Acts only while the current cell's event is not done. Ids 0, 1 and 2 are handled first: 0
	/// answers the server at once with params 0, 1 opens digging and 2 opens a monster. Any other
	/// id is dispatched by event type.
	/// </summary>
	private void checkDone() {
		if (Data.mystery.done == 0) {
			dungeon_event devent = (dungeon_event)Data.mystery.eventList[Data.mystery.position];
			if (devent.id == 0) {
				for (int i = 0; i < avatarList.Count; i++) {
					BaseAvatar avatar = (BaseAvatar)avatarList[i];
					avatar.showEmotion(BaseAvatar.Face.dian);
				}
				JsonData info = new JsonData();
				info["params"] = 0;
				Socket.Send(CMD.Rich_event, info, null);
			} else if (devent.id == 1) {
				digPanel.show(devent);
			} else if (devent.id == 2) {
				monsterPanel.show(devent);
			} else {
				if (devent.type == (int)MysteryEvent.monster) {
					monsterPanel.show(devent);
				} else if (devent.type == (int)MysteryEvent.talk) {
					main.showTalkPanel (devent.event_des, devent.model_left, devent.model, delegate() {
						JsonData info = new JsonData();
						info["params"] = 0;
						Socket.Send(CMD.Rich_event, info, null);
					});
				} else if (devent.type == (int)MysteryEvent.gift) {
					givePanel.show(devent);
				} else if (devent.type == (int)MysteryEvent.caravan) {
					caravanPanel.show(devent);
				} else if (devent.type == (int)MysteryEvent.buff) {
					buffPanel.show(devent);
				} else if (devent.type == (int)MysteryEvent.clickgame || devent.type == (int)MysteryEvent.nullgame) {
					clickGamePanel.show(devent);
				} else {
					// An unrecognized event type is answered with params 0, the same as id 0, so
					// the board does not stall.
					JsonData info = new JsonData();
					info["params"] = 0;
					Socket.Send(CMD.Rich_event, info, null);
				}
			}
		}
	}

	public void checkRecover() {
		// count is the number of rolls still recovering, found as ceil(remaining seconds /
		// recovery interval). For example, with 1300 s left and a 600 s interval, 2.17 rounds up
		// to 3.
		int count = (int)(Mathf.Ceil ((Data.mystery.expireTime - Data.role.local_time) / (float)Convert.ToInt32 (recover_time.value)));
		count = Data.mystery.expireTime > Data.role.local_time ? count : 0;
		// Available rolls are the default minus those still recovering, clamped at 0. With a
		// default of 10 and count 3 this gives 7.
		int num = Convert.ToInt32 (default_num.value) - count;
		num = num > 0 ? num : 0;
		diceNum.text = string.Empty + num;

		// The role's rich value is updated only when num is 10 or less.
		if(num<=10){
			Data.role.update ("rich", num);
		}

		// When rolls are full or the expiry time has passed, the countdown is cleared and the
		// default count is shown.
		if (num == Convert.ToInt32 (default_num.value) || Data.role.local_time - Data.mystery.expireTime > 0) {
			CDTxt.text = string.Empty;
			diceNum.text = string.Empty + Convert.ToInt32 (default_num.value);
		} else {
			// Seconds until the next roll refills. In the example above, 1300 % 600 gives 100.
			int elapsedTime = (Data.mystery.expireTime - Data.role.local_time) % Convert.ToInt32 (recover_time.value);
			int tmp = elapsedTime;
			
			CDTxt.text = StringUtil.timeFormat(tmp, false, false);
		}
	}

	public void showPercent() {
		// Rounds to two decimals through a string round trip before scaling. For example, position
		// 1 of total 4 gives 0.333, then 0.33, shown as 33.
		float p = (float)Data.mystery.position / (float)(Data.mystery.total - 1);
		p = float.Parse(p.ToString("#0.00"));
		percentTxt.text = string.Format(Manager.Language.GetString("MysteryPanel.percentTxt",string.Empty), p * 100);
	}

	public void enter(int id) {
		// Id 0 fetches the current dungeon state, and any other id enters that floor.
		if (id == 0) {
			Socket.Send(CMD.Rich_getinfo, null, null);
		} else {
			JsonData info = new JsonData ();
			info ["id"] = id;
			Socket.Send (CMD.Rich_enter, info, null);
		}
	}

	private void showStartMovie() {
		startCount ++;
		// Skips the first call and any call made while the transition is still showing.
		if (startCount == 1 || shading.activeSelf) {
			return;
		}
		shading.SetActive (true);
		leftImage.SetActive (true);
		floorTxt.text = Data.mystery.now.id +"";
		//分为收缩开启三部分
		TweenScale ts = shading.GetComponent<TweenScale> ();
		ts.delay = 0;
		ts.duration = 0.3f;				
		ts.from = new Vector2 (1, 0.01f);
		ts.to = new Vector2 (1, 1);
		ts.ResetToBeginning ();
		ts.PlayForward ();
		ts.ignoreTimeScale = false;		
		EventDelegate.Add (ts.onFinished, delegate() {
			ts.delay = 1;
			ts.duration = 0.3f;			
			ts.from = new Vector2 (1, 1);
			ts.to = new Vector2 (1, 0.01f);
			ts.ignoreTimeScale = false;
			ts.ResetToBeginning ();
			ts.PlayForward ();
			EventDelegate.Add(ts.onFinished,delegate() {
				shading.SetActive (false);
				leftImage.SetActive (false);
			},true);					
		}, true);
		//左右布片
		TweenPosition tp1 = leftImage.GetComponent<TweenPosition>();
		// The side image slides in from x = -500 to 0.
		tp1.delay = 0;
		tp1.duration = 0.3f;		
		tp1.from = new Vector2(-500, 0);
		tp1.to = new Vector2(0, 0);
		tp1.ResetToBeginning();
		tp1.PlayForward();
		tp1.ignoreTimeScale = false;		
		// This handler hangs on the shading tween's finish, not the slide's, so the slide-out to x
		// = 500 starts with the shading's 1 s hold.
		EventDelegate.Add(ts.onFinished, delegate() {
			tp1.delay = 1;
			tp1.duration = 0.3f;			
			tp1.from = new Vector2(0, 0);
			tp1.to = new Vector2(500, 0);
			tp1.ResetToBeginning();
			tp1.PlayForward();
		}, true);
	}
}
