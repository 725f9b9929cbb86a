/*
 * Clones a hidden template into HeroExpItem rows and walks those rows to clear or set the
 * selection. Rows go under grid when it is set and under scroll otherwise, and selectFirst looks
 * in the same parent.
 */
using UnityEngine;

public class HeroExpScrollView : DynamicScrollView
{
	public GameObject heroObject;

	public void Start()
	{
		// The template is hidden so that only its clones appear. addItem activates each clone.
		this.heroObject.SetActive(false);
	}

	public void OnEnable()
	{
	}

	public GameObject addItem(HeroInfo info, HeroExpPanel heroList)
	{
		GameObject gameObject;
		GameObject gameObject2 = this.heroObject;
		if (this.grid)
		{
			gameObject = NGUITools.AddChild(this.grid.gameObject, gameObject2);
		}
		else
		{
			gameObject = NGUITools.AddChild(this.scroll.gameObject, gameObject2);
		}
		gameObject.SetActive(true);
		HeroExpItem component = gameObject.GetComponent<HeroExpItem>();
		// panel is set before show so that a later click on the row can reach the owning panel.
		component.panel = heroList;
		component.show(info);
		return gameObject;
	}

	public void hideSelect()
	{
		int num = this.Length();
		for (int i = 0; i < num; i++)
		{
			GameObject child = this.getChild(i);
			HeroExpItem component = child.GetComponent<HeroExpItem>();
			component.hideSelect();
		}
	}

	public void selectFirst()
	{
		Transform transform = (!this.grid) ? this.scroll.transform : this.grid.transform;
		// GetChild(0) throws when the parent has no children, so items must be added first.
		HeroExpItem component = transform.GetChild(0).gameObject.GetComponent<HeroExpItem>();
		component.showSelect();
	}
}
