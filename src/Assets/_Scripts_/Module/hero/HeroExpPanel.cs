/*
 * Runs a hero experience screen that shows up to 15 hero slots from the fight list, lets one hero
 * be selected, feeds it experience through five food buttons, and compares its current stats with
 * its next-level stats. show builds the slots and highlights the first filled one. showSelectInfo
 * stores the hero and slot that showHeroExp, checkLevelUp and addExpCallback later read.
 * showHeroExp adds experience locally, applies any level-ups through checkLevelUp and redraws the
 * bar and the stat labels. While the panel is enabled it handles the add-exp server reply: it
 * reloads the selected hero and refreshes the level bonus shown in the welfare label.
 */
using Client;
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class HeroExpPanel : BaseMonoBehaviour
{
	/// <summary>
	/// Ranks heroes by a score and returns y's score minus x's, so higher scores sort first. Slot
	/// position dominates: positions above zero add (50 - pos) * 1000000, so slot 1 outranks slot
	/// 2. Quality is worth 100000 per point, and cpi is added as is.
	/// </summary>
	internal class HeroCompare : IComparer
	{
		public int Compare(object x, object y)
		{
			HeroInfo heroInfo = (HeroInfo)y;
			HeroInfo heroInfo2 = (HeroInfo)x;
			// Example: pos 1, quality 3, cpi 5000 gives 49000000 + 300000 + 5000 = 49305000, while
			// a hero with pos 0 starts from 0.
			int num = (heroInfo.pos <= 0) ? 0 : ((50 - heroInfo.pos) * 1000000);
			int num2 = (heroInfo2.pos <= 0) ? 0 : ((50 - heroInfo2.pos) * 1000000);
			num += heroInfo.quality * 100000;
			num2 += heroInfo2.quality * 100000;
			num += heroInfo.cpi;
			num2 += heroInfo2.cpi;
			return num - num2;
		}
	}

	public UIScrollBar scrollBar;

	public HeroFoodItem foodBtn1;

	public HeroFoodItem foodBtn2;

	public HeroFoodItem foodBtn3;

	public HeroFoodItem foodBtn4;

	public HeroFoodItem foodBtn5;

	public UISprite expLine;

	public BaseAvatar avatar;

	public UISpriteAnimation levelUpEffect;

	public GameObject levelUpSign;

	public GameObject levelUplight;

	public GameObject expWelfareBtn;

	public HeroExpWelfarePanel welfarePanel;

	public HeroExpAwardPanel awardPanel;

	/// <summary>
	/// Set by showSelectInfo and replaced with fresh data in addExpCallback; showHeroExp changes
	/// its level and expLast in place.
	/// </summary>
	public HeroInfo _selectInfo;

	private HeroExpItem _selectItem;

	/// <summary>
	/// Level bonus row of the first hero in the fight list, or null when no such hero or row
	/// exists; the welfare panel opens with this row.
	/// </summary>
	private hero_level_bonus heroExpLevelInfo;

	public UILabel heroNameTxt1;

	public UILabel heroNameTxt2;

	public UILabel cpiTxt1;

	public UILabel cpiTxt2;

	public UILabel atkTxt1;

	public UILabel atkTxt2;

	public UILabel hpTxt1;

	public UILabel hpTxt2;

	public UILabel expWelfareTxt;

	private UILabel defaultTxt1;

	private UILabel defaultTxt2;

	public void Awake()
	{
		this.defaultTxt1 = base.transform.FindChild("Sprite1/txt").GetComponent<UILabel>();
		this.defaultTxt2 = base.transform.FindChild("hbg/bgDown/txt").GetComponent<UILabel>();
		this.defaultTxt1.text = Manager.Language.GetString("HeroExpPanel.defaultTxt1");
		this.defaultTxt2.text = Manager.Language.GetString("HeroExpPanel.defaultTxt2");
		// Each food button gets a reference back to this panel.
		this.foodBtn1.expPanel = this;
		this.foodBtn2.expPanel = this;
		this.foodBtn3.expPanel = this;
		this.foodBtn4.expPanel = this;
		this.foodBtn5.expPanel = this;
		UIEventListener.Get(this.expWelfareBtn).onClick = new UIEventListener.VoidDelegate(this.onClick);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.expWelfareBtn)
		{
			this.welfarePanel.show(this.heroExpLevelInfo);
		}
	}

	public void OnEnable()
	{
		// The slots are drawn before the reply handler and the guide binding are attached.
		this.show();
		if (Socket)
		{
			this.Socket.addCallBack(CMD.RoleHero_addexp, new GameSocket.SocketCallback(this.addExpCallback));
			BaseMonoBehaviour.main.gameGuide.bind(this.foodBtn2.gameObject, 22004, default(Vector2), GuideManager.Dir.UP, false);
		}
	}

	public void OnDisable()
	{
		if (this.Socket != null)
		{
			this.Socket.removeCallBack(CMD.RoleHero_addexp, new GameSocket.SocketCallback(this.addExpCallback));
			BaseMonoBehaviour.main.gameGuide.unbind(this.foodBtn2.gameObject, 0);
		}
	}

	/// <summary>
	/// Needs _selectItem to be set, because the hero is looked up again by the pid of that slot's
	/// hero.
	/// </summary>
	private void addExpCallback(JsonData msg)
	{
		this._selectInfo = Data.hero.getHeroInfo(this._selectItem.info.pid);
		this._selectItem.show(this._selectInfo);
		HeroInfo heroInfo = null;
		// Takes the first filled slot from 1 to fight_max; later slots are ignored.
		for (int i = 1; i <= Data.role.fight_max; i++)
		{
			if (Data.hero.fightList[i] != null)
			{
				heroInfo = (HeroInfo)Data.hero.fightList[i];
				break;
			}
		}
		if (heroInfo != null)
		{
			// The award panel opens only when a bonus first appears or when its level_bonus rises
			// above the current row's id. An equal or lower value changes nothing here.
			if (this.heroExpLevelInfo == null && heroInfo.level_bonus > 0)
			{
				this.heroExpLevelInfo = (hero_level_bonus)Cache.HeroLevelBonusList[heroInfo.level_bonus];
				this.awardPanel.show(this.heroExpLevelInfo);
			}
			else if (this.heroExpLevelInfo != null && heroInfo.level_bonus > this.heroExpLevelInfo.id)
			{
				this.heroExpLevelInfo = (hero_level_bonus)Cache.HeroLevelBonusList[heroInfo.level_bonus];
				this.awardPanel.show(this.heroExpLevelInfo);
			}
		}
		// showExpWelfare then rebuilds heroExpLevelInfo from scratch, whether or not the award
		// panel opened.
		this.showExpWelfare();
	}

	public void show()
	{
		// Does nothing until hero data has been initialised.
		if (!Data.hero.Init)
		{
			return;
		}
		// All 15 slots are reset first; those above fight_max get true. With fight_max 5, slots 6
		// to 15 are passed true.
		for (int i = 1; i <= 15; i++)
		{
			GameObject gameObject = base.gameObject.transform.FindChild("hbg/HeroExpItem" + i).gameObject;
			HeroExpItem component = gameObject.GetComponent<HeroExpItem>();
			component.show(i, i > Data.role.fight_max);
		}
		int fight_max = Data.role.fight_max;
		Hashtable fightList = Data.hero.fightList;
		// With an empty fight list the slots stay reset, and the welfare label is not refreshed.
		if (fightList == null || fightList.Count == 0)
		{
			return;
		}
		bool flag = false;
		for (int j = 1; j <= fight_max; j++)
		{
			GameObject gameObject2 = base.gameObject.transform.FindChild("hbg/HeroExpItem" + j).gameObject;
			HeroExpItem component2 = gameObject2.GetComponent<HeroExpItem>();
			HeroInfo hinfo = null;
			if (fightList[j] != null)
			{
				hinfo = (HeroInfo)fightList[j];
			}
			component2.panel = this;
			component2.show(hinfo);
			// Only the first filled slot is highlighted, so it becomes the default selection.
			if (!flag && hinfo != null)
			{
				flag = true;
				component2.showSelect();
			}
		}
		this.showExpWelfare();
	}

	private void showExpWelfare()
	{
		HeroInfo heroInfo = null;
		for (int i = 1; i <= Data.role.fight_max; i++)
		{
			if (Data.hero.fightList[i] != null)
			{
				heroInfo = (HeroInfo)Data.hero.fightList[i];
				break;
			}
		}
		this.heroExpLevelInfo = null;
		if (heroInfo != null)
		{
			// If no row exists for the hero's level_bonus, the row stays null and the second text
			// is shown.
			this.heroExpLevelInfo = (hero_level_bonus)Cache.HeroLevelBonusList[heroInfo.level_bonus];
		}
		if (this.heroExpLevelInfo != null)
		{
			this.expWelfareTxt.text = string.Format(Manager.Language.GetString("HeroExpPanel.expWelfareTxt.state1"), this.heroExpLevelInfo.level_req);
		}
		else
		{
			this.expWelfareTxt.text = Manager.Language.GetString("HeroExpPanel.expWelfareTxt.state2");
		}
	}

	public void hideSelect()
	{
		int fight_max = Data.role.fight_max;
		// Only slots up to fight_max are cleared, matching the slots that show can highlight.
		for (int i = 1; i <= fight_max; i++)
		{
			GameObject gameObject = base.gameObject.transform.FindChild("hbg/HeroExpItem" + i).gameObject;
			HeroExpItem component = gameObject.GetComponent<HeroExpItem>();
			component.hideSelect();
		}
	}

	public void showSelectInfo(HeroInfo info, HeroExpItem item)
	{
		this._selectInfo = info;
		this._selectItem = item;
		// A zero amount only redraws the bar and labels; checkLevelUp is skipped.
		this.showHeroExp(0L);
		setting_info setting_info = (setting_info)Cache.SettingInfo["hero_exp_piece_list"];
		// The setting must have at least five comma-separated entries, one per food button in
		// order.
		string[] array = StringUtil.Split(setting_info.value, ",");
		this.foodBtn1.show(this._selectInfo, array[0]);
		this.foodBtn2.show(this._selectInfo, array[1]);
		this.foodBtn3.show(this._selectInfo, array[2]);
		this.foodBtn4.show(this._selectInfo, array[3]);
		this.foodBtn5.show(this._selectInfo, array[4]);
		this.avatar.show(this._selectInfo.mod);
	}

	public void showHeroExp(long addExp)
	{
		// The row for level + 1 holds the experience needed to reach the next level. If there is
		// no such row, the row keyed by the table's Count is used instead.
		hero_exp hero_exp = (hero_exp)Cache.HeroExpList[this._selectInfo.level + 1];
		if (hero_exp == null)
		{
			hero_exp = (hero_exp)Cache.HeroExpList[Cache.HeroExpList.Count];
		}
		// Experience is added to the stored hero object before the level check, so repeated calls
		// add up.
		this._selectInfo.expLast += addExp;
		if (addExp != 0L)
		{
			this.checkLevelUp();
		}
		long expLast = this._selectInfo.expLast;
		long getExp = hero_exp.getExp;
		// Example: expLast 300 against a threshold of 1200 fills the bar to 0.25.
		float fillAmount = (float)expLast / (float)getExp;
		this.expLine.fillAmount = fillAmount;
		hero_cap_level hero_cap_level = (hero_cap_level)Cache.HeroCapLevelList[this._selectInfo.level];
		hero_cap_level hero_cap_level2 = (hero_cap_level)Cache.HeroCapLevelList[this._selectInfo.level + 1];
		if (hero_cap_level2 == null)
		{
			// With no next level row, the next-level column uses the current level's rate.
			hero_cap_level2 = hero_cap_level;
		}
		hero_upgrade upgradeByQuality = Cache.getUpgradeByQuality(this._selectInfo.quality, this._selectInfo.upgrade_level);
		// An upgrade with effect_rate 20 multiplies displayed stats by 1.2. With no upgrade row
		// the multiplier is 1.
		float num = (upgradeByQuality == null) ? 1f : (((float)upgradeByQuality.effect_rate + 100f) / 100f);
		string str = "Lv.";
		this.heroNameTxt1.text = HeroConstants.getHeroName(this._selectInfo) + " " + str + this._selectInfo.level;
		// Values are rounded up, so a level_cpi of 1001 times 1.2, which is 1201.2, is shown as
		// 1202.
		this.cpiTxt1.text = string.Format(Manager.Language.GetString("HeroExpPanel.cpiTxt"), Mathf.CeilToInt((float)this._selectInfo.level_cpi * num));
		this.atkTxt1.text = string.Format(Manager.Language.GetString("HeroExpPanel.atkTxt"), Mathf.CeilToInt((float)this._selectInfo.baseInfo.atk * hero_cap_level.rate * num));
		this.hpTxt1.text = string.Format(Manager.Language.GetString("HeroExpPanel.hpTxt"), Mathf.CeilToInt((float)this._selectInfo.baseInfo.hp * hero_cap_level.rate * num));
		this.cpiTxt2.text = string.Format(Manager.Language.GetString("HeroExpPanel.cpiTxt"), Mathf.CeilToInt((float)this._selectInfo.level_next_cpi * num));
		this.atkTxt2.text = string.Format(Manager.Language.GetString("HeroExpPanel.atkTxt"), Mathf.CeilToInt((float)this._selectInfo.baseInfo.atk * hero_cap_level2.rate * num));
		this.hpTxt2.text = string.Format(Manager.Language.GetString("HeroExpPanel.hpTxt"), Mathf.CeilToInt((float)this._selectInfo.baseInfo.hp * hero_cap_level2.rate * num));
		// At level_max the food buttons are locked, and the next-level column repeats the current
		// values under a fixed label.
		if (this._selectInfo.level + 1 <= this._selectInfo.level_max)
		{
			this.heroNameTxt2.text = HeroConstants.getHeroName(this._selectInfo) + " " + str + (this._selectInfo.level + 1);
			this.foodBtn1.isLock = false;
			this.foodBtn2.isLock = false;
			this.foodBtn3.isLock = false;
			this.foodBtn4.isLock = false;
			this.foodBtn5.isLock = false;
		}
		else
		{
			this.heroNameTxt2.text = Manager.Language.GetString("HeroExpPanel.heroNameTxt2");
			this.foodBtn1.isLock = true;
			this.foodBtn2.isLock = true;
			this.foodBtn3.isLock = true;
			this.foodBtn4.isLock = true;
			this.foodBtn5.isLock = true;
			this.cpiTxt2.text = this.cpiTxt1.text;
			this.atkTxt2.text = this.atkTxt1.text;
			this.hpTxt2.text = this.hpTxt1.text;
		}
	}

	private void checkLevelUp()
	{
		// Uses the threshold row for the next level, falling back to the current level's row when
		// the next one is missing.
		hero_exp hero_exp = (hero_exp)Cache.HeroExpList[this._selectInfo.level + 1] ?? ((hero_exp)Cache.HeroExpList[this._selectInfo.level]);
		if (this._selectInfo.level < this._selectInfo.level_max && this._selectInfo.expLast >= hero_exp.getExp)
		{
			// Surplus experience carries over. Example: level 4 with 2500 experience and
			// thresholds of 1000 for level 5 and 1200 for level 6 ends at level 6 with 300 left.
			this._selectInfo.expLast -= hero_exp.getExp;
			this._selectInfo.level++;
			// The slot's level label and the animation are only updated when a slot is selected.
			if (this._selectItem != null)
			{
				this._selectItem.showLevel();
				this.showLevelUpMovie();
			}
			hero_exp = ((hero_exp)Cache.HeroExpList[this._selectInfo.level + 1] ?? ((hero_exp)Cache.HeroExpList[this._selectInfo.level]));
			if (this._selectInfo.expLast >= hero_exp.getExp)
			{
				// Recursion repeats for each further level the remaining experience covers, and it
				// stops at level_max because of the check above.
				this.checkLevelUp();
			}
		}
	}

	private void showLevelUpMovie()
	{
		// While the sign is still showing, a new request is ignored, so several level-ups in a row
		// play the animation once.
		if (this.levelUpSign.activeSelf)
		{
			return;
		}
		this.levelUpEffect.gameObject.SetActive(true);
		this.levelUpEffect.ResetToBeginning();
		this.levelUpEffect.Play();
		this.levelUpEffect.onFinished.Clear();
		// The sprite animation hides itself once it has finished.
		EventDelegate.Add(this.levelUpEffect.onFinished, delegate
		{
			this.levelUpEffect.gameObject.SetActive(false);
		});
		this.levelUplight.SetActive(true);
		this.levelUpSign.SetActive(true);
		TweenAlpha ta3 = MovieUtils.getComponent<TweenAlpha>(this.levelUplight);
		ta3.duration = 0.5f;
		ta3.from = 0f;
		ta3.delay = 0f;
		ta3.to = 1f;
		ta3.ResetToBeginning();
		ta3.PlayForward();
		ta3.onFinished.Clear();
		// The light fades in over 0.5 s, then fades out over 0.3 s and is hidden.
		EventDelegate.Add(ta3.onFinished, delegate
		{
			ta3.duration = 0.3f;
			ta3.from = 1f;
			ta3.delay = 0f;
			ta3.to = 0f;
			ta3.ResetToBeginning();
			ta3.PlayForward();
			ta3.onFinished.Clear();
			EventDelegate.Add(ta3.onFinished, delegate
			{
				this.levelUplight.SetActive(false);
			});
		});
		// The light stretches horizontally from 1 to 1.5 over 0.5 s.
		TweenScale ts5 = MovieUtils.getComponent<TweenScale>(this.levelUplight);
		ts5.duration = 0.5f;
		ts5.from = new Vector3(1f, 1f);
		ts5.delay = 0f;
		ts5.to = new Vector3(1.5f, 1f);
		ts5.ResetToBeginning();
		ts5.PlayForward();
		ts5.onFinished.Clear();
		// The sign fades in over 0.05 s after a 0.05 s delay.
		TweenAlpha ta2 = MovieUtils.getComponent<TweenAlpha>(this.levelUpSign);
		ta2.duration = 0.05f;
		ta2.from = 0f;
		ta2.delay = 0.05f;
		ta2.to = 1f;
		ta2.ResetToBeginning();
		ta2.PlayForward();
		// When the stretch ends, the sign waits 0.3 s and rises from y -140 to -20 over 0.2 s. The
		// same alpha tween is reused to fade it out over 0.5 s.
		EventDelegate.Add(ts5.onFinished, delegate
		{
			TweenPosition tp = MovieUtils.getComponent<TweenPosition>(this.levelUpSign);
			tp.onFinished.Clear();
			tp.duration = 0.2f;
			tp.from = new Vector3(0f, -140f);
			tp.delay = 0.3f;
			tp.to = new Vector3(0f, -20f);
			tp.ResetToBeginning();
			tp.PlayForward();
			ta2.duration = 0.5f;
			ta2.from = 1f;
			ta2.delay = 0f;
			ta2.to = 0f;
			ta2.ResetToBeginning();
			ta2.PlayForward();
			// Registered as one-shot. It puts the sign back at its start position and hides it,
			// which lets the animation play again.
			EventDelegate.Add(tp.onFinished, delegate
			{
				this.levelUpSign.transform.localPosition = tp.from;
				this.levelUpSign.SetActive(false);
			}, true);
		});
	}
}
