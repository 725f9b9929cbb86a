/*
 * Shows one log entry as its time and message separated by three spaces.
 */
using UnityEngine;

public class LeagueMessageScrollItem : BaseMonoBehaviour
{
	public UILabel showTxt;

	public void Awake()
	{
	}

	public void show(LeagueData.Message info)
	{
		base.gameObject.SetActive(true);
		this.showTxt.text = info.time + "   " + info.msg;
	}
}
