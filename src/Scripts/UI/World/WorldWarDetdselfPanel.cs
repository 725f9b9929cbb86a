/*
 * Sets up a small panel: Awake looks up two header labels and two labels under a child named
 * Sprite, and sends the close and delete buttons to one handler that plays a click sound, then
 * hides the panel or logs the delete button.
 */
using UnityEngine;

public class WorldWarDetdselfPanel : BaseMonoBehaviour
{	



	//===============按钮==============//
	private GameObject closeBtn;
	private GameObject deleteBtn;

	//===============标签==============//
	//侦查
	private UILabel titleTxt;
	private UILabel bydetectTxt;
	private UILabel nameTxt;
	private UILabel coordinateTxt1;
	//===========方法===========//

	void Awake()
	{

		InitPanel();
	}
	//初始化
	private void InitPanel()
	{
		//---------按钮-----------//
		closeBtn = transform.FindChild("closeBtn").gameObject;
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		//---------标签------------//
		titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
		bydetectTxt = transform.FindChild("bydetectTxt").GetComponent<UILabel>();
		// nameTxt and coordinateTxt1 are read under Sprite, so moving either out of that child
		// breaks this lookup.
		nameTxt = transform.FindChild("Sprite/nameTxt").GetComponent<UILabel>();
		coordinateTxt1 = transform.FindChild("Sprite/coordinateTxt1").GetComponent<UILabel>();

		//---------按钮回调函数-----------//
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn)
		{
			// Hiding keeps the cached fields, so the panel reopens with the same wiring.
			gameObject.SetActive(false);
		}else if(go == deleteBtn)
		{
			Debug.Log(deleteBtn);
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
