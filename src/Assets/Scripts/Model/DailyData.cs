/*
 * Drives one row of the daily activity list. show fills the time, a count or lock message and an
 * ended or go-to state from an act_active_day record, and the go-to button opens that record's
 * menu through the index panel. Rows without a roundTxt return before the round and end-text
 * handling.
 */
using UnityEngine;
using LitJson;

public class DailyActiveItem : BaseMonoBehaviour {
    public GameObject goBtn;
    public act_active_day nowInfo;
    public UILabel timeTxt;
    public UILabel countTxt;
    public UILabel endTxt;
    public UILabel roundTxt;
    private UILabel goBtnTxt;

    public void Awake(){
        goBtnTxt = goBtn.transform.FindChild("Label").GetComponent<UILabel>();
        goBtnTxt.text = Manager.Language.GetString("BtnGoto");
        // Default end text; show replaces it for the league row according to the round.
        endTxt.text = Manager.Language.GetString("DailyActiveItem.endTxt.2");
        UIEventListener.Get (this.goBtn).onClick = this.onClick;
    }

    public void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.indexPanel.showPanelByMenu (nowInfo.menu);
    }

    public void show(act_active_day info, string count, bool isEnd, int round = 0){
		this.nowInfo = info;
        timeTxt.text = info.time_desc;

        // A locked activity shows the open-level message instead of the count: open_level 30 with
        // role level 25 gives the level text, while level 30 gives the count.
        countTxt.text = info.open_level > Data.role.level ? 
            string.Format(Manager.Language.GetString("DailyActiveItem.countTxt"),(int)info.open_level) : count;

        endTxt.gameObject.SetActive (isEnd);
		goBtn.gameObject.SetActive (!isEnd);

        if (roundTxt == null) return;
        roundTxt.gameObject.SetActive(!(round == 0));
        roundTxt.text = string.Format(Manager.Language.GetString("DailyActiveItem.roundTxt"), round);

        // Only the row showing cached day entry 4 gets round-based end text. Round 0 or 1 formats
        // endTxt.1 with that element of the comma-split setting at size 18, and any higher round
        // uses endTxt.2 at size 24.
        if (info == Cache.ActActiveDayList[4]) {
            setting_info endInfo= (setting_info)Cache.SettingInfo["league_war_endorse_time"];
            string[] str = StringUtil.Split(endInfo.value,",");

            if (round < 2) {
                endTxt.text = string.Format(Manager.Language.GetString("DailyActiveItem.endTxt.1"), str[round]);
                endTxt.fontSize = 18;
            } else {
                endTxt.text = Manager.Language.GetString("DailyActiveItem.endTxt.2");
                endTxt.fontSize = 24;
            }
        }
    }
}
