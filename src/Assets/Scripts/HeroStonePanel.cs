/*
 * Shows the heroes in the fighting line-up and lets the player fill five stone slots to raise the
 * selected hero's wake level, or later its skill level. It sends requests through Socket commands,
 * and the server's replies redraw the panel. OnEnable registers the reply handlers, asks for stone
 * data and fills the fifteen hero slots through show. showSelectInfo stores the chosen hero,
 * builds its skill list and stars, then calls showStoneInfo. showStoneInfo works out the mode in
 * done, fills the five slots and renames each slot's parent to state0, state1 or state2 plus its
 * index. onBoxClick reads that name to choose which sub-panel to open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;
using LitJson;
public class HeroStonePanel : BaseMonoBehaviour
{

	
	public BaseAvatar avatar;
	public SkillBox skillBox;
	public UIGrid skillGrid;
	public UIGrid starGrid;
	public UIButton starBtn;
	public UIButton autoBtn;
	public UIButton skillBtn;
	/// <summary>
	/// Star sprites for slots 1 to 5, stored at indexes 0 to 4; starBoxList and starEffectList use
	/// the same indexes.
	/// </summary>
	private ArrayList starList;
	private ArrayList starBoxList;
	private ArrayList starEffectList;
	public ItemBox box1;
	public ItemBox box2;
	public ItemBox box3;
	public ItemBox box4;
	public ItemBox box5;
	
	public GameObject full;
	public GameObject heroBlack;
	public UISpriteAnimation heroEffect;
	public UISpriteAnimation skillEffect;
	
	/// <summary>
	/// The five box, tip, count, name and effect tables are keyed by slot number 1 to 5, not 0 to
	/// 4, and are filled once in Awake.
	/// </summary>
	private Hashtable boxList;
	private Hashtable boxTipList;
	private Hashtable boxCountList;
	private Hashtable boxNameList;
	private Hashtable boxEffectList;
	/// <summary>
	/// Maps slot number to the ItemInfo that slot requires. It is rebuilt only when done is 0 or 1.
	/// </summary>
	private Hashtable wakeItemList;
	public HerotSoneSuccessPanel success;
	public HeroStoneSuccess2Panel success2;
	public HeroSkillSuccessPanel skillUp;
	public HeroStoneWakePanel wakePanel;
	public HeroStoneMergyPanel mergyPanel;
	/// <summary>
	/// Set only by showSelectInfo. onClick, showStoneInfo and showSkillInfo read it without a null
	/// check, so a hero must be selected before they run.
	/// </summary>
	private HeroInfo _selectInfo;
	private HeroStoneItem _selectItem;
	
	public UILabel skillNameTxt;
	public UILabel skillTxt;
	public UILabel cpiTxt;
	public UILabel skillUpTxt;
	
	public UILabel boxTip1;
	public UILabel boxTip2;
	public UILabel boxTip3;
	public UILabel boxTip4;
	public UILabel boxTip5;
	
	public UILabel boxCount1;
	public UILabel boxCount2;
	public UILabel boxCount3;
	public UILabel boxCount4;
	public UILabel boxCount5;
	
	public UILabel boxName1;
	public UILabel boxName2;
	public UILabel boxName3;
	public UILabel boxName4;
	public UILabel boxName5;
	
	public UILabel nextQualityTxt;
	
	private UILabel starBtnTxt;
	private UILabel autoBtnTxt;
	private UILabel skillBtnTxt;
	private UILabel defaultTxt;
	private UILabel heroBlackTxt;
	
	/// <summary>
	/// Mode set by showStoneInfo. It is 0 when a next wake level exists, 1 when there is none, and
	/// 2 when skill_level has reached level_up_num, which overrides 1. onClick and onBoxClick
	/// branch on it.
	/// </summary>
	public int done = 0;
	void InitPanel ()
	{
		starBtnTxt = starBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		autoBtnTxt = autoBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		skillBtnTxt = skillBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		defaultTxt = transform.FindChild ("hbg/bgDown/txt").GetComponent<UILabel> ();
		heroBlackTxt = heroBlack.transform.FindChild ("txt").GetComponent<UILabel> ();
		// The labels are found first, because InitDefaultUIlabel writes into them.
		InitDefaultUIlabel ();
	}

	void InitDefaultUIlabel ()
	{
		starBtnTxt.text = Manager.Language.GetString ("HeroStonePanel.starBtnTxt", string.Empty);
		autoBtnTxt.text = Manager.Language.GetString ("HeroStonePanel.autoBtnTxt", string.Empty);
		skillBtnTxt.text = Manager.Language.GetString ("HeroStonePanel.skillBtnTxt", string.Empty);
		defaultTxt.text = Manager.Language.GetString ("HeroStonePanel.defaultTxt", string.Empty);
		heroBlackTxt.text = Manager.Language.GetString ("HeroStonePanel.heroBlackTxt", string.Empty);
	}

	public void Awake ()
	{
		InitPanel ();
		wakeItemList = new Hashtable ();
		starList = new ArrayList ();
		starBoxList = new ArrayList ();
		starEffectList = new ArrayList ();
		boxEffectList = new Hashtable ();

		// Each pass collects star number i and its effects by path, so every starGray1..5 and
		// Box1..5 child must exist in the prefab.
		for (int i=1; i<=5; i++) {
			GameObject getStar = transform.FindChild ("hbg/bgDown/Grid/starGray" + i + "/star").gameObject;
			starList.Add (getStar);

			GameObject getStarBox = transform.FindChild ("hbg/bgDown/Grid/starGray" + i).gameObject;
			starBoxList.Add (getStarBox);

			UISpriteAnimation starEffect = transform.FindChild ("hbg/bgDown/Grid/starGray" + i + "/starUpEffect").gameObject.GetComponent<UISpriteAnimation> ();
			starEffectList.Add (starEffect);

			UISpriteAnimation getStoneEffect = transform.FindChild ("hbg/bgDown/Box" + i + "/getStoneEffect").gameObject.GetComponent<UISpriteAnimation> ();
			boxEffectList.Add (i, getStoneEffect);
		}
		boxList = new Hashtable ();
		boxList.Add (1, box1);
		boxList.Add (2, box2);
		boxList.Add (3, box3);
		boxList.Add (4, box4);
		boxList.Add (5, box5);
		
		boxTipList = new Hashtable ();
		boxTipList.Add (1, boxTip1);
		boxTipList.Add (2, boxTip2);
		boxTipList.Add (3, boxTip3);
		boxTipList.Add (4, boxTip4);
		boxTipList.Add (5, boxTip5);
		
		boxCountList = new Hashtable ();
		boxCountList.Add (1, boxCount1);
		boxCountList.Add (2, boxCount2);
		boxCountList.Add (3, boxCount3);
		boxCountList.Add (4, boxCount4);
		boxCountList.Add (5, boxCount5);
		
		boxNameList = new Hashtable ();
		boxNameList.Add (1, boxName1);
		boxNameList.Add (2, boxName2);
		boxNameList.Add (3, boxName3);
		boxNameList.Add (4, boxName4);
		boxNameList.Add (5, boxName5);
		
		for (int i=1; i<=5; i++) {
			ItemBox ibox = (ItemBox)boxList [i];
			// The click goes on the ItemBox's parent because showStoneInfo encodes the slot state
			// in that parent's name, and onBoxClick reads it.
			UIEventListener.Get (ibox.transform.parent.gameObject).onClick = onBoxClick;
		}
		
		UIEventListener.Get (starBtn.gameObject).onClick = onClick;
		UIEventListener.Get (autoBtn.gameObject).onClick = onClick;
		UIEventListener.Get (skillBtn.gameObject).onClick = onClick;
		
		// Stays hidden until showStoneInfo finds all five stones filled while done is 1.
		skillBtn.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Every request carries only the selected hero's pid. The auto button sends RoleWake_auto in
	/// mode 0 and RoleWake_autoSkill for any other value of done.
	/// </summary>
	private void onClick (GameObject go)
	{
		if (starBtn.gameObject == go) {
			JsonData OutJsonData = new JsonData ();
			OutJsonData ["pid"] = _selectInfo.pid;
			Socket.Send (CMD.RoleWake_start, OutJsonData);
		} else if (autoBtn.gameObject == go) {
			if (done == 0) {
				JsonData OutJsonData = new JsonData ();
				OutJsonData ["pid"] = _selectInfo.pid;
				Socket.Send (CMD.RoleWake_auto, OutJsonData);
			} else {
				JsonData OutJsonData = new JsonData ();
				OutJsonData ["pid"] = _selectInfo.pid;
				Socket.Send (CMD.RoleWake_autoSkill, OutJsonData);
			}
		} else if (skillBtn.gameObject == go) {
			JsonData OutJsonData = new JsonData ();
			OutJsonData ["pid"] = _selectInfo.pid;
			Socket.Send (CMD.RoleWake_upSkill, OutJsonData);
		}
	}
	/*
	 * 点击碎片确认是否觉醒
	 * 1、所有碎片到手---展示可以点击觉醒
	 * 2、缺少碎片但是背包中存在---展示一键使用
	 * 3、缺少碎片但是背包中不存在---展示一键融合
	 */
	private void onBoxClick (GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// While the full marker is showing, no slot opens a sub-panel.
		if (full.gameObject.activeSelf) {
			return;
		}
		if (go.name.IndexOf ("state0", StringComparison.Ordinal) != -1) { //融合界面
			// The name is "stateN" followed by the slot number, so Substring(6) skips the
			// six-character prefix; for example "state23" gives slot 3.
			int stoneIndex = Convert.ToInt32 (go.name.Substring (6));
			ItemInfo itemInfo = (ItemInfo)wakeItemList [stoneIndex];
			// For state0 and state2 alike, items with appraise 2 or lower open the wake panel
			// without the skill flag, and higher ones open the merge panel.
			if (itemInfo.baseInfo.appraise <= 2) {
				wakePanel.show (_selectInfo, itemInfo, stoneIndex, false);
			} else {
				mergyPanel.show (itemInfo);
			}
		} else if (go.name.IndexOf ("state1", StringComparison.Ordinal) != -1) { //觉醒界面
			int stoneIndex = Convert.ToInt32 (go.name.Substring (6));
			// Ready slots always open the wake panel, flagged when the panel is in skill mode
			// (done == 1).
			wakePanel.show (_selectInfo, (ItemInfo)wakeItemList [stoneIndex], stoneIndex, done == 1);
		} else if (go.name.IndexOf ("state2", StringComparison.Ordinal) != -1) { //融合界面
			int stoneIndex = Convert.ToInt32 (go.name.Substring (6));
			ItemInfo getItemInfo = (ItemInfo)wakeItemList [stoneIndex];
			if (getItemInfo.baseInfo.appraise <= 2) {
				wakePanel.show (_selectInfo, getItemInfo, stoneIndex, false);
			} else {
				mergyPanel.show (getItemInfo);
			}
		}
	}
	
	public void OnEnable ()
	{
		success.gameObject.SetActive (false);
		success2.gameObject.SetActive (false);
		// show is called before the callbacks are registered, so the first stone view relies on
		// the getinfo reply sent at the end of this block.
		show ();
		
		if (Socket) {
			Socket.addCallBack (CMD.RoleWake_getinfo, infoback);
			Socket.addCallBack (CMD.RoleWake_set, setback);
			Socket.addCallBack (CMD.RoleWake_start, startback);
			// The auto, setSkill and autoSkill replies share setback, and start and upSkill share
			// startback, so each pair redraws the same way.
			Socket.addCallBack (CMD.RoleWake_auto, setback);
			Socket.addCallBack (CMD.RoleWake_merge, setMerge);
			Socket.addCallBack (CMD.RoleWake_setSkill, setback);
			Socket.addCallBack (CMD.RoleWake_upSkill, startback);
			Socket.addCallBack (CMD.RoleWake_autoSkill, setback);
			// The reply arrives in infoback, which loads the stone data and redraws the slots.
			Socket.Send (CMD.RoleWake_getinfo);
			
			//新手引导
			BaseMonoBehaviour.main.gameGuide.bind (autoBtn.gameObject, new ArrayList () {
				70003,
				121005
			});
			BaseMonoBehaviour.main.gameGuide.bind (starBtn.gameObject, new ArrayList () {
				70004,
				121006
			});
		}
	}
	
	public void OnDisable ()
	{
		if (Socket != null) {
			Socket.removeCallBack (CMD.RoleWake_getinfo, infoback);
			Socket.removeCallBack (CMD.RoleWake_set, setback);
			Socket.removeCallBack (CMD.RoleWake_auto, setback);
			Socket.removeCallBack (CMD.RoleWake_start, startback);
			Socket.removeCallBack (CMD.RoleWake_merge, setMerge);
			Socket.removeCallBack (CMD.RoleWake_setSkill, setback);
			Socket.removeCallBack (CMD.RoleWake_upSkill, startback);
			Socket.removeCallBack (CMD.RoleWake_autoSkill, setback);
			
			//新手引导
			BaseMonoBehaviour.main.gameGuide.unbind (autoBtn.gameObject);
			BaseMonoBehaviour.main.gameGuide.unbind (starBtn.gameObject);
			
			Data.hero.stoneTip = 0;
		}
	}
	
	private void setMerge (JsonData msg)
	{
		showStoneInfo ();
	}
	
	private void startback (JsonData msg)
	{
		// Stone data is stored before the hero is looked up, so info already has the post-upgrade
		// wake and skill levels. An unknown pid ends the handler before any popup.
		HeroData.HeroStones stones = Data.hero.updateStone (msg ["data"]);
		HeroInfo info = Data.hero.getHeroInfo (stones.pid);
		if (info == null) {
			return;
		}
		BaseMonoBehaviour.main.checkHeroStone ();
		checkTip ();
		showSelectInfo (info, _selectItem);
		_selectItem.show (info);
		
		// Uses the current wake level, not wake_level + 1, to find the row describing the step
		// just reached.
		hero_awake wakeInfo = Cache.getWakeInfo (info.quality, info.wake_level, info.baseInfo.weapon_type);
		if (wakeInfo != null) {
			PropertyInfo skillPro = info.baseInfo.GetType ().GetProperty ("hero_skill_" + wakeInfo.open_skill);
			// By now showSelectInfo has set _selectInfo to info, so this tests the updated skill
			// level. Level 1 shows a wake-success popup, and higher levels show the skill-up
			// popup.
			if (_selectInfo.skill_level == 1) {
				if (skillPro != null) {
					Skill_info skillInfo = (Skill_info)Cache.SkillInfo [skillPro.GetValue (info.baseInfo, null)];
					success.show (skillInfo, info.getWakeLevel (), info.skill_level, info.atk);
				} else {
					// When the hero has no hero_skill_ property numbered by open_skill, the popup
					// instead uses the skill named by next_skill, together with the next star
					// step.
					skillPro = info.baseInfo.GetType ().GetProperty ("hero_skill_" + wakeInfo.next_skill);
					Skill_info skillInfo = (Skill_info)Cache.SkillInfo [skillPro.GetValue (info.baseInfo, null)];
					success2.show (skillInfo, wakeInfo.star_step + 1, info.getWakeLevel (), info.skill_level, info.atk);
				}
			} else {
				skillUp.show (info.skill_level);
			}
		}
		
		//星星爆炸
		showStarMovie ();
	}

	private void setback (JsonData msg)
	{
		// Redraws slots and tips for the hero named in the reply, but shows no popup and no
		// animation.
		BaseMonoBehaviour.main.checkHeroStone ();
		checkTip ();
		HeroData.HeroStones stones = Data.hero.updateStone (msg ["data"]);
		HeroInfo info = Data.hero.getHeroInfo (stones.pid);
		showSelectInfo (info, _selectItem);
	}

	private void showStarMovie ()
	{
		heroEffect.gameObject.SetActive (true);
		heroEffect.ResetToBeginning ();
		heroEffect.Play ();
		// The finish handlers are cleared before one is added, so replaying the animation does not
		// pile up callbacks.
		heroEffect.onFinished.Clear ();
		EventDelegate.Add (heroEffect.onFinished, delegate() {
			heroEffect.gameObject.SetActive (false);
		});
		
		// skillUpTxt is visible only in skill mode, so that mode plays the skill effect instead of
		// a star effect.
		if (skillUpTxt.gameObject.activeSelf) {
			skillEffect.gameObject.SetActive (true);
			skillEffect.ResetToBeginning ();
			skillEffect.Play ();
			skillEffect.onFinished.Clear ();
			EventDelegate.Add (skillEffect.onFinished, delegate() {
				skillEffect.gameObject.SetActive (false);
			});
		} else {
			for (int i=0; i<starBoxList.Count; i++) {
				GameObject star = (GameObject)starList [i];
				if (!star.gameObject.activeSelf) {
					// The first hidden star marks the wake level, and the effect plays on the star
					// just before it. For example, at wake level 3, stars 0 to 2 are lit, the
					// first hidden star is 3, and effect 2 plays. If star 0 is hidden or all stars
					// are lit, no effect plays.
					UISpriteAnimation starEffect = i > 0 ? (UISpriteAnimation)starEffectList [i - 1] : null;
					if (starEffect) {
						starEffect.ResetToBeginning ();
						starEffect.Play ();
					}
					break;
				}
			}
			starGrid.Reposition ();	
		}
	}

	private void infoback (JsonData msg)
	{
		Data.hero.initStone (msg ["data"]);
		showStoneInfo ();
	}
	
	//信息展示,
	private void showStoneInfo ()
	{
		// Both overlays are cleared first, so a hero without stone data shows neither.
		heroBlack.SetActive (false);
		HeroData.HeroStones stones = Data.hero.getHeroStone (_selectInfo.pid);
		full.SetActive (false);
		if (stones == null) {
			return;
		}
		wakeItemList.Clear ();
		int stoneTotal = 0;
		// A null result here means no next wake level, which switches the panel into skill mode
		// below.
		hero_awake wakeInfo = Cache.getWakeInfo (_selectInfo.quality, _selectInfo.wake_level + 1, _selectInfo.baseInfo.weapon_type);

		done = 0;

		hero_awake_level wakeLevelInfo = Cache.getWakeLevelInfo (_selectInfo.quality, _selectInfo.baseInfo.weapon_type);

		HeroData.Stones showIcons = stones.stones;
		starGrid.gameObject.SetActive (true);
		skillUpTxt.gameObject.SetActive (false);
		
		//是否是普通模式或者大师模式
		if (wakeInfo == null) {
			done = 1;
		}
		
		//如果按到最高等级
		if (stones.skill_level >= wakeLevelInfo.level_up_num) {
			done = 2;
			if (!full.activeSelf) {
				full.SetActive (true);
			}
		}
		
		//大师模式---
		if (done == 1) {
			//普通武将没满级
			//大师武将 或者满级
			if (_selectInfo.master != 1) {
				// Skill mode swaps in the two-argument wake row and the skill_slot stones, and
				// hides the star grid.
				wakeInfo = Cache.getWakeInfo (_selectInfo.quality, _selectInfo.baseInfo.weapon_type);
				showIcons = stones.skill_slot;
				starGrid.gameObject.SetActive (false);
				if (full.activeSelf) {
					skillUpTxt.text = Manager.Language.GetString ("HeroStonePanel.skillUpTxt", string.Empty); 	
				} else {
					// The line reads, for example, "Lv.3 → Lv.4", with the arrow coloured by an
					// NGUI colour tag.
					skillUpTxt.text = "Lv." + _selectInfo.skill_level + " [00ff00]→[-] Lv." + (_selectInfo.skill_level + 1);
				}
				skillUpTxt.gameObject.SetActive (true);
			} else {
				//超级大师处理
				heroBlack.SetActive (true);
				// Masters with master == 1 get the black overlay. Below role quality 8, the name
				// of the next formation is read from TreasureFormationList, keyed by quality - 1.
				if (Data.role.quality >= 8) { //满级
					nextQualityTxt.gameObject.SetActive (false);
				} else {
					nextQualityTxt.gameObject.SetActive (true);
					treasure_formation info = (treasure_formation)Cache.TreasureFormationList [Data.role.quality - 1];
					nextQualityTxt.text = string.Format (Manager.Language.GetString ("HeroStonePanel.nextQualityTxt", string.Empty), info.name);
				}
			}
		}

		if (showIcons == null) {
			// With an empty Stones object, s1 to s5 read as empty, so every slot draws as missing.
			showIcons = new HeroData.Stones ();
		}
		
		for (int i=1; i<=5; i++) {
			// Each slot's item id is read by reflection from the property named s1 to s5, which
			// must exist and be a string.
			PropertyInfo skillPro = showIcons.GetType ().GetProperty ("s" + i);
			string itemid = (string)skillPro.GetValue (showIcons, null);
			ItemBox ibox = (ItemBox)boxList [i];
			UILabel boxTip = (UILabel)boxTipList [i];
			UILabel boxCount = (UILabel)boxCountList [i];
			UILabel boxName = (UILabel)boxNameList [i];
			if (string.IsNullOrEmpty (itemid)) { //如果没有
				ibox.gameObject.SetActive (false);
				boxTip.gameObject.SetActive (true);
				boxCount.gameObject.SetActive (true);
			} else {
				// A box that was hidden and now has an item plays the get-stone effect once; boxes
				// already shown do not replay it.
				if (!ibox.gameObject.activeSelf) { //如果没出现过
					UISpriteAnimation getStoneEffect = (UISpriteAnimation)boxEffectList [i];
					
					getStoneEffect.gameObject.SetActive (true);
					getStoneEffect.ResetToBeginning ();
					getStoneEffect.Play ();
					getStoneEffect.onFinished.Clear ();
					EventDelegate.Add (getStoneEffect.onFinished, delegate() {
						getStoneEffect.gameObject.SetActive (false);
					});
				}				
				boxCount.gameObject.SetActive (false);
				ibox.gameObject.SetActive (true);
				ibox.show (ItemInfo.createItemInfoByBaseId (itemid, 1), false);
				stoneTotal++;
			}
			
			//点击碎片的选项进行判断
			if (done == 0) {
				if (wakeInfo == null) {
					// Returning here leaves the remaining slots and the three buttons at the end
					// as they were.
					return;
				}
				PropertyInfo pro = wakeInfo.GetType ().GetProperty ("stone_" + i);
				string info = (string)pro.GetValue (wakeInfo, null);
				// The required item comes from the wake row's stone_i string. Its count is shown
				// as "have/need", green when the slot is usable and white otherwise.
				ItemInfo getItemInfo = ResInfo.str2item (info);
				wakeItemList.Add (i, getItemInfo); //记录需求道具的key和id信息

				// A slot becomes state1 (ready) only if it is empty and the bag holds the needed
				// count. It becomes state2 (mergeable) if the bag can merge three times the count
				// and coin exceeds 100000. Filled slots fall through to state0.
				if (!ibox.gameObject.activeSelf && Data.bag.getItemHas (getItemInfo.sysid, getItemInfo.num)) {
					boxTip.text = Manager.Language.GetString ("HeroStonePanel.boxTip.state1", string.Empty);
					ibox.transform.parent.name = "state1" + i;
					boxCount.text = "[00ff00]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				} else if (!ibox.gameObject.activeSelf && Data.bag.getItemMergy (getItemInfo.sysid, getItemInfo.num * 3L) && Data.role.coin > 100000L) {
					boxTip.text = Manager.Language.GetString ("HeroStonePanel.boxTip.state2", string.Empty);
					ibox.transform.parent.name = "state2" + i;
					boxCount.text = "[00ff00]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				} else {
					boxTip.gameObject.SetActive (false);
					ibox.transform.parent.name = "state0" + i;
					boxCount.text = "[ffffff]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				}
				boxName.text = ItemConstants.getColorNameByQuality (getItemInfo);
				
			} else if (done == 1) { //大师模式
				if (wakeInfo == null) {
					return;
				}
				PropertyInfo pro = wakeInfo.GetType ().GetProperty ("stone_" + i);
				string info = (string)pro.GetValue (wakeInfo, null);
				ItemInfo getItemInfo = ResInfo.str2item (info);
				hero_awake_skill_level levelInfo = (hero_awake_skill_level)Cache.HeroAwakeSkillLevelList [_selectInfo.skill_level];
				// The requirement scales with the skill level's multiplier. For example, a base
				// need of 2 with multi 3 needs 6, and the merge check then asks for 18. Unlike
				// mode 0, no coin test applies.
				getItemInfo.num = getItemInfo.num * levelInfo.multi;
				wakeItemList.Add (i, getItemInfo);
				if (!ibox.gameObject.activeSelf && Data.bag.getItemHas (getItemInfo.sysid, getItemInfo.num)) {
					boxTip.text = Manager.Language.GetString ("HeroStonePanel.boxTip.state1", string.Empty);
					ibox.transform.parent.name = "state1" + i;
					
					boxCount.text = "[00ff00]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				} else if (!ibox.gameObject.activeSelf && Data.bag.getItemMergy (getItemInfo.sysid, getItemInfo.num * 3L)) {
					boxTip.text = Manager.Language.GetString ("HeroStonePanel.boxTip.state2", string.Empty);
					ibox.transform.parent.name = "state2" + i;
					
					boxCount.text = "[00ff00]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				} else {
					boxTip.gameObject.SetActive (false);
					ibox.transform.parent.name = "state0" + i;
					boxCount.text = "[ffffff]" + Data.bag.getItemCount (getItemInfo.sysid) + "/" + getItemInfo.num + "[-]";
				}
				boxName.text = ItemConstants.getColorNameByQuality (getItemInfo);
			} else if (done == 2) {				
				boxName.text = string.Empty;
				boxTip.gameObject.SetActive (false);
				boxCount.gameObject.SetActive (false);
			}
		}
		// The wake button needs all five stones in mode 0, and the skill button needs all five in
		// mode 1. The auto button shows whenever any slot is empty.
		starBtn.gameObject.SetActive (stoneTotal == 5 && done == 0);
		skillBtn.gameObject.SetActive (stoneTotal == 5 && done == 1);
		autoBtn.gameObject.SetActive (stoneTotal != 5);
	}

	public void show ()
	{
		// Nothing is drawn until hero data has loaded.
		if (!Data.hero.Init) {
			return;
		}
		//记录出战武将的id信息
		for (int i=1; i<=15; i++) {
			GameObject hero = gameObject.transform.FindChild ("hbg/HeroStoneItem" + i).gameObject;
			HeroStoneItem heroItem = hero.GetComponent<HeroStoneItem> ();
			// All fifteen slots get their index and a locked flag, true for slots above fight_max,
			// before any hero is placed.
			heroItem.show (i, i > Data.role.fight_max);
		}
		int fightMax = Data.role.fight_max;
		Hashtable list = Data.hero.fightList;
		if (list == null || list.Count == 0) {
			return;
		}
		bool haveHero = false;
		//根据英雄id进行显示
		for (int i=1; i<=fightMax; i++) {
			GameObject hero = gameObject.transform.FindChild ("hbg/HeroStoneItem" + i).gameObject;
			HeroStoneItem heroItem = hero.GetComponent<HeroStoneItem> ();
			HeroInfo info = null;
			// fightList is keyed by slot number 1 to fightMax. Missing keys leave info null and
			// draw an empty slot.
			if (list [i] != null) {
				info = (HeroInfo)list [i];
			}
			heroItem.panel = this;
			heroItem.show (info);
			if (!haveHero && info != null) {
				haveHero = true;
				// Only the first slot holding a hero is selected.
				heroItem.showSelect ();
			}
		}
	}

	private void showStarBox (HeroInfo info)
	{
		for (int i=0; i<starBoxList.Count; i++) {
			GameObject box = (GameObject)starList [i];
			// Star i is lit when the wake level exceeds i. For example, level 2 lights stars 0 and
			// 1, and every star uses the sprite for the current star_step.
			box.SetActive (info.getWakeLevel () > i);
			UISprite sprite = box.GetComponent<UISprite> ();
			sprite.spriteName = "Star" + info.star_step;
		}
		// The grid is repositioned after stars are toggled, so it lays out only the visible ones.
		starGrid.Reposition ();
	}
	
	public void hideSelect ()
	{
		int num = Data.role.fight_max;
		// Only unlocked slots, 1 to fight_max, are touched.
		for (int i=1; i<=num; i++) {
			GameObject hero = gameObject.transform.FindChild ("hbg/HeroStoneItem" + i).gameObject;
			HeroStoneItem heroItem = hero.GetComponent<HeroStoneItem> ();
			heroItem.hideSelect ();
		}
	}

	private void checkTip ()
	{
		int num = Data.role.fight_max;
		for (int i=1; i<=num; i++) {
			GameObject hero = gameObject.transform.FindChild ("hbg/HeroStoneItem" + i).gameObject;
			HeroStoneItem heroItem = hero.GetComponent<HeroStoneItem> ();
			heroItem.checkTip ();
		}
	}
	
	public void showSelectInfo (HeroInfo info, HeroStoneItem item)
	{
		if (info == null) {
			return;
		}
		
		_selectInfo = info;
		_selectItem = item;
		avatar.show (info.mod);
		// The skill list is rebuilt from scratch each time, so old boxes and their click handlers
		// are removed first.
		TransformUtils.removeAllChilds (skillGrid.gameObject); //重置技能框框
		for (int i=1; i<=8; i++) {
			hero_info baseInfo = info.baseInfo;
			// Skills are read from hero_skill_1 to hero_skill_8 by reflection, and the first zero
			// id ends the list.
			PropertyInfo skillPro = baseInfo.GetType ().GetProperty ("hero_skill_" + i);
			int skillInfo = (int)skillPro.GetValue (baseInfo, null);
			if (skillInfo == 0) {
				break;
			}
			GameObject skill = NGUITools.AddChild (skillGrid.gameObject, skillBox.gameObject);
			skill.SetActive (true);
			SkillBox obj = skill.GetComponent<SkillBox> ();
			// A skill is open when its position is at or below the hero's open_skill count.
			bool isOpen = i <= info.open_skill;
			obj.show ((Skill_info)Cache.SkillInfo [skillInfo], info.skill_level, info.atk, isOpen);
			if (i == 1) {
				// The first skill's detail is shown by default.
				showSkillInfo ((Skill_info)Cache.SkillInfo [skillInfo], obj);
			}
			UIEventListener.Get (obj.gameObject).onClick = onSkillClick;
		}
		skillGrid.Reposition ();
		// The combat value shown is the sum of wake_cpi and skill_cpi.
		cpiTxt.text = string.Format (Manager.Language.GetString ("HeroStonePanel.cpiTxt", string.Empty), info.wake_cpi + info.skill_cpi);
		showStarBox (info);
		// Stone slots are drawn last, after _selectInfo has been set.
		showStoneInfo ();
	}

	private void onSkillClick (GameObject go)
	{
		SkillBox box = go.GetComponent<SkillBox> ();
		showSkillInfo (box.info, box);
		SoundUtils.PlaySFX (SoundUtils.effect.click);
	}

	private void showSkillInfo (Skill_info info, SkillBox box)
	{
		if (info != null) {
			string showSkillName;
			// Builds the skill title in gold. When isBanshu is set, the "Lv." prefix is left out
			// and the level number follows the name directly.
			if (!GlobalTools.isBanshu) {
				showSkillName = "[F7D375]" + info.name + "Lv." + _selectInfo.skill_level + "[-]";
			} else {
				showSkillName = "[F7D375]" + info.name + "" + _selectInfo.skill_level + "[-]";
			}
			// Locked skills get an extra localized suffix before the description.
			showSkillName += !box.isOpen ? Manager.Language.GetString ("HeroStonePanel.skillNameTxt", string.Empty) : string.Empty;
			showSkillName += " " + info.skillDesc (_selectInfo.skill_level, _selectInfo.atk);
			skillNameTxt.text = showSkillName;
		} else {
			skillNameTxt.text = string.Empty;
			skillTxt.text = string.Empty;
		}
		
		// Every box is deselected before the given one is highlighted, so only one selection is
		// ever visible. This happens even when info is null.
		for (int i=0; i<skillGrid.transform.childCount; i++) {
			GameObject skill = skillGrid.transform.GetChild (i).gameObject;
			SkillBox obj = skill.GetComponent<SkillBox> ();
			obj.select.SetActive (false);
		}
		box.select.SetActive (true);
	}

	/// <summary>
	/// Sorts heroes by a combined score, highest first.
	/// </summary>
	internal class HeroCompare : IComparer
	{
		public int Compare (object x, object y)
		{
			// x and y are swapped, so the result is y's score minus x's, which gives descending
			// order.
			HeroInfo heroObj1 = (HeroInfo)y;
			HeroInfo heroObj2 = (HeroInfo)x;

			// A positioned hero earns (50 - pos) × 1,000,000, plus quality × 100,000, plus cpi.
			// For example, pos 1, quality 5 and cpi 3000 give 49,503,000. The tiers stay separate
			// only while cpi is under 100,000.
			int heroTotalObj1 = ((heroObj1.pos > 0 ? (50 - heroObj1.pos) : 0) * 1000000) + (heroObj1.quality) * 100000 + heroObj1.cpi;
			int heroTotalObj2 = ((heroObj2.pos > 0 ? (50 - heroObj2.pos) : 0) * 1000000) + (heroObj2.quality) * 100000 + heroObj2.cpi;
			return heroTotalObj1 - heroTotalObj2;
		}
	}
}
