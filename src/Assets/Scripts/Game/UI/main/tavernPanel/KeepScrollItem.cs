/*
 * One slot in the tavern's keep list. show displays either a hero with its price and a countdown
 * to expiry, refreshed each second, or an empty slot; when the countdown reaches zero the slot
 * turns empty. showLock marks a slot that must be bought. Clicking a locked slot offers to buy the
 * next one for diamonds until scout_place_max is reached, while clicking a slot with a hero opens
 * the tavern's confirm panel.
 */
using UnityEngine;
using South.Utils;
using System;

public class KeepScrollItem : BaseMonoBehaviour {


	public HeroBox heroBox;
	public GameObject lockImg;
	public GameObject spaceImg;
	public GameObject costBg;
	public UILabel timeTxt;
	public UILabel costTxt;

	private int showTime;
	private hero_info _hero;
	private bool _locked;
	private setting_info scout_place_max;
    private TavernPanel tavernPanel;
    public void Awake(){
		UIEventListener.Get (gameObject).onClick = onClick;
    }
    public void show(MergyData.THeroInfo info, TavernPanel panel)
    {
        tavernPanel = panel;
		hero_info hero = HeroConstants.getHeroInfo (info.uid);
		_hero = hero;
		showTime = info.expire;
		heroBox.gameObject.SetActive (hero != null);
		lockImg.SetActive (false);
		spaceImg.SetActive (false);
		timeTxt.gameObject.SetActive (hero != null);
		costTxt.text = StringUtil.format (info.price);
		// Any countdown from an earlier show is stopped first, so repeated calls never run two
		// timers.
		CancelInvoke ("reduceTime");
        if (hero != null)
        {
            costBg.SetActive(true);
            InvokeRepeating ("reduceTime", 1, 1);
			heroBox.show (hero.model, hero.appraise, true);
			// Called at once so the time text is filled before the first repeat one second later.
			reduceTime ();
		} else {
			spaceImg.SetActive (true);
		}
	}

	private void onClick(GameObject go){
        SoundUtils.PlaySFX (SoundUtils.effect.click);
        if (_locked) {
			// The maximum is looked up on the first click and cached for later ones.
			if (scout_place_max == null) {
				scout_place_max = (setting_info)Cache.SettingInfo ["scout_place_max"];
			}
			int max = Convert.ToInt32 (scout_place_max.value);
            
			if (Data.mergy.tavernInfo.buy_num < max) {
				// Price of the next slot: with buy_num 1, the cost comes from ScoutBuyPlace entry
				// 2.
				scout_buy_place scoutBuyPlace = (scout_buy_place)Cache.ScoutBuyPlace[Data.mergy.tavernInfo.buy_num + 1];
                ResInfo cost = ResInfo.str2info(scoutBuyPlace.req);

                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("KeepScrollItem.DiamondsDialog"), cost.num), Data.checkDiamondsTip(DiamondsTip.KeepBuy), delegate (bool boo, bool check) {
                    if (boo)
                    {
                        Socket.Send(CMD.RoleMerge_buyRoom);
                        if (check)
                        {
                            Data.addDiamondsTip(DiamondsTip.KeepBuy);
                        }
                    }
                });
			} else {
				Tip.show(Manager.Language.GetString("KeepScrollItem.Tip"), 20);
			}
		}else if (_hero != null) {
            // The slot index comes from the object's name: the text from character 10 on must be a
            // number, so a suffix of 3 gives index 2.
            tavernPanel.okPanel.show(_hero, costTxt.text, showTime, Convert.ToInt32(gameObject.name.Substring(10))-1);
		}
	}

	private void reduceTime(){
		timeTxt.text = StringUtil.timeFormat (showTime - Data.role.local_time, true, false);
		// Once expire is at or before local_time, the timer stops and the slot is shown open,
		// which clears _hero.
		if (_hero != null && showTime - Data.role.local_time <= 0) {
			CancelInvoke ("reduceTime");
			showOpen ();
		}
	}

	public void showLock(){
		_locked = true;
		lockImg.SetActive (_locked);
		timeTxt.gameObject.SetActive (false);
		costBg.SetActive (false);
		spaceImg.SetActive (false);
	}

	public void showOpen(){
		_locked = false;
		lockImg.SetActive (_locked);
		spaceImg.SetActive (true);
		timeTxt.gameObject.SetActive (false);
		costBg.SetActive (false);
		heroBox.gameObject.SetActive (false);
		_hero = null;
	}
}
