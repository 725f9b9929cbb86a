/*
 * Fills one reward row of a ranked list: it picks a rank frame and either a medal sprite or a text
 * label, highlights the row when the player's own league rank lies in its range, and shows one
 * item box per parsed reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueWarAwardScrollItem : BaseMonoBehaviour {
	
	public UISprite rankImg;//框
	public UISprite rankIcon;//前3名
	public UILabel rankTxt;//3名以后
	
	public ItemBox item1;//box1
	public ItemBox item2;//box2
	public ItemBox item3;//box3
	public ItemBox item4;//box4
	
	public GameObject yellowBox;
	public GameObject yellowbg;

	public UIGrid grid;//用于grid排序
	
	private ArrayList itemList;
	public void show(league_war_rank_reward info,int rank) {
		gameObject.SetActive(true);
		// Ranks above 5 share the last frame sprite; e.g. rank 7 becomes 5, giving "6icon".
		rank = rank > 5 ? 5 : rank;
		rankImg.spriteName = (rank + 1) + "icon";
		string src = "3rd2";
		if (rank == 0) {
			src = "1st2";
		}else if (rank == 1) {
			src = "2nd2";
		}
		rankIcon.spriteName = src;
		rankIcon.gameObject.SetActive(rank<3 && !GlobalTools.isBanshu);
		rankTxt.gameObject.SetActive(rank>=3 || GlobalTools.isBanshu);

		rankTxt.text=info.start_rank == info.end_rank ? string.Format(Manager.Language.GetString("CommonRankTxt"), info.start_rank)
			: string.Format(Manager.Language.GetString("CommonRankTxt1"), info.start_rank, info.end_rank);
		
		// Highlights when the own rank is within start_rank..end_rank inclusive, e.g. own rank 4
		// with range 3–5.
		yellowBox.SetActive(Data.leagueWar.rank<=info.end_rank && !(Data.leagueWar.rank < info.start_rank));
		yellowbg.SetActive(yellowBox.activeSelf);
		
		if (itemList == null) {
			itemList=new ArrayList(){item1,item2,item3,item4};
		}
		// Hides every box first so boxes from an earlier call with more rewards don't stay
		// visible.
		for (int j = 0; j < itemList.Count; j++) {
			ItemBox item=(ItemBox)itemList[j];
			item.gameObject.SetActive(false);
		}
		
		List<ItemInfo> awards = ResInfo.str2itemList(info.res);
		for (int i = 0; i < awards.Count; i++){
			ItemBox item=(ItemBox)itemList[i];
			item.show(awards[i],true);
			item.gameObject.SetActive(true);
		}

		grid.Reposition();
	}
}
