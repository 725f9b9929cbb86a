/*
 * One daily reward row of a paid card collection. Awake reads localized button labels and gathers
 * the four item boxes, and show fills the row from the cached reward entry and a server state.
 * Clicks send claim requests: a free daily gift, a free claim, or a paid claim after a diamond
 * confirmation dialog. Rows stop offering actions once the selected collection's end_time is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 付费卡收集 每日的奖励item
/// </summary>
public class CardCollectDayItem : BaseMonoBehaviour
{
	public UILabel titleTxt;
	public GameObject getBtn;
	public GameObject signBtn;
	public GameObject getTxt;

	public ItemBox box1;
	public ItemBox box2;
	public ItemBox box3;
	public ItemBox box4;
	/// <summary>
	/// Fixed at four boxes in Awake, so a reward string must yield at most four items for show to
	/// fill.
	/// </summary>
	private List<ItemBox> boxList;

	private int _id;
	private int _cardId;
	private int _day;
	private UILabel getBtnTxt;
	private UILabel signBtnTxt;
	public CardCollectPanel cardCollectPanel;

	void Awake()
	{
		getBtnTxt = getBtn.transform.FindChild("Label").GetComponent<UILabel>();
		signBtnTxt = signBtn.transform.FindChild("Label").GetComponent<UILabel>();
		getBtnTxt.text = Manager.Language.GetString("BtnGet");
		signBtnTxt.text = Manager.Language.GetString("CardCollectDayItem.signBtnTxt");
		
		getTxt.GetComponent<UILabel>().text = Manager.Language.GetString("BtnGeted");

		boxList = new List<ItemBox>();
		boxList.Add(box1);
		boxList.Add(box2);
		boxList.Add(box3);
		boxList.Add(box4);
		
		UIEventListener.Get(getBtn).onClick = onClick;
		UIEventListener.Get(signBtn).onClick = onClick;

	}

	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == getBtn)
		{
			//活动免费
			card_collect_list _info1 = (card_collect_list)Cache.CardCollectListList[_cardId]; 

			// A reward with day 0 goes through the daily-gift command; any other day is claimed as
			// the free gift with day 0.
			if (_day == 0) {
				JsonData jd = new JsonData();
				jd ["id"] = _cardId;
				Socket.Send(CMD.ActCollectCard_dailyGift, jd);
					
			} else {
				// 非活动免费的领取

				JsonData jd = new JsonData();
				jd ["id"] = _cardId;
				jd ["day"] = 0;
				Socket.Send(CMD.ActCollectCard_gift, jd);
			}

		} else if(go == signBtn)
		{
			//活动付费
			setting_info si = (setting_info)Cache.SettingInfo ["card_collect_pay"];


				// The dialog cost is the item count parsed from the card_collect_pay setting
				// value. The gift request for this row's day is sent only after the player
				// confirms.
				DiamondsDialog.show (Manager.Language.GetString ("DialogDefaultTitle"), 
			                    string.Format (Manager.Language.GetString ("CardCollectDayItem.signBtn.DiamondsDialog"), 
			                               ResInfo.str2item (si.value).num),
			                    Data.checkDiamondsTip (DiamondsTip.CardCollectSign), 
			                    (boo, check) => {
						if (boo) {
						// 是付费的领取
						JsonData jd = new JsonData ();
						jd ["id"] = _cardId;
						jd ["day"] = _day;
							Socket.Send (CMD.ActCollectCard_gift, jd);

							// A ticked dialog checkbox is recorded through Data.addDiamondsTip for
							// the card collection sign tip.
							if (check)
								Data.addDiamondsTip (DiamondsTip.CardCollectSign);
					
						}
			});


			
		}

	}

	public void show(int id, int state, int cardId)
	{
		// show can run before Unity calls Awake, for example when the scroll view fills an
		// inactive copy, so the setup runs here by hand; boxList being null marks it as not done.
		if(boxList == null)
		{
			Awake();
		}

		_id = id;
		_cardId = cardId;
		card_collect_reward _info = (card_collect_reward)Cache.CardCollectRewardList[id]; 
		_day = _info.day;

		
		titleTxt.text = _info.desc;

		// Every box is hidden first, so a reward with fewer items than the last one shown leaves
		// no stale boxes.
		for(int i=0; i<boxList.Count; i++)
		{
			boxList[i].gameObject.SetActive(false);
		}

		// 根据状态，显示可领取按钮，已签到付费按钮，已领取条
		List<ItemInfo> list = ResInfo.str2itemList(_info.res);
		for(int i=0; i<list.Count; i++)
		{
			boxList[i].show(list[i],true);
			boxList[i].gameObject.SetActive(true);
		}

		// States: 0 shows a disabled get button, 1 the paid sign button, 2 an enabled get button,
		// 3 the claimed label; any other value leaves the buttons as they were.
		switch(state){
			case 0 :
				getBtn.SetActive(true);
				getBtn.GetComponent<UIButton>().isEnabled = false;
				signBtn.SetActive(false);
				getTxt.SetActive(false);

				break;
		case 1 :
			getBtn.SetActive(false);
			getBtn.GetComponent<UIButton>().isEnabled = false;
			signBtn.SetActive(true);
			getTxt.SetActive(false);
			
			break;
		case 2 :
			getBtn.SetActive(true);
			getBtn.GetComponent<UIButton>().isEnabled = true;
			signBtn.SetActive(false);
			getTxt.SetActive(false);
			
			break;
		case 3 :
			getBtn.SetActive(false);
			getBtn.GetComponent<UIButton>().isEnabled = false;
			signBtn.SetActive(false);
			getTxt.SetActive(true);
			
			break;
			default :
				break;
		}

		// An end_time of 0 on the selected collection overrides the state and shows only the
		// claimed label.
		if (cardCollectPanel.mainSelect.cc_benkEndInfo.end_time == 0) {

			getBtn.SetActive (false);
			signBtn.SetActive (false);
			getTxt.SetActive (true);

		}
	}
}
