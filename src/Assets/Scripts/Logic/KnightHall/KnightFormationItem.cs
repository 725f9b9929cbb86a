/*
 * Fills one union member row from a MemberInfo: head icon, rank badge, name, level, power and
 * online or last-seen text. show must run before the look button is pressed, because the click
 * opens the player panel for the stored member's uid.
 */
using UnityEngine;
using System;

public class KnightFormationItem : BaseMonoBehaviour
{
    public UISprite icon;
    public GameObject leaderSign;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public UILabel stateTxt;
    public GameObject lookBtn;

    private KnightData.MemberInfo _info;

    public void Awake()
    {
        UIEventListener.Get(lookBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookBtn)
        {
            main.showPlayerInfoPanel(_info.uid);
        }
    }

    public void show(KnightData.MemberInfo info)
    {
        gameObject.SetActive(true);

        _info = info;
        Res.showHeadIcon(icon, info.mod,true);
        // pos 4 hides the badge, and 1, 2 and 3 pick its sprite. Any other value leaves the badge
        // visible with whatever sprite it already had.
        if (info.pos != 4)
        {
            leaderSign.SetActive(true);
            UISprite sprite = leaderSign.GetComponent<UISprite>();
            if (info.pos == 1)
            {
                sprite.spriteName = "dtz";
            }
            else if (info.pos == 2)
            {
                sprite.spriteName = "ftz";
            }
            else if (info.pos == 3)
            {
                sprite.spriteName = "gjqs";
            }
        }
        else
        {
            leaderSign.SetActive(false);
        }
        nameTxt.text = HeroConstants.getHeroName(info.role_name,info.quality);
        levelTxt.text = info.level.ToString();
        numTxt.text = StringUtil.formatCount(info.cpi);
		
        if (info.online == 1)
        {     
            stateTxt.text = Manager.Language.GetString("KnightFormationItem.stateTxt");
        }
        else
        {
            // The last-seen age is the gap between info.time and local_time without its sign,
            // since Duration drops the sign. Under 60 minutes shows minutes, up to 24 hours shows
            // hours, and anything longer shows days. Convert.ToInt32 rounds halves to even: 90
            // minutes gives 1.5 hours shown as 2, 150 minutes gives 2.5 shown as 2, and 59.6
            // minutes shows as 60 in the minutes form.
            DateTime dTimeTmp = StringUtil.ConvertIntDateTime(info.time);
            TimeSpan tsTmp = new TimeSpan(dTimeTmp.Ticks);
            TimeSpan _tsTmp = new TimeSpan(StringUtil.ConvertIntDateTime(Data.role.local_time).Ticks);
            TimeSpan sTmp = tsTmp.Subtract(_tsTmp).Duration();
            if (sTmp.TotalMinutes < 60)
            {
                stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt1"), Convert.ToInt32(sTmp.TotalMinutes));
            }
            else if (sTmp.TotalHours <= 24)
            {
                stateTxt.text = stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt2"), Convert.ToInt32(sTmp.TotalHours));
            }
            else
            {
                stateTxt.text = stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt3"), Convert.ToInt32(sTmp.TotalDays));
            }
        }
    }
}
