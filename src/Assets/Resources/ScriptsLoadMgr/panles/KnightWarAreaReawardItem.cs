/*
 * Shows one reward tier covering a span of ranks. Both show overloads pass the tier's rank span
 * and reward string to ShowMsg, together with the player's own rank: the area rank for area tiers
 * and the emperor rank for emperor tiers. ShowMsg builds the rank label, highlights the tier that
 * contains the player's rank, picks an icon by tier and fills the item boxes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武王战区域排行奖励item
/// </summary>
public class KnightWarAreaReawardItem : BaseMonoBehaviour
{
    public UILabel rankTxt;
    public UISprite rankImg;
    public UISprite boxBG;
    public List<ItemBox> itemBoxs;
    public GameObject yellowBG;

    /// <summary>
    /// Replaced on every ShowMsg with the items parsed from the reward string.
    /// </summary>
    private List<ItemInfo> itemlist = new List<ItemInfo>();
    public void show(KingWarData.AreaRewardListInfo info)
    {
        ShowMsg(info.start_rank, info.end_rank, info.res, Data.kingwar.areaRank.rank);
    }

    public void show(KingWarData.EmperorRewardListInfo info)
    {
        ShowMsg(info.start_rank, info.end_rank, info.res, Data.kingwar.emperorRank.rank);
    }

    private void ShowMsg(string start_rank, string end_rank, string res, int selfrank)
    {

        // A single rank shows as "5", and a span shows as "4-6".
        rankTxt.text = string.Format(Manager.Language.GetString("CommonRankTxt", string.Empty)
                                ,(start_rank == end_rank ? start_rank : string.Format("{0}-{1}", start_rank, end_rank)));

        // The bounds are inclusive, so a self rank of 5 highlights the 4-6 tier. int.Parse throws
        // if either rank string is not a number.
        yellowBG.SetActive(selfrank >= int.Parse(start_rank) && selfrank <= int.Parse(end_rank));
        boxBG.gameObject.SetActive(selfrank >= int.Parse(start_rank) && selfrank <= int.Parse(end_rank));
        // Starting ranks 1 to 3 use "1icon" to "3icon", 4 to 6 use "4icon", 7 to 10 use "5icon",
        // and 11 or above use "6icon".
        if (int.Parse(start_rank) < 4)
        {
            rankImg.spriteName = start_rank + "icon";
        }
        else if (int.Parse(start_rank) < 7)
        {
            rankImg.spriteName = "4icon";
        }
        else if (int.Parse(start_rank) < 11)
        {
            rankImg.spriteName = "5icon";
        }
        else
        {
            rankImg.spriteName = "6icon";
        }

        //物品
        itemlist = ResInfo.str2itemList(res);
        int i = 0;
        // Fills as many boxes as both lists allow. Items beyond the number of boxes are not shown.
        for (; i < Mathf.Min(itemBoxs.Count, itemlist.Count); i++)
        {
            itemBoxs[i].show(itemlist[i], true);
        }

        // Boxes left over after the items run out are hidden. For example, with 4 boxes and 2
        // items, boxes 2 and 3 are hidden.
        if (i < itemBoxs.Count)
        {
            for (; i < itemBoxs.Count; i++)
            {
                itemBoxs[i].gameObject.SetActive(false);
            }
        }
    }
}
