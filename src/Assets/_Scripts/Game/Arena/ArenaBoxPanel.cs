/*
 * Shows the arena reward box panel with the arena name, the opens left before a free one, the next
 * open's cost, the reset time and up to six reward slots. OnEnable registers the Arena_box reply
 * handler and the arena_point binding, and OnDisable removes both. The ok button sends Arena_box,
 * and the reply updates Data.arena's counters, redraws through show and plays both animations.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class ArenaBoxPanel : BaseMonoBehaviour {
	public GameObject returnBtn;
	public UIButton okBtn;
	public ItemBox itembox1;
	public ItemBox itembox2;
	public ItemBox itembox3;
	public ItemBox itembox4;
	public ItemBox itembox5;
	public ItemBox itembox6;
	public UIGrid grid;
	private ArrayList itemList;
	public UISpriteAnimation box;
	public UISpriteAnimation lightRound;
	
	private setting_info arena_balance_time;
	private setting_info arena_box_free_period;
	
	public UILabel rankTxt;
	public UILabel scoreTxt;
	public UILabel countTxt;
	public UILabel costTxt;
	public UILabel resetTxt;
	
	private UILabel defaultTxt;
	private UILabel okBtnTxt;
	public void Awake () {
		defaultTxt = transform.FindChild("bg/defaultTxt").GetComponent<UILabel>();
		okBtnTxt = okBtn.transform.FindChild("txt").GetComponent<UILabel>();
		
		defaultTxt.text = Manager.Language.GetString("ArenaBoxPanel.defaultTxt");
		okBtnTxt.text = Manager.Language.GetString("ArenaBoxPanel.okBtnTxt");
		
		UIEventListener.Get(returnBtn).onClick = onClick;
		UIEventListener.Get(okBtn.gameObject).onClick = onClick;
		
		// show fills these slots by index from the arena's reward list, so reward i goes into
		// itembox(i+1).
		itemList = new ArrayList(){itembox1, itembox2, itembox3, itembox4, itembox5, itembox6};
	}


	public void OnEnable () {
		if (Socket != null) {
			Socket.addCallBack(CMD.Arena_box, onBoxBack);
			Data.role.bind("arena_point", showScore, true);
		}
		// The animations are rewound and held on their first frame, so they run only after
		// onBoxBack receives a reply.
		box.ResetToBeginning();
		box.Pause();
		lightRound.ResetToBeginning();
		lightRound.Pause();
	}
	public void OnDisable () {
		if (Socket != null) {
			Socket.removeCallBack(CMD.Arena_box, onBoxBack);
			Data.role.unbind("arena_point", showScore);
		}
	}
	
	private void onBoxBack(JsonData msg) {
		// The counters are stored before show runs, because show reads them to compute the free
		// count and the next price.
		Data.arena.box_num = (int)msg["data"]["box_num"];
		Data.arena.box_free = (int)msg["data"]["box_free"];
		show();
		box.ResetToBeginning();
		box.Play();
		lightRound.ResetToBeginning();
		lightRound.Play();
	}
	
	private void showScore(object value) {
		scoreTxt.text = StringUtil.formatCount(Data.role.arena_point) + "";
	}
	
	public void Start () {
		
	}
	
	private void onClick (GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Any other click comes from returnBtn. Hiding the panel also triggers OnDisable, which
		// unregisters the handlers.
		if (go == okBtn.gameObject) {
			Socket.Send(CMD.Arena_box, null);
		}else {
			gameObject.SetActive(false);
		}
	}
	
	public void show () {
		gameObject.SetActive(true);
		arena_info info = (arena_info)Cache.ArenaInfoList[Data.arena.id];
		rankTxt.text = string.Format(Manager.Language.GetString("ArenaBoxPanel.rankTxt"), info.name);
		
		// free is the number of opens left until the next free one, or 0 when box_free is
		// non-zero. With a period of 5 and box_num 7, free = 5 - 7 % 5 = 3. This branch always
		// yields a value from 1 to period, so 0 comes only from the else branch.
		int free;
		if (Data.arena.box_free == 0) {
			if (arena_box_free_period == null) {
				arena_box_free_period = (setting_info)Cache.SettingInfo["arena_box_free_period"];
			}
			int period = System.Convert.ToInt32(arena_box_free_period.value);
			free = period - Data.arena.box_num % period;
		}else {
			free = 0;
		}
		
		
		countTxt.text = string.Format(Manager.Language.GetString("ArenaBoxPanel.countTxt"), free);
		
		// The price is keyed by the next open, box_num + 1. If that lookup is null, the entry at
		// Count - 1 is used instead.
		arena_box_pay pay = (arena_box_pay)Cache.ArenaBoxPayList[Data.arena.box_num + 1];
		if (pay == null) {
			pay = (arena_box_pay)Cache.ArenaBoxPayList[Cache.ArenaBoxPayList.Count - 1];
		}
		ItemInfo hardRes = ResInfo.str2item(pay.req);
		// A free open shows a tip and a cost of 0 but still names the item from the priced entry.
		if (free == 0) {
			Tip.show(Manager.Language.GetString("ArenaBoxPanel.show.tip"), 20);
			costTxt.text = string.Format(Manager.Language.GetString("ArenaBoxPanel.costTxt"), ItemConstants.getColorNameByQuality(hardRes), 0);
		}else {
			costTxt.text = string.Format(Manager.Language.GetString("ArenaBoxPanel.costTxt"), ItemConstants.getColorNameByQuality(hardRes), hardRes.num);
		}
		
		// The setting is cached on the first show, so resetTxt is written only once per panel
		// instance.
		if (arena_balance_time == null) {
			arena_balance_time = (setting_info)Cache.SettingInfo["arena_balance_time"];
			resetTxt.text = string.Format(Manager.Language.GetString("ArenaBoxPanel.resetTxt"), arena_balance_time.value);
		}
		
		// All slots are hidden first, so slots left over from a longer earlier list do not stay
		// visible.
		for (int i = 0; i < itemList.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.gameObject.SetActive(false);
		}
		
		
		System.Collections.Generic.List<ItemInfo> resList = ResInfo.str2itemList(info.box_reward);
		for (int i = 0; i < resList.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.show(resList[i], true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
	}
	
}
