/*
 * Builds log rows by cloning the hidden template under a UITable. Reposition lays the table out
 * and then resets the scroll view, and removeItems deletes every table child.
 */
using UnityEngine;

public class LeagueMessageScrollView : DynamicScrollView
{
	public GameObject itemObject;

	public UITable table;

	public void Start()
	{
		this.itemObject.SetActive(false);
	}

	public void OnEnable()
	{
	}

	public GameObject addItem(LeagueData.Message info)
	{
		GameObject original = this.itemObject;
		GameObject gameObject = NGUITools.AddChild(this.table.gameObject, original);
		LeagueMessageScrollItem component = gameObject.GetComponent<LeagueMessageScrollItem>();
		component.show(info);
		return gameObject;
	}

	public void Reposition()
	{
		this.table.Reposition();
		this.scroll.ResetPosition();
	}

	public void removeItems()
	{
		TransformUtils.removeAllChilds(this.table.gameObject, false);
	}
}
