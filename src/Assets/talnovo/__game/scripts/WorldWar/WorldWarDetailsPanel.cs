/*
 * Sets up a panel with close, delete and mark buttons and labels for coordinates, a name, a time
 * and subtitles. Awake caches these by path and gives all three buttons one click handler. The
 * handler plays a sound and hides the panel on close.
 */
using UnityEngine;

public class WorldWarDetailsPanel : BaseMonoBehaviour {
	private GameObject closeBtn;        //关闭按钮
	private GameObject deleteBtn;        //删除
	private GameObject okBtn;        //标记
	
	private UILabel coordinateTxt;        //城市坐标
	private UILabel modmaneTxt;        //县城名称
	private UILabel okTxt;        //标记
	private UILabel timeTxt;        //5小时前
	private UILabel SubtitleTxt1;
	private UILabel SubtitleTxt2;        //5小时前
	private UILabel digitalTxt;
	
	void Awake () {
		InitPanel();
	}
	
	void InitPanel(){
		closeBtn = transform.FindChild("closeBtn").gameObject;
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		okBtn = transform.FindChild("okBtn").gameObject;
		coordinateTxt = transform.FindChild("coordinateTxt").GetComponent<UILabel>();
		modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
		okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();
		// Four labels are found under the "Sprite" child, so they must stay nested there in the
		// prefab or the lookup throws.
		timeTxt = transform.FindChild("Sprite/timeTxt").GetComponent<UILabel>();
		SubtitleTxt1 = transform.FindChild("Sprite/SubtitleTxt1").GetComponent<UILabel>();
		SubtitleTxt2 = transform.FindChild("Sprite/SubtitleTxt2").GetComponent<UILabel>();
		digitalTxt = transform.FindChild("Sprite/digitalTxt").GetComponent<UILabel>();
		
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
	}

	
	/// <summary>
	/// The button is matched by reference against the cached fields. The click sound plays first,
	/// for every registered button.
	/// </summary>
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			// Close deactivates rather than destroys, so Awake does not run again and the cached
			// labels survive until the panel is shown again.
			gameObject.SetActive(false);
		}else if(go==deleteBtn){
			Debug.Log( deleteBtn );
		}else if(go==okBtn){
			Debug.Log( okBtn );
		}
	}
	
	
	public  void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
}
