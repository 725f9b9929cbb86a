/*
 * Plays an automatic run through a mystery map. It lines up to five party avatars, then steps
 * through Data.mystery.autoList one entry at a time, advancing a running map position and showing
 * the event found there. Control loops through show, showMoveEvent and showMapEvent. When the
 * tween in showMapEvent finishes, its callback either schedules showAutoNext, which advances
 * autoIndex and calls showMoveEvent again, or, on the last entry, schedules showEnd to open the
 * report panel. map.move works as a busy flag between these steps, while oldPosition and autoIndex
 * carry progress from one step to the next.
 */
using System;
using System.Collections;
using UnityEngine;

public class AutoPanel : BaseMonoBehaviour
{
	public LoopMap map;

	public UIGrid avatarGrid;

	public GameObject mapEvent;

	public AutoReportPanel autoReportPanel;

	public UISprite eventSign;

	public BaseAvatar eventAvatar;

	/// <summary>
	/// Local position captured in Awake; each event slide starts from here.
	/// </summary>
	private Vector2 mapEventInit;

	private ArrayList avatarList;

	/// <summary>
	/// Running map position. Each step adds its entry's point to it, and the sum indexes
	/// Data.mystery.eventList.
	/// </summary>
	private int oldPosition;

	/// <summary>
	/// Index into Data.mystery.autoList of the step being played. It is reset to 0 when the run
	/// ends, so a later show starts again from the first entry.
	/// </summary>
	private int autoIndex;

	private UILabel title;

	public void Awake()
	{
		this.title = base.transform.FindChild("bg/yellowLight/titleTxt").GetComponent<UILabel>();
		this.title.text = Manager.Language.GetString("AutoPanel.title", string.Empty);
		this.avatarList = new ArrayList();
		// Expects five children named Avatar0 to Avatar4 under the grid. All start hidden, and
		// show reveals only the ones that receive a hero.
		for (int i = 0; i < 5; i++)
		{
			BaseAvatar component = this.avatarGrid.transform.FindChild("Avatar" + i).gameObject.GetComponent<BaseAvatar>();
			this.avatarList.Add(component);
			component.gameObject.SetActive(false);
		}
		this.mapEventInit = this.mapEvent.transform.localPosition;
	}

	public void show(int position)
	{
		base.gameObject.SetActive(true);
		this.oldPosition = position;
		this.map.initMap(Data.mystery.now.background);
		// Cleared so the showMoveEvent call at the end of show passes its guard.
		this.map.move = false;
		this.map.speed = 8f;
		for (int i = 0; i < 5; i++)
		{
			((BaseAvatar)this.avatarList[i]).gameObject.SetActive(false);
		}
		if (Data.hero.fightList != null)
		{
			int num = 0;
			// Fills slots in enumeration order. The break after the fifth hero keeps extra entries
			// from indexing past the five slots.
			foreach (DictionaryEntry dictionaryEntry in Data.hero.fightList)
			{
				BaseAvatar baseAvatar = (BaseAvatar)this.avatarList[num];
				baseAvatar.gameObject.SetActive(true);
				HeroInfo heroInfo = (HeroInfo)dictionaryEntry.Value;
				baseAvatar.show(heroInfo.mod);
				baseAvatar.changeState = BaseAvatar.Action.stand;
				num++;
				if (num >= 5)
				{
					break;
				}
			}
			this.avatarGrid.Reposition();
		}
		this.showMoveEvent();
	}

	public void showMapEvent(MysteryData.AutoList _aInfo, int position)
	{
		dungeon_event de_info = (dungeon_event)Data.mystery.eventList[position];
		this.mapEvent.SetActive(true);
		UISprite sprite = this.mapEvent.GetComponent<UISprite>();
		// Alpha is restored because the previous step faded the sign to 0.
		sprite.alpha = 1f;
		TweenPosition tweenPosition = this.mapEvent.GetComponent<TweenPosition>();
		Vector3 vector = this.mapEventInit;
		tweenPosition.duration = 0.4f;
		// The sign slides from its initial position to x 150, keeping y, over 0.4 seconds.
		tweenPosition.from = vector;
		tweenPosition.to = new Vector2(150f, vector.y);
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
		tweenPosition.onFinished.Clear();
		EventDelegate.Add(tweenPosition.onFinished, delegate
		{
			if (de_info.id == 0)
			{
				Tip.show(Manager.Language.GetString("MiniMap.Tip", string.Empty), 20);
			}
			for (int j = 0; j < this.avatarList.Count; j++)
			{
				BaseAvatar baseAvatar = (BaseAvatar)this.avatarList[j];
				baseAvatar.changeState = BaseAvatar.Action.stand;
				baseAvatar.showEmotion(BaseAvatar.Face.Exclamationmark);
			}
			this.map.move = false;
			// More entries remain: fade the sign out and call showAutoNext by name after one
			// second, which continues the loop.
			if (this.autoIndex < Data.mystery.autoList.Count - 1)
			{
				if (de_info.id != 0)
				{
					this.showAwardGivePanel(_aInfo, de_info);
				}
				TweenAlpha tweenAlpha = MovieUtils.getComponent<TweenAlpha>(this.mapEvent);
				tweenAlpha.delay = 0f;
				tweenAlpha.duration = 0.5f;
				tweenAlpha.from = 1f;
				tweenAlpha.to = 0f;
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
				base.Invoke("showAutoNext", 1f);
				return;
			}
			// On the last entry the award panel is also skipped when Data.mystery.state is 2.
			if (de_info.id != 0 && Data.mystery.state != 2)
			{
				this.showAwardGivePanel(_aInfo, de_info);
			}
			this.autoIndex = 0;
			base.Invoke("showEnd", 1f);
		}, true);
		this.eventSign.gameObject.SetActive(false);
		this.eventAvatar.gameObject.SetActive(false);
		this.eventAvatar.State = BaseAvatar.Action.stand;
		// Icon choice: id 0 shows nothing, id 1 shows a bigstone sprite suffixed with the item
		// value, and id 2 shows the event model. Other ids fall through to the switch on type.
		int id = de_info.id;
		if (id == 0)
		{
			this.eventSign.spriteName = string.Empty;
			return;
		}
		if (id == 1)
		{
			this.eventSign.spriteName = "bigstone" + de_info.item;
			this.eventSign.MakePixelPerfect();
			this.eventSign.gameObject.SetActive(true);
			return;
		}
		if (id == 2)
		{
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		}
		switch (de_info.type)
		{
		case 1:
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		case 2:
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		case 3:
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		case 4:
			this.eventSign.spriteName = "casemapicon";
			this.eventSign.MakePixelPerfect();
			this.eventSign.gameObject.SetActive(true);
			return;
		case 5:
			this.eventSign.spriteName = ((de_info.buff == 1) ? "Trapmapicon" : "Springcup");
			this.eventSign.MakePixelPerfect();
			this.eventSign.gameObject.SetActive(true);
			return;
		case 6:
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		case 7:
			this.eventAvatar.gameObject.SetActive(true);
			this.eventAvatar.show(de_info.model);
			return;
		case 8:
			this.eventSign.spriteName = "luotuo0000";
			this.eventSign.MakePixelPerfect();
			this.eventSign.gameObject.SetActive(true);
			return;
		default:
			this.eventSign.spriteName = string.Empty;
			this.eventSign.MakePixelPerfect();
			return;
		}
	}

	public void showMoveEvent()
	{
		// Skips while a step is still playing. The finish callback in showMapEvent clears
		// map.move.
		if (!this.map.move)
		{
			MysteryData.AutoList autoList = (MysteryData.AutoList)Data.mystery.autoList[this.autoIndex];
			// Example: oldPosition 3 and point 2 give event index 5, which also becomes the new
			// oldPosition.
			int num = this.oldPosition + autoList.point;
			this.oldPosition = num;
			this.map.move = true;
			for (int i = 0; i < this.avatarList.Count; i++)
			{
				BaseAvatar baseAvatar = (BaseAvatar)this.avatarList[i];
				baseAvatar.changeState = BaseAvatar.Action.walk;
			}
			this.showMapEvent(autoList, num);
		}
	}

	private void showAutoNext()
	{
		// Increments before showMoveEvent so that call reads the next autoList entry.
		this.autoIndex++;
		this.hideAwardGivePanel();
		this.eventSign.gameObject.SetActive(false);
		this.eventAvatar.gameObject.SetActive(false);
		this.eventAvatar.State = BaseAvatar.Action.walk;
		this.showMoveEvent();
	}

	private void showEnd()
	{
		this.hideAwardGivePanel();
		this.autoReportPanel.show();
	}

	private void showAwardGivePanel(MysteryData.AutoList _aInfo, dungeon_event de_Info)
	{
		// Shows the entry's res in the shared award panel and swaps its tip text for a description
		// sprite chosen from the event's id, type and buff.
		BaseMonoBehaviour.main.awardGivePanel.show(_aInfo.res, true);
		BaseMonoBehaviour.main.awardGivePanel.descSp.gameObject.SetActive(true);
		BaseMonoBehaviour.main.awardGivePanel.tipTxt.SetActive(false);
		int id = de_Info.id;
		if (id == 0)
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = string.Empty;
		}
		else if (id == 1)
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = "type1";
		}
		else if (de_Info.type == 5)
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = ((de_Info.buff == 1) ? "type6" : "type5");
		}
		else if (de_Info.type == 6)
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = "type3";
		}
		else if (de_Info.type == 2)
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = "type2";
			// Type 2 also calls main.diamond.show(500, 2) alongside its sprite.
			BaseMonoBehaviour.main.diamond.show(500, 2);
		}
		else
		{
			BaseMonoBehaviour.main.awardGivePanel.descSp.spriteName = "type" + de_Info.type;
		}
		BaseMonoBehaviour.main.awardGivePanel.descSp.MakePixelPerfect();
	}

	private void hideAwardGivePanel()
	{
		// Reverses the three toggles made in showAwardGivePanel.
		BaseMonoBehaviour.main.awardGivePanel.gameObject.SetActive(false);
		BaseMonoBehaviour.main.awardGivePanel.descSp.gameObject.SetActive(false);
		BaseMonoBehaviour.main.awardGivePanel.tipTxt.SetActive(true);
	}
}
