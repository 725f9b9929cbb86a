/*
 * Reward preview panel for all lands. Awake collects awardItem1 to awardItemN from Grid, and every
 * OnEnable refills those slots from Cache.UnionWarLandList.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LandWarAwardPanel2 : BaseMonoBehaviour 
{
	public GameObject closeBtn;
	public Transform Grid;
	List<LandWarAwardItem2> itemList;
	UILabel rewardpreviewTxt;

	public void Awake()
	{
		rewardpreviewTxt = transform.FindChild ("bg/Sprite/rewardpreviewTxt").GetComponent<UILabel> ();
		rewardpreviewTxt.text = Manager.Language.GetString ("LandWarAwardPanel2.rewardpreviewTxt");
		itemList = new List<LandWarAwardItem2> ();
		// The slots are found by the names awardItem1 up to one name for each Grid child.
		for(int i=1;i<=Grid.childCount;i++)
		{
			LandWarAwardItem2 item = Grid.Find ("awardItem"+i).GetComponent<LandWarAwardItem2>();
			itemList.Add(item);
		}
		UIEventListener.Get(closeBtn).onClick = onClick;
	}

	public void OnEnable()
	{
		show ();
	}

	public void onClick(GameObject go)
	{
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		gameObject.SetActive (false);
	}

	void show()
	{
		// The cache is keyed from 1, so land key i+1 fills slot i. For example, key 1 goes to
		// awardItem1.
		for(int i=0;i<Cache.UnionWarLandList.Count;i++)
		{
			union_war_land info = (union_war_land)Cache.UnionWarLandList[i+1];
			itemList[i].show(info);
		}
	}

}
