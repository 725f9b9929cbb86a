/*
 * One applicant row, showing name, level, cpi and head icon. okBtn sends Union_check with type 1.
 * Any other button except lookBtn sends type 2. Both remove the row at once, without waiting for a
 * server reply.
 */
using UnityEngine;
using LitJson;

public class KnightAddScrollItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel cpiTxt;
    public UISprite icon;
    public GameObject lookBtn;
    public GameObject okBtn;
    public GameObject canelBtn;

    public KnightData.MemberInfo _info;
    public KnightAddScrollView panel;
    public void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(canelBtn).onClick = onClick;
        UIEventListener.Get(lookBtn).onClick = onClick;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookBtn)
        {
            main.showPlayerInfoPanel(_info.uid);
        }
        else if (go == okBtn)
        {
            JsonData msg = new JsonData();
            msg["uid"] = _info.uid;
            msg["type"] = 1;
            Socket.Send(CMD.Union_check, msg, null);

            // panel is set by KnightAddScrollView.addItem, which lets the row remove itself from
            // that list.
            panel.removeItem(gameObject);
        }
        else
        {
            JsonData msg = new JsonData();
            msg["uid"] = _info.uid;
            msg["type"] = 2;
            Socket.Send(CMD.Union_check, msg, null);

            panel.removeItem(gameObject);
        }
    }

    public void show(KnightData.MemberInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
        // Joining with an empty string turns the number into text.
        levelTxt.text = info.level + string.Empty;
        cpiTxt.text = string.Empty + info.cpi + string.Empty;
        Res.showHeadIcon(icon, info.mod, true);
    }
}
