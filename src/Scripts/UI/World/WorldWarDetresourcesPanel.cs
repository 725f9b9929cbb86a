/*
 * Finds its three buttons and seven labels by child path when the object wakes, then routes every
 * button click to one shared handler. The handler plays a click sound first; only the close button
 * acts, by hiding the panel, while the other two just log.
 */
using UnityEngine;

public class WorldWarDetresourcesPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject closeBtn;
	private GameObject deleteBtn;
	private GameObject okBtn;
	//===============标签==============//
	//资源详情
	private UILabel coordinateTxt;
	private UILabel modmaneTxt;
	private UILabel okTxt;
	private UILabel timeTxt;
	private UILabel SubtitleTxt1;
	private UILabel SubtitleTxt2;
	private UILabel digitalTxt;
	//===========方法===========//

	void Awake()
	{

		// Lookups run in Awake so the fields are set before any click arrives.
		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		closeBtn = transform.FindChild("closeBtn").gameObject;
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		okBtn = transform.FindChild("okBtn").gameObject;
		//---------标签------------//
		coordinateTxt = transform.FindChild("coordinateTxt").GetComponent<UILabel>();
		modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
		// These paths depend on the hierarchy: okTxt sits under okBtn, the rest under a child
		// named Sprite; a renamed child makes FindChild return null and this line throw.
		okTxt = transform.FindChild("okBtn/okTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("Sprite/timeTxt").GetComponent<UILabel>();
		SubtitleTxt1 = transform.FindChild("Sprite/SubtitleTxt1").GetComponent<UILabel>();
		SubtitleTxt2 = transform.FindChild("Sprite/SubtitleTxt2").GetComponent<UILabel>();
		digitalTxt  = transform.FindChild("Sprite/digitalTxt").GetComponent<UILabel>();

		//---------按钮回调函数-----------//
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			Debug.Log(closeBtn);
			// Deactivating the panel's own GameObject hides it and causes OnDisable to run.
			gameObject.SetActive(false);
		}else if(go == deleteBtn)
		{
			Debug.Log(deleteBtn);
		}else if(go == okBtn)
		{
			Debug.Log(okBtn);
		}
	}
	public void OnEnable()
	{

	}
	//脚本禁用时，调用该方法
	public void OnDisable()
	{

	}

}
