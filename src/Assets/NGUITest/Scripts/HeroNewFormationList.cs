/*
 * Builds the hero list for the formation panel by cloning the hidden heroItem template under the
 * grid. Each clone's HeroUpItem and FormationDragItem are linked to the panel and to this list.
 * hideSelect and showCpi then loop over every child to clear the highlights or refresh the power.
 */
using UnityEngine;

public class HeroNewFormationList : DynamicScrollView {
	public GameObject heroItem;

	void Awake() {
		heroItem.gameObject.SetActive(false);
	}

	public GameObject addItem(HeroInfo info,NewFormationPanel formation) {
		// The template was hidden in Awake, so each clone is activated on the next line.
		var item = NGUITools.AddChild(grid.gameObject, heroItem);
		item.SetActive(true);
		var itemScript = item.GetComponent<HeroUpItem>();
		itemScript.formation = formation;
		var drag = item.GetComponentInChildren<FormationDragItem>();
		drag.scroll = this;
		drag.formation = formation;
		itemScript.show(info,true);
		return item;
	}

	public void hideSelect() {
		var len = Length();
		for (int i = 0; i < len; i++) {
			var item = getChild(i);
			var script = item.GetComponent<HeroUpItem>();
			script.hideSelect();
		}
	}

	public void showCpi(HeroInfo info) {
		var len = Length();
		for (int i = 0; i < len; i++) {
			var item = getChild(i);
			var script = item.GetComponent<HeroUpItem>();
			// Only children whose hero pid matches the one passed in get the new power value.
			if (info.pid == script.info.pid) {
				script.showCpi(info);
			}
		}
	}
}
