/*
 * One row of the emperor ranking. Ranks 1-3 show a sprite from "rank1" to "rank3", resized to its
 * native size by MakePixelPerfect, and hide the number label. Higher ranks show the number as text
 * instead, for example rank 7 shows "7". The union name is shown as "server.union", the role name
 * goes into a localized template, and cpi goes through StringUtil.formatCount.
 */
using UnityEngine;
using ProtoBuf;
using Message;


public class KnightWarEmperorRankItem : BaseMonoBehaviour
{
    public UILabel rankTxt;
    public UILabel shortName;
    public UILabel normalName;
    public UILabel cpiTxt;
    public UILabel roleName;
    public UISprite rankImg;
	private UILabel combatTxt;

    void Awake()
    {
        combatTxt = transform.FindChild("combatTxt").GetComponent<UILabel>();

        combatTxt.text = Manager.Language.GetString("KnightWarAreaRankItem.combatTxt", string.Empty);
    }

    public void show(KingWarData.EmperorListinfo info)
    {
        rankImg.gameObject.SetActive(info.rank <= 3);
        rankTxt.gameObject.SetActive(info.rank > 3);
        if (info.rank <= 3)
        {
            rankImg.spriteName = "rank" + info.rank;
            rankImg.MakePixelPerfect();
        }
        else
        {
            rankTxt.text = info.rank.ToString();
        }

        shortName.text = info.union_short;
        normalName.text = string.Format("{0}.{1}", info.server, info.union_name);
        roleName.text = string.Format(Manager.Language.GetString("KnightWarEmperorRankItem.roleName", string.Empty), info.role_name);
        cpiTxt.text = StringUtil.formatCount(info.cpi);
    }
}
