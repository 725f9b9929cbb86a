/*
 * Rank list panel. show writes the current ladder entry's name, up_num and down_num into the tip
 * text, then rebuilds the list from Data.ladder.rankList.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class RankListPanel : BaseMonoBehaviour
{
	public UnityEngine.GameObject backBtn;
	public RankListScrollView list;
	public UILabel tipTxt;
	
	public void Awake() {
		UIEventListener.Get(backBtn).onClick = onClick;
	}
	
	public void OnEnable() {
		if(Socket != null) {
		}
	}
	
	public void OnDisable() {
	}
	
	/// <summary>
	/// Any click hides the panel, and only backBtn is wired to this handler.
	/// </summary>
	void onClick(UnityEngine.GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}

	public void show() {
		ladder temp = (ladder)Cache.LadderList[Data.ladder.id];
		tipTxt.text = string.Format(Manager.Language.GetString("RankListPanel.tipTxt"), temp.name, temp.up_num, temp.down_num);
		gameObject.SetActive(true);
		
		list.removeItems();
		ArrayList itemList = Data.ladder.rankList;
		// Rows appear in rankList order, and the zero-based index i is passed as the rank.
		for(int i = 0, max = itemList.Count; i < max; i++) {
			LadderData.RankMember info = (LadderData.RankMember)Data.ladder.rankList[i];
			list.addItem(info, i);
		}
		list.Reposition();
	}
}
