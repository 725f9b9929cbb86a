/*
 * Adds one child per hero, copied from itemObject, under the grid if one is set and otherwise
 * under the scroll. Each child is filled through its HeroListHeadItem.
 */
using UnityEngine;

public class ActHeroLimitHeroScrollView : DynamicScrollView 
{
	public GameObject itemObject;
	
	public GameObject addItem(hero_info info)
	{
		GameObject obj;
		GameObject prefab = this.itemObject;
		if(this.grid)
		{
			obj = NGUITools.AddChild(this.grid.gameObject,prefab);
		}
		else
		{
			obj = NGUITools.AddChild(this.scroll.gameObject,prefab);
		}
		
		HeroListHeadItem item = obj.GetComponent("HeroListHeadItem") as HeroListHeadItem;
		item.show(info,false);
		return obj;
	}
}
