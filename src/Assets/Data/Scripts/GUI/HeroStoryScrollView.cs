/*
 * Builds and trims the hero story list by cloning a hidden template row under the grid, or under
 * the scroll view when no grid is set. removeStory and showNextStory run back to back after a
 * claim reply. First the row with the claimed uid goes, then the first remaining row opens its
 * detail panel.
 */
using UnityEngine;

public class HeroStoryScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public void Start()
	{
		// The template stays hidden; its clones become visible because each clone activates itself
		// in show.
		itemObject.SetActive(false);
	}

	public void OnEnable()
	{
	}
	
	public GameObject addItem(hero_info info,HeroStoryDetailPanel panel)
	{
		GameObject go;
		GameObject par = itemObject;
		
		if(grid)
		{
			go = NGUITools.AddChild(grid.gameObject,par);	
		}else{
			go = NGUITools.AddChild(scroll.gameObject,par);
		}
		HeroStoryScrollItem itemPrefab = go.GetComponent<HeroStoryScrollItem>();
		itemPrefab.show(info,panel);		
		return go;
	}
	
	public void removeStory(int heroId)
	{
		int length = Length ();
		for (int i = 0; i < length; i ++) 
		{
			GameObject child = getChild(i);

			HeroStoryScrollItem item = child.GetComponent<HeroStoryScrollItem>();
			if(item.heroInfo.uid == heroId)
			{
				// DestroyImmediate removes the row at once rather than at the end of the frame, so
				// it is already gone when Reposition runs. Only the first row with a matching uid
				// is removed.
				DestroyImmediate(child);
				break;
			}
		}

		Reposition ();
	}

	public void showNextStory()
	{
		int length = Length ();
		// With no rows left, no detail panel opens.
		if(length > 0)
		{
			GameObject child = getChild(0);

			HeroStoryScrollItem item = child.GetComponent<HeroStoryScrollItem>();
			item.showPanel();
		}
		
		Reposition ();
	}
}
