/*
 * Runs the friend-battle screen: it wires NGUI clicks to requests sent over Socket and redraws
 * opponents, win marks, fight counters and reward chests from Data.firendFight when replies
 * arrive. Reply callbacks are registered in OnEnable and removed in OnDisable, so the panel only
 * reacts while active. A manual fight locks input with isAtk until the reply, then re-fetches
 * info. Auto-challenge instead updates marks and counters locally from each fight reply and sends
 * the next fight when the result animation ends, stopping at six challenged slots, seven fights or
 * six wins. PlayerItem and PlayerItem1 each render one opponent slot from a FightList record.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class FriendFightPanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public UIButton freshBtn;
	public UIButton exchangeBtn;
	public UIButton autoChallengeBtn;
	public GameObject inspireBtn;
	public UISprite box1;
	public UISprite box2;
	public UISprite box3;
	public GameObject round1;
	public GameObject round2;
	public GameObject round3;

	/// <summary>
	/// Filled once in Awake: six PlayerItem1 slots, six win-mark objects and seven fight-count
	/// objects, positionally matched to the server's zero-based opponent and counter indices.
	/// </summary>
	private ArrayList playerItemList;
	private ArrayList fightItemList;
	private ArrayList winItemList;
	/// <summary>
	/// Award rows for chests 1-3, loaded lazily on the first show; their win_num values are the win
	/// thresholds for lighting each chest's round highlight.
	/// </summary>
	private friendship_award boxInfo1;
	private friendship_award boxInfo2;
	private friendship_award boxInfo3;
	/// <summary>
	/// Set when a manual fight request goes out so further slot clicks are ignored; cleared by the
	/// manual branch of onFightBack, by onInfoBack and by OnDisable.
	/// </summary>
	private bool isAtk = false;
	/// <summary>
	/// Hours parsed from the friendship_expire_time setting with 0 mapped to 24; cdHour is
	/// MathUtil.nearest of the current local hour against this array and is what the refresh label
	/// shows.
	/// </summary>
	private int[] cdArr;
	private int cdHour;
	/// <summary>
	/// Auto-challenge state: autoIndex is one past the slot currently being fought, fightIndex the
	/// next unused fight-count item, winIndex the next unlit win mark; -1 means none was found.
	/// </summary>
	private bool isAutoClick = false;
	private int autoIndex = 0;
	private int fightIndex = 0;
	private int winIndex = 0;

	private setting_info friendship_inspire_req;
	private setting_info friendship_inspire_effect;

	private UILabel freshTxt;
	private UILabel firendTxt;
	private UILabel inspireTxt;
	private UILabel title;
	private UILabel inspireBtnTxt;
	private UILabel exchangeBtnTxt;
	private UILabel defaultTxt1;
	private UILabel defaultTxt2;
	private UILabel defaultTxt3;
	private UILabel box1Txt;
	private UILabel box2Txt;
	private UILabel box3Txt;
	/// <summary>
	/// Looks up labels by hierarchy path; if a child is renamed, FindChild returns null and the
	/// chained GetComponent throws.
	/// </summary>
	void InitPanel()
	{
		freshTxt = this.transform.FindChild("bg/freshTxt").GetComponent<UILabel>();
        firendTxt = this.transform.FindChild("bg/friend/friendTxt").GetComponent<UILabel>();
        inspireTxt = this.transform.FindChild("inspireTxt").GetComponent<UILabel>();
		title = this.transform.FindChild("title").GetComponent<UILabel>();
		inspireBtnTxt = this.transform.FindChild("inspireBtn/inspireBtnTxt").GetComponent<UILabel>();
		exchangeBtnTxt = this.transform.FindChild("bg/exchangeBtn/exchangeBtnTxt").GetComponent<UILabel>();
		defaultTxt1 = this.transform.FindChild("bg/defaultTxt1").GetComponent<UILabel>();
		defaultTxt2 = this.transform.FindChild("bg/autoChallengeBtn/defaultTxt2").GetComponent<UILabel>();
		defaultTxt3 = this.transform.FindChild("bg/defaultTxt3").GetComponent<UILabel>();
		box1Txt = this.transform.FindChild("bg/box1/Label").GetComponent<UILabel>();
		box2Txt = this.transform.FindChild("bg/box2/Label").GetComponent<UILabel>();
		box3Txt = this.transform.FindChild("bg/box3/Label").GetComponent<UILabel>();
		InitDefaultUIlabel();
	}
	void InitDefaultUIlabel(){
		title.text = Manager.Language.GetString("FriendFightPanel.title");
		inspireBtnTxt.text = Manager.Language.GetString("FriendFightPanel.inspireBtnTxt");
		exchangeBtnTxt.text = Manager.Language.GetString("FriendFightPanel.exchangeBtnTxt");
		defaultTxt1.text = Manager.Language.GetString("FriendFightPanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString("FriendFightPanel.defaultTxt2");
		defaultTxt3.text = Manager.Language.GetString("FriendFightPanel.defaultTxt3");
		box1Txt.text = Manager.Language.GetString("FriendFightPanel.box1Txt");
		box2Txt.text = Manager.Language.GetString("FriendFightPanel.box2Txt");
		box3Txt.text = Manager.Language.GetString("FriendFightPanel.box3Txt");
	}
	public void Awake()
	{
		InitPanel();
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(freshBtn.gameObject).onClick = onClick;
		UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
		UIEventListener.Get(inspireBtn).onClick = onClick;
		UIEventListener.Get(box1.gameObject).onClick = onBoxClick;
		UIEventListener.Get(box2.gameObject).onClick = onBoxClick;
		UIEventListener.Get(box3.gameObject).onClick = onBoxClick;
		UIEventListener.Get(autoChallengeBtn.gameObject).onClick = onAutoClick;
		
		playerItemList = new ArrayList();
		fightItemList = new ArrayList();
		winItemList = new ArrayList();
		
		// Six opponent slots and six win marks share one loop, so the index i lines up across
		// playerItemList and winItemList.
		for(int i = 0;i<6;i++){
			PlayerItem1 item = base.gameObject.transform.FindChild("bg/PlayerGrid/playerItem" + (i + 1)).gameObject.GetComponent<PlayerItem1>();
			playerItemList.Add(item);
			// The slot variable is declared inside the loop, so each handler captures its own
			// item. Any slot click cancels auto mode and re-enables its button, even when the
			// attack itself is then ignored.
			UIEventListener.Get(item.gameObject).onClick = (GameObject go)=>{
				SoundUtils.PlaySFX(SoundUtils.effect.click);
                isAutoClick = false;
                autoChallengeBtn.isEnabled = true;
				if(isAtk || item.died == 1) return;
				JsonData sendData = new JsonData();
				// The index comes from the object name: "playerItem3".Substring(10) gives "3",
				// sent as zero-based index 2.
				sendData["index"] = Convert.ToInt32(go.name.Substring(10)) - 1;
                sendData["auto"] = 0;
				Socket.Send(CMD.FriendWar_fight,sendData);
				isAtk = true;
			};
			winItemList.Add(base.gameObject.transform.FindChild("bg/WinGrid/WinItem" + (i + 1)).gameObject);
		}
		for(int i = 0;i < 7; i++){
			GameObject item = base.gameObject.transform.FindChild("bg/CountGrid/numItem" + (i + 1)).gameObject;
			fightItemList.Add(item);
		}
		// The refresh hour is computed only once per component instance, in Awake, so it is not
		// recalculated when the panel is re-enabled.
		if(cdArr == null){
			setting_info hour = (setting_info)Cache.SettingInfo["friendship_expire_time"];
			string[] hourArr =StringUtil.Split(hour.value,",");
			cdArr = new int[hourArr.Length];
			for(int i = 0 ; i < hourArr.Length;i++ ){
				int temp = Convert.ToInt32(hourArr[i]);
				// A configured hour of 0 is stored as 24, so a midnight reset counts as the end of
				// the current day.
				if(temp == 0) temp = 24;
				cdArr[i] = temp;
			}
			int time = Data.role.local_time;
			cdHour =  MathUtil.nearest(Convert.ToInt32(StringUtil.timehour(time)),cdArr);
		}
	}
	
	void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(backBtn == go){
			BaseMonoBehaviour.main.hideFriendFightPanel();
			BaseMonoBehaviour.main.showIndexPanel();
		}else if(freshBtn.gameObject == go){
			friendship_refresh refresh;
			// The cost row is keyed by the next refresh count, e.g. refresh_num 2 reads key 3;
			// when that key is absent it falls back to the key Count - 1.
			if(Cache.FriendshipRefreshList.ContainsKey(Data.firendFight.refresh_num + 1)){
				refresh = (friendship_refresh)Cache.FriendshipRefreshList[Data.firendFight.refresh_num + 1];
			}else{
				refresh = (friendship_refresh)Cache.FriendshipRefreshList[Cache.FriendshipRefreshList.Count - 1];
			}
			ResInfo info = ResInfo.str2info(refresh.cost);
			DiamondsDialog.show(
				Manager.Language.GetString("DialogDefaultTitle"),
				string.Format(Manager.Language.GetString("FriendFightPanel.freshBtn.DiamondsDialog"),info.num),
				Data.checkDiamondsTip(DiamondsTip.FirendFightFresh),
				(boo,check)=>{
					if(boo){
						Socket.Send(CMD.FriendWar_refresh);
						if(check){
							Data.addDiamondsTip(DiamondsTip.FirendFightFresh);
						}
					}
				}
			);
		}else if(exchangeBtn.gameObject == go){
			main.showExchangePanel();
		}else if(go == inspireBtn){
			friendship_inspire_req  = (setting_info)Cache.SettingInfo["friendship_inspire_req"];
			friendship_inspire_effect  = (setting_info)Cache.SettingInfo["friendship_inspire_effect"];
			// Skips the first seven characters of the setting value and parses the rest as the
			// count shown in the confirm text.
			int num = Convert.ToInt32(friendship_inspire_req.value.Substring(7));
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"),string.Format(Manager.Language.GetString("FriendFightPanel.inspireBtn.DiamondsDialog"),StringUtil.formatCount(num),friendship_inspire_effect.value,friendship_inspire_effect.value),delegate(bool yes)
                                       {
				if(yes){
					Socket.Send(CMD.FriendWar_inspire);
				}
			});
		}
	}

	void onBoxClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
		JsonData sendData = new JsonData();
		// The chest id is the name after its first three characters, e.g. "box2" sends the string
		// "2".
		sendData["id"] = go.name.Substring(3);
		Socket.Send(CMD.FriendWar_reward,sendData); 
	}

	void onAutoClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		// The required VIP level is that of the first VipList entry, in enumeration order, with
		// friendship_expire == 1; if no entry matches it stays 0 and the check passes.
		int vipLevel = 0;
		foreach(DictionaryEntry kv in Cache.VipList){
			vip item = (vip)kv.Value;
			if(item.friendship_expire == 1){
				vipLevel = item.level;
				break;
			}
		}
		if(Data.role.vip < vipLevel){
			BaseMonoBehaviour.main.showVipWarningPanel(vipLevel);
			return;
		}
		
		isAutoClick = true;
		autoChallengeBtn.isEnabled = false;
		winIndex = -1;
		fightIndex = -1;
		autoIndex = -1;
		// Finds the first unlit win mark; if all six are lit, there is nothing left to win and
		// auto mode ends.
		for( int i = 0;i<6;i++){
			GameObject winSign = (GameObject)winItemList[i];
			if(!winSign.transform.FindChild("sign").gameObject.activeSelf){
				winIndex = i;
				break;
			}
		}
		if(winIndex == -1){
			isAutoClick = false;
			autoChallengeBtn.isEnabled = true;
			return;
		}
		// Finds the first fight-count item that is not grayed; if all seven are gray, no fights
		// remain.
		for( int i = 0;i<7;i++){
			GameObject fightCount = (GameObject)fightItemList[i];
			if(!fightCount.transform.FindChild("gray").gameObject.activeSelf){
				fightIndex = i;
				break;
			}
		}
		if(fightIndex == -1){
			isAutoClick = false;
			autoChallengeBtn.isEnabled = true;
			return;
		}
		// Challenges the first living opponent. autoIndex is incremented after the send so it
		// points one past that slot, which is why onFightBack reads slot autoIndex - 1.
		for( int i = 0;i<6;i++){
			PlayerItem1 pItem = (PlayerItem1)playerItemList[i];
			if(pItem.died != 1){
				autoIndex = i;
				JsonData sendData = new JsonData();
				sendData["index"] = autoIndex;
				sendData["auto"] = 1;
				autoIndex++;
				Socket.Send(CMD.FriendWar_fight,sendData);
				break;
			}
		}
		// autoIndex is still -1 here only when all six opponents are already dead.
		if(autoIndex == -1){
			isAutoClick = false;
			autoChallengeBtn.isEnabled = true;
			return;
		}
	}

	/// <summary>
	/// Chest colliders stay disabled until show runs again, so chests cannot be claimed
	/// mid-sequence.
	/// </summary>
	void onFightBack(JsonData msg){
		box1.GetComponent<BoxCollider>().enabled = false;
		box2.GetComponent<BoxCollider>().enabled = false;
		box3.GetComponent<BoxCollider>().enabled = false;
		// Manual fight: unlock input and re-fetch the full state, which redraws through
		// onInfoBack.
		if(!isAutoClick){
			isAtk = false;
			Socket.Send(CMD.FriendWar_getinfo);
		}else{
			// Auto fight: gray the used counter locally instead of waiting for a server refresh.
			GameObject fightCount = (GameObject)fightItemList[fightIndex];
			fightCount.transform.FindChild("gray").gameObject.SetActive(true);
			fightIndex++;
			PlayerItem1 pItem = (PlayerItem1)playerItemList[autoIndex - 1];
            GameObject fightSign = pItem.fightSign;
            GameObject player = pItem.playerData;
            GameObject loseSign = pItem.loseSign;

			// Compares the JSON text, so a numeric 1 counts as success but a quoted "1" or true
			// does not.
			bool succ = msg["data"]["succ"].ToJson() == "1";

			if(succ){
				GameObject winSign = (GameObject)winItemList[winIndex];
				winSign.transform.Find("sign").gameObject.SetActive(true);
				// winIndex is zero-based and win_num is a count. With thresholds 2 and 4, winIndex
				// 1 or 2 (the 2nd or 3rd win) lights round1 unless chest 1 is already open.
				if(winIndex >= boxInfo1.win_num - 1 && winIndex < boxInfo2.win_num - 1 && box1.spriteName != "Thechest1open" ){
					round1.SetActive(true);
				}else if(winIndex >= boxInfo2.win_num - 1 && winIndex < boxInfo3.win_num - 1 && box2.spriteName != "Thechest2open" ){
					round2.SetActive(true);
				}else if(winIndex >= boxInfo3.win_num - 1 && box3.spriteName != "Thechest3open" ){
					round3.SetActive(true);
				}
				winIndex++;
				pItem.gameObject.GetComponent<UISprite>().spriteName = "DekaronFrame2";
				pItem.died = 1;
                fightSign.SetActive(true);
                player.SetActive(false);
                // The sign pops in from scale 3 to 0.7, then settles to 1. The next fight is
                // chosen only in the second tween's finish callback, so requests are paced by the
                // animation.
                TweenScale ts = MovieUtils.getComponent<TweenScale>(fightSign);
                ts.delay = 0f;
                ts.duration = 0.2f;
                ts.from = new Vector3(3f, 3f, 3f);
                ts.to = new Vector3(0.7f, 0.7f, 0.7f);
                ts.ResetToBeginning();
                ts.PlayForward();
                ts.onFinished.Clear();
                EventDelegate.Add(ts.onFinished, new EventDelegate.Callback(() => {
                    ts.delay = 0f;
                    ts.duration = 0.2f;
                    ts.from = fightSign.transform.localScale;
                    ts.to = Vector3.one;
                    ts.ResetToBeginning();
                    ts.PlayForward();
                    ts.onFinished.Clear();
                    EventDelegate.Add(ts.onFinished, new EventDelegate.Callback(() => {
                        // Auto mode ends and full state is re-fetched once all slots have been
                        // passed, all seven fights are used or all six wins are reached.
                        if (autoIndex >= 6 || fightIndex >= 7 || winIndex >= 6)
                        {
                            isAutoClick = false;
                            autoChallengeBtn.isEnabled = true;
                            Socket.Send(CMD.FriendWar_getinfo);
                            return;
                        }
                        bool sent = false;
                        // The search starts at autoIndex, so slots before the last one fought are
                        // not revisited in this run.
                        for (int i = autoIndex; i < 6; i++)
                        {
                            PlayerItem1 pItem1 = (PlayerItem1)playerItemList[i];
                            if (pItem1.died != 1)
                            {
                                autoIndex = i;
                                JsonData sendData = new JsonData();
                                sendData["index"] = autoIndex;
                                sendData["auto"] = 1;
                                autoIndex++;
                                Socket.Send(CMD.FriendWar_fight, sendData);
                                sent = true;
                                break;
                            }
                        }
                        if (!sent)
                        {
                            isAutoClick = false;
                            autoChallengeBtn.isEnabled = true;
                            Socket.Send(CMD.FriendWar_getinfo);
                        }
                    }), true);
                }), true);
			}else{
				// A loss marks the slot alive again and plays the lose sign: the same
				// pop-and-settle, then a fade while it rises from y -12 to 30.
				pItem.died = 0;
				loseSign.SetActive(true);
                TweenScale ts = MovieUtils.getComponent<TweenScale>(loseSign);
                ts.delay = 0f;
                ts.duration = 0.2f;
                ts.from = new Vector3(3f, 3f, 3f);
                ts.to = new Vector3(0.7f, 0.7f, 0.7f);
                ts.ResetToBeginning();
                ts.PlayForward();
                ts.onFinished.Clear();
                EventDelegate.Add(ts.onFinished, new EventDelegate.Callback(() => {
                    ts.delay = 0f;
                    ts.duration = 0.2f;
                    ts.from = loseSign.transform.localScale;
                    ts.to = Vector3.one;
                    ts.ResetToBeginning();
                    ts.PlayForward();
                    ts.onFinished.Clear();
                    EventDelegate.Add(ts.onFinished, new EventDelegate.Callback(() => {
                        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(loseSign);
                        ta.delay = 0f;
                        ta.duration = 0.3f;
                        ta.from = 1;
                        ta.to = 0;
                        ta.ResetToBeginning();
                        ta.PlayForward();
                        TweenPosition tp = MovieUtils.getComponent<TweenPosition>(loseSign);
                        tp.delay = 0f;
                        tp.duration = 0.3f;
                        tp.from = new Vector3(51f, -12f);
                        tp.to = new Vector3(51f, 30f);
                        tp.ResetToBeginning();
                        tp.PlayForward();
                        tp.onFinished.Clear();
                        EventDelegate.Add(tp.onFinished, new EventDelegate.Callback(() => {
                            // Restores the lose sign's start position and full alpha and removes
                            // its TweenAlpha, so the next loss starts from a fresh state.
                            loseSign.transform.localPosition = new Vector3(51f, -12f);
                            loseSign.GetComponent<UISprite>().alpha = 1;
                            UnityEngine.Object.Destroy(loseSign.GetComponent<TweenAlpha>());
                            loseSign.SetActive(false);
                        }));
                        // This stop check runs right after the fade starts, so the next fight can
                        // be sent before the lose sign has finished fading.
                        if (autoIndex >= 6 || fightIndex >= 7 || winIndex >= 6)
                        {
                            isAutoClick = false;
                            autoChallengeBtn.isEnabled = true;
                            Socket.Send(CMD.FriendWar_getinfo);
                            return;
                        }
                        bool sent = false;
                        for (int i = autoIndex; i < 6; i++)
                        {
                            PlayerItem1 pItem1 = (PlayerItem1)playerItemList[i];
                            if (pItem1.died != 1)
                            {
                                autoIndex = i;
                                JsonData sendData = new JsonData();
                                sendData["index"] = autoIndex;
                                sendData["auto"] = 1;
                                autoIndex++;
                                Socket.Send(CMD.FriendWar_fight, sendData);
                                sent = true;
                                break;
                            }
                        }
                        if (!sent)
                        {
                            isAutoClick = false;
                            autoChallengeBtn.isEnabled = true;
                            Socket.Send(CMD.FriendWar_getinfo);
                        }

                    }), true);
                }), true);
			}
		}
	}
	
	/// <summary>
	/// Registers every reply handler, then requests the current state. Refresh replies share
	/// onInfoBack because both carry a full state.
	/// </summary>
	public void OnEnable()
	{
		if(Socket != null){
			Socket.addCallBack(CMD.FriendWar_getinfo,onInfoBack);
			Socket.addCallBack(CMD.FriendWar_fight,onFightBack);
			Socket.addCallBack(CMD.FriendWar_refresh,onInfoBack);
			Socket.addCallBack(CMD.FriendWar_reward,onRewardBack);
			Socket.addCallBack(CMD.FriendWar_inspire,onInspireBack);
			Socket.Send(CMD.FriendWar_getinfo);
			// Binds the role's friendship value to the label, so it updates while the panel is
			// shown.
			Data.role.bind("friendship",firendTxt,true);
		}
	}
	
	/// <summary>
	/// Mirrors OnEnable and also clears isAtk, so a fight reply lost while hidden cannot leave the
	/// slots locked.
	/// </summary>
	public void OnDisable()
	{
		if(Socket != null){
			Socket.removeCallBack(CMD.FriendWar_getinfo,onInfoBack);
			Socket.removeCallBack(CMD.FriendWar_fight,onFightBack);
			Socket.removeCallBack(CMD.FriendWar_refresh,onInfoBack);
			Socket.removeCallBack(CMD.FriendWar_reward,onRewardBack);
			Socket.removeCallBack(CMD.FriendWar_inspire,onInspireBack);
			Data.role.unbind("friendship",firendTxt);
			isAtk = false;
			PlayerItem1 player = (PlayerItem1)playerItemList[0];
			main.gameGuide.unbind(player.gameObject,21003);
		}
		// Stops any pending Invoke calls on this component; this runs even when Socket is null.
		CancelInvoke();
		
	}

	/// <summary>
	/// Binds guide step 21003 to the first slot, reloads Data.firendFight from the reply, redraws
	/// and unlocks manual attacks.
	/// </summary>
	void onInfoBack(JsonData msg){
		PlayerItem1 player = (PlayerItem1)playerItemList[0];
		main.gameGuide.bind(player.gameObject,21003,new Vector2(),GuideManager.Dir.UP);
		Data.firendFight.initData(msg["data"]);
		Data.firendFight.init();
		show();
		isAtk = false;
	}
	/// <summary>
	/// A reward reply reloads data via initData only, without the init() call that onInfoBack
	/// makes.
	/// </summary>
	void onRewardBack(JsonData msg){
		Data.firendFight.initData(msg["data"]);
		show();
	}
	/// <summary>
	/// Counts the inspire locally without reading the reply, then redraws.
	/// </summary>
	void onInspireBack(JsonData msg){
		Data.firendFight.inspire ++;
		show();
	}
	
	/// <summary>
	/// Rebuilds the whole view from Data.firendFight and re-enables the chest colliders that
	/// onFightBack disabled.
	/// </summary>
	void show(){
		box1.GetComponent<BoxCollider>().enabled = true;
		box2.GetComponent<BoxCollider>().enabled = true;
		box3.GetComponent<BoxCollider>().enabled = true;
		for(int i = 0;i<6;i++){
			PlayerItem1 item = (PlayerItem1)playerItemList[i];
			item.show((FightList)Data.firendFight.playerList[i]);
			GameObject winSign = (GameObject)winItemList[i];
			// The first win_num marks are lit, e.g. win_num 2 lights marks 0 and 1.
			winSign.transform.FindChild("sign").gameObject.SetActive(i < Data.firendFight.win_num);
		}
		for(int i = 0;i < 7; i++){
			GameObject item = (GameObject)fightItemList[i];
			item.transform.FindChild("gray").gameObject.SetActive(i<Data.firendFight.fight_num);
		}
		// While any of the seven fights remain, the role's friendwar value is reset to 0.
		if(7 - Data.firendFight.fight_num > 0){
			Data.role.friendwar = 0;
		}
		if(boxInfo1 == null){
			boxInfo1 = (friendship_award)Cache.FriendshipAwardList[1];
			boxInfo2 = (friendship_award)Cache.FriendshipAwardList[2];
			boxInfo3 = (friendship_award)Cache.FriendshipAwardList[3];
		}
		// The round visibility chosen in these three branches is replaced by the combined checks
		// after them.
		if(Data.firendFight.getRewardTaken(1)){
			box1.spriteName = "Thechest1open";
			round1.SetActive(false);
		}else{
			box1.spriteName = "Thechest1";
			round1.SetActive(true);
		}
		if(Data.firendFight.getRewardTaken(2)){
			box2.spriteName = "Thechest2open";
			round2.SetActive(false);
		}else{
			box2.spriteName = "Thechest2";
			round2.SetActive(true);
		}
		if(Data.firendFight.getRewardTaken(3)){
			box3.spriteName = "Thechest3open";
			round3.SetActive(false);
		}else{
			box3.spriteName = "Thechest3";
			round3.SetActive(true);
		}
		// A round highlight shows only when the wins reach the chest's threshold and its reward
		// has not been taken.
		round1.SetActive(Data.firendFight.win_num >= boxInfo1.win_num && !Data.firendFight.getRewardTaken(1));
		round2.SetActive(Data.firendFight.win_num >= boxInfo2.win_num && !Data.firendFight.getRewardTaken(2));
		round3.SetActive(Data.firendFight.win_num >= boxInfo3.win_num && !Data.firendFight.getRewardTaken(3));

		friendship_inspire_effect  = (setting_info)Cache.SettingInfo["friendship_inspire_effect"];
		// The displayed bonus is the inspire count times the configured effect, e.g. 3 inspires ×
		// 5 gives 15.
		int inspireNum = Data.firendFight.inspire * Convert.ToInt32(friendship_inspire_effect.value);
		inspireTxt.text = string.Format(Manager.Language.GetString("FriendFightPanel.inspireTxt"),inspireNum);
		
		showFreshTime();
		CancelInvoke();
	}
	
	void showFreshTime(){
		// cdHour is converted to seconds before formatting, e.g. 24 becomes 86400.
		string str = StringUtil.timeFormat(cdHour * 3600, true,false);
		freshTxt.text = string.Format(Manager.Language.GetString("FriendFightPanel.freshTxt"),str);
	}
	
}


/// <summary>
/// One opponent slot drawn with a HeroBox; its dead state only toggles fightSign.
/// </summary>
public class PlayerItem : BaseMonoBehaviour
{
	public HeroBox hero;
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel fightNum;
	public GameObject fightSign;
	public string id;
	public int died = 0;


	public void show(FightList info){
		id = info.id;
		hero.show(info.mod,info.quality,true);
		nameTxt.text = info.name;
		levelTxt.text = ""+info.level;
		// In isBanshu mode the level gets a localized prefix and the level label's child objects
		// are removed.
		if(GlobalTools.isBanshu){
			string str = Manager.Language.GetString("PlayerItem.lvStr");
			levelTxt.text = str + info.level;
			TransformUtils.removeAllChilds(levelTxt.gameObject,false);
		}
		fightNum.text = string.Format(Manager.Language.GetString("PlayerItem.fightNum "),info.cpi) + "";

		showDead(info.died == 1);
		died = info.died;
	}

	public void showDead(bool isDead){
		fightSign.SetActive(isDead);
	}
}

/// <summary>
/// The opponent slot used by FriendFightPanel. died mirrors the server value in show and is also
/// set locally by onFightBack during auto-challenge.
/// </summary>
public class PlayerItem1 : BaseMonoBehaviour
{
    public BaseAvatar avatar;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel fightNum;
    public GameObject fightSign;
    public GameObject loseSign;
    public GameObject playerData;
    public string id;
    public int died = 0;
    private UILabel fightNumDefaultTxt;


    void Awake()
    {
		// The caption label is a child named "fightNum" under the fightNum label.
		fightNumDefaultTxt = fightNum.transform.FindChild("fightNum").GetComponent<UILabel>();
		fightNumDefaultTxt.text = Manager.Language.GetString("HeroShowListPanel.fightNumDefaultTxt");
    }

    public void show(FightList info)
    {
        id = info.id;
        avatar.show(info.mod);
        // The displayed name comes from HeroConstants using both the name and the quality.
        nameTxt.text = HeroConstants.getHeroName(info.name, info.quality);
        levelTxt.text = "" + info.level;
        if (GlobalTools.isBanshu)
        {
            string str = Manager.Language.GetString("PlayerItem.lvStr");
            levelTxt.text = str + info.level;
            TransformUtils.removeAllChilds(levelTxt.gameObject,false);
        }
        fightNum.text = info.cpi + "";
        showDead(info.died == 1);
        died = info.died;

    }

    /// <summary>
    /// The dead state hides the player data, shows the fight sign and sets the frame sprite; the
    /// alive branch leaves the frame sprite unchanged.
    /// </summary>
    public void showDead(bool isDead)
    {
        fightSign.SetActive(isDead);
        playerData.SetActive(!isDead);
        if (isDead)
        {
            gameObject.GetComponent<UISprite>().spriteName = "DekaronFrame2";
        }
    }
}
