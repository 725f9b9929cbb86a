/*
 * Draws one row of the ladder reward table: a rank icon, the rank or rank-range text, a highlight
 * when the player's rank falls in the row's range, and up to four reward boxes filled from the
 * row's res string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class AwardScrollItem : BaseMonoBehaviour
{
	public UISprite rankImg;
	public UILabel rankTxt;
	public ItemBox item1;
	public ItemBox item2;
	public ItemBox item3;
	public ItemBox item4;
	public GameObject yellowBox;
	public GameObject yellowbg;
	public UIGrid grid;
	
	private ArrayList itemList;
	
	public void show(ladder_rank_reward info, int rank) {
		gameObject.SetActive(true);
		// Ranks above 5 share one icon. For example, rank 7 is clamped to 5 and gives sprite
		// "6icon".
		if(rank > 5) rank = 5;
		rankImg.spriteName = (rank + 1) + "icon";
		
		rankTxt.text = info.start_rank == info.end_rank ? string.Format(Manager.Language.GetString("CommonRankTxt"), info.start_rank) : string.Format(Manager.Language.GetString("CommonRankTxt1"), info.start_rank, info.end_rank);
		
		// While a reward can be claimed, the highlight uses last_rank, and otherwise the current
		// rank. For example, with a range of 4–10 and a rank of 7, the box lights.
		if(Data.ladder.getCanReward()) {
			yellowBox.SetActive(Data.ladder.last_rank <= info.end_rank && Data.ladder.last_rank >= info.start_rank);
		} else {
			yellowBox.SetActive(Data.ladder.rank <= info.end_rank && Data.ladder.rank >= info.start_rank);
		}
		yellowbg.SetActive(yellowBox.activeSelf);
		// The box list is built on the first show and reused. Every call hides all four boxes
		// first, so boxes left over from a longer earlier reward list do not stay visible.
		if(itemList == null) {
			itemList = new ArrayList{item1, item2, item3, item4};
		}
		//hide all items
		for(int i=0; i < itemList.Count; i++) {
			ItemBox box_t = (ItemBox)itemList[i];
			box_t.gameObject.SetActive(false);
		}
		List<ItemInfo> list = ResInfo.str2itemList(info.res);
		// Parsed items fill the boxes in order, one item per box.
		for(int i=0; i < list.Count; i++) {
			ItemBox box_t = (ItemBox)itemList[i];
			box_t.show(list[i], true);
			box_t.gameObject.SetActive(true);
		}
		grid.Reposition();
	}
}
