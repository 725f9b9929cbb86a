/*
 * Shows one anniversary row in one of two modes: a daily task with progress and a claim button
 * (show), or an exchange with a use count against a limit (show1). A click records this row on the
 * panel and sends either a reward or an exchange request for the row's id.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 周年庆的一行: 每日任务(完成后领取)或兑换(消耗纪念币)
/// </summary>
public class AnniversaryItem : BaseMonoBehaviour
{
	public AnniversaryPanel panel;
	public UILabel titleTxt;
	public UILabel countTxt;
	public UILabel alreadyTxt;
	public GameObject exchangeBtn;

	/// <summary>
	/// After show or show1, exactly one of these two fields is set; onClick uses that to pick the
	/// request.
	/// </summary>
	public ActivityData.ActAnniversaryList _info2;
	public ActivityData.ActAnniversaryExchangeList _info;

	void Awake()
	{
		UIEventListener.Get(exchangeBtn).onClick = onClick;
	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Recorded on the panel before the request is sent.
		panel.select = this;
		JsonData data = new JsonData();
		if (_info2 != null)
		{
			data["id"] = _info2.id;
			Socket.Send(CMD.ActAnniversary_reward, data);
		}
		else
		{
			data["id"] = _info.id;
			Socket.Send(CMD.ActAnniversary_exchange, data);
		}
	}

	/// <summary>
	/// 每日任务: 进度, 完成未领可领取
	/// </summary>
	public void show(ActivityData.ActAnniversaryList info)
	{
		_info2 = info;
		_info = null;
		act_anniversary_day day = (act_anniversary_day)Cache.actAnniversarydayList[info.id];
		titleTxt.text = day != null ? day.title : string.Empty;
		// Green once the goal is reached, for example "3/3", and white before that, for example
		// "2/3".
		countTxt.text = string.Format("{0}{1}{2}{3}", info.num >= info.max ? "[00FF00]" : "[FFFFFFFF]", info.num, "/", info.max);
		// State 2 hides the button and shows the "already" label; state 1 enables the button; any
		// other state shows it disabled.
		exchangeBtn.SetActive(info.state != 2);
		exchangeBtn.GetComponent<UIButton>().isEnabled = info.state == 1;
		alreadyTxt.gameObject.SetActive(info.state == 2);
	}

	/// <summary>
	/// 兑换: 已兑换次数与上限
	/// </summary>
	public void show1(ActivityData.ActAnniversaryExchangeList info)
	{
		_info = info;
		_info2 = null;
		act_anniversary_exchange exchange = (act_anniversary_exchange)Cache.actAnniversaryexchangeList[info.id];
		titleTxt.text = exchange != null ? exchange.desc : string.Empty;
		onExchange(info.num, info.id);
	}

	public void onExchange(int num, int cardid)
	{
		// Ignores updates for other ids and for rows in daily-task mode, so the same update can be
		// sent to every row.
		if (_info == null || _info.id != cardid)
		{
			return;
		}
		_info.num = num;
		act_anniversary_exchange exchange = (act_anniversary_exchange)Cache.actAnniversaryexchangeList[cardid];
		int limit = exchange != null ? exchange.limit : 0;
		// A limit of 0 means unlimited: only the count shows and the button stays. With limit 5
		// and num 5, the text is "5/5", the button hides and the "already" label appears.
		countTxt.text = limit > 0 ? num + "/" + limit : num.ToString();
		exchangeBtn.SetActive(limit == 0 || num < limit);
		alreadyTxt.gameObject.SetActive(limit > 0 && num >= limit);
	}
}
