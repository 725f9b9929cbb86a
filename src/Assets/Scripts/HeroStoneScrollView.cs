/*
 * Fills a scroll list with clones of a hidden hero template and then updates selection and tips on
 * the HeroStoneItem attached to each child. addItem parents each clone under the grid when one is
 * set, otherwise under the scroll.
 */
using UnityEngine;
using LitJson;
public class HeroStoneScrollView : DynamicScrollView
{

	public GameObject heroObject;
	
	public void Start ()
	{
		// The template stays inactive; addItem activates only its clones.
		heroObject.SetActive (false);
	}
	
	public void OnEnable ()
	{
	}

	public new GameObject addItem (HeroInfo info)
	{
		GameObject item;
		GameObject icon = heroObject;
		if (grid) {
			item = NGUITools.AddChild (grid.gameObject, icon);
		} else {
			item = NGUITools.AddChild (scroll.gameObject, icon);
		}
		item.SetActive (true);
		HeroStoneItem heroItem = item.GetComponent<HeroStoneItem> ();
		heroItem.show (info);
		return item;
	}
	
	public void UpdateSelect (HeroInfo info)
	{
		int length = Length ();
		for (int i=0; i<length; i++) {
			GameObject obj = getChild (i);
			HeroStoneItem fhero = obj.GetComponent<HeroStoneItem> ();
			// Only items whose select object is active are re-shown with the new info.
			if (fhero.select.activeSelf) {
				fhero.show (info);
			}
		}
	}
	
	public void hideSelect ()
	{
		int length = Length ();
		for (int i=0; i<length; i++) {
			GameObject obj = getChild (i);
			HeroStoneItem fhero = obj.GetComponent<HeroStoneItem> ();
			fhero.hideSelect ();
		}
	}

	public void selectFirst ()
	{
		//取第一个
		Transform target = grid ? grid.transform : scroll.transform;
		// Needs at least one child under the chosen parent before it is called.
		HeroStoneItem item = target.GetChild (0).gameObject.GetComponent<HeroStoneItem> ();
		item.showSelect ();
	}

	public void showTip ()
	{
		int length = Length ();
		for (int i=0; i<length; i++) {
			GameObject obj = getChild (i);
			HeroStoneItem fhero = obj.GetComponent<HeroStoneItem> ();
			fhero.checkTip ();
		}
	}
}
