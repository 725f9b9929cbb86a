/*
 * Lists the rank reward bands for the current server day and highlights the band holding the
 * player's rank. Each time the panel is enabled it registers for the roleranks reply and requests
 * it. The list is rebuilt when the reply arrives, and the callback is removed when the panel is
 * disabled.
 */
using UnityEngine;

public class LandWarAwardPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public LandWarAwardScrollView scrollView;
	private int rank;
	private UILabel tipTxt;
	public void Awake()
	{
		tipTxt = transform.FindChild ("tipTxt").GetComponent<UILabel> ();
		tipTxt.text = Manager.Language.GetString ("LandWarAwardPanel.tipTxt");
		UIEventListener.Get (closeBtn).onClick = onClick;
	}

	public void onClick(GameObject go)
	{
		gameObject.SetActive (false);
	}

	public void OnEnable()
	{
		Socket.addCallBack (CMD.UnionWar_roleranks,onRank);
		Socket.Send (CMD.UnionWar_roleranks);
	}

	public void OnDisable()
	{
		Socket.removeCallBack (CMD.UnionWar_roleranks,onRank);
	}

	void onRank(LitJson.JsonData msg)
	{
		// The rank comes from data.rank in the reply and is passed to every row so each row can
		// decide its own highlight.
		rank = (int)msg ["data"] ["rank"];
		show ();
	}

	void show()
	{
		scrollView.removeItems ();
		// The cache is read by the keys 1 to Count. Only bands whose start_day to end_day window
		// contains server_day are added.
		for(int i = 1;i <= Cache.UnionWarRankRewardList.Count;i++)
		{
			union_war_rank_reward info = (union_war_rank_reward)Cache.UnionWarRankRewardList[i];
			if (info.start_day <= Data.role.server_day && Data.role.server_day <= info.end_day) 
			{
				scrollView.addItem (info,rank);
			}
		}
		scrollView.Reposition();
	}
}
