/*
 * Shows one land's reward preview: its icon, name, star count and the rewards valid on the current
 * server day. Child widgets and item boxes are looked up again on each show call instead of being
 * cached once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LandWarAwardItem2 : BaseMonoBehaviour
{
	public Transform Grid;
	UILabel nameTxt;
	UISprite icon;
	Transform stars;
	List<ItemBox> itemBoxList;
	
	public void show(union_war_land info)
	{
		gameObject.SetActive (true);
		nameTxt = transform.FindChild ("nameTxt").GetComponent<UILabel> ();
		icon = transform.FindChild ("icon").GetComponent<UISprite> ();
		stars = transform.FindChild ("star/stars");
		icon.spriteName = "mine" + info.id;
		nameTxt.text = info.name;
		// 消除
		while (stars.transform.childCount > info.star) 
		{
			DestroyImmediate(stars.transform.GetChild(0).gameObject);
		}
		itemBoxList = new List<ItemBox>();
		// Boxes are looked up by the names ItemBox1 to ItemBoxN, one for each Grid child, and each
		// starts hidden.
		for(int i=1;i<=Grid.childCount;i++)
		{
			ItemBox itembox = Grid.Find("ItemBox"+i).GetComponent<ItemBox>();
			itemBoxList.Add(itembox);
			itembox.gameObject.SetActive(false);
		}
		Hashtable hash = Cache.UnionWarLandRewardList;
		union_war_land_reward war = null;
		// Hashtable order is not defined, so if two reward windows for the same land both cover
		// server_day, either one may be picked.
		IDictionaryEnumerator enumerator = hash.GetEnumerator(); 
		while (enumerator.MoveNext()) 
		{ 
			union_war_land_reward landRward = (union_war_land_reward)enumerator.Value;
			if(landRward.land_id == info.id && Data.role.server_day >= landRward.start_day && Data.role.server_day <= landRward.end_day)
			{
				war = landRward;
				break;
			}
		}
		if(war!=null)
		{
			// This is the same zone rule as LandWarAwardItem written the other way round: zone 1
			// reads res_cross and every other zone reads res.
			List<ItemInfo> list = ResInfo.str2itemList(Data.landWar.zone!=1 ? war.res:war.res_cross);
			for(int i=0;i<list.Count;i++)
			{
				itemBoxList[i].show(list[i],true);
				itemBoxList[i].gameObject.SetActive(true);
			}
		}
	}
}
