/*
 * Fills one row of the league rank rewards: the rank icon, the localized position name, a
 * highlight when the row matches the player's league position, and up to five ItemBox slots for
 * the parsed reward string. All slots are hidden first, then one is shown per reward item, and the
 * grid is laid out again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueHonorAwardItem : BaseMonoBehaviour
{
    public UISprite rankImg;

    public UILabel rankTxt;

    public ItemBox item1;

    public ItemBox item2;

    public ItemBox item3;

    public ItemBox item4;

    public ItemBox item5;

    public GameObject yellowBox;

    public UIGrid grid;

    ArrayList itemList;

    public void Awake()
    {
        itemList = new ArrayList() { item1, item2, item3, item4, item5};
    }

    public void show(league_position info)
    {
        gameObject.SetActive(true);

        // The icon name comes from the position, for example 2 gives "2icon".
        rankImg.spriteName = info.position + "icon";
        rankTxt.text = string.Format(Manager.Language.GetString("LeagueHonorAwardItem.rankTxt"), info.name);

        //显示当前的联盟信息
        yellowBox.SetActive(info.position == Data.league.position);

        //先隐藏
        for (int j = 0; j < itemList.Count; j++)
        {
            ItemBox item = (ItemBox)itemList[j];
            item.gameObject.SetActive(false);
        }

        List<ItemInfo> items = ResInfo.str2itemList(info.reward);
        // A reward with more than five items would index past the five slots in itemList and
        // throw.
        for (int i = 0; i < items.Count; i++)
        {
            ItemBox box = (ItemBox)itemList[i];
            box.show(items[i], true);
            box.gameObject.SetActive(true);
        }

        // The grid is laid out again after the slots' active states change.
        grid.Reposition();
    }
}
