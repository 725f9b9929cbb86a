/*
 * Lays out hero head items in a horizontal row inside the scroll. Clicking any item opens the
 * heroes panel at index 0.
 */
using UnityEngine;
using LitJson;

public class HeroList : DynamicScrollView {

	void Awake(){
		removeItems ();
	}

	void Start(){

	}

	private const float inintX = -280f;
	private const float gap = 121f;

	private const float y1 = -2f;
	/// <summary>
	/// Both rows use y = -2, so alternating between them leaves every item at the same height.
	/// </summary>
	private const float y2 = -2f;

	public void addItem(HeroInfo info){
		GameObject go = NGUITools.AddChild (scroll.gameObject, item.gameObject);
		// childCount already includes the new child, so the first item goes at -280 + 1 × 121 =
		// -159.
		Vector3 pos = new Vector3 (inintX + scroll.transform.childCount * gap, 0);
		pos.y = scroll.transform.childCount % 2 == 0 ? y1 : y2;
		HeroHeadItem script = go.GetComponent<HeroHeadItem> ();
		script.show (info, false, true); 
		go.transform.localPosition = pos;
		UIEventListener.Get (go).onClick = onClick;
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		main.showHerosPanel (0);
	}
}
