/*
 * Press-and-hold button that feeds one kind of food to a hero for experience. show sets the hero
 * and food id, and takes max from the bag count. While the button is held and not locked, addNum
 * repeats every 0.03 s, growing now by a step that speeds up and is capped at max, and previews
 * the experience through expPanel. On release, sendMsg stops the repeat, sends the addexp request
 * with the amount built up and takes it off max. If no item has been set, addNum falls back to
 * "food_3" and turns on guide mode.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 佣兵喂养经验面板
/// 喂食item
/// </summary>
public class HeroFoodItem : BaseMonoBehaviour
{
	public UILabel hasTxt;//拥有数量
	public HeroExpPanel expPanel;
	private HeroInfo _info;
	private string _sysid;
	private ItemInfo _item;
	/// <summary>
	/// now is the amount built up during the current press; max is the food still left.
	/// </summary>
	private long now = 0;
	private long max = 1;
	public bool isLock = false;
	private bool isGuide = false;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onPress = onPress;
	}

	private void onPress(GameObject go, bool state)
	{
		// A press while unlocked starts counting, and any other press event, including release,
		// sends.
		if (state && !isLock) {
			if(max>0){
				//按住按钮
				InvokeRepeating ("addNum", 0.03f, 0.03f);
			}else{
				Tip.show(Manager.Language.GetString("HeroFoodItem.onPress.tip"),20);
			}
		} else {
			sendMsg ();
		}
	}

	private void sendMsg()
	{
		//放开按钮
		CancelInvoke ();
		if(now > 0){//经验大于0，发送提升经验请求
			SoundUtils.PlaySFX (SoundUtils.effect.click);
			JsonData sendData = new JsonData ();
			// If show was never given a hero, the hero selected in expPanel is used.
			if(_info==null)
			{
				_info=expPanel._selectInfo;
			}
			sendData ["pid"] = _info.pid;
			sendData ["sysid"] = _sysid;
			sendData ["num"] = now;
			Socket.Send (CMD.RoleHero_addexp, sendData);
			// max is lowered here rather than read again from the bag.
			max-=now;
			now = 0;
			if (isGuide) {
				BaseMonoBehaviour.main.gameGuide.checkNext ();
			}
		}
	}

	private void addNum()
	{
		if (isLock) {
			sendMsg ();
			return;
		}
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Step size grows with now: now 0 gives 1, 45 gives 5, 600 gives 61 capped to 10, and 2500
		// gives 20.
		long add = now / 10 + 1;
		int top = 5;
		if (now > 2000) {
			top = 20;
		} else if (now > 500) {
			top = 10;
		}
		add = add > top ? top : add;

		if (_item == null) {
			_item = ItemInfo.createItemInfoByBaseId ("food_3", 1);
			_sysid = "food_3";
			long count = Data.bag.getItemCount (_item.sysid);
			hasTxt.text = String.Format (Manager.Language.GetString ("HeroFoodItem.hasTxt"), count);
			max = count;
			isGuide = true;
		}

		// Previews only this step's experience, effect_base times add, and stops repeating once a
		// step would overshoot max.
		if (now + add <= max) {
			expPanel.showHeroExp (Convert.ToInt64 (_item.baseInfo.effect_base) * add);
		} else {
			CancelInvoke ();
		}
		// now is clamped to max, so the last step can be shorter than add.
		now = now + add > max ? max : now + add;
		hasTxt.text = String.Format (Manager.Language.GetString ("HeroFoodItem.hasTxt"), max - now);
	}

	public void show(HeroInfo info,string sysid)
	{
		_info = info;
		_sysid = sysid;
		_item = ItemInfo.createItemInfoByBaseId (sysid, 1);
		long count = Data.bag.getItemCount (sysid);
		hasTxt.text = String.Format(Manager.Language.GetString("HeroFoodItem.hasTxt"), count);
		max = count;
		now = 0;
		gameObject.SetActive (true);
	}

}
