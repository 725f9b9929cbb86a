/*
 * Creates list rows by cloning a hidden template under grid when set, otherwise under the scroll's
 * object, then calls show on the clone's Wow3EmailPersonaltem.
 */
using UnityEngine;
using LitJson;
using CellAsset;
using ProtoBuf;

public class Wow3EmailScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	
	public void Start()
	{
		itemObject.SetActive (false);
	}
	public GameObject addItem(WorldWarData.MailGetmsgInfo info,int types)
	{
		GameObject o;
		
		GameObject obj = itemObject;
		if (grid)
		{
			o = NGUITools.AddChild(grid.gameObject, obj);
		}
		else
		{
			o = NGUITools.AddChild(scroll.gameObject, obj);
		}
		Wow3EmailPersonaltem em= o.GetComponent<Wow3EmailPersonaltem>();
		em.show (info,types);
		
		return o;
	}
}
