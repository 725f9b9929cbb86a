/*
 * Fills one rank-band row of the land war reward list with the band's icon and label, up to four
 * reward boxes, and a highlight when the player's rank falls inside the band. Awake gathers the
 * four inspector boxes into itemBoxList. show then hides them all and refills them from the band's
 * reward string.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandWarAwardItem : BaseMonoBehaviour
{
	public UILabel rankTxt;

	public ItemBox itemBox1;
	public ItemBox itemBox2;
	public ItemBox itemBox3;
	public ItemBox itemBox4;
	public UISprite icon;
	public GameObject yellowBox;
	public GameObject yellowSign;
	private List<ItemBox> itemBoxList;

	public void Awake ()
	{
		itemBoxList = new List<ItemBox> ();
		itemBoxList .Add(itemBox1);
		itemBoxList .Add(itemBox2);
		itemBoxList .Add(itemBox3);
		itemBoxList .Add(itemBox4);
	}

	public void show(union_war_rank_reward info,int rank)
	{
		gameObject.SetActive (true);
		// Bands that start above rank 6 share one icon. For example, start_rank 3 gives "3icon"
		// and start_rank 9 gives "6icon".
		if (info.start_rank <= 6) 
		{
			icon.spriteName = info.start_rank + "icon";
		}
		else 
		{
			icon.spriteName = 6 + "icon";
		}
		// A single-rank band uses the one-argument text, and a range such as 4 to 10 uses the
		// two-argument text.
		if (info.start_rank == info.end_rank) 
		{
			rankTxt.text = string.Format(Manager.Language.GetString ("LandWarAwardItem.rankTxt1"),info.start_rank);
		}
		else 
		{
			rankTxt.text = string.Format(Manager.Language.GetString ("LandWarAwardItem.rankTxt2"),info.start_rank,info.end_rank);
		}
		// Every box is hidden first, so a band with fewer rewards leaves no boxes from an earlier
		// call showing.
		for(int i=0;i<itemBoxList.Count;i++)
		{
			itemBoxList [i].gameObject.SetActive (false);
		}
		// Zone 1 takes the cross-server reward string and any other zone takes res. The fill loop
		// stops at the shorter list, so rewards past the fourth are not shown.
		List<ItemInfo> list = ResInfo.str2itemList(Data.landWar.zone==1 ? info.res_cross:info.res);
		for(int i=0;i<itemBoxList.Count && i<list.Count;i++)
		{
			itemBoxList[i].show(list[i],true);
			itemBoxList[i].gameObject.SetActive(true);
		}
		// For example, rank 5 in band 4 to 10 turns on both the sign and the box, and rank 0
		// lights neither.
		yellowSign.SetActive (info.start_rank <= rank && rank <= info.end_rank);
		yellowBox.SetActive (yellowSign.activeSelf);
	}
}
