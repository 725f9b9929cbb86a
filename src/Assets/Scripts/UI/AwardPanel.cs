/*
 * Shows the ladder reward list and lets the player claim the ladder reward. Only type 1 does
 * anything. getLadderRankInfo picks the cached reward rows that cover today's server day. show
 * lists the previous ladder's rewards with an active claim button when a reward is claimable, and
 * otherwise lists the current ladder's rewards. Any click other than the claim button closes the
 * panel.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class AwardPanel : BaseMonoBehaviour
{
	public UnityEngine.GameObject returnBtn;
	public UIButton okBtn;
	public UILabel rankTxt;
	public UILabel getTxt;
	public AwardScrollView list;
	
	private ArrayList lastLadderRank;
	private ArrayList nowLadderRank;
	
	int _type = 0;
	
	UILabel defaultTxt;
	UILabel okBtnTxt;
	public void Awake() {
		defaultTxt = rankTxt.transform.FindChild("Label").GetComponent<UILabel>();
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		defaultTxt.text = Manager.Language.GetString("AwardPanel.defaultTxt");
		okBtnTxt.text = Manager.Language.GetString("BtnGetWelfare1");
		getTxt.text = Manager.Language.GetString("BtnGeted");
		
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}
	
	public void OnEnable() {
		if(Socket != null) {
		}
	}
	
	public void OnDisable() {
		if(Socket != null) {
		}
	}
	
	public void Start ()
	{
	}
	
	void onClick(UnityEngine.GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == okBtn.gameObject) {
			// Claiming only works for type 1. The button is hidden and reward is set to 1 locally
			// right after sending, without waiting for a reply.
			if(_type == 1) {
				Socket.Send(CMD.Ladder_reward);
				okBtn.gameObject.SetActive(false);
				Data.ladder.reward = 1;
			}
		} else {
			this.gameObject.SetActive(false);
		}
	}

	public void show(int type)
	{
		_type = type;
		if(type == 1) {
			getLadderRankInfo();
			if(Data.ladder.getCanReward()) {
				showList(lastLadderRank);
				rankTxt.text = string.Format(Manager.Language.GetString("CommonRankTxt"), Data.ladder.last_rank);
				okBtn.gameObject.SetActive(true);
				okBtn.isEnabled = true;
			} else {
				showList(nowLadderRank);
				rankTxt.text = string.Format(Manager.Language.GetString("CommonRankTxt"), Data.ladder.last_rank);
				// The button stays visible but disabled while reward is 0; once it is hidden,
				// getTxt shows in its place.
				okBtn.gameObject.SetActive(Data.ladder.reward == 0);
				okBtn.isEnabled = false;
			}
			getTxt.gameObject.SetActive(!okBtn.gameObject.activeSelf);
		}
	}
	void showList(ArrayList infoList) {
		list.removeItems();
		ArrayList itemList = infoList;
		for(int i = 0, max = itemList.Count; i < max; i++) {
			ladder_rank_reward info = (ladder_rank_reward)itemList[i];
			list.addItem(info, i);
		}
		list.Reposition();
	}
	private void getLadderRankInfo() {
		Hashtable ladderMap = Cache.LadderRankRewardList;
		lastLadderRank = new ArrayList();
		nowLadderRank = new ArrayList();
		// Keys are sorted so the rows are listed in key order, since a Hashtable enumerates in no
		// defined order.
		ArrayList keys = new ArrayList(ladderMap.Keys);
		keys.Sort();
		foreach (object key in keys)
		{
			ladder_rank_reward info = (ladder_rank_reward)ladderMap[key];
			// A last_id of 0 means there was no previous ladder, which leaves lastLadderRank
			// empty. Day ranges are inclusive, e.g. start 1 and end 7 match server days 1 through
			// 7.
			if(Data.ladder.last_id != 0 && info.ladder_rank == Data.ladder.last_id
				&& Data.role.server_day >= info.start_day && Data.role.server_day <= info.end_day
				) lastLadderRank.Add(info);
			
			if(info.ladder_rank == Data.ladder.id && 
				Data.role.server_day >= info.start_day && Data.role.server_day <= info.end_day
				) nowLadderRank.Add(info);
		}
	}
}
