/*
 * Drives the league war auto-battle panel: it shows whether auto fighting is running, the rewards
 * collected so far, the current paid bonus rate and the cost of the next purchase. While enabled
 * it listens for five server commands and asks for the auto info. Each reply updates
 * Data.leagueWar and then calls show, which redraws the whole panel from that shared data. Button
 * clicks only send requests, and the state changes wait for the server's reply. Start, stop and
 * pay replies also refresh the hang text on the linked LeagueWar view, and show keeps a three-dot
 * animation looping on a half-second timer.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

public class WarHangPanel : BaseMonoBehaviour
{

	public GameObject startBtn;
	public GameObject stopBtn;
	public GameObject getBtn;
	public GameObject closeBtn;
	public GameObject addPayBtn;
	public GameObject nullRewardTxt;
	public UIGrid grid;
	public GameObject hangSp;
	public GameObject freeSp;
	public UILabel desc1Txt;
	public UILabel desc2Txt;
	public UILabel desc3Txt;
	public UILabel desc4Txt;
    public UILabel desc5Txt;
	public UILabel thumbTxt;
    public UISprite forceBar;
    public UILabel fightTxt;
    public UILabel goldTxt;
    public LeagueWar leagueWar;

	public Transform points;
	/// <summary>
	/// Step of the five-step dot cycle in showPoint, 0 to 4. It is not reset when show restarts the
	/// timer, so the cycle resumes where it stopped.
	/// </summary>
	private int pointIndex;

	private UILabel title;
	private UILabel startBtnTxt;
	private UILabel stopBtnTxt;
	private UILabel getBtnTxt;
	private UILabel addPayBtnTxt;
	
	/// <summary>
	/// Dot objects point1, point2, and so on, in child order. showPoint touches only the first
	/// three, so the points parent needs at least three children.
	/// </summary>
	private List<GameObject> pointsList;
	/// <summary>
	/// Reward slots ItemBox1 to ItemBoxN from the grid. Rewards beyond the slot count are not
	/// shown.
	/// </summary>
	private List<ItemBox> boxList;
	/// <summary>
	/// These setting rows are read again from Cache.SettingInfo on every show, so cache changes
	/// appear on the next redraw.
	/// </summary>
	private setting_info league_war_auto_period;
	private setting_info league_war_auto_max;
	private setting_info league_war_bonus_max;

	/// <summary>
	/// Caches the label components under the title and each button, then fills them with localized
	/// text. A child path that does not exist makes the GetComponent call on null throw.
	/// </summary>
	private void InitPanel() {
		title = transform.FindChild ("bg/title/titleTxt").GetComponent<UILabel> ();
		startBtnTxt = startBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		stopBtnTxt = stopBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		getBtnTxt = getBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		addPayBtnTxt = addPayBtn.transform.FindChild ("Label").GetComponent<UILabel> ();
		InitDefaultUIlabel ();
	}
	/// <summary>
	/// Sets the fixed labels from language keys, so InitPanel's lookups must already be done.
	/// </summary>
	private void InitDefaultUIlabel() {
		title.text = Manager.Language.GetString ("WarHangPanel.title", string.Empty);
		startBtnTxt.text = Manager.Language.GetString ("WarHangPanel.startBtnTxt", string.Empty);
		stopBtnTxt.text = Manager.Language.GetString ("WarHangPanel.stopBtnTxt", string.Empty);
		getBtnTxt.text = Manager.Language.GetString ("WarHangPanel.getBtnTxt", string.Empty);
		addPayBtnTxt.text = Manager.Language.GetString ("WarHangPanel.addPayBtnTxt", string.Empty);
		nullRewardTxt.GetComponent<UILabel> ().text = Manager.Language.GetString ("WarHangPanel.nullRewardTxt", string.Empty);
	}
    public void Awake()
    {
		InitPanel ();
        title = transform.FindChild("bg/title/titleTxt").GetComponent<UILabel>();
        startBtnTxt = startBtn.transform.FindChild("Label").GetComponent<UILabel>();
        stopBtnTxt = stopBtn.transform.FindChild("Label").GetComponent<UILabel>();
        getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
        addPayBtnTxt = addPayBtn.transform.FindChild("Label").GetComponent<UILabel>();
		
		// All five buttons share onClick, which tells them apart by reference.
		UIEventListener.Get(startBtn).onClick = onClick;
		UIEventListener.Get(stopBtn).onClick = onClick;
		UIEventListener.Get(getBtn).onClick = onClick;
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(addPayBtn).onClick = onClick;

        // Slots are found by name, from ItemBox1 upward, one per grid child, and start hidden
        // until show fills them.
        boxList = new List<ItemBox>();
        for (int i = 1; i <= grid.transform.childCount; i++)
        {
            ItemBox box = grid.transform.Find("ItemBox" + i).GetComponent<ItemBox>();
            boxList.Add(box);
            box.gameObject.SetActive(false);
        }

        pointsList = new List<GameObject>();
        for (int i = 0; i < points.childCount; i++)
        {
            GameObject go = points.Find("point" + (i + 1)).gameObject;
            pointsList.Add(go);
        }

    }
	
	public void OnEnable()
	{
		// When Socket is not set, nothing is registered or requested, and the panel keeps whatever
		// it last drew.
		if (Socket)
        {
			Socket.addCallBack (CMD.League_getAutoinfo, onInfo);
			Socket.addCallBack (CMD.League_startAutoWar, onStart);
			Socket.addCallBack (CMD.League_stopAutoWar, onStop);
			Socket.addCallBack (CMD.League_getAutoWarReward, onReward);
			Socket.addCallBack (CMD.League_addpay, addPay);

			// The handlers are registered before the request is sent so the onInfo reply is not
			// missed. That reply triggers the first show.
			Socket.Send (CMD.League_getAutoinfo);
		}
	}
	
	public void OnDisable()
	{
		if (Socket)
        {
			// Removes exactly the handlers OnEnable added, so reopening the panel does not
			// register them twice.
			Socket.removeCallBack (CMD.League_getAutoinfo, onInfo);
			Socket.removeCallBack (CMD.League_startAutoWar, onStart);
			Socket.removeCallBack (CMD.League_stopAutoWar, onStop);
			Socket.removeCallBack (CMD.League_getAutoWarReward, onReward);
			Socket.removeCallBack (CMD.League_addpay, addPay);
		}
	}

	/// <summary>
	/// Replaces the hang data from the reply's data field, then redraws.
	/// </summary>
	private void onInfo(JsonData msg)
    {
		Data.leagueWar.initHangInfo(msg["data"]);
		
		show();
	}
	private void onStart(JsonData msg)
	{
		// The server confirmed the start, so both the league-level and hang-info auto flags are
		// set to 1 and show swaps to the stop button.
		Data.leagueWar.auto =1;
		Data.leagueWar.hangInfo.auto=1;
		
		show();
		
		leagueWar.showHangTxt();
	}
	private void onStop(JsonData msg)
	{
		// After a stop, the pending rewards, the auto fight count and both auto flags are cleared
		// locally.
		Data.leagueWar.hangInfo.auto_res=string.Empty;
		Data.leagueWar.hangInfo.auto_num=0;
		Data.leagueWar.auto =0;
		Data.leagueWar.hangInfo.auto=0;
		
		show();
		
		leagueWar.showHangTxt();
	}
	private void onReward(JsonData msg)
	{
		// Rewards were claimed, so the list empties and show disables the get button.
		Data.leagueWar.hangInfo.auto_res=string.Empty;
		
		show();
	}
	private void addPay(JsonData msg)
	{
		// Each confirmed purchase raises both pay counts by one. show then looks up the matching
		// tier's bonus and the next cost from that count.
		Data.leagueWar.hangInfo.paynum ++;
		Data.leagueWar.paynum ++;
		show ();
		
		leagueWar.showHangTxt();
	}
	public void onClick(GameObject go)
	{
		if (go == startBtn)
        {
			Socket.Send (CMD.League_startAutoWar);
		}
        else if (go == stopBtn)
        {
			// Claims pending rewards before stopping. Both requests are sent at once, and each
			// reply clears auto_res through its own handler.
			Socket.Send (CMD.League_getAutoWarReward);
			Socket.Send (CMD.League_stopAutoWar);
		}
        else if (go == getBtn)
        {
			Socket.Send (CMD.League_getAutoWarReward);
		}
        else if (go == closeBtn)
        {
			// Clears the league-level auto_res value, not the hang-info reward string, before
			// hiding the panel, which fires OnDisable.
			Data.leagueWar.auto_res = 0;
			gameObject.SetActive(false);
		}
        else if (go == addPayBtn)
        {
            string title = Manager.Language.GetString("DialogDefaultTitle", string.Empty);
            // The price in the dialog is the current goldTxt text, which is the cost set by the
            // last show.
            string desc = string.Format(Manager.Language.GetString("WarHangPanel.addPayBtn.DiamondsDialog", string.Empty), goldTxt.text);
            // The purchase is sent only if the player confirms. When the check flag also comes
            // back true, the AddPayBuy tip is recorded through Data.addDiamondsTip.
            DiamondsDialog.show(title, desc, Data.checkDiamondsTip(DiamondsTip.AddPayBuy), delegate(bool boo, bool check)
            {
                if (boo)
                {
                    Socket.Send(CMD.League_addpay);
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.AddPayBuy);
                    }
                }
            });
		}
	}

	/// <summary>
	/// Rebuilds every part of the panel from Data.leagueWar.hangInfo and the cache tables, so any
	/// handler can call it after changing that data.
	/// </summary>
	public void show()
    {
    	if(Data.leagueWar.hangInfo.auto == 0)
        {
            hangSp.SetActive(false);
			freeSp.SetActive(true);
			stopBtn.SetActive(false);
			startBtn.SetActive(true);
		}
        else
        {
            hangSp.SetActive(true);
			freeSp.SetActive(false);
			stopBtn.SetActive(true);
			startBtn.SetActive(false);
		}

		// A null or empty reward string hides the grid, shows the no-reward text and disables the
		// get button.
		if(string.IsNullOrEmpty(Data.leagueWar.hangInfo.auto_res))
        {
			grid.gameObject.SetActive(false);
			nullRewardTxt.SetActive(true);
			getBtn.GetComponent<UIButton>().isEnabled = false;
		}
        else
        {
			grid.gameObject.SetActive(true);
			nullRewardTxt.SetActive(false);
		    getBtn.GetComponent<UIButton>().isEnabled = true;
			
            List<ItemInfo> itemList = ResInfo.str2itemList(Data.leagueWar.hangInfo.auto_res);
            // All slots are hidden first so a shorter list leaves no old items visible. Then the
            // first itemList.Count slots, up to boxList.Count, are filled.
            foreach (var box in boxList)
            {
                box.gameObject.SetActive(false);
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i >= boxList.Count) break;
                ItemBox box = boxList[i];
                box.show(itemList[i],true);
                box.gameObject.SetActive(true);
            }
			grid.Reposition();
		}

        fightTxt.text = string.Format(Manager.Language.GetString("WarHangPanel.fightTxt", string.Empty), Data.leagueWar.hangInfo.num);

        // thumbNum is a bonus rate where 100 means no extra. goldNum starts as the cost of entry
        // 1, parsed as an integer from req's eighth character onward.
        int thumbNum = 100;
        league_war_bonus_pay pay = (league_war_bonus_pay)Cache.LeagueWarBonusPayList[1];
        int goldNum = Convert.ToInt32(pay.req.Substring(7));
        // The entry at key Count is the last tier. When paynum equals its num, that tier's rate
        // and own cost are shown and buying is disabled.
        league_war_bonus_pay pay1 = (league_war_bonus_pay)Cache.LeagueWarBonusPayList[Cache.LeagueWarBonusPayList.Count];
        if (Data.leagueWar.hangInfo.paynum == pay1.num)
        {
            thumbNum = pay1.bonus_rate;
            goldNum = Convert.ToInt32(pay1.req.Substring(7));
            addPayBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            // Otherwise the entry whose num matches paynum sets the rate, and the shown cost comes
            // from the entry after it. With no match, the rate stays 100 and the cost stays entry
            // 1's.
            for (int i = 1; i <= Cache.LeagueWarBonusPayList.Count; i++)
            {
                league_war_bonus_pay pay2 = (league_war_bonus_pay)Cache.LeagueWarBonusPayList[i];
                if (pay2.num == Data.leagueWar.hangInfo.paynum)
                {
                    thumbNum = pay2.bonus_rate;
                     league_war_bonus_pay pay3 = (league_war_bonus_pay)Cache.LeagueWarBonusPayList[i + 1];
                     goldNum = Convert.ToInt32(pay3.req.Substring(7));
                }
            }
        }
        league_war_bonus_max = (setting_info)Cache.SettingInfo["league_war_bonus_max"];
        // Bar fill is the extra percent over the configured maximum. For example, bonus_rate 150
        // with a max of 100 gives (150 - 100) / 100 = 0.5, and the label shows 50%.
        forceBar.fillAmount = (thumbNum - 100) / (float)Convert.ToDouble(league_war_bonus_max.value);
        thumbNum -= 100;
        thumbTxt.text = thumbNum + "%";
        goldTxt.text = goldNum.ToString();

        league_war_auto_period = (setting_info)Cache.SettingInfo["league_war_auto_period"];
        league_war_auto_max = (setting_info)Cache.SettingInfo["league_war_auto_max"];

        float renci = (float)Convert.ToDouble(league_war_auto_period.value) / 60;
        desc1Txt.text = string.Format(Manager.Language.GetString("WarHangPanel.desc1Txt", string.Empty), league_war_auto_period.value);
        desc2Txt.text = string.Format(Manager.Language.GetString("WarHangPanel.desc2Txt", string.Empty), Data.leagueWar.hangInfo.auto_num);
        desc3Txt.text = Manager.Language.GetString("WarHangPanel.desc3Txt", string.Empty);
        desc4Txt.text = string.Format(Manager.Language.GetString("WarHangPanel.desc4Txt", string.Empty), thumbNum, thumbNum);
        desc5Txt.text = string.Format(Manager.Language.GetString("WarHangPanel.desc5Txt", string.Empty), thumbNum, thumbNum, league_war_bonus_max.value);

        // Cancelling first keeps repeated show calls from stacking timers. showPoint then runs
        // once now and every 0.5 seconds after.
        CancelInvoke("showPoint");
        showPoint();
        InvokeRepeating("showPoint", 0.5f, 0.5f);
    }

	/// <summary>
	/// Advances a five-step loop over three dots: 1, then 1-2, then 1-2-3, then 2-3, then 3, then
	/// back to 1.
	/// </summary>
	private void showPoint()                                                                                                                                            
    {
        switch (pointIndex)
        {
            case 0: 
                pointsList[0].SetActive(true);
                pointsList[1].SetActive(false);
                pointsList[2].SetActive(false);
                pointIndex = 1;
                break;
            case 1:
                pointsList[0].SetActive(true);
                pointsList[1].SetActive(true);
                pointsList[2].SetActive(false);
                pointIndex = 2;
                break;
            case 2:
                pointsList[0].SetActive(true);
                pointsList[1].SetActive(true);
                pointsList[2].SetActive(true);
                pointIndex = 3;
                break;
            case 3:
                pointsList[0].SetActive(false);
                pointsList[1].SetActive(true);
                pointsList[2].SetActive(true);
                pointIndex = 4;
                break;
            case 4:
                pointsList[0].SetActive(false);
                pointsList[1].SetActive(false);
                pointsList[2].SetActive(true);
                pointIndex = 0;
                break;
            default: break;
        }
    }

}
