/*
 * Sets up a panel with six buttons and five labels, all looked up directly under this transform.
 * Awake wires every button to one handler. The handler plays a click sound, hides the panel for
 * the close button, and writes any of the other five buttons to the Unity log.
 */
using UnityEngine;

public class WorldWarDetprivatePanel : BaseMonoBehaviour
{

	//===============按钮==============//
	private GameObject closeBtn;
	private GameObject blackBtn;
	private GameObject replyBtn;
	private GameObject deleteBtn;
	private GameObject refuseBtn;
	private GameObject agreeBtn;

	//===============标签==============//
	//邮件
	private UILabel nameTxt;
	private UILabel bydetectTxt;
	private UILabel modmaneTxt;
	private UILabel contentTxt;
	private UILabel timeTxt;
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
		blackBtn = transform.FindChild("blackBtn").gameObject;
		replyBtn = transform.FindChild("replyBtn").gameObject;
		deleteBtn = transform.FindChild("deleteBtn").gameObject;
		refuseBtn = transform.FindChild("refuseBtn").gameObject;
		// Each button must exist as a direct child with this exact name; a null lookup throws here
		// and leaves the listeners below unassigned.
		agreeBtn = transform.FindChild("agreeBtn").gameObject;
		//---------标签------------//
		nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
		bydetectTxt = transform.FindChild("bydetectTxt").GetComponent<UILabel>();
		modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
		contentTxt = transform.FindChild("contentTxt").GetComponent<UILabel>();
		timeTxt = transform.FindChild("timeTxt").GetComponent<UILabel>();

		//---------按钮回调函数-----------//
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(blackBtn).onClick = onMouseClick;
		UIEventListener.Get(replyBtn).onClick = onMouseClick;
		UIEventListener.Get(deleteBtn).onClick = onMouseClick;
		UIEventListener.Get(refuseBtn).onClick = onMouseClick;
		// Every button gets the same handler, so adding a button means both wiring it here and
		// adding a branch in onMouseClick.
		UIEventListener.Get(agreeBtn).onClick = onMouseClick;

	}
	//按钮点击事件
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The chain compares references, so only the cached GameObjects match; the first match
		// wins and the rest are skipped.
		if(go == closeBtn)
		{
			// Only the close button changes state: the panel's GameObject is deactivated, which
			// runs OnDisable.
			gameObject.SetActive(false);
		}else if(go == blackBtn)
		{
			// The other five branches each write their own button object to the console.
			Debug.Log(blackBtn);
		}else if(go == replyBtn)
		{
			Debug.Log(replyBtn);
		}else if(go == deleteBtn)
		{
			Debug.Log(deleteBtn);
		}else if(go ==refuseBtn)
		{
			Debug.Log(refuseBtn);
		}else if(go == agreeBtn)
		{
			Debug.Log(agreeBtn);
		}
	}
	/// <summary>
	/// 显示
	/// </summary>
	public void OnEnable()
	{

	}
	/// <summary>
	/// 关闭
	/// </summary>
	public void OnDisable()
	{

	}

}
