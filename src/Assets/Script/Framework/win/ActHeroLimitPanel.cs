/*
 * Shows a limited-time hero event and lets the player search for a hero with tickets or gold.
 * While the panel is enabled it registers its two server callbacks and requests the event info.
 * onInfo stores the reply in Data.activity and fills in the name, time window, prices and log.
 * onSearch replaces the logs and redraws them. All buttons share one click handler, and search
 * checks the local balance before it sends anything.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 限时英雄: 活动时间, 用门票或钻石搜寻英雄, 可得的英雄与搜寻记录
/// </summary>
public class ActHeroLimitPanel : BaseMonoBehaviour
{
	public GameObject bg;
	public GameObject closeBtn;
	public GameObject heroBtn;
	public GameObject ticketBtn;
	public GameObject goldBtn;
	public UILabel nameTxt;
	public UILabel timeTxt;
	public UILabel ticketTxt;
	public UILabel goldTxt;
	public UILabel logsTxt;
	public ActHeroLimitHeroPanel heroPanel;

	void Awake()
	{
		// The hero subpanel starts hidden and opens only from heroBtn.
		heroPanel.gameObject.SetActive(false);
		UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(heroBtn).onClick = onClick;
		UIEventListener.Get(ticketBtn).onClick = onClick;
		UIEventListener.Get(goldBtn).onClick = onClick;
	}

	void OnEnable()
	{
		Socket.addCallBack(CMD.ActHeroLimit_getinfo, onInfo);
		Socket.addCallBack(CMD.ActHeroLimit_search, onSearch);
		Socket.Send(CMD.ActHeroLimit_getinfo);
	}

	void OnDisable()
	{
		// Removes the same pair of callbacks that OnEnable registered.
		Socket.removeCallBack(CMD.ActHeroLimit_getinfo, onInfo);
		Socket.removeCallBack(CMD.ActHeroLimit_search, onSearch);
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn)
		{
			main.hideActHeroLimitPanel();
		}
		else if (go == heroBtn)
		{
			heroPanel.show();
		}
		else if (go == ticketBtn)
		{
			// Type 1 is the ticket search. It is refused locally when tickets are below
			// ticket_discount; for example, 4 tickets against a price of 5 shows the ticket tip
			// and sends nothing.
			search(1, Data.role.ticket < Data.activity.actHeroLimit.ticket_discount, "ActHeroLimitPanel.ticketTip");
		}
		else if (go == goldBtn)
		{
			search(2, Data.role.gold < Data.activity.actHeroLimit.gold_discount, "ActHeroLimitPanel.goldTip");
		}
	}

	void search(int type, bool notEnough, string tip)
	{
		if (notEnough)
		{
			Tip.show(Manager.Language.GetString(tip), 20);
			return;
		}
		JsonData data = new JsonData();
		data["type"] = type;
		Socket.Send(CMD.ActHeroLimit_search, data);
	}

	void onInfo(JsonData msg)
	{
		Data.activity.initActHeroLimit(msg["data"]);
		ActivityData.ActHeroLimit info = Data.activity.actHeroLimit;
		nameTxt.text = info.name;
		// Both times are integer server timestamps converted to dates and shown as month-day
		// hour:minute.
		timeTxt.text = string.Format(Manager.Language.GetString("ActHeroLimitPanel.timeTxt"), StringUtil.ConvertIntDateTime(info.start_time).ToString("MM-dd HH:mm"), StringUtil.ConvertIntDateTime(info.end_time).ToString("MM-dd HH:mm"));
		// Each price shows as discounted/original, e.g. "5/10".
		ticketTxt.text = info.ticket_discount + "/" + info.ticket_origin;
		goldTxt.text = info.gold_discount + "/" + info.gold_origin;
		showLogs();
	}

	void onSearch(JsonData msg)
	{
		Data.activity.initComposeList(msg["data"]["logs"]);
		showLogs();
	}

	void showLogs()
	{
		logsTxt.text = string.Join("\n", Data.activity.actHeroLimit.logsList.ToArray());
	}
}
