/*
 * Draws one reward tier row: a rank icon, a single-rank or range label, up to four reward slots,
 * and a highlight when the player's current reward falls in this tier.
 */
using UnityEngine;
using System.Collections;
public class Award2ScrollItem : BaseMonoBehaviour {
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
	
	public Award2ScrollItem () {
		
	}
	
	public void show (arena_rank_reward info, int rank) {
		gameObject.SetActive(true);
		// The rank is capped at 5, so the sprite names run up to "6icon". For example, rank 1
		// gives "2icon" and rank 8 gives "6icon".
		rank = rank > 5 ? 5: rank;
		rankImg.spriteName = (rank + 1) + "icon";
		rankTxt.text = info.start_rank == info.end_rank ? 
			string.Format(Manager.Language.GetString("CommonRankTxt"), info.start_rank) : 
			string.Format(Manager.Language.GetString("Award2ScrollItem.rankTxt"), 
			      		  info.start_rank, 
			      		  info.end_rank);
		// The highlight needs the player's rank to be within start_rank..end_rank inclusive and
		// the tier's arena_rank to match the player's reward id.
		yellowBox.SetActive(Data.arena.rewardInfo.rank <= info.end_rank && 
			    			Data.arena.rewardInfo.rank >= info.start_rank && 
							info.arena_rank == Data.arena.rewardInfo.id);
		yellowbg.SetActive(yellowBox.activeSelf);
		
		// The slot list is built lazily here, since this class has no Awake.
		if (itemList == null) {
			itemList = new ArrayList(){item1, item2, item3, item4};
		}
		for (int i = 0; i < itemList.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.gameObject.SetActive(false);
		}
		

		System.Collections.Generic.List<ItemInfo> resList = ResInfo.str2itemList(info.res);
		for (int i = 0; i < resList.Count; i++) {
			ItemBox item = (ItemBox)itemList[i];
			item.show(resList[i], true);
			item.gameObject.SetActive(true);
		}
		grid.Reposition();
	}
}
