/*
 * Sets up a panel with three choices of how to collect resources. Awake caches the buttons, their
 * labels and the title and prompt labels. It routes all three buttons to one handler, which plays
 * a click sound and then matches the clicked object by reference.
 */
using UnityEngine;

public class WorldWarCollectresPanel : BaseMonoBehaviour {
	private GameObject SelectBtn1;        //选择资源消耗类型的按钮
	private GameObject SelectBtn2;
	private GameObject SelectBtn3;
	
	private UILabel SelectTxt1;        //选择消耗金券采集
	private UILabel SelectTxt2;        //选择消耗钻石采集
	private UILabel SelectTxt3;        //选择使用自然增长采集
	
	private UILabel titleTxt;        //采集阵亡士兵转化资源，带有衰减性 每采集1：1个，衰减5%（无上限）
	private UILabel promptTxt;        //当前**座城市，已采集**个阵亡士兵（无次数限制）
	
	
	void Awake () {
		InitPanel();
	}
	
	void InitPanel(){
		SelectBtn1 = transform.FindChild("SelectBtn1").gameObject;
		SelectBtn2 = transform.FindChild("SelectBtn2").gameObject;
		SelectBtn3 = transform.FindChild("SelectBtn3").gameObject;
		// Each label is looked up inside its own button, as in "SelectBtn1/SelectTxt1". If a label
		// moves out of its button in the prefab, FindChild returns null and GetComponent throws.
		SelectTxt1 = transform.FindChild("SelectBtn1/SelectTxt1").GetComponent<UILabel>();
		SelectTxt2 = transform.FindChild("SelectBtn2/SelectTxt2").GetComponent<UILabel>();
		SelectTxt3 = transform.FindChild("SelectBtn3/SelectTxt3").GetComponent<UILabel>();
		// The title and prompt labels sit directly under the panel, not under a button.
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		promptTxt = transform.FindChild("promptTxt").GetComponent<UILabel>();
		
        UIEventListener.Get(SelectBtn1).onClick = onMouseClick;
		UIEventListener.Get(SelectBtn2).onClick = onMouseClick;
		UIEventListener.Get(SelectBtn3).onClick = onMouseClick;
	}

	
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == SelectBtn1) {
			Debug.Log( SelectBtn1 );
		}else if(go==SelectBtn2){
			Debug.Log( SelectBtn2 );
		}else if(go==SelectBtn3){
			Debug.Log( SelectBtn3 );
		}
	}
	
	
	public  void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
}
