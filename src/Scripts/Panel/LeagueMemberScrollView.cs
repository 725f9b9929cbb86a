/*
 * Builds member rows by cloning a template object under the grid, or under the scroll view when no
 * grid is set, and handing the member to the clone's item component.
 */
using UnityEngine;

public class LeagueMemberScrollView : DynamicScrollView
{
	public GameObject itemObject;

	public void Start()
	{
		// The template stays hidden; each clone is activated by its item's show.
		this.itemObject.SetActive(false);
	}

	public void OnEnable()
	{
	}

	public GameObject addItem(LeagueData.MemberInfo info)
	{
		GameObject gameObject;
		GameObject gameObject2 = this.itemObject;
		if (this.grid)
		{
			gameObject = NGUITools.AddChild(this.grid.gameObject, gameObject2);
		}
		else
		{
			gameObject = NGUITools.AddChild(this.scroll.gameObject, gameObject2);
		}
		LeagueMemberScrollItem component = gameObject.GetComponent<LeagueMemberScrollItem>();
		component.show(info);
		return gameObject;
	}
}
