/*
 * One row of the emperor log, showing the round, a "server.union" name, the hero name, the short
 * union tag, the head icon and the cpi value. show stores the entry, so the look button can later
 * open the player info panel for that entry's uid.
 */
using UnityEngine;

public class KnightWarEmperorLogItem : BaseMonoBehaviour
{
    public UILabel roundTxt;
    public UILabel nameTxt1;
    public UILabel nameTxt2;
    public UILabel knightTxt;
    public UISprite avatar;
    public UILabel cpiTxt;
    public GameObject lookBtn;
    private KingWarData.EmperorLogInfo currentInfo;
    private UILabel PowerTxt;
    void Awake()
    {
        PowerTxt = transform.FindChild("PowerTxt").GetComponent<UILabel>();

        PowerTxt.text = Manager.Language.GetString("KnightWarEmperorLogItem.PowerTxt", string.Empty);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookBtn)
        {
            main.showPlayerInfoPanel(currentInfo.uid);
        }

    }

    public void show(KingWarData.EmperorLogInfo info)
    {
        gameObject.SetActive(true);
        currentInfo = info;
        // Setting onClick replaces any earlier handler, so repeated show calls leave exactly one
        // handler. currentInfo is set just above, so a click always targets the latest entry.
        UIEventListener.Get(lookBtn).onClick = onClick;
        roundTxt.text = info.round.ToString();
        nameTxt1.text = string.Format("{0}.{1}", info.server, info.union_name);
        // The hero name is always formatted with quality 1 in this row.
        nameTxt2.text = HeroConstants.getHeroName(info.role_name, 1);
        knightTxt.text = info.union_short;

        Res.showHeadIcon(avatar, info.mod, true);

        cpiTxt.text = info.cpi.ToString();
    }
}
