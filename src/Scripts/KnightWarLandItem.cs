/*
 * One row of the land ranking. Ranks 1-3 show a sprite from "rank1" to "rank3" and ranks above
 * that show the number. It also sets the head icon and a combined name such as "12.★AB★Role",
 * coloured through getHeroName by quality, and puts the formatted cpi into a localized template.
 */
using UnityEngine;

public class KnightWarLandItem : BaseMonoBehaviour
{
    public UISprite rankSign;
    public UILabel rankTxt;

    public UISprite model;
    public UILabel nameTxt;
    public UILabel cpiTxt;

    public void show(KingWarData.LandListInfo info)
    {
        gameObject.SetActive(true);

        if (info.rank <= 3)
        {
            rankSign.gameObject.SetActive(true);
            rankTxt.gameObject.SetActive(false);

            rankSign.spriteName = string.Format("rank{0}", info.rank);
        }
        else
        {
            rankSign.gameObject.SetActive(false);
            rankTxt.gameObject.SetActive(true);

            rankTxt.text = info.rank.ToString();
        }

        Res.showHeadIcon(model, info.mod, true);

        var t = string.Format("{0}.★{1}★{2}", info.server, info.union_short, info.role_name);
        nameTxt.text = HeroConstants.getHeroName(t, info.quality);
        cpiTxt.text = string.Format(Manager.Language.GetString("KnightWarLandItem.cpiTxt", string.Empty), StringUtil.formatCount(info.cpi));
    }
}
