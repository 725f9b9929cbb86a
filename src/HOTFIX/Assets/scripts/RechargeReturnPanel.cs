/*
 * Shows the recharge-return activity. On enable it requests ActBeta info and stores the reply in
 * Data.activity.actBeta, then show() redraws from it and from three cached close_beta_reward
 * tiers. show() works out which tier the paid amount has reached. From that tier it sets the
 * amount still needed, the row for the highlight line, the next-tier text, and the returned gold,
 * capped by the tier's reward_max. It also fills a three-row table of tier ranges, percentages and
 * caps, and sets the multiplier sprite and text from the closebeta setting.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
 
public class RechargeReturnPanel : BaseMonoBehaviour
{
	public UIButton rechargeBtn;
	public UIButton closeBtn;

    public UISprite mutiple;
	public Transform row1;
	public Transform row2;
	public Transform row3;
	public GameObject need;
	public GameObject lineSp;

    private List<UILabel> levelList1;
    private List<UILabel> levelList2;
    private List<UILabel> levelList3;

	private setting_info closebeta;

	/// <summary>
	/// The tier reached, from 0 to 3, where 0 means nothing has been paid yet. Every show() call
	/// recomputes it.
	/// </summary>
	private int level = 0;

	public UILabel rechargeTxt;
	public UILabel needCountTxt;
	public UILabel toLevelTxt;
	public UILabel goldCountTxt;
	public UILabel returnCountTxt;
	public UILabel levelTxt;

	public UILabel mutipleTxt;

    private UILabel titleTxt;
    private UILabel rechargedTxt;
    private UILabel rechargeRangeTxt;
    private UILabel returnRatioTxt;
    private UILabel maxGainTxt;
    private UILabel levelTxt1;
    private UILabel levelTxt2;
    private UILabel levelTxt3;
    private UILabel descRedTxt;
	
	public RechargeReturnPanel()
	{
		
	}
	
	public void Awake()
	{
        titleTxt = transform.FindChild("bg1/titleTxt").GetComponent<UILabel>();
        rechargedTxt = transform.FindChild("bg2/bg21/rechargedTxt").GetComponent<UILabel>();
        rechargeRangeTxt = transform.FindChild("bg2/bg22/row/rechargeRangeTxt").GetComponent<UILabel>();
        returnRatioTxt = transform.FindChild("bg2/bg22/row/returnRatioTxt").GetComponent<UILabel>();
        maxGainTxt = transform.FindChild("bg2/bg22/row/maxGainTxt").GetComponent<UILabel>();
        levelTxt1 = transform.FindChild("bg2/bg22/row1/levelTxt").GetComponent<UILabel>();
        levelTxt2 = transform.FindChild("bg2/bg22/row2/levelTxt").GetComponent<UILabel>();
        levelTxt3 = transform.FindChild("bg2/bg22/row3/levelTxt").GetComponent<UILabel>();
        descRedTxt = transform.FindChild("bg2/bg22/descRedTxt").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("RechargeReturnPanel.titleTxt");
        rechargedTxt.text = Manager.Language.GetString("RechargeReturnPanel.rechargedTxt");
        rechargeRangeTxt.text = Manager.Language.GetString("RechargeReturnPanel.rechargeRangeTxt");
        returnRatioTxt.text = Manager.Language.GetString("RechargeReturnPanel.returnRatioTxt");
        maxGainTxt.text = Manager.Language.GetString("RechargeReturnPanel.maxGainTxt");
        levelTxt1.text = Manager.Language.GetString("RechargeReturnPanel.level1Txt1");
        levelTxt2.text = Manager.Language.GetString("RechargeReturnPanel.level1Txt2");
        levelTxt3.text = Manager.Language.GetString("RechargeReturnPanel.level1Txt3");
        descRedTxt.text = Manager.Language.GetString("RechargeReturnPanel.descRedTxt");
        need.GetComponent<UILabel>().text = Manager.Language.GetString("RechargeReturnPanel.need");

		UIEventListener.Get(rechargeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(closeBtn.gameObject).onClick = onClick;

        levelList1 = new List<UILabel>();
        levelList2 = new List<UILabel>();
        levelList3 = new List<UILabel>();

        // Each row must contain children named label1 to label3. They hold the range, the return
        // percent and the cap, in that order.
        for (int i = 1; i <= 3; i++)
        {
            levelList1.Add(row1.FindChild("label" + i).GetComponent<UILabel>());
        }
        for (int i = 1; i <= 3; i++)
        {
            levelList2.Add(row2.FindChild("label" + i).GetComponent<UILabel>());
        }
        for (int i = 1; i <= 3; i++)
        {
            levelList3.Add(row3.FindChild("label" + i).GetComponent<UILabel>());
        }
	}
	
	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == rechargeBtn.gameObject)
		{
			BaseMonoBehaviour.main.hideRechargeReturn();
			BaseMonoBehaviour.main.showRechargePanel();
		}
		else if (go == closeBtn.gameObject)
		{
			BaseMonoBehaviour.main.hideRechargeReturn();
			BaseMonoBehaviour.main.showIndexPanel();
		}
	}
	
	public void OnEnable()
	{
		if ((bool)Socket)
		{
			Socket.addCallBack(CMD.ActBeta_getinfo, onInfo);
			Socket.Send(CMD.ActBeta_getinfo);
		}
	}

    public void OnDisable()
    {
        if ((bool)Socket)
        {
			Socket.removeCallBack(CMD.ActBeta_getinfo, onInfo);
        }
    }
	
	public void onInfo(JsonData msg)
	{
		Data.activity.initActBeta(msg["data"]);
		show();
	}
	
	public void show()
	{
		closebeta = (setting_info)Cache.SettingInfo["closebeta"];

		mutiple.spriteName = "multiple" + closebeta.value;

		rechargeTxt.text = "¥" + Data.activity.actBeta.beta_pay.ToString();

		close_beta_reward info1 = new close_beta_reward();
		close_beta_reward info2 = new close_beta_reward();
		close_beta_reward info3 = new close_beta_reward();
		List<close_beta_reward> infoList = new List<close_beta_reward> {info1, info2, info3};

		// The tiers come from CloseBetaRewardList keys 1 to 3 and replace the instances created
		// above, so index i holds key i+1.
		for (int i = 0; i < 3; i++)
		{
			infoList[i] = (close_beta_reward)Cache.CloseBetaRewardList[i + 1];
		}

		if (Data.activity.actBeta.beta_pay <= 0)
		{
			level = 0;
		}
		else
		{
			// Picks the first tier whose price_max is greater than beta_pay. Index 0 is raised to
			// level 1, and passing all three tiers gives level 3. With price_max 100, 500 and
			// 1000, paying 50 or 200 gives level 1, 600 gives level 2, and 1000 gives level 3.
			for (int i = 0; i < 3; i++)
			{
				if (infoList[i].price_max > Data.activity.actBeta.beta_pay)
				{
					level = i;
					if (level == 0)
					{
						level = 1;
					}
					break;
				}
				else
				{
					if (i >= 2)
					{
						level = 3;
					}
				}
			}
		}

		need.SetActive(true);
		// Sets the amount needed for the next threshold. Level 0 shows a fixed $1. Levels 1 and 2
		// subtract beta_pay from the price_max at index level, and level 3 hides the need label.
		// With the tiers above and beta_pay 200, level 1 shows $300.
		if (level == 0)
		{
			needCountTxt.text = "$1";
		}
		else if(level <= 2)
		{
            needCountTxt.text = "$" + (infoList[level].price_max - Data.activity.actBeta.beta_pay).ToString();
		}
		else
		{
			need.SetActive(false);
		}

		lineSp.SetActive(true);
		// Moves the highlight line onto the row of the reached tier. Level 0 hides the line and
		// levelTxt, and level 3 leaves toLevelTxt unchanged. The line is reactivated just above on
		// every call.
		switch(level)
		{
		case 0:
			toLevelTxt.text = Manager.Language.GetString("RechargeReturnPanel.toLevelTxt1");
			levelTxt.gameObject.SetActive(false);
			lineSp.gameObject.SetActive(false);
			break;
		case 1:
			toLevelTxt.text = Manager.Language.GetString("RechargeReturnPanel.toLevelTxt2");
			levelTxt.text = Manager.Language.GetString("RechargeReturnPanel.levelTxt1");
			levelTxt.transform.localPosition = new Vector3(12, -48);
			lineSp.transform.localPosition = row1.localPosition;
			break;
		case 2:
			toLevelTxt.text = Manager.Language.GetString("RechargeReturnPanel.toLevelTxt3");
			levelTxt.text = Manager.Language.GetString("RechargeReturnPanel.levelTxt2");
			levelTxt.transform.localPosition = new Vector3(12, -48);
			lineSp.transform.localPosition = row2.localPosition;
			break;
		case 3:
			levelTxt.text = Manager.Language.GetString("RechargeReturnPanel.levelTxt3");
			levelTxt.transform.localPosition = new Vector3(35, -48);
			lineSp.transform.localPosition = row3.localPosition;
			break;
		default:
			break;
		}
		
		if (Data.activity.actBeta.beta_gold == 0)
		{
			goldCountTxt.text = "0";
		}
		else
		{
			goldCountTxt.text = StringUtil.formatCount(Data.activity.actBeta.beta_gold);
		}

		// The return is beta_gold times (back_percent / 100 - 1) for the reached tier, capped at
		// that tier's reward_max. For beta_gold 1000 and back_percent 150 this is 500; with
		// reward_max 300 the label shows 300.
		if (level == 0)
		{
			returnCountTxt.gameObject.SetActive(false);
		}
		else if(Data.activity.actBeta.beta_gold * ((infoList[level - 1].back_percent / 100f) - 1) >= infoList[level - 1].reward_max)
		{
			returnCountTxt.text = infoList[level - 1].reward_max.ToString();
		}
		else
		{
			returnCountTxt.text = (Data.activity.actBeta.beta_gold * ((infoList[level - 1].back_percent / 100f) - 1)).ToString();
		}

		// Rows 1 and 2 show a range between consecutive price_max values. Row 3 shows its lower
		// bound followed by a suffix from the language table.
		levelList1[0].text = "$" + infoList[0].price_max + "~" + infoList[1].price_max;
		levelList1[1].text = infoList[0].back_percent + "%";
		levelList1[2].text = "x " + infoList[0].reward_max;

		levelList2[0].text = "$" + infoList[1].price_max + "~" + infoList[2].price_max;
		levelList2[1].text = infoList[1].back_percent + "%";
		levelList2[2].text = "x " + infoList[1].reward_max;

		levelList3[0].text = "$" + infoList[2].price_max + Manager.Language.GetString("RechargeReturnPanel.levelList3");
		levelList3[1].text = infoList[2].back_percent + "%";
		levelList3[2].text = "x " + infoList[2].reward_max;

		mutipleTxt.text = closebeta.value;
	}
}
