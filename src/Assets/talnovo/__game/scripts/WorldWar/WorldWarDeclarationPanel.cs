/*
 * Runs a declare-war confirm dialog. Awake caches the close, orange confirm and cancel buttons
 * with their labels and gives all three one click handler. For close or cancel, the handler
 * deactivates the panel.
 */
using UnityEngine;

public class WorldWarDeclarationPanel : BaseMonoBehaviour {
	private GameObject closeBtn;        //关闭按钮
	private GameObject OrangeBtn;        //确定按钮
	private GameObject cancelBtn;        //取消按钮
	
	private UILabel Text;
	private UILabel titleTxt;        //宣战
	private UILabel OrangeTxt;        //确定
	private UILabel cancelTxt;        //取消
	
	void Awake () {
		InitPanel();
	}
	
	void InitPanel(){
		closeBtn = transform.FindChild("closeBtn").gameObject;
		OrangeBtn = transform.FindChild("OrangeBtn").gameObject;
		cancelBtn = transform.FindChild("cancelBtn").gameObject;
		Text = transform.FindChild("Text").GetComponent<UILabel>();
		// The title label is nested under a child named "Sprite", not directly under the panel.
		titleTxt = transform.FindChild("Sprite/titleTxt").GetComponent<UILabel>();
		OrangeTxt = transform.FindChild("OrangeBtn/OrangeTxt").GetComponent<UILabel>();
		cancelTxt = transform.FindChild("cancelBtn/cancelTxt").GetComponent<UILabel>();
		
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(OrangeBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}

	
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			// Deactivating rather than destroying keeps the instance. Awake does not run again on
			// reopening, and the cached references stay valid.
			gameObject.SetActive(false);
		}else if(go==OrangeBtn){
			Debug.Log( OrangeBtn );
		}else if(go==cancelBtn){
			gameObject.SetActive(false);
		}
	}
	
	
	public  void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
}
