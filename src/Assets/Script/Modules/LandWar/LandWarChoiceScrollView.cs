/*
 * Builds union entries from a hidden template and reports which one is selected. getUnionSelect
 * scans the children in order and returns the id of the first entry whose toggle is on. It returns
 * an empty string when none is on, which LandWarChoicePanel treats as no selection.
 */
using UnityEngine;

public class LandWarChoiceScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Awake() {
		itemObject.SetActive(false);
	}

	public GameObject addItem(LandWarData.UnionList info){
		GameObject go;
		GameObject item = itemObject;
		if(grid){
			go = NGUITools.AddChild(grid.gameObject, item);
		}else{
			go = NGUITools.AddChild(scroll.gameObject, item);
		}
		// The template is inactive, so each clone is activated here.
		go.SetActive(true);
		LandWarChoiceItem guild = go.GetComponent<LandWarChoiceItem>();
		guild.show(info);
		return go;
	}

	public string getUnionSelect(){
		int num = Length();
		for (int i = 0; i < num; i++) {
			GameObject go = getChild(i);
			LandWarChoiceItem item = go.GetComponent<LandWarChoiceItem>();
			if(item.toggle1.value){
				return item.info.id;
			}
		}
		return string.Empty;
	}
}
