/*
 * Fills one row of a rank-reward list with a rank label, a tier icon, up to four reward boxes and
 * a highlight background. Awake collects the ItemBox components from Grid once. Each call to show
 * reuses those boxes: it hides all of them, then fills and reveals one box per parsed reward.
 */
using UnityEngine;
using Message;
using System.Collections.Generic;


public class KnightWarDuelRewardItem : BaseMonoBehaviour
{
    private List<ItemBox> boxList;

    public UILabel rankTxt;
    public UISprite rankImg;
	public Transform Grid;

    public UISprite boxBG;
    public GameObject yellowBG;

    void Awake()
    {
        boxList = new List<ItemBox>();
        // The loop count follows Grid.childCount, and each child is looked up by the name
        // ItemBox1, ItemBox2 and so on. Index i in boxList therefore holds ItemBox(i+1).
        for (int i = 0; i < Grid.childCount; i++)
        {
            var box = Grid.Find(string.Format("ItemBox{0}", i + 1)).GetComponent<ItemBox>();
            boxList.Add(box);
        }
    }

    public void show(KingWarData.AreaRewardListInfo info)
    {
        gameObject.SetActive(true);
        // A single-rank bracket shows one number, for example "5". A wider bracket shows a range,
        // for example start "4" and end "6" give "4-6".
        rankTxt.text = string.Format(Manager.Language.GetString("KnightWarDuelRewardItem.rankTxt", string.Empty), info.start_rank == info.end_rank ? info.start_rank : string.Format("{0}-{1}", info.start_rank, info.end_rank));

        // start_rank must parse as an int here. Ranks 1-3 get their own icon ("1icon" to "3icon"),
        // 4-6 share "4icon", 7-10 share "5icon" and 11 and up share "6icon". For example,
        // start_rank "8" gives "5icon".
        if (int.Parse(info.start_rank) < 4)
        {
            rankImg.spriteName = info.start_rank + "icon";
        }
        else if(int.Parse(info.start_rank) < 7)
        {
            rankImg.spriteName = "4icon";
        } 
        else if (int.Parse(info.start_rank) < 11)
        {
            rankImg.spriteName = "5icon";
        }
        else
        {
            rankImg.spriteName = "6icon";
        }

        var l = ResInfo.str2itemList(info.res);

        // Hiding every box first stops boxes filled by an earlier show from lingering when this
        // bracket has fewer rewards.
        for (int i = 0; i < boxList.Count; i++)
        {
            boxList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < l.Count; ++i)
        {
            // Only the first four rewards are shown, and any further entries are dropped.
            if (i < 4)
            {
                boxList[i].show(l[i], true);
                boxList[i].gameObject.SetActive(true);
            }
            else
            {
                break;
            }
        }

        int rank = 0;
        boxBG.gameObject.SetActive(rank >= int.Parse(info.start_rank) && rank <= int.Parse(info.end_rank));
        yellowBG.SetActive(rank >= int.Parse(info.start_rank) && rank <= int.Parse(info.end_rank));
    }
}
