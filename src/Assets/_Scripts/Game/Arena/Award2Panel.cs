/*
 * Shows the arena reward panel: show() fills a scroll list with the reward entries for one arena
 * tier and sets the rank, description, tier sprites and luck labels. Data comes from Data.arena.
 * When getCanReward() is false, the panel shows the current tier, rank and luck. Otherwise it
 * shows the pending rewardInfo and oldluck. The OK button sends CMD.Arena_reward, and the return
 * button hides the panel. getLadderRankInfo must run before showList, because it rebuilds the
 * rankList field that showList reads.
 */
using UnityEngine;
using System.Collections;
public class Award2Panel : BaseMonoBehaviour {
	public GameObject returnBtn;
	
	public UISprite txtSign;
	public UISprite iconSign;
	
	public UIButton okBtn;
	
	public UILabel rankTxt;
	
	public UILabel descTxt;
	
	public UILabel luckTxt;
	public UILabel luckNumTxt;
	
	public Award2ScrollView list;
	
	private ArrayList rankList;
	
	private UILabel okBtnTxt;
	
	public void Awake() {
		// Expects a child object named "Label" under the OK button; its label gets the localized
		// button text.
		okBtnTxt = okBtn.transform.FindChild("Label").GetComponent<UILabel>();
		okBtnTxt.text = Manager.Language.GetString("BtnGetWelfare1");
		
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
	}

	public void OnEnable () {
		if (Socket != null) {
		}
	}
	public void OnDisable () {
		if (Socket != null) {
			
		}
	}
	
	public void Start () {
		
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == okBtn.gameObject) {
			Socket.Send(CMD.Arena_reward, null);
		}else {
			gameObject.SetActive(false);
		}
	}
	
	public void show () {
		gameObject.SetActive(true);
		getLadderRankInfo();
		showList(rankList);
		
		// old is true when nothing can be claimed; then the OK button is disabled and current
		// standing is shown instead of rewardInfo.
		bool old = !Data.arena.getCanReward();
		int quality = old ? Data.arena.id : Data.arena.rewardInfo.id;
		// A tier id of 0 is shown as tier 1. For example, quality 3 gives sprites "arena2word3"
		// and "arena2icon3". getLadderRankInfo applies the same mapping, so the list matches the
		// icons.
		quality = quality == 0 ? 1 : quality;
		
		rankTxt.text = old ? 
			string.Format(Manager.Language.GetString("CommonRankTxt"), Data.arena.rank) : 
			string.Format(Manager.Language.GetString("CommonRankTxt"), Data.arena.rewardInfo.rank);
		descTxt.text = old ? 
			Manager.Language.GetString("Award2Panel.descTxt.state1") : 
			Manager.Language.GetString("Award2Panel.descTxt.state2");
		okBtn.isEnabled = !old;
		
		txtSign.spriteName = "arena2word" + quality;
		iconSign.spriteName = "arena2icon" + quality;
		//arena_lucky_reward
		if (old) {
			luckTxt.text = string.Format(Manager.Language.GetString("Award2Panel.luckTxt.state1"), Data.arena.luck);
		}else {
			// Only a luckly value of 1 selects the state1 wording; any other value selects state2.
			string str = Data.arena.rewardInfo.luckly == 1 ? 
				Manager.Language.GetString("Award2Panel.luckStr.state1") : 
				Manager.Language.GetString("Award2Panel.luckStr.state2");
			luckTxt.text = string.Format(Manager.Language.GetString("Award2Panel.luckTxt.state2"), Data.arena.oldluck, str);
		}
		setting_info info = (setting_info)Cache.SettingInfo["arena_lucky_reward"];
		// Only the item count parsed from the "arena_lucky_reward" setting value is shown.
		luckNumTxt.text = "" + ResInfo.str2item(info.value).num;
	}
	
	private void showList(ArrayList infoList) {
		list.removeItems();
		ArrayList rankList = infoList;
		// Each entry is added with its list index j as its position, in the order given.
		for (int i = rankList.Count, j = 0; j < i; j++) {
			arena_rank_reward info = (arena_rank_reward)rankList[j];
			list.addItem(info, j);
		}
		list.Reposition();
	}
	
	private void getLadderRankInfo() {
		bool old = !Data.arena.getCanReward();
		Hashtable rankInfo = Cache.ArenaRankRewardList;
		rankList = new ArrayList();
		int id = old ? Data.arena.id : Data.arena.rewardInfo.id;
		id = id == 0 ? 1 : id;
		ArrayList keys = new ArrayList(rankInfo.Keys);
		// Sorting the keys gives a fixed display order, since Hashtable enumeration order is
		// unspecified; the keys must be mutually comparable.
		keys.Sort();
		foreach(object key in keys) {
			arena_rank_reward info = (arena_rank_reward)rankInfo[key];
			if (info.arena_rank == id) {
				rankList.Add(info);
			}
		}
	}
}
