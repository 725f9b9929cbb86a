/*
 * One union row in the join list. show fills in the short name, the name with a coloured league
 * tag, the level and the member count. It then shows either the apply button or a state label.
 * Apply sends Union_apply with the union id. Look sends Union_view, whose reply KnightApplyPanel
 * handles.
 */
using UnityEngine;
using LitJson;

public class KnightApplyItem : BaseMonoBehaviour
{
    public GameObject applyBtn;
    public GameObject lookBtn;
    KnightData.KnightInfo _info;
    public UILabel shortName;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public UILabel stateTxt;
    UILabel applyTxt;
    void Awake()
    {
        applyTxt = transform.FindChild("applyBtn/Label").GetComponent<UILabel>();
        applyTxt.text=Manager.Language.GetString("KnightApplyItem.applyTxt",string.Empty);
        UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(lookBtn).onClick = onClick;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == applyBtn)
        {
            JsonData msg = new JsonData();
            msg["id"] = _info.id;
            Socket.Send(CMD.Union_apply, msg, null);
        }
        else if (go == lookBtn) {
            JsonData msg = new JsonData();
            msg["unionid"] = _info.id;
            Socket.Send(CMD.Union_view, msg, null);
        }
    }
    public void show(KnightData.KnightInfo info)
    {
        gameObject.SetActive(true);
        _info = info;

        shortName.text = info.short_name;
        // The language format takes the name as its first argument. The second is the league
        // colour prefix followed by the league in brackets.
        nameTxt.text = string.Format(Manager.Language.GetString("KnightApplyItem.nameTxt",string.Empty), info.name, (Data.knight.getLeagueColor(info.league_id)) + "[" + info.league + "]");
        levelTxt.text = info.level.ToString();
        // For example, 12 members of 30 shows as "12/30".
        numTxt.text = info.num + "/" + info.max;
        // State 0 keeps the apply button. Any other state hides the button and shows that state's
        // text instead.
        if (info.state == 0)
        {
            stateTxt.gameObject.SetActive(false);
            applyBtn.gameObject.SetActive(true);
        }
        else
        {
            stateTxt.gameObject.SetActive(true);
            applyBtn.gameObject.SetActive(false);
            stateTxt.text = StateToString(info.state);

        }
    }
    string StateToString(int state)
    {
        string returnStr = string.Empty;

        // States outside 1 to 4 return an empty string, which leaves the label blank.
        switch (state)
        {
            case 1:
                returnStr = Manager.Language.GetString("KnightApplyItem.str1",string.Empty);
                break;
            case 2:
                returnStr = Manager.Language.GetString("KnightApplyItem.str2",string.Empty);
                break;
            case 3:
                returnStr = Manager.Language.GetString("KnightApplyItem.str3",string.Empty);
                break;
            case 4:
                returnStr = Manager.Language.GetString("KnightApplyItem.str4",string.Empty);
                break;
        }

        return returnStr;

    }
}
