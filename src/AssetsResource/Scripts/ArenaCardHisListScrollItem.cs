/*
 * A history row for arena cards that looks up the card by id, builds a coloured message from the
 * card and the entry, and shows the entry time.
 */
using System;
using UnityEngine;

public class ArenaCardHisListScrollItem :BaseMonoBehaviour {
	 
	 
    public UISprite winSign;
    public UILabel msgTxt;
    public UILabel timeTxt;

	 

	 void Awake () { 
     
	}

  

    public void show(LadderData.CardHis info)
    {
        gameObject.SetActive(true);

        ladder_card cardInfo = (ladder_card)Cache.ladderCardList[info.cardid];
        // debuff 1 selects the bad mark; the colour is green only when debuff is 0, otherwise red.
        winSign.spriteName = cardInfo.debuff == 1?"badmark":"goodmark";
        string color = cardInfo.debuff == 0 ? "00ff00" :"ff0000";
        string hurtStr = cardInfo.debuff == 1?Manager.Language.GetString("ArenaCardHisListScrollItem.hurtStr.state1"):Manager.Language.GetString("ArenaCardHisListScrollItem.hurtStr.state2");
        // type 1 picks the first message format, and any other type picks the second. Both drop
        // the first 18 characters of point, so a shorter point throws.
        string str = info.type == 1 ? string.Format(Manager.Language.GetString("ArenaCardHisListScrollItem.msgTxt.state1"), color,info.name,color, cardInfo.name, cardInfo.point.Substring(18)) : string.Format(Manager.Language.GetString("ArenaCardHisListScrollItem.msgTxt.state2"),color, info.name, color, cardInfo.name, cardInfo.point.Substring(18));
        msgTxt.text = str;
        DateTime time = StringUtil.ConvertIntDateTime(info.time);

        // The timestamp is converted and shown as month-day and time, with no year.
        timeTxt.text = time.ToString("MM-dd HH:mm:ss");
    }
    
    
     
}
