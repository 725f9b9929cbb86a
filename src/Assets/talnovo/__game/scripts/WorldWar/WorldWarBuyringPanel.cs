/*
 * Builds a confirm dialog for buying a city. On Awake it caches its child widgets by path, fills
 * the four labels from the language table and routes all three buttons to one click handler. That
 * handler plays a click sound and hides the panel on close or cancel.
 */
using UnityEngine;

public class WorldWarBuyringPanel : BaseMonoBehaviour {
	private GameObject closeBtn;        //关闭按钮
	private GameObject okBtn;        //确定按钮
	private GameObject cancelBtn;        //取消按钮
	
	private UILabel Text1;        //城市名称+联盟：
	private UILabel Text2;        //是否决定购买该座城市?
	private UILabel okTxt;        //确定
	private UILabel cancelTxt;        //取消
	
	void Awake () {
		InitPanel();
	}
	
	/// <summary>
	/// Paths such as "okBtn/okTxt" must match the prefab hierarchy. If a child is missing,
	/// FindChild returns null and the chained .gameObject or GetComponent call throws.
	/// </summary>
	void InitPanel(){
		closeBtn = transform.FindChild("closeBtn").gameObject;
		okBtn = transform.FindChild("okBtn").gameObject;
		cancelBtn = transform.FindChild("cancelBtn").gameObject;
		Text1 = transform.FindChild("Text1").GetComponent<UILabel>();
		Text2 = transform.FindChild("Text2").GetComponent<UILabel>();
		okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();
		
		// The labels are filled only here. Unity runs Awake once per instance, so the strings are
		// read once, not each time the panel reopens.
		Text1.text=Manager.Language.GetString ("WorldWarBuyringPanel.Text1");
		Text2.text=Manager.Language.GetString ("WorldWarBuyringPanel.Text2");
		okTxt.text=Manager.Language.GetString ("BtnEnsure");
		cancelTxt.text=Manager.Language.GetString ("BtnCancel");
		
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}

	
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			gameObject.SetActive(false);
		}else if(go==okBtn){
			Debug.Log( okBtn );
		}else if(go==cancelBtn){
			gameObject.SetActive(false);
		}
	}
	
	
	public  void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
}
